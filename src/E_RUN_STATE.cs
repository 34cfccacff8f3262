//===================================================
//기능					:	주자 상황
//최초작성일			:	2015.04.23
//특이사항				:	없음.
//최종수정일			:	2015.05.21
//===================================================
public enum E_RUN_STATE
{
	/// <summary>
	/// Run targets are 1 to 4, returns are 5 to 7 and on-base states are 8 to 12.
	/// </summary>
	None,
	
	RunTo1B,
	RunTo2B,
	RunTo3B,
	RunToH,

	Return1B,
	Return2B,
	Return3B,

	OnBase1B,
	OnBase2B,
	OnBase3B,
	OnBatterBox,
	OnBaseH,

	/// <summary>
	/// TOTAL is 13 and includes None.
	/// </summary>
	TOTAL
}
