/*
 * Keeps per-player stat units and position arrays for the away and home teams, keyed by player id.
 * SetStat builds a player's StatUnit from the player table on first write and then updates it.
 * Reads return 0 or -1 for players never written.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class StatForceData : IForce
    {
        public bool isHomeAdjust = false;
        public bool isAwayAdjust = false;

        private bool isStart = false;

        public Dictionary<int, StatUnit> awayStatData = new Dictionary<int, StatUnit>();
        public Dictionary<int, StatUnit> homeStatData = new Dictionary<int, StatUnit>();

        public Dictionary<int, int[]> awayPosition = new Dictionary<int, int[]>();
        public Dictionary<int, int[]> homePosition = new Dictionary<int, int[]>();

        public StatForceData()
        {

        }

        public void Reset()
        {
            if (awayStatData != null)
                awayStatData.Clear();

            if (homeStatData != null)
                homeStatData.Clear();

            isHomeAdjust = false;
            isAwayAdjust = false;

            isStart = false;

            awayPosition.Clear();
            homePosition.Clear();
        }

        /// <summary>
        /// Ids of 0 or below are ignored. The first write for an id builds its StatUnit from
        /// PlayerTBL and adds it, and later writes update that same unit.
        /// </summary>
        public void SetStat(int playerID, PlayerAddStat stat, int value, bool bAway)
        {
            if (playerID <= 0)
                return;

            if (bAway)
            {
                StatUnit awayPlayerStatData;

                if (awayStatData.TryGetValue(playerID, out awayPlayerStatData) == false)
                {
                    awayPlayerStatData = StatUnit.Build(PlayerTBL.GetData(playerID));
                    awayStatData.Add(playerID, awayPlayerStatData);
                }

                awayPlayerStatData.Set(stat, value);
            }
            else
            {
                StatUnit homePlayerStatData;

                if (homeStatData.TryGetValue(playerID, out homePlayerStatData) == false)
                {
                    homePlayerStatData = StatUnit.Build(PlayerTBL.GetData(playerID));
                    homeStatData.Add(playerID, homePlayerStatData);
                }

                homePlayerStatData.Set(stat, value);
            }
        }

        /// <summary>
        /// There is no id check here. Ids never written, including every non-positive id, return 0.
        /// </summary>
        public float GetStat(int playerID, PlayerAddStat stat, bool bAway)
        {
            StatUnit playerStatData;

            if (bAway)
            {
                if (awayStatData.TryGetValue(playerID, out playerStatData) == false)
                    return 0;

                return playerStatData.Get(stat);
            }
            else
            {
                if (homeStatData.TryGetValue(playerID, out playerStatData) == false)
                    return 0;

                return playerStatData.Get(stat);
            }

        }

        /// <summary>
        /// The first array stored for an id is kept and later calls for that id are ignored. The
        /// array reference itself is stored, not a copy.
        /// </summary>
        public void SetPosition(int playerID, bool bAway, int[] position)
        {
            if (playerID <= 0)
                return;

            if (bAway)
            {
                if (awayPosition.TryGetValue(playerID, out _) == false)
                {
                    awayPosition.Add(playerID, position);
                }
            }
            else
            {
                if (homePosition.TryGetValue(playerID, out _) == false)
                {
                    homePosition.Add(playerID, position);
                }
            }

        }


        /// <summary>
        /// Returns -1 for an unknown id. For a known id, position indexes the stored array
        /// directly, so an index outside it throws IndexOutOfRangeException.
        /// </summary>
        public int GetPosition(int playerID, int position, bool bAway)
        {
            int[] positionData;

            if (bAway)
            {
                if (awayPosition.TryGetValue(playerID, out positionData) == false)
                    return -1;

                return positionData[position];
            }
            else
            {
                if (homePosition.TryGetValue(playerID, out positionData) == false)
                    return -1;

                return positionData[position];
            }
        }



    }
}
