// Stand-in for the Steam integration's LobbyData: a lobby by id; lobbies live in this process (metadata, type, members, kick list).
using System.Collections.Generic;
using Steamworks;

namespace HeathenEngineering.SteamworksIntegration
{
    public struct LobbyData
    {
        /// <summary>What Steam's backend would hold for one lobby.</summary>
        internal sealed class Record
        {
            public ELobbyType type;
            public int maxMembers;
            public readonly Dictionary<string, string> metadata = new Dictionary<string, string>();
            public readonly List<ulong> members = new List<ulong>();
            public readonly List<ulong> kickList = new List<ulong>();
        }

        internal const ulong FirstLobbyId = 80000000000000001UL;
        /// <summary>
        /// Lobbies exist only in this process, shared by every LobbyData with the same id; ClearAll
        /// empties them and restarts ids at FirstLobbyId rather than using Steam's own ids.
        /// </summary>
        static readonly Dictionary<ulong, Record> records = new Dictionary<ulong, Record>();
        static ulong nextLobbyId = FirstLobbyId;

        readonly ulong steamId;

        public LobbyData(ulong steamId)
        {
            this.steamId = steamId;
        }

        public static LobbyData Get(ulong steamId) => new LobbyData(steamId);

        public CSteamID SteamId => new CSteamID(steamId);

        Record record => records.TryGetValue(steamId, out Record found) ? found : null;

        /// <summary>Lobby metadata; a missing key (or lobby) reads "", as in Steam. Writes to a lobby that is gone are dropped.</summary>
        public string this[string key]
        {
            get
            {
                Record lobby = record;
                return lobby != null && lobby.metadata.TryGetValue(key, out string value) ? value : "";
            }
            set
            {
                // Any caller may write here, unlike Steam, where only the lobby's owner can set
                // its data, its type or its member limit; this stub has no owner at all.
                Record lobby = record;
                if (lobby != null) lobby.metadata[key] = value ?? "";
            }
        }

        public int MaxMembers
        {
            get => record?.maxMembers ?? 0;
            set
            {
                Record lobby = record;
                if (lobby != null) lobby.maxMembers = value;
            }
        }

        /// <summary>
        /// Given for any lobby, unlike Steam, which gives member counts and lists only for a lobby
        /// the local user is in.
        /// </summary>
        public int MemberCount => record?.members.Count ?? 0;

        public LobbyMemberData[] Members
        {
            get
            {
                Record lobby = record;
                if (lobby == null) return new LobbyMemberData[0];
                LobbyMemberData[] members = new LobbyMemberData[lobby.members.Count];
                for (int i = 0; i < members.Length; i++) members[i] = new LobbyMemberData { lobby = this, user = lobby.members[i] };
                return members;
            }
        }

        public bool SetType(ELobbyType type)
        {
            Record lobby = record;
            if (lobby == null) return false;
            lobby.type = type;
            return true;
        }

        /// <summary>The local user leaves; a lobby left empty is gone, as in Steam.</summary>
        public void Leave()
        {
            Record lobby = record;
            if (lobby == null) return;
            lobby.members.Remove(SteamStandIn.UserId);
            if (lobby.members.Count == 0) records.Remove(steamId);
        }

        /// <summary>Puts the user on the kick list and out of the member list.</summary>
        public void KickMember(CSteamID user)
        {
            Record lobby = record;
            if (lobby == null) return;
            if (!lobby.kickList.Contains(user.m_SteamID)) lobby.kickList.Add(user.m_SteamID);
            lobby.members.Remove(user.m_SteamID);
        }

        public void RemoveFromKickList(CSteamID user)
        {
            record?.kickList.Remove(user.m_SteamID);
        }

        public void ClearKickList()
        {
            record?.kickList.Clear();
        }

        public UserData[] GetKickList()
        {
            Record lobby = record;
            if (lobby == null) return new UserData[0];
            return lobby.kickList.ConvertAll(id => new UserData(id)).ToArray();
        }

        public static implicit operator ulong(LobbyData lobby) => lobby.steamId;
        public static implicit operator LobbyData(ulong steamId) => new LobbyData(steamId);
        public static bool operator ==(LobbyData a, LobbyData b) => a.steamId == b.steamId;
        public static bool operator !=(LobbyData a, LobbyData b) => a.steamId != b.steamId;
        public override bool Equals(object obj) => obj is LobbyData other && other.steamId == steamId;
        public override int GetHashCode() => steamId.GetHashCode();
        public override string ToString() => steamId.ToString();

        /// <summary>A new lobby made by the local user, who is its first member.</summary>
        internal static LobbyData CreateRecord(ELobbyType type, int maxMembers)
        {
            Record lobby = new Record { type = type, maxMembers = maxMembers };
            lobby.members.Add(SteamStandIn.UserId);
            ulong id = nextLobbyId++;
            records.Add(id, lobby);
            return new LobbyData(id);
        }

        /// <summary>The local user enters the lobby, or the reason Steam would refuse it.</summary>
        internal EChatRoomEnterResponse EnterRecord()
        {
            Record lobby = record;
            if (lobby == null) return EChatRoomEnterResponse.k_EChatRoomEnterResponseDoesntExist;
            if (lobby.kickList.Contains(SteamStandIn.UserId)) return EChatRoomEnterResponse.k_EChatRoomEnterResponseBanned;
            if (lobby.members.Contains(SteamStandIn.UserId)) return EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess;
            if (lobby.maxMembers > 0 && lobby.members.Count >= lobby.maxMembers) return EChatRoomEnterResponse.k_EChatRoomEnterResponseFull;
            lobby.members.Add(SteamStandIn.UserId);
            return EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess;
        }

        internal bool Exists => records.ContainsKey(steamId);

        /// <summary>The lobbies a search finds: public ones, in creation order.</summary>
        internal static LobbyData[] FindPublic()
        {
            // Every public lobby comes back, with none of Steam's search filters applied.
            List<LobbyData> found = new List<LobbyData>();
            foreach (KeyValuePair<ulong, Record> pair in records)
            {
                if (pair.Value.type == ELobbyType.k_ELobbyTypePublic) found.Add(new LobbyData(pair.Key));
            }
            found.Sort((a, b) => a.steamId.CompareTo(b.steamId));
            return found.ToArray();
        }

        internal static void ClearAll()
        {
            records.Clear();
            nextLobbyId = FirstLobbyId;
        }
    }
}
