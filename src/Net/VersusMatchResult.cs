using System;

namespace Net
{
    /// <summary>
    /// 대전 결과 (E_MATCH_GAME_RESULT): the result byte, the reward, the versus info it was applied
    /// to, and how long the match took.
    /// </summary>
    public class VersusMatchResult
    {
        public byte result;
        public Match.GameReward rewardInfo;
        public VersusInfo vsInfo;
        public TimeSpan playTime { get; private set; }

        /// <summary>
        /// The match's start and end as the server sends them (OLE Automation dates).
        /// </summary>
        public void SetPlayTime(double begin, double end)
        {
            playTime = DateTime.FromOADate(end) - DateTime.FromOADate(begin);
        }
    }
}
