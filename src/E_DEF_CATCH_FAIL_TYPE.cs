//===================================================
//기능					:	수비 캐치실패 정보
//최초작성일			:	2015.07.16
//특이사항				:	없음.
//최종수정일			:	2015.07.17
//===================================================
public enum E_DEF_CATCH_FAIL_TYPE
{
	/// <summary>
	/// Values are explicit and run from 1 to 11 without gaps; no member is 0, so a default field
	/// holds a value with no name.
	/// </summary>
	RUN_CATCH_FAIL_FOREHAND		= 1,
	RUN_CATCH_FAIL_BACKHAND		= 2,
	JUMP_CATCH_FAIL_FRONT		= 3,
	JUMP_CATCH_FAIL_FOREHAND	= 4,
	JUMP_CATCH_FAIL_BACKHAND	= 5,
	SLIDNG_CATCH_FAIL			= 6,
	DIVING_CATCH_FAIL_FOREHAND	= 7,
	DIVING_CATCH_FAIL_BACKHAND	= 8,
	FENSE_FAIL1					= 9,
	FENSE_FAIL2					= 10,
	FENSE_STOP					= 11,
}
