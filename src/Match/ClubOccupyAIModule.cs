using UnityEngine;
using Season;

namespace Match
{
    /// <summary>
    /// 클럽 이변타선 AI 모듈
    /// </summary>
    public class ClubOccupyAIModule : SingleAIPlayModule
    {
        /// <summary>
        /// Only the module type differs from the single-player AI module it extends.
        /// </summary>
        public override PlayModuleType GetModuleType() { return PlayModuleType.ClubOccupyAI; }
    }
}
