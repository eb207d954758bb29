// Stand-in for Unity's matchmaker service (UnityEngine.Networking.Match) and its NetworkID type:
// the service runs in this process and keeps its matches in memory; answers come at once.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Types
{
    public enum NetworkID : ulong { Invalid = ulong.MaxValue }
}

namespace UnityEngine.Networking.Match
{
    public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

    public class MatchInfo
    {
        /// <summary>
        /// Holds only the network id. Unity's MatchInfo also carries the host's address, port and
        /// access token.
        /// </summary>
        public NetworkID networkId;
    }

    public class MatchInfoSnapshot
    {
        public string name;
        public int currentSize;
        public int maxSize;
        public NetworkID networkId;
        internal bool advertise;
        internal string password;
        internal int domain;
    }

    public class NetworkMatch : MonoBehaviour
    {
        static readonly List<MatchInfoSnapshot> service = new List<MatchInfoSnapshot>();
        static ulong lastId;

        public void CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress,
                                string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            if (string.IsNullOrEmpty(matchName) || matchSize < 1)
            {
                callback(false, "Invalid match name or size", null);
                return;
            }
            var m = new MatchInfoSnapshot { name = matchName, currentSize = 1, maxSize = (int)matchSize, networkId = (NetworkID)(++lastId),
                                            advertise = matchAdvertise, password = matchPassword ?? "", domain = requestDomain };
            service.Add(m);
            callback(true, "", new MatchInfo { networkId = m.networkId });
        }

        public void JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress,
                              int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            MatchInfoSnapshot m = service.FirstOrDefault(x => x.networkId == netId && x.domain == requestDomain);
            if (m == null) callback(false, "Match not found", null);
            else if (m.currentSize >= m.maxSize) callback(false, "Match is full", null);
            else if (m.password != (matchPassword ?? "")) callback(false, "Wrong password", null);
            else
            {
                // Only joining changes currentSize. This stub has no DropConnection or
                // DestroyMatch, unlike Unity's NetworkMatch, so a match that fills up stays full
                // until the host's NetworkManager removes it.
                m.currentSize++;
                callback(true, "", new MatchInfo { networkId = m.networkId });
            }
        }

        public void ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults,
                                int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
        {
            var found = service.Where(m => m.advertise && m.domain == requestDomain && m.name.Contains(matchNameFilter ?? "")
                                           && !(filterOutPrivateMatchesFromResults && m.password != ""))
                               .Skip(startPageNumber * resultPageSize).Take(resultPageSize)
                               .Select(m => new MatchInfoSnapshot { name = m.name, currentSize = m.currentSize, maxSize = m.maxSize,
                                                                      networkId = m.networkId }).ToList();
            callback(true, "", found);
        }

        internal static void Remove(NetworkID netId) { service.RemoveAll(m => m.networkId == netId); }
        internal static void Clear() { service.Clear(); lastId = 0; }
    }
}
