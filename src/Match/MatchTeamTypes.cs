using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// One substitution: the player coming in and the one going out.
    /// </summary>
    public class ChangeData
    {
        public int inPlayerID;
        public int outPlayerID;

        public ChangeData(int inPlayerID, int outPlayerID)
        {
            this.inPlayerID = inPlayerID;
            this.outPlayerID = outPlayerID;
        }
    }

    /// <summary>
    /// A roster index (batting order or pitching staff); None is no slot.
    /// </summary>
    public enum LineupIndex
    {
        None = -1,
        MaxCount = LineupCountDefine.TotalBatterCountEx,
    }

    /// <summary>
    /// Whose penalty the interface shows (gameInterface.paneltyType); MyTeam puts the user in view
    /// mode, as the server's penalty 2 does.
    /// </summary>
    public enum PaneltyType : byte
    {
        None = 0,
        MyTeam = 2,
    }

    /// <summary>
    /// A player's place in the match lineup: his batting slot and fielding position, and his
    /// pitching slot and position. Slots below the starting counts (9 batters, 5 pitchers) are the
    /// lineup; those above are the bench.
    /// </summary>
    public class LineupData
    {
        public PlayerPosition batter_pos;
        public int batter_idx;
        public PlayerPosition pitcher_pos;
        public int pitcher_idx;

        public LineupData(PlayerBase player)
        {
            batter_pos = player.batterPosition;
            batter_idx = player.batterIndex;
            pitcher_pos = player.pitcherPosition;
            pitcher_idx = player.pitcherIndex;
        }

        public bool IsPitcherPosition()
        {
            return 0 <= pitcher_idx;
        }

        public bool IsSubPosition()
        {
            if (IsPitcherPosition())
                return (int)LineupCountDefine.PitcherLineupCount <= pitcher_idx;
            return (int)LineupCountDefine.BatterLineupCount <= batter_idx;
        }

        /// <summary>
        /// The incoming batter takes the outgoing one's batting slot and position.
        /// </summary>
        public static void SwapPlayer(LineupData a, LineupData b)
        {
            Swap(ref a.batter_idx, ref b.batter_idx);
            Swap(ref a.batter_pos, ref b.batter_pos);
        }

        /// <summary>
        /// The incoming pitcher takes the outgoing one's pitching slot, and his batting slot.
        /// </summary>
        public static void SwapPitcher(LineupData a, LineupData b)
        {
            Swap(ref a.pitcher_idx, ref b.pitcher_idx);
            Swap(ref a.pitcher_pos, ref b.pitcher_pos);
            SwapPlayer(a, b);
        }

        /// <summary>
        /// Two players trade fielding positions and keep their batting slots.
        /// </summary>
        public static void SwapDefensePosition(LineupData a, LineupData b)
        {
            Swap(ref a.batter_pos, ref b.batter_pos);
        }

        static void Swap<T>(ref T a, ref T b)
        {
            T t = a;
            a = b;
            b = t;
        }
    }

    /// <summary>
    /// A team as the match is set up with it: who plays it, its players (by batting and pitching
    /// slot), its starting pitcher's slot, deck, synergies and uniforms.
    /// </summary>
    public class TeamInfo
    {
        public bool bPlay;
        public int userCode;
        public UserInfo userInfo;
        public string teamName;
        public FieldType fieldType;
        public int teamID;
        public int teamNo;
        public int countryCode;
        public PlayerBase[] players;
        public int starter;

        public TeamDeck.IDs teamDeckIDs;
        public Synergy.IDs synergyIDs;

        public int teamUniformID;
        public int awayUniformID;
        public int homeUniformID;

        public bool isUserTeam { get { return bPlay; } }

        public PlayerBase startPitcher
        {
            get
            {
                if (players != null)
                {
                    foreach (PlayerBase player in players)
                    {
                        if (player != null && player.pitcherIndex == starter)
                            return player;
                    }
                }
                return null;
            }
        }

        public int startPitcherID { get { PlayerBase p = startPitcher; return p != null ? p.playerID : 0; } }

        /// <summary>
        /// Batting slots in use: one past the highest.
        /// </summary>
        public int batterCount { get { return SlotCount(false); } }
        public int pitcherCount { get { return SlotCount(true); } }

        int SlotCount(bool isPitcher)
        {
            int count = 0;
            if (players != null)
            {
                foreach (PlayerBase player in players)
                {
                    if (player != null)
                        count = System.Math.Max(count, (isPitcher ? player.pitcherIndex : player.batterIndex) + 1);
                }
            }
            return count;
        }

        public PlayerBase FindPlayer(int uniqueID)
        {
            if (players != null)
            {
                foreach (PlayerBase player in players)
                {
                    if (player != null && player.uniqueID == uniqueID)
                        return player;
                }
            }
            return null;
        }

        /// <summary>
        /// The starting nine in batting order.
        /// </summary>
        public List<PlayerBase> GetLineupBatters()
        {
            return GetLineup(false, (int)LineupCountDefine.BatterLineupCount);
        }

        /// <summary>
        /// The starting rotation in order.
        /// </summary>
        public List<PlayerBase> GetLineupPitchers()
        {
            return GetLineup(true, (int)LineupCountDefine.PitcherLineupCount);
        }

        List<PlayerBase> GetLineup(bool isPitcher, int count)
        {
            List<PlayerBase> list = new List<PlayerBase>(count);
            for (int idx = 0; idx < count; ++idx)
            {
                if (players == null)
                    break;
                foreach (PlayerBase player in players)
                {
                    if (player != null && (isPitcher ? player.pitcherIndex : player.batterIndex) == idx)
                    {
                        list.Add(player);
                        break;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The mean overall of the lineup pitchers or batters.
        /// </summary>
        public float GetLineupTotalOverall(bool isPitcher)
        {
            List<PlayerBase> list = isPitcher ? GetLineupPitchers() : GetLineupBatters();
            if (list.Count == 0)
                return 0f;

            float sum = 0f;
            foreach (PlayerBase player in list)
                sum += player.overall;
            return sum / list.Count;
        }

        /// <summary>
        /// The team's overall: the mean of the pitchers' and the batters' means.
        /// </summary>
        public int GetLineupTotalOverall()
        {
            return (int)((GetLineupTotalOverall(true) + GetLineupTotalOverall(false)) / 2f);
        }
    }
}
