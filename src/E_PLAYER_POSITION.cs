//===================================================
//기능					:	선수 포지션
//최초작성일			:	2016.06.05
//특이사항				:	없음.
//최종수정일			:	2016.06.05
//===================================================
public enum E_PLAYER_POSITION
{
	ePP_NONE = 0,

	ePP_P,
	ePP_C,
	ePP_1B,
	ePP_2B,
	ePP_3B,
	ePP_SS,
	ePP_LF,
	ePP_CF,
	ePP_RF,

	/// <summary>
	/// An alias of ePP_RF (9), so the range 1 to ePP_DEF_MAX covers the nine fielders; ePP_BATTER
	/// continues at 10.
	/// </summary>
	ePP_DEF_MAX = ePP_RF,

	ePP_BATTER,
	ePP_RUNNER_1B,
	ePP_RUNNER_2B,
	ePP_RUNNER_3B,
	ePP_JUDGE_H,
	ePP_JUDGE_1B,
	ePP_JUDGE_2B,
	ePP_JUDGE_3B,
	ePP_COACH_1B,
	ePP_COACH_3B,

	ePP_RUNNER_TOTAL,

	/// <summary>
	/// ePP_RUNNER_TOTAL is 20 and TOTAL is 21.
	/// </summary>
	TOTAL
}
