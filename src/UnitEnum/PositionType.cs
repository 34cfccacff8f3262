using UnityEngine;

namespace UnitEnum
{
    /// <summary>
    /// 포지션 구분 (라인업/메인)
    /// </summary>
    public enum PositionType
    {
        /// <summary>
        /// LineupPos is 0, so a default value means the lineup position.
        /// </summary>
        LineupPos,			// 라인업 포지션
        MainPos,			// 메인 포지션
    }
}
