using UnityEngine;

namespace UnitEnum
{
	/// <summary>
    /// 언어 정의
    /// </summary>
	public enum Language
    {
        English,
        Korean,
        /// <summary>
        /// Max is 2, the language count, and can size a per-language table.
        /// </summary>
        Max,

        // Other names callers use for the same two languages.
        Eng = English,
        ENG = English,
        KOR = Korean,
    }
}
