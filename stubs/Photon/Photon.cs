// Stand-in for Photon PUN classic (a game's server): an in-process room list and view serialization.
// It is compiled together with the game's scripts, as PUN ships as source, and uses the enums of
// src/OfflineTypes.cs. Callbacks reach the scene's scripts in the frame after the call, as from a server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour { }
}

namespace ExitGames.Client { }
namespace ExitGames.Client.Photon { }
namespace ExitGames.Client.Photon.LoadBalancing { }

public enum PeerState { PeerCreated, Connecting, ConnectedToMaster, JoinedLobby, Joining, Joined, Leaving, Disconnecting, Disconnected }

public class RoomInfo
{
    public string name { get; internal set; }
    public int playerCount { get; internal set; }
    public int maxPlayers { get; internal set; }
}

public class PhotonMessageInfo
{
    public double timestamp;
}

/// <summary>Written by the observed script when sending, read by it when receiving.</summary>
public class PhotonStream
{
    readonly List<object> data = new List<object>();
    int read;
    public bool isWriting { get; }
    public PhotonStream(bool write, params object[] incoming) { isWriting = write; if (incoming != null) data.AddRange(incoming); }
    public void SendNext(object value) { data.Add(value); }
    public object ReceiveNext() { return data[read++]; }
    public object[] ToArray() { return data.ToArray(); }
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    public ViewSynchronization synchronization = ViewSynchronization.Off;
    public Component observed;
    public int viewID;
    public bool isMine = true;

    /// <summary>Calls OnPhotonSerializeView on the observed script with this stream.</summary>
    public void Serialize(PhotonStream stream)
    {
        MethodInfo m = observed.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // PUN stamps the info with network time; this stub uses Time.time.
        try { m?.Invoke(observed, new object[] { stream, new PhotonMessageInfo { timestamp = Time.time } }); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }
}

public static class PhotonNetwork
{
    static PeerState state = PeerState.PeerCreated;
    static readonly List<RoomInfo> rooms = new List<RoomInfo>();
    static readonly List<string> callbacks = new List<string>();
    static int lastViewId;

    /// <summary>Prefabs by resource path, for Instantiate (the host registers them).</summary>
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
    /// <summary>What each view sent, frame after frame.</summary>
    public static readonly List<KeyValuePair<PhotonView, object[]>> Sent = new List<KeyValuePair<PhotonView, object[]>>();
    public static string gameVersion { get; private set; }
    public static RoomInfo room { get; private set; }

    static PhotonNetwork()
    {
        Host.EveryFrame += Service;
        Host.Resetting += () =>
        {
            state = PeerState.PeerCreated; rooms.Clear(); callbacks.Clear(); Prefabs.Clear(); Sent.Clear();
            room = null; gameVersion = null; lastViewId = 0;
        };
    }

    public static PeerState connectionStateDetailed { get { return state; } }

    public static bool ConnectUsingSettings(string version)
    {
        gameVersion = version;
        // Connecting is instant in this stub: the state jumps straight to JoinedLobby and the
        // lobby callbacks arrive next frame. PUN first connects to the master server over the
        // network.
        state = PeerState.JoinedLobby;
        callbacks.Add("OnJoinedLobby");
        callbacks.Add("OnReceivedRoomListUpdate");
        return true;
    }

    public static void Disconnect()
    {
        if (room != null) room.playerCount--;
        room = null;
        // No OnDisconnectedFromPhoton callback is queued in this stub, unlike PUN.
        state = PeerState.Disconnected;
    }

    public static RoomInfo[] GetRoomList() { return state == PeerState.JoinedLobby ? rooms.ToArray() : new RoomInfo[0]; }

    /// <summary>A room that other players hold (the host adds it).</summary>
    public static void AddRoom(string name, int playerCount, int maxPlayers = 20)
    {
        rooms.Add(new RoomInfo { name = name, playerCount = playerCount, maxPlayers = maxPlayers });
    }

    public static bool JoinRoom(string roomName)
    {
        RoomInfo r = rooms.FirstOrDefault(x => x.name == roomName);
        if (state != PeerState.JoinedLobby || r == null || r.playerCount >= r.maxPlayers)
        {
            callbacks.Add("OnPhotonJoinRoomFailed");
            return false;
        }
        r.playerCount++;
        room = r;
        state = PeerState.Joined;
        callbacks.Add("OnJoinedRoom");
        return true;
    }

    public static bool CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers)
    {
        if (state != PeerState.JoinedLobby || rooms.Any(x => x.name == roomName))
        {
            callbacks.Add("OnPhotonCreateRoomFailed");
            return false;
        }
        rooms.Add(new RoomInfo { name = roomName, playerCount = 0, maxPlayers = maxPlayers });
        callbacks.Add("OnCreatedRoom");
        return JoinRoom(roomName);
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        // A prefab not registered in Prefabs gives an empty GameObject in this stub, where PUN
        // logs an error and returns null. A missing PhotonView is added here rather than reported.
        GameObject go = Prefabs.TryGetValue(prefabName, out GameObject prefab)
            ? (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation)
            : new GameObject(prefabName.Split('/').Last());
        go.transform.position = position;
        go.transform.rotation = rotation;
        PhotonView view = go.GetComponent<PhotonView>() ?? go.AddComponent<PhotonView>();
        view.viewID = ++lastViewId;
        return go;
    }

    /// <summary>Data from the other player of a view, handed to its observed script.</summary>
    public static void Receive(PhotonView view, params object[] data) { view.Serialize(new PhotonStream(false, data)); }

    static void Service()
    {
        List<string> due = callbacks.ToList();
        callbacks.Clear();
        foreach (string callback in due) Host.Broadcast(callback);
        if (state != PeerState.Joined) return;
        // Views are serialized in every frame in this stub, not at PUN's serialization send rate.
        foreach (PhotonView view in UnityEngine.Object.FindObjectsOfType<PhotonView>())
        {
            if (view.observed == null || view.synchronization == ViewSynchronization.Off) continue;
            PhotonStream stream = new PhotonStream(true);
            view.Serialize(stream);
            Sent.Add(new KeyValuePair<PhotonView, object[]>(view, stream.ToArray()));
        }
    }
}
