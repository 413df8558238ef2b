using PhotonForAndroid;
using UnityEngine;

namespace TALVAFEN
{
    /// <summary>
    /// Applies what another player sent to that player's avatar here. The data is the record
    /// string TALVAFEN_NetworkDataSender writes: "type%data&amp;" repeated, with the type as the
    /// number of a TALVAFEN_DataSendTypes member, and a % or &amp; of the data sent as %25 or %26.
    /// </summary>
    public class TALVAFEN_NetworkDataHendler : MonoBehaviour
    {
        public static TALVAFEN_NetworkDataHendler Instance { get; private set; }

        void Awake()
        {
            Instance = this;
        }

        public void AddReseivedString(string _records, GameObject _player, TALVAFEN_PlayerControll _playerControll)
        {
            foreach (string record in _records.Split('&'))
            {
                if (record == string.Empty)
                {
                    continue;
                }

                int separator = record.IndexOf('%');
                int type;
                if (separator < 0 || !int.TryParse(record.Substring(0, separator), out type))
                {
                    Debug.LogError("TALVAFEN_NetworkDataHendler: bad record " + record);
                    continue;
                }

                ApplyRecord((TALVAFEN_DataSendTypes)type, record.Substring(separator + 1).Replace("%26", "&").Replace("%25", "%"), _player, _playerControll);
            }
        }

        private void ApplyRecord(TALVAFEN_DataSendTypes _type, string _data, GameObject _player, TALVAFEN_PlayerControll _playerControll)
        {
            switch (_type)
            {
                case TALVAFEN_DataSendTypes.PLAYER_ANIMATION:
                    _player.GetComponent<TALVAFEN_PlayerAnimatorControler>().PlayAnimation((TALVAFEN_PlayerAnimatorControler.EnAnimations)int.Parse(_data));
                    break;

                case TALVAFEN_DataSendTypes.PLAYER_POS_AND_EULER:
                    TALVAFEN_PackerPPPEEE.RePack(_data);
                    _player.transform.position = TALVAFEN_PackerPPPEEE.Position;
                    _player.transform.eulerAngles = TALVAFEN_PackerPPPEEE.Eulers;
                    break;

                case TALVAFEN_DataSendTypes.CHAT_STRING:
                    MyChat.Instance.AddReplick(_data);
                    break;

                case TALVAFEN_DataSendTypes.CHAT_STRING_REPLACEMENT:
                    // "name@index": the phrase is shown in this player's own language. The index
                    // follows the last '@', so a name may hold one too.
                    int at = _data.LastIndexOf('@');
                    MyChatReplacement.Instance.AddReplickByIndex(_data.Substring(0, at), int.Parse(_data.Substring(at + 1)));
                    break;

                case TALVAFEN_DataSendTypes.WINGS_ON:
                    _playerControll.windManager.SimulateWinding = true;
                    break;

                case TALVAFEN_DataSendTypes.WINGS_OFF:
                    _playerControll.windManager.SimulateWinding = false;
                    break;

                default:
                    Debug.LogError("TALVAFEN_NetworkDataHendler: nothing applies " + _type);
                    break;
            }
        }
    }
}
