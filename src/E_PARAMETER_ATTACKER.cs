//===================================================
//기능					:	타자 정보
//최초작성일			:	2015.05.21
//최종수정일			:	2015.05.26
//===================================================
public enum E_PARAMETER_ATTACKER
{
	/// <summary>
	/// Members take implicit values from 0 in listed order, so reordering or inserting one shifts
	/// each later value.
	/// </summary>
	nSwingType,
	nHitCancelType,
	bReady,
	bSwing,
	bHit,
	bBunt,
	bHitCancel,
	bRunner,
	nReachType,
	nLeadReturnType,
	bMoveComplete,
	bSteal,
	bStealReady,
	bOut,
	bMoveCast,
	tSlowMove,
	tWalkMove,
	nSituationType,
	nSituationDetailType,
	bChangeInning,
	bTagupCancel,
	tTurn,
	tMove,
	tSituation,
	tBuntHit,
	tHit,
	tLeadReturn,
	tRunCastMove,
	bHRDerby,

	/// <summary>
	/// Value_1 is 29, one above bHRDerby at 28.
	/// </summary>
	Value_1
}
