// Stand-in for Photon PUN 2: not the library. One local client and an in-process server that holds
// the rooms; callbacks reach the enabled MonoBehaviourPunCallbacks before the call returns, and an RPC
// runs at once on this client's copy of the object.
using System;
using System.Collections.Generic;
using System.Linq;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Realtime
{
    public class RoomOptions
    {
        public bool IsVisible = true;
        public bool IsOpen = true;
        public byte MaxPlayers;
    }

    public class Room
    {
        public string Name { get; internal set; }
        public RoomOptions Options { get; internal set; }
        public int PlayerCount { get; internal set; }
        internal bool createdHere;
    }
}

namespace Photon.Pun
{
    public enum RpcTarget { All, AllBuffered }

    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute { }

    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinRandomFailed(short returnCode, string message) { }
        public virtual void OnCreateRoomFailed(short returnCode, string message) { }
    }

    public class PhotonView : MonoBehaviour
    {
        // Set false by the host for a view that another player owns.
        public bool IsMine { get; set; } = true;

        // With one client, All and AllBuffered both call the [PunRPC] method on every behaviour of this object now.
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                var method = Host.Find(behaviour.GetType(), m => m.Name == methodName && m.IsDefined(typeof(PunRPC), false));
                method?.Invoke(behaviour, parameters);
            }
        }
    }

    public static class PhotonNetwork
    {
        const short NoRoomFound = 1, NameTaken = 2;
        static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();

        public static bool AutomaticallySyncScene { get; set; }
        public static Room CurrentRoom { get; private set; }
        public static bool IsMasterClient => CurrentRoom != null && CurrentRoom.createdHere;

        public static bool ConnectUsingSettings()
        {
            Callbacks(c => c.OnConnectedToMaster());
            return true;
        }

        // Joins an open, visible room that is not full.
        public static bool JoinRandomRoom()
        {
            var room = rooms.Values.FirstOrDefault(r => r.Options.IsOpen && r.Options.IsVisible && (r.Options.MaxPlayers == 0 || r.PlayerCount < r.Options.MaxPlayers));
            if (room == null)
            {
                Callbacks(c => c.OnJoinRandomFailed(NoRoomFound, "No open room to join"));
                return true;
            }
            Join(room);
            return true;
        }

        public static bool CreateRoom(string roomName, RoomOptions roomOptions)
        {
            if (rooms.ContainsKey(roomName))
            {
                Callbacks(c => c.OnCreateRoomFailed(NameTaken, "A room with that name exists"));
                return true;
            }
            var room = rooms[roomName] = new Room { Name = roomName, Options = roomOptions, createdHere = true };
            Join(room);
            return true;
        }

        // becomeInactive keeps the room on the server for a later join; otherwise an empty room is dropped.
        public static bool LeaveRoom(bool becomeInactive = true)
        {
            if (CurrentRoom == null)
            {
                return false;
            }
            CurrentRoom.PlayerCount--;
            if (!becomeInactive && CurrentRoom.PlayerCount == 0)
            {
                rooms.Remove(CurrentRoom.Name);
            }
            CurrentRoom = null;
            return true;
        }

        // Prefabs are assets the stand-in does not have: the clone is a blank placeholder with a view that is mine.
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0)
        {
            var clone = new GameObject(prefabName + "(Clone)");
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.AddComponent<PhotonView>();
            return clone;
        }

        // With one client, destroying this copy removes the object for every player.
        public static void Destroy(GameObject targetGo) => UnityEngine.Object.Destroy(targetGo);

        static void Join(Room room)
        {
            room.PlayerCount++;
            CurrentRoom = room;
        }

        static void Callbacks(Action<MonoBehaviourPunCallbacks> send) => Host.Live<MonoBehaviourPunCallbacks>().ForEach(send);

        internal static void Reset()
        {
            rooms.Clear();
            CurrentRoom = null;
            AutomaticallySyncScene = false;
        }
    }
}

namespace ExitGames.Client.Photon
{
    // Photon's own hashtable; the scripts only alias it.
    public class Hashtable : System.Collections.Generic.Dictionary<object, object> { }
}
