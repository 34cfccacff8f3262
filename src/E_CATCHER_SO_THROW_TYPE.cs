//===================================================
//기능					:	포수삼진공종결타입
//최초작성일			:	2015.06.09
//특이사항				:	없음.
//최종수정일			:	2015.06.09
//===================================================
public enum E_CATCHER_SO_THROW_TYPE
{
	None,

	/// <summary>
	/// The throw targets start at 100, so TO_P is 101 and TO_3B is 102. None stays 0.
	/// </summary>
	TO_1B = 100,
	TO_P,
	TO_3B,
}
