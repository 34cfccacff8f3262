//===================================================
//기능					:	수비 STEP 정보
//최초작성일			:	2015.06.08
//특이사항				:	없음.
//최종수정일			:	2015.07.24
//===================================================
public enum E_DEF_STEP_TYPE
{
	STEP_FRONT				= 1,
	STEP_BACK_FOREHAND		= 2,
	STEP_BACK_BACKHAND		= 3,
	/// <summary>
	/// The first three stop variants sit 3 above their moving step (1→4, 2→5, 3→6); the forehand
	/// and backhand ones sit 1 above (8→9, 10→11).
	/// </summary>
	STEP_FRONT_STOP			= 4,
	STEP_BACK_FOREHAND_STOP	= 5,
	STEP_BACK_BACKHAND_STOP	= 6,
	STAND_WAIT				= 7,
	STEP_FOREHAND			= 8,
	STEP_FOREHAND_STOP		= 9,
	STEP_BACKHAND			= 10,
	STEP_BACKHAND_STOP		= 11,
	STEP_BACK				= 12,

	STEP_AROUND				= 20,
	STEP_WAIT				= 21,	

	CALL_PLAY1				= 30,

	CALL_PLAY2				= 31
}
