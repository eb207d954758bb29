// Stand-in for Unity's UNet high-level API, run inside one process: NetworkIdentity,
// NetworkBehaviour (isServer while this process hosts, isClient while it runs a client,
// isLocalPlayer on the player this process's NetworkManager spawned), the SyncVar/Command/ClientRpc
// markers (a command or an RPC runs at once on the host), NetworkServer.Spawn and NetworkClient.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Field)] public class SyncVarAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class CommandAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ClientRpcAttribute : Attribute { }

    public class NetworkIdentity : MonoBehaviour
    {
        internal bool localPlayer;
        public bool isClient { get { return NetworkClient.active; } }
        public bool isLocalPlayer { get { return localPlayer; } }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        uint dirtyBits;

        public bool isServer { get { return NetworkServer.active; } }
        public bool isClient { get { return NetworkClient.active; } }
        public bool isLocalPlayer { get { var id = GetComponent<NetworkIdentity>(); return id != null && id.isLocalPlayer; } }
        protected uint syncVarDirtyBits { get { return dirtyBits; } }

        protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit)
        {
            if (!EqualityComparer<T>.Default.Equals(value, fieldValue)) dirtyBits |= dirtyBit;
            fieldValue = value;
        }

        public virtual void OnStartServer() { }
        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
    }

    public static class NetworkServer
    {
        public static bool active { get; internal set; }

        public static void Spawn(GameObject obj)
        {
            foreach (var b in obj.GetComponents<NetworkBehaviour>()) b.OnStartServer();
        }
    }

    public class NetworkClient
    {
        public static bool active { get; internal set; }
    }
}
