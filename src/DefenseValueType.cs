using UnityEngine;

//===================================================
//기능					:	수비 정보
//최초작성일			:	2015.06.01
//특이사항				:	없음.
//최종수정일			:	2015.07.28
//===================================================
public enum DefenseValueType
{
	/// <summary>
	/// Values run 0 to 11 in declaration order, so inserting a member renumbers those after it.
	/// </summary>
	Run,
	Catch,
	Throw,
	Stop,
	Tag,
	
	Ready,
	SlowDown,
	ErrorCatch,
	OnBaseStepMotion,
	OnCatchMotion,
	RunThrowCatch,
	FensePlayDirect
}
