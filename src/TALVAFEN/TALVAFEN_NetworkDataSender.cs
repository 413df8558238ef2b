/*
 * Batches outgoing game messages into the shared static GlobalLevelVars.stringToSendBN and ships
 * that string through Photon view serialization. The SendDataByType overloads append "type%data&"
 * records. On a write pass, OnPhotonSerializeView may first add a pose record, then sends the
 * whole string and clears it. On a read pass, the received string goes to
 * TALVAFEN_NetworkDataHendler along with this player's object and controller. Update turns pending
 * chat text from both chat implementations into records.
 */
using PhotonForAndroid;
using UnityEngine;

namespace TALVAFEN
{
    public class TALVAFEN_NetworkDataSender : MonoBehaviour
    {
        private GameObject mainPlayerThis;
        private TALVAFEN_PlayerControll playerControllthis;
		/// <summary>
		/// Shared across instances. Setting it sends one pose record on the next write pass, after
		/// which RegularSendingByNetwork clears it.
		/// </summary>
		public static bool SendPosAndRotRegular = false;
        // Use this for initialization
        private void Start()
        {
            mainPlayerThis = gameObject;
            playerControllthis = GetComponent<TALVAFEN_PlayerControll>();

            PhotonView photonViewThis = gameObject.GetComponent<PhotonView>();
            photonViewThis.synchronization = ViewSynchronization.ReliableDeltaCompressed;//!!!Обязательно только ReliableDeltaCompressed
            // Making this component the observed one routes Photon's serialization to
            // OnPhotonSerializeView below.
            photonViewThis.observed = this;
        }

        private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.isWriting)
            {
				if(SendPosAndRotRegular){
					RegularSendingByNetwork();
				}
                stream.SendNext(GlobalLevelVars.stringToSendBN);
                // Records queued after this point wait for the next write pass. Each record is
                // sent once because the buffer is emptied right after sending.
                GlobalLevelVars.stringToSendBN = string.Empty;
            }
            else
            {
                ////===========DATA FROM PLAYER==========
                TALVAFEN_NetworkDataHendler.Instance.AddReseivedString((string)stream.ReceiveNext(), mainPlayerThis, playerControllthis);
            }
        }

        private void Update()
        {
            //CHAT
            if (MyChat.Instance.StringToSend != string.Empty)
            {
                // The chat field is cleared after queueing so the same text is not sent again on
                // the next frame.
                SendDataByType(TALVAFEN_DataSendTypes.CHAT_STRING, MyChat.Instance.StringToSend);
                MyChat.Instance.StringToSend = string.Empty;
            }
            if (MyChatReplacement.Instance.StringToSend != string.Empty)
            {
                SendDataByType(TALVAFEN_DataSendTypes.CHAT_STRING_REPLACEMENT, MyChatReplacement.Instance.StringToSend);
                MyChatReplacement.Instance.StringToSend = string.Empty;
            }


        }

        public void RegularSendingByNetwork()
        {
            SendDataByType(TALVAFEN_DataSendTypes.PLAYER_POS_AND_EULER,
				TALVAFEN_PackerPPPEEE.Pack(mainPlayerThis));
			SendPosAndRotRegular = false;
        }

        public static void SendDataByType(TALVAFEN_DataSendTypes _type, string _data = "")
        {
            // For example, type 3 with data "hi" adds "3%hi&". A % or & in the data goes out as
            // %25 or %26, so it cannot end the record; the receiver turns them back.
            GlobalLevelVars.stringToSendBN += (int)(_type) + string.Empty;
            GlobalLevelVars.stringToSendBN += "%";
            GlobalLevelVars.stringToSendBN += _data.Replace("%", "%25").Replace("&", "%26");
            GlobalLevelVars.stringToSendBN += "&";
        }

        public static void SendDataByType(TALVAFEN_DataSendTypes _type, int _data)
        {
            // Numeric data is appended without escaping.
            GlobalLevelVars.stringToSendBN += (int)(_type) + string.Empty;
            GlobalLevelVars.stringToSendBN += "%";
            GlobalLevelVars.stringToSendBN += _data.ToString();
            GlobalLevelVars.stringToSendBN += "&";
        }

        public static void SendDataByType(TALVAFEN_DataSendTypes _type, float _data)
        {
            GlobalLevelVars.stringToSendBN += (int)(_type) + string.Empty;
            GlobalLevelVars.stringToSendBN += "%";
            GlobalLevelVars.stringToSendBN += _data.ToString();
            GlobalLevelVars.stringToSendBN += "&";
        }
    }
}
