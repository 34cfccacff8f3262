using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    /// <summary>
    /// 예상 보상: the reward points the user's team stands to get for its players' awards as they
    /// stand now, each floored after the season level's rate, as the result pages reckon them.
    /// </summary>
    public class ExpectedRewardInfo
    {
        public int goldenGlove;
        public int playerRecord;

        public void Clear()
        {
            goldenGlove = 0;
            playerRecord = 0;
        }

        public void RefreshRewardInfo(SeasonManager seasonMgr)
        {
            Clear();

            float costRate = Season.Utility.GetSeasonDifficultRewardCostRate(seasonMgr.seasonSetInfo.seasonLevel);
            List<PlayerAwardInfo> infos;
            if (seasonMgr.playerAwardMgr.GatherGoldenGloveOfTeam(seasonMgr.userTeamID, out infos))
                goldenGlove = GetPoints(infos, costRate);
            if (seasonMgr.playerAwardMgr.GatherAwardBattersOfTeam(seasonMgr.userTeamID, out infos))
                playerRecord += GetPoints(infos, costRate);
            if (seasonMgr.playerAwardMgr.GatherAwardPitchersOfTeam(seasonMgr.userTeamID, out infos))
                playerRecord += GetPoints(infos, costRate);
        }

        static int GetPoints(List<PlayerAwardInfo> infos, float costRate)
        {
            int points = 0;
            foreach (PlayerAwardInfo info in infos)
                points += Mathf.FloorToInt(Season.Utility.GetPlayerRewardPoint(info.type, info.ranking) * costRate);
            return points;
        }
    }
}
