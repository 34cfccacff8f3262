//===================================================
//기능					:	수비 애니메이터 파라메터 
//최초작성일			:	2015.06.09
//특이사항				:	없음.
//최종수정일			:	2015.06.10
//===================================================
public enum E_DEF_ANIMATOR_PARAM
{
# region 공용
	/// <summary>
	/// Members number from 0 in listed order, so TurnType is 0 and StepBlend 22; inserting a member
	/// shifts every later value.
	/// </summary>
	TurnType,
	RunType,
	StepType,
	StopRunType,
	CatchType,
	SpecialCatchEnd,
	CatchFail,
	StepCatch,
	StepCatchEndType,
	ThrowType,
	BaseCatchType,
	TouchBaseType,
	RunCatchThrowType,
	BaseCatchEndMotion,
	JumpCatchThrowBall,
	FastBaseCatch,
	RunBlend,
	SituationEndType,
	ChangeRunToFront, // 반공캐 타입 설정
	TagCatchWaitType,
	LookHitBallType,
	WaitToRestType,
	StepBlend,
#endregion

#region 투수
	/// <summary>
	/// Region directives don't affect numbering, so Pitcher continues from StepBlend as 23 and
	/// Catcher is 24.
	/// </summary>
	Pitcher,
#endregion

#region 포수
	Catcher,
#endregion
}
