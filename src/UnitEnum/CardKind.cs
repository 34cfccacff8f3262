using UnityEngine;

namespace UnitEnum
{
    public enum CardKind
    {
        /// <summary>
        /// Values are pinned, so each kind keeps its number if the list is reordered.
        /// </summary>
        FrontCard = 0,		// 정면 → 강화 성공실패구분, 활성화 비활성화	
        BackCard = 1,		// 뒷면 → 스피드
        SmallCard = 2,		// 꾸미기용
    }
}
