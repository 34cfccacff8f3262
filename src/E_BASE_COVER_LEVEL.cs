//===================================================
//기능					:	근접수비범위타입
//최초작성일			:	2015.06.30
//특이사항				:	없음.
//최종수정일			:	2015.06.30
//===================================================
public enum E_BASE_COVER_LEVEL
{
    /// <summary>
    /// Zero is NONE, and the cover levels follow as 1 to 3.
    /// </summary>
    NONE,

	WALK_TO_NEAR,
	HARD_TO_NEAR,
	HARD_TO_BASE,
}
