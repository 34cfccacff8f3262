//===================================================
//기능					:	달리다 정지 타입
//최초작성일			:	2015.06.15
//특이사항				:	없음.
//최종수정일			:	2015.07.25
//===================================================
public enum E_DEF_RUN_STOP_TYPE
{
	//---------------릴레이 안함-------------
	//기존타입
	NORMAL_STOP = 1,
	/// <summary>
	/// All values are explicit; 11, 12 and 15 to 19 have no member.
	/// </summary>
	NORMAL_SLOW_STOP = 2,
	//현재 쓰고있는 애들
	STOP_END_SITUATION = 3,
	STOP_INNING_END_RUN = 4,
	STOP_INNING_END_RUN2 = 5,
	STOP_INNING_END_RUN3 = 6,
	STOP_INNING_END_CEREMONY = 7,
	STOP_INNING_END_CEREMONY2 = 8,
	STOP_INNING_END_CEREMONY3 = 9,
	STOP_INNING_END_CEREMONY4 = 10,
	//---------------릴레이 ON-------------
	//뒤의 스탑모션 변경
	FAST_STOP_BACKHAND = 13,
	FAST_STOP_FOREHAND = 14,
	INSTANT_STOP = 20,
	INSTANT_STOP_READY = 21,
	SLOW_STOP = 22,
	BASE_CLEAR	=30,		// 누화
	/// <summary>
	/// The existing comment forbids using this value for ball defense.
	/// </summary>
	REACH_BASE	=31,		// 송구 슬라이딩. 공수비 쓰지 말아주세요.
	//펜스 스탑 모션 추가
	FENCE_PLAY_STOP_FOREHAND = 40,
	FENCE_PLAY_STOP_BACKHAND = 41,
}
