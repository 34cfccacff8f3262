//===================================================
//기능					:	수비 애니메이터 트리거 
//최초작성일			:	2015.05.25
//특이사항				:	없음.
//최종수정일			:	2015.07.17
//===================================================
public enum E_DEF_ANIMATOR_TRIGGER
{
	/// <summary>
	/// Triggers are numbered 0 to 23 in declaration order.
	/// </summary>
	Wait,
	
	StartTurn,
	Ready,
	
	StartRun,
	StartStep,
	
	StopRun,
	
	StartCatch,
	StartThrow,
	
	WaitBaseCatch,
	StartBaseCatch,
	StartBaseTagWait,
	StartBaseTag,
	TouchBase,
	
	RunCatchThrow,
	
	// 투수
	PitcherWait,
	StartPitcherHold,

	StartStealSituation,
	StartPitcherLookHitBall,	// 투수 보기

	// 수비
	StartCatchFail,
	
	ThrowReady,
	
	StartCheckRunner,
	
	SituationEnd,
	
	StartTagCatchWait,
	
	LookHitBall,	// 수비 보기

	/// <summary>
	/// Max is 24 and counts every trigger above it.
	/// </summary>
	Max
}
