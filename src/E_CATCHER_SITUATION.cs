//===================================================
//기능					:	포수상황타입
//최초작성일			:	2015.06.09
//특이사항				:	없음.
//최종수정일			:	2015.06.09
//===================================================
public enum E_CATCHER_SITUATION
{
	None,

	Win,
	Change,
	So,
	Rest,
	IBB,

	/// <summary>
	/// TOTAL is 6 and includes None.
	/// </summary>
	TOTAL
}
