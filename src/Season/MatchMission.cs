/*
 * Tracks a match mission as two snapshots: the mission being played and the one before it. A combo
 * count marks success when it is positive. Each ApplyMission call first moves the current snapshot
 * into the previous slot, then stores the new one, so the last two missions are kept.
 */
namespace Season
{
    public class MatchMission
    {
        public struct Info
        {
            public int uID;
            public int level;
            public int goals;
            public int playerID;
            public int currCount;
            public int comboCount;

            /// <summary>
            /// A default Info has uID 0, so it counts as not set.
            /// </summary>
            public bool isValid { get { return ( 0 < this.uID ) ? true : false; } }
        }

        public int comboCount;
        public Info playMission;
        public Info prevMission;

        public bool isSucceeded { get { return ( 0 < comboCount ) ? true : false; } }

        public MatchMission() {
            this.comboCount = 0;
            this.prevMission = new Info();
            this.playMission = new Info();
        }

        public void Clear() {
            this.comboCount = 0;
            this.prevMission = new Info();
            this.playMission = new Info();
        }

        /// <summary>
        /// Info is a struct, so the ref argument is copied into the field. Later changes to the
        /// caller's variable do not reach the stored mission.
        /// </summary>
        public void ApplyMission( ref Info playMission, int comboCount ) {
            this.comboCount = comboCount;
            this.prevMission = this.playMission;
            this.playMission = playMission;
        }

        public void ApplyMission( int uID, int level, int goals, int playerID, int currCount, int comboCount ) {
            Info info = new Info();
            info.uID = uID;
            info.level = level;
            info.goals = goals;
            info.playerID = playerID;
            info.currCount = currCount;
            info.comboCount = comboCount;
            // The same combo count goes into both the snapshot and the class field.
            ApplyMission( ref info, comboCount );
        }
    }
}
