//===================================================
//기능					:	수비 이나 상황 종료 타입
//최초작성일			:	2015.06.10
//특이사항				:	없음.
//최종수정일			:	2015.06.10
//===================================================
public enum E_END_SITUATION_TYPE
{
	/// <summary>
	/// Values are implicit: None is 0, D_JOY_1 is 5, FB_THROW is 10 and RUN is 13.
	/// </summary>
	None,						// 평타칠때(뒤돌기, 세이프, 방심)

	TURN_BACK,					// 뒤돌기

	FB_CATCH_INNING_END_1,		// 탈력캐치(포핸드 90도)
	FB_CATCH_INNING_END_2,		// 탈력캐치(포핸드 180도)
	FB_CATCH_INNING_END_3,		// 탈력캐치(백핸드 90도)

	D_JOY_1,					// 수비 기쁨1(180도)

	D_JOY_2,					// 수비 기쁨2(포핸드 90도)
	D_JOY_3,					// 수비 기쁨3
	D_JOY_4,					// 수비 기쁨4
	D_JOY_5,					// 수비 기쁨5

	FB_THROW,					// 탈력송구

	FB_THROW2,					// backward에서 forward 송구 이어지는 모션			

	WALK							,
	RUN								

}
