//===================================================
//기능					:	타자상황타입
//최초작성일			:	2015.05.22
//특이사항				:	없음.
//최종수정일			:	2015.06.04
//===================================================
public enum E_BATTER_SITUATION
{
	None,
	
	Admission,
	BB,
	HBP,
	HR,
	SO,
	WORKOFF,
	
	/// <summary>
	/// R_ members restart at 10, so R_WORKOFF is 11, R_STEAL is 13 and TOTAL is 14. TOTAL is
	/// therefore not a count of members.
	/// </summary>
	R_HR = 10,
	R_WORKOFF,
	R_CHANGE,
	R_STEAL,
	
	TOTAL
}
