using UnityEngine;

namespace TeamManage.Equip
{
    /// <summary>
	/// 장비 정렬, 필터 타입 구분
	/// </summary>
	public enum SortFilterOpenType
    {
        /// <summary>
        /// Values are separate from the Roster enum with the same name, so the two never convert
        /// into each other.
        /// </summary>
        SortType,
        FilterType,
    }
}
