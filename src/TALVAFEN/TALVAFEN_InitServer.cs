/*
 * Connects to Photon, joins or creates a room tied to the current scene, and spawns the networked
 * player. Update polls the connection state each frame and calls ConnectUsingSettings while the
 * peer is newly created or disconnected. Polling stops once the state reaches JoinedLobby. When
 * the room list arrives, the first matching room with fewer than 20 players is joined; otherwise a
 * room with a free numbered suffix is created. On joining, the player prefab is instantiated
 * nearby, a PHOTON CONTAINER holding the data handler is made if none exists, and this object
 * destroys itself.
 */
using UnityEngine;

namespace TALVAFEN
{
    public class TALVAFEN_InitServer : Photon.MonoBehaviour
    {
        private bool connected;

        public GameObject player;

        [SerializeField]
        private string playerPathInResources = "PhotonForAndroid/photonPlayer";

        private void Update()
        {
            if (!connected)
            {
                // The state is compared through its enum text. Any state other than the three
                // named ones leaves connected false and triggers no call.
                if (PhotonNetwork.connectionStateDetailed.ToString() == "JoinedLobby")
                {
                    connected = true;
                }
                else if (PhotonNetwork.connectionStateDetailed.ToString() == "PeerCreated"
                         || PhotonNetwork.connectionStateDetailed.ToString() == "Disconnected")
                {
                    PhotonNetwork.ConnectUsingSettings(NS_BundleVersionAndroid.NS_API.CurrentBundleVersion.version);
                }
            }
        }

        private void OnReceivedRoomListUpdate()
        {
            string roomVersion = "v2";
            string roomToJoin = string.Empty;
            bool roomFound = false;
            int cRoomsCount = 0;
            // For example, scene "Forest" gives "F_v2_orest": the first letter, the version, then
            // the rest of the name.
            string nameToFind = Application.loadedLevelName[0] + "_" + roomVersion + "_" +
                                                Application.loadedLevelName.Remove(0, 1);
            foreach (RoomInfo game in PhotonNetwork.GetRoomList())
            {
                cRoomsCount++;
                Debug.Log("1)) room_name  " + game.name);
                // Room names look like "F_v2_orest@3". Names that do not split into exactly two
                // parts are skipped.
                string[] roomNameParts = game.name.Split('@');
                if (roomNameParts.Length == 2)
                {
                    // The limit of 20 matches the maximum player count passed to CreateRoom below.
                    if (roomNameParts[0] == nameToFind && game.playerCount < 20)
                    {
                        roomToJoin = game.name;
                        roomFound = true;
                        break;
                    }
                }
                else
                {
                }
            }

            if (roomFound)
            {
                Debug.Log("!F))joined to  " + roomToJoin + "/" + cRoomsCount);
                PhotonNetwork.JoinRoom(roomToJoin);
            }
            else
            {
                // Suffix is the number of listed rooms plus one, so with 3 rooms listed the new
                // room is "...@4", or the next number no listed room has.
                int roomNumber = cRoomsCount + 1;
                while (System.Array.Exists(PhotonNetwork.GetRoomList(), room => room.name == nameToFind + "@" + roomNumber)) { roomNumber++; }
                string nameToCreate = nameToFind + "@" + roomNumber;
                Debug.Log("!Fcreated " + nameToCreate);
                PhotonNetwork.CreateRoom(nameToCreate, true, true, 20);
            }
        }

        private void OnJoinedRoom()
        {
            Vector3 middlePozititon = transform.position;
            // Spawn point is offset randomly between 0 and 3 units on x and z from this object, at
            // the same height.
            Vector3 vec = new Vector3(Random.Range(middlePozititon.x, middlePozititon.x + 3),
                                       middlePozititon.y,
                                       Random.Range(middlePozititon.z, middlePozititon.z + 3));

            //Get the player object from the resources
            player = PhotonNetwork.Instantiate(playerPathInResources, vec, Quaternion.identity, 0);
            player.name = "Player";
            player.tag = "Player";//for deactivate platform
            InitImportantData();

            // Once this object is destroyed, it gets no further room callbacks, so no second
            // player is spawned from it.
            Destroy(gameObject);
        }

        private void InitImportantData()
        {
            // GameObject.Find only sees active objects, and the container is looked up by this
            // exact name.
            if (GameObject.Find("PHOTON CONTAINER") == null)
            {
                GameObject photonContainer = new GameObject("PHOTON CONTAINER");
                photonContainer.AddComponent<TALVAFEN_NetworkDataHendler>();
            }
        }
    }
}
