/*
 * Keeps one PlayerPosRanking per distinct league value found among the manager's teams, and
 * forwards clear and refresh calls to each of them in creation order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    public class PlayerPosRankingEx
    {
        private List<PlayerPosRanking> posRankings;
        //------------------------------------------------------

        public PlayerPosRankingEx(int capacity = 0)
        {
            // The capacity is at least 1, so a request of 0 or below still builds a usable list.
            posRankings = new List<PlayerPosRanking>(Mathf.Max(1, capacity));
        }

        public void Init(TeamManager tMgr)
        {
            foreach (var team in tMgr.teams)
            {
                // Rankings already present are reused, so a repeat Init adds only new leagues and
                // does not re-run Init on existing ones.
                var key = GetPosRanking(team.league);
                if (key == null)
                {
                    //初回リーグ作成
                    key = new PlayerPosRanking(team.league);
                    // Each ranking gets the whole manager and filters teams by its own league when
                    // it refreshes.
                    key.Init(tMgr);
                    posRankings.Add(key);
                }
            }
        }

        public void Clear()
        {
            for (int i = 0; i < posRankings.Count; ++i)
            {
                posRankings[i].Clear();
            }
            posRankings.Clear();
        }

        public void ClearPlayerPosList()
        {
            for (int i = 0; i < posRankings.Count; ++i)
            {
                posRankings[i].ClearPlayerPosList();
            }
        }

        public void RefreshPlayerPosRanking(bool isForce = false)
        {
            for (int i = 0; i < posRankings.Count; ++i)
            {
                // Only isForce is passed, so these rankings are built without the all-star
                // positions.
                posRankings[i].RefreshPlayerPosRanking(isForce);
            }
        }

        public PlayerPosRanking GetPosRanking(int league)
        {
            for (int i = 0; i < posRankings.Count; ++i)
            {
                if (posRankings[i].league == league)
                    return posRankings[i];
            }
            return null;
        }
    }
}
