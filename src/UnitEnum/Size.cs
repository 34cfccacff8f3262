using UnityEngine;

namespace UnitEnum
{
	/// <summary>
	/// 사이즈 구분
	/// </summary>
	public enum Size
	{
		/// <summary>
		/// Values rise with size, so Small &lt; Large compares as expected.
		/// </summary>
		Small = 0, // 작게
		Medium, // 중간
		Large, // 크게
	}
}
