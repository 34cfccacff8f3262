using UnityEngine;
using Season;

namespace Match
{
    /// <summary>
    /// 클럽 이변타선 플레이 모듈
    /// </summary>
    public class ClubOccupyPlayModule : SinglePlayModule
    {
        /// <summary>
        /// 모듈 타입
        /// </summary>
        public override PlayModuleType GetModuleType() { return PlayModuleType.ClubOccupy; }
    }
}
