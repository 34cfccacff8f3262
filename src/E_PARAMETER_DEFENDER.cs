//===================================================
//기능					:	수비 정보
//최초작성일			:	2015.05.21
//특이사항				:	없음.
//최종수정일			:	2015.06.30
//===================================================
public enum E_PARAMETER_DEFENDER
{
	nCommonType,
	nCommonDetailType,
	bSituation,
	bPitcherThrow,
	bPitcherHold,
	bHit,
	nPitcherThrowType,
	bPitcherDefense,
	bCatcherCatch,
	bCatcherCatchCast,
	bCatcherCatchEnd,
	tSituationP,
	tSituationC,
	tSituationD,
	bHomerunDerbyMode,

	/// <summary>
	/// TOTAL equals 15, the number of members above it, because they take the values 0 to 14 in
	/// order without gaps.
	/// </summary>
	TOTAL
}
