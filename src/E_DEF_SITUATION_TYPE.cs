//===================================================
//기능					:	수비 상황 정보
//최초작성일			:	2015.06.01
//특이사항				:	없음.
//최종수정일			:	2015.06.01
//===================================================
public enum E_DEF_SITUATION_TYPE
{
	eST_NONE,
	eST_CHANGE_INNING,

	/// <summary>
	/// TOTAL is 2 and counts eST_NONE.
	/// </summary>
	TOTAL
}
