using UnityEngine;
using Season;

namespace Match
{
    /// <summary>
    /// 클럽 이변타선 뷰 모듈
    /// </summary>
    public class ClubOccupyViewModule : SingleViewPlayModule
    {
        /// <summary>
        /// Only the module type differs from the single-player view module it extends.
        /// </summary>
        public override PlayModuleType GetModuleType() { return PlayModuleType.ClubOccupyView; }
    }
}
