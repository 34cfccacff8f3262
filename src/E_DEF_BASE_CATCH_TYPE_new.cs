//===================================================
//기능					:	수비 베이스캐치 정보
//최초작성일			:	2015.06.15
//특이사항				:	없음.
//최종수정일			:	2015.07.25
//===================================================
public enum E_DEF_BASE_CATCH_TYPE_NEW
{
	/// <summary>
	/// Values are explicit and sparse; 1, 6, 9 and 10 have no member, so they cannot be treated as
	/// a dense range.
	/// </summary>
	CATCH_RELAY = 0,				//	릴레이 캐치
	BASECATCH_2 = 2,
	BASECATCH_3 = 3,
	BASECATCH_4 = 4,
	BASECATCH_5 = 5,
	BASECATCH_7 = 7,
	BASECATCH_8 = 8,
	BASECATCH_11 = 11,			//	1루 누상 베이스캐치
	BASECATCH_12 = 12,			//	2루 누상 베이스캐치
	BASECATCH_13 = 13,			//	3루 누상 베이스캐치
	BASECATCH_14 = 14,			//	1루 킬플레이 베이스캐치
}
