using UnityEngine;

namespace VersusMode
{
	public enum ModeMoveType
	{
		/// <summary>
		/// Action comes first, like eModeType.Action, but the two enums are separate types.
		/// </summary>
		Action, // 액션 진입
		Simul, // 시뮬 진입
		Friendly, 
	    HallofFame,
	}

	// Page 클래스에서 고유한 Refresh 로직을 호출하기 위해서 사용
	public interface IRefresh
	{
		/// <summary>
		/// Refresh and Adjust are separate calls, so an implementer must provide both.
		/// </summary>
		void Refresh();
		void Adjust();
	}
}
