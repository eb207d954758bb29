// Stand-in for UNet's NetworkManager, in one process. It keeps its object across scene loads.
// StartHost: server and client run, onlineScene loads, OnStartServer runs on the scene's network
// objects and playerPrefab is spawned as the local player. StartClient: a client towards
// networkAddress, which waits, since no other process is reached. StopHost/StopClient stop what runs,
// then load offlineScene unless it is already loaded. The OnMatch* callbacks host, join or list.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Networking.Match;

namespace UnityEngine.Networking
{
    public class NetworkManager : MonoBehaviour
    {
        public string onlineScene = "";
        public string offlineScene = "";
        public GameObject playerPrefab;
        public int maxConnections = 4;
        public string networkAddress = "localhost";
        public string matchName = "default";
        public NetworkMatch matchMaker;
        public List<MatchInfoSnapshot> matches;
        MatchInfo matchInfo;

        internal override void OnAttach() { DontDestroyOnLoad(gameObject); }

        public NetworkClient StartHost()
        {
            NetworkServer.active = true;
            NetworkClient.active = true;
            if (!string.IsNullOrEmpty(onlineScene) && onlineScene != Application.loadedLevelName) Application.LoadLevel(onlineScene);
            foreach (var b in Engine.SceneObjects().SelectMany(g => g.GetComponents<NetworkBehaviour>()).ToList()) b.OnStartServer();
            if (playerPrefab != null)
            {
                GameObject player = Instantiate(playerPrefab);
                (player.GetComponent<NetworkIdentity>() ?? player.AddComponent<NetworkIdentity>()).localPlayer = true;
                NetworkServer.Spawn(player);
            }
            return new NetworkClient();
        }

        public NetworkClient StartClient()
        {
            NetworkClient.active = true;
            Debug.Log("Client connecting to " + networkAddress);
            return new NetworkClient();
        }

        public void StopHost()
        {
            if (!NetworkServer.active && !NetworkClient.active) return;
            if (NetworkServer.active && matchInfo != null) NetworkMatch.Remove(matchInfo.networkId);
            NetworkServer.active = false;
            NetworkClient.active = false;
            LoadOffline();
        }

        public void StopClient()
        {
            if (!NetworkClient.active) return;
            NetworkClient.active = false;
            LoadOffline();
        }

        void LoadOffline()
        {
            if (!string.IsNullOrEmpty(offlineScene) && offlineScene != Application.loadedLevelName) Application.LoadLevel(offlineScene);
        }

        public void StartMatchMaker()
        {
            if (matchMaker == null) matchMaker = gameObject.AddComponent<NetworkMatch>();
        }

        public virtual void OnMatchCreate(bool success, string extendedInfo, MatchInfo matchInfo)
        {
            if (!success) return;
            this.matchInfo = matchInfo;
            StartHost();
        }

        public virtual void OnMatchJoined(bool success, string extendedInfo, MatchInfo matchInfo)
        {
            if (!success) return;
            this.matchInfo = matchInfo;
            StartClient();
        }

        public virtual void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matchList)
        {
            if (success) matches = matchList;
        }
    }
}
