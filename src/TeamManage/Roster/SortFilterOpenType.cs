using UnityEngine;

namespace TeamManage.Roster
{
    /// <summary>
	/// 로스터 정렬, 필터 타입 구분
	/// </summary>
	public enum SortFilterOpenType
    {
        /// <summary>
        /// Separate from the Equip enum with the same names.
        /// </summary>
        SortType,
        FilterType,
    }
}
