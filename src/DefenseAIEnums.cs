using UnityEngine;
/// <summary>
/// Members take implicit values counting up from zero in declaration order, so inserting or
/// reordering a member renumbers every member after it.
/// </summary>
public enum DEFENSE_ACTION
{
	/// <summary>
	/// Zero is the default value of this enum, so an unset action reads as eDR_NONE.
	/// </summary>
	eDR_NONE = 0,

	// 사전 대응
	eDR_PITCHER_LOOK_THE_BALL,
	eDR_JUST_LOOK_THE_BALL,
	eDR_GIVEUP,

	// 외야 캐치
	eDR_GIVEUP_BASE,

	eDR_OUTFIELDER_HOMERUN_FOLLOW,
	// 투수 포수 돌진
	eDR_PITCHER_CATCHER_DELAY,

	// 식구 (키식, 슬식, 점식, 파식, 직식)
	eDR_CATCH_FLY_BALL,
	eDR_DIVING_CATCH_FLY_BALL,
	eDR_CATCH_LINEDRIVE_FLY_BALL,
	eDR_JUMP_CATCH			,
	// 땅
	eDR_DIVING_CATCH_GROUND_BALL			,
	eDR_RUNNING_CATCH_GROUND_BALL					,
	eDR_CATCH_LINEDRIVE_GROUND_BALL,
	eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL,

	//------------
	// 식구 트래킹으로 연결
	eDR_DIVING_MISS,
	eDR_JUMP_CATCH_MISS,
	eDR_CATCH_LINEDRIVE_MISS,
	eDR_RUNNING_CATCH_GROUND_BALL_MISS,

	eDR_MUF_FLY_BALL, // 후진 입수

	eDR_FUMBLE_TUNNEL,
	//------------

	// 투수 배업
	eDR_PITCHER_BACKUP,

	// 선행 주자 터치
	eDR_OUTFIELDER_JUST_FOLLOW,		// 선행 주자 터치
	eDR_OUTFIELDER_FENSEPLAY_FOLLOW,

	/// <summary>
	/// eDR_RELAY and eDR_HOME_CUT_MAN sit next to the Relay and CutMan members of
	/// DEFENSE_ACTION_BASE, but the two enums number their members independently.
	/// </summary>
	eDR_RELAY,
	eDR_HOME_CUT_MAN,

	eDR_BASE_FAST_COVER,
	eDR_BASE_FAST_COVER_WITHOUT_DELAY,
	eDR_BASE_COVER_SLOW_DOWN,
	eDR_BASE_REACHING,
	eDR_BASE_REACH_END,
	eDR_BASE_CLEAR,

	eDR_FAST_MOVE_NEAR_BASE,
	eDR_SLOW_MOVE_NEAR_BASE,
	eDR_BASE_ROAMING,
	eDR_ON_BASE,
	eDR_START_TOWARD_BALL, // 주자 접근

	// 펜스
	eDR_FENCE_PLAY_TRACKING,
	eDR_FENCE_PLAY_CATCH,
	eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL,

	eDR_FENCE_JUMP_CATCH,
	eDR_FENCE_JUMP_CATCH_FAIL,
	eDR_FENCE_JUMP_CATCH_GIVEUP,

	// 2-3 수비비 딜레이
	eDR_CATCH_BALL_DELAY_WAIT,	// 캐치 후 backstep, jcatch .. driggering
	eDR_CATCH_BALL_DELAY_STEP,	// 캐치 후 backstep, jcatch .. driggering

	eDR_CATCH_BACKUP,

	eDR_BASE_SLOW_WALK_COVER			,

	eDR_THROW_BALL,
	eDR_THROW_BALL_DELAY_STEP,
	eDR_CATCH_THROW_BALL,
	eDR_MOVE_CATCH_THROW_ERROR_BALL,
	eDR_JUMP_CATCH_THROW_ERROR_BALL,

	eDR_TAG			,
	eDR_BASE_RUN_AND_STEP			,
	eDR_BASE_STEP,
	eDR_BASE_RUN_AND_TAG					,

	// 수비 추가 정보
	eDR_RUN_CATCH_THROW_BALL				,

	eDR_CATCHER_LOOK_THROW_TARGET, // 포수 하이하이
	// 상황 종료
	eDR_SLOW_DOWN,
	eDR_SLOW_DOWN_STOP,
	eDR_END_RETURN,
	eDR_GO_DUGOUT,//3-1 덕아웃

	eDR_1B_SITUATION_END_THROW,
	eDR_1B_CATCH_GO_DUGOUT,

	// 대기 (명령 없이 안정 상태)
	eDR_IDLE,

	// 베이스 커버: 달려가서 잡기 / 태그
	eDR_COVER_BASE_RUN_AND_CATCH = eDR_BASE_RUN_AND_STEP,
	eDR_COVER_BASE_RUN_AND_TAG = eDR_BASE_RUN_AND_TAG,
}

/// <summary>
/// None is 0, Base1 through BaseH are 1 to 4, and Relay and CutMan come after the four bases.
/// </summary>
public enum DEFENSE_ACTION_BASE
{
	None,

	Base1,
	Base2,
	Base3,
	BaseH,
	Relay,
	CutMan
}

/// <summary>
/// None is 0, so the default value of this enum means that no play test type is chosen.
/// </summary>
public enum DEFENSE_PLAY_TEST_TYPE
{
	None,

	FAST_THROW_2B_TO_1B,				// P1_1
	SPIN_THROW_2B_TO_1B,				// P2_2
	SIDE_THROW_2B_TO_1B,				// P2_3
	SIDE_SLIDE_CATCH_2B,				// P2_4
	TURN_JUMP_THROW_SS_TO_1B,			// P3_2
	BACK_STEP_FLY_CATCH_2B,				// P3_3
	DIVING_TURN_THROW_SS_TO_1B,			// P3_4
	SLOW_THROW_1B_TO_P,					// P3_5

	CF_SLIDING_FLY_CATCH,
	LF_SLIDING_FLY_CATCH,
	SS_JUMP_CATCH,
	TOSS_DOUBLE_PLAY,					// P3_1
	SS_HAND_CATCH,						// P1_3
	TURNING_2B_DOUBLE_PLAY, 			// P2_1
	SS_STEP_BASE_DOUBLE_PLAY,			// P1_2
}
public enum DEFENSE_SITUATION
{
	None,
	Pitcher_Hold,
	Runner_Steal,
	In_Play
}

/// <summary>
/// POSSIBLE is 3 and means both outs are possible; it is not a bit combination of the two members
/// before it.
/// </summary>
public enum DOUBLE_PLAY_TRY_LEVEL
{
	NONE,

	FIRST_OUT_POSSIBLE,
	SECOND_OUT_POSSIBLE,
	POSSIBLE, // 둘다

}
