//===================================================
//기능					:	수비상황타입
//최초작성일			:	2015.06.09
//특이사항				:	없음.
//최종수정일			:	2015.06.09
//===================================================
public enum E_DEFENDER_SITUATION
{
	None,

	/// <summary>
	/// Only two values: 0 means no situation and 1 means Change.
	/// </summary>
	Change
}
