// Stand-in for UNet's NetworkDiscovery (LAN broadcast), in one process: StartAsServer announces this
// host; StartAsClient hears every host announcing in the process and calls OnReceivedBroadcast with
// an address of this machine in UNet's form. A destroyed discovery is neither heard nor hears.
// No packet leaves the machine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Networking
{
    public class NetworkDiscovery : MonoBehaviour
    {
        static readonly List<NetworkDiscovery> announcing = new List<NetworkDiscovery>();
        static readonly List<NetworkDiscovery> listening = new List<NetworkDiscovery>();
        bool initialized;

        public bool showGUI = true;
        public string broadcastData = "HELLO";
        public bool running { get; private set; }

        public bool Initialize()
        {
            initialized = true;
            return true;
        }

        public bool StartAsServer()
        {
            if (!initialized || running) return false;
            running = true;
            announcing.Add(this);
            foreach (var client in listening.ToList()) client.Hear(this);
            return true;
        }

        public bool StartAsClient()
        {
            if (!initialized || running) return false;
            running = true;
            listening.Add(this);
            foreach (var host in announcing.ToList()) Hear(host);
            return true;
        }

        public void StopBroadcast()
        {
            running = false;
            announcing.Remove(this);
            listening.Remove(this);
        }

        public virtual void OnReceivedBroadcast(string fromAddress, string data) { }

        void Hear(NetworkDiscovery host)
        {
            if (running && listening.Contains(this) && !destroyed && !host.destroyed) OnReceivedBroadcast("::ffff:127.0.0.1", host.broadcastData);
        }

        internal static void Clear()
        {
            announcing.Clear();
            listening.Clear();
        }
    }
}
