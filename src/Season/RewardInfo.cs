/*
 * Bundles the expected and provided reward records, both created in the constructor so neither is
 * null afterwards; Clear resets both in place for reuse.
 */
using UnityEngine;

namespace Season
{
    public class RewardInfo
    {
        public ExpectedRewardInfo expectedRewardInfo { get; private set; }
        public ProvidedRewardInfo providedRewardInfo { get; private set; }

        public RewardInfo()
        {
            this.expectedRewardInfo = new ExpectedRewardInfo();
            this.providedRewardInfo = new ProvidedRewardInfo();
        }

        public void Clear()
        {
            this.expectedRewardInfo.Clear();
            this.providedRewardInfo.Clear();
        }
    }
}
