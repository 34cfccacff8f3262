//===================================================
//기능					:	수비 런 시작 타입
//최초작성일			:	2015.07.25
//특이사항				:	없음.
//최종수정일			:	2015.07.25
//===================================================
public enum E_DEF_RUN_START_TYPE
{
	NONE = 0,

	FRONT,
	BACK,
	WATCH_FOREHAND,
	WATCH_BACKHAND,

	BACK_WATCH_FOREHAND,

	BACK_WATCH_BACKHAND,

	/// <summary>
	/// Later members count on from 10, so each *_NORMAL member sits 10 above its match among 1 to
	/// 4: FRONT is 1 and FRONT_NORMAL 11.
	/// </summary>
	NORMALSPEED_START = 10,
	FRONT_NORMAL,
	BACK_NORMAL,
	WATCH_FOREHAND_NORMAL,
	WATCH_BACKHAND_NORMAL,

	FRONT_LESS_TRANSITION = 20,
	
	SUPER_SLOW = 30,
	
	INSTANT_FAST = 100,	
	INSTANT_NORMAL = 101,

	WALK = 200,
	WALK_SLOW = 201,

	SIDESTEP_FOREHAND = 300,	
	SIDESTEP_BACKHAND = 301,	
}
