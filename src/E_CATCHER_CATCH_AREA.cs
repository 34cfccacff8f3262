//===================================================
//기능					:	포수캐치영역
//최초작성일			:	2015.06.11
//특이사항				:	없음.
//최종수정일			:	2015.06.11
//===================================================
public enum E_CATCHER_CATCH_AREA
{
	None,

	/// <summary>
	/// Cells 1 to 9 run row by row, left to right, so Center is 5.
	/// </summary>
	TopLeft,
	Top,
	TopRight,

	Left,
	Center,
	Right,

	BottomLeft,
	Bottom,
	BottomRight,

	ExTopLeft,
	ExTop,
	ExTopRight,
	ExLeft,
	ExRight,
	ExBottomLeft,
	ExBottom,
	ExBottomRight,
	
	/// <summary>
	/// TOTAL is 18, one past ExBottomRight.
	/// </summary>
	TOTAL
}
