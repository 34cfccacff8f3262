//===================================================
//기능					:	투수상황타입
//최초작성일			:	2015.05.22
//특이사항				:	없음.
//최종수정일			:	2015.06.04
//===================================================
public enum E_PITCHER_SITUATION
{
	/// <summary>
	/// TOTAL is 7 and includes None.
	/// </summary>
	None,

	Admission,
	Change,
	SO,
	Win,
	Tire,
	HR,

	TOTAL
}
