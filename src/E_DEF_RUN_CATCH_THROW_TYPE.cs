//===================================================
//기능					:	수비 RUN&THROW 정보
//최초작성일			:	2015.06.23
//특이사항				:	없음.
//최종수정일			:	2015.06.23
//===================================================
public enum E_DEF_RUN_CATCH_THROW_TYPE
{
	/// <summary>
	/// Starts at 1, so the members are 1 to 5 and 0 is unnamed.
	/// </summary>
	RUN_CATCH_THROW_FRONT = 1,
	RUN_CATCH_THROW_BACKHAND,
	RUN_CATCH_THROW_FOREHAND,
	RUN_CATCH_THROW_BACKHAND2,
	RUN_CATCH_THROW_FOREHAND2,
}
