//===================================================
//기능					:	심판 인덱스 번호
//최초작성일			:	2015.05.30
//특이사항				:	없음.
//최종수정일			:	2015.06.09
//===================================================
public enum E_PARAMETER_JUDGE
{
	/// <summary>
	/// Values run 0 to 12 in declaration order, so inserting a member shifts those after it.
	/// </summary>
	tSO,
	tStrike,
	tBall,
	tFoul,
	tHit,

	tOut_Normal,
	tOut_Dynamic,

	tSafe_Normal,
	tSafe_Dynamic,

	tMove,
	bMoveComplete,
	bThrow,
	bLeft
}
