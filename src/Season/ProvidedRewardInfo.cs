using System.Collections.Generic;

namespace Season
{
    /// <summary>
    /// 시즌 보상: what the server gave at the season's end (A_SEASON_REWARD): the reward points
    /// of the MVP, the final rank, the golden gloves and the records, and the items.
    /// </summary>
    public class ProvidedRewardInfo
    {
        public int seasonMVP;
        public int seasonRank;
        public int goldenGlove;
        public int playerRecord;
        public List<ItemUnit> rewardItems { get; private set; }

        public ProvidedRewardInfo()
        {
            rewardItems = new List<ItemUnit>();
        }

        public void Clear()
        {
            seasonMVP = 0;
            seasonRank = 0;
            goldenGlove = 0;
            playerRecord = 0;
            rewardItems.Clear();
        }

        public override string ToString()
        {
            return string.Format("mvp({0}) rank({1}) goldenGlove({2}) record({3}) items({4})",
                seasonMVP, seasonRank, goldenGlove, playerRecord, rewardItems.Count);
        }
    }
}
