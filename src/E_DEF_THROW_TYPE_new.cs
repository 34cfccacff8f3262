//===================================================
//기능					:	수비 송구정보
//최초작성일			:	2015.06.11
//특이사항				:	없음.
//최종수정일			:	2015.07.30
//===================================================
public enum E_DEF_THROW_TYPE_NEW
{
	/// <summary>
	/// None is 0; the others use hundreds bands, family × 100 + variant, e.g. THROW_TOSS11 is 611
	/// and THROW_SPINSTEP2 is 1702.
	/// </summary>
	None = 0,

	THROW_NORMAL1		=	101,
	THROW_HALFSTEP1		=	201,
	THROW_HALFSTEP2		=	202,
	THROW_HALFSTEP3		=	203,
	THROW_HALFSTEP4		=	204,
	THROW_HALFSTEP5		=	205,
	THROW_ONESTEP1		=	301,
	THROW_ONESTEP2		=	302,
	THROW_ONESTEP3		=	303,
	THROW_ONESTEP4		=	304,
	THROW_ONESTEP5		=	305,
	/// <summary>
	/// Its value, 306, doesn't follow the name's suffix; it is the next number after THROW_ONESTEP5
	/// (305).
	/// </summary>
	THROW_ONESTEP4_2	=	306,
	THROW_BACKSIDE1		=	401,
	THROW_BACKSIDE2		=	402,
	THROW_SIDESTEP1		=	501,
	THROW_SIDESTEP3		=	503	,
	THROW_TOSS2			=	602	,
	THROW_TOSS3			=	603	,
	THROW_TOSS4			=	604	,
	THROW_TOSS5			=	605	,
	THROW_TOSS6			=	606	,	
	THROW_TOSS8			=	608,
	THROW_TOSS9			=	609,
	THROW_TOSS10		=	610,
	THROW_TOSS11		=	611,
	THROW_TURN1			=	701	,
	THROW_TURN3			=	703	,	
	THROW_TURN4			=	704	,	
	THROW_BASESTEP		=	801,
	THROW_DOUBLESTEP1	=	901,
	THROW_KNEE1			=	1001,
	THROW_KNEE2			=	1002,
	THROW_HAND1			=	1101,
	THROW_EASY			=	1201,
	THROW_EASY2			=	1202,
	/// <summary>
	/// An alias of THROW_EASY (1201), so a switch can't list both as cases, and converting 1201 to
	/// a name may give either one.
	/// </summary>
	THROW_EASY1			=	THROW_EASY,
	THROW_STANDUP1		=	1301,
	THROW_STANDUP2		=	1302,
	THROW_BASEJUMP1		=	1401,
	THROW_BASEJUMP2		=	1402,
	THROW_JUGGLE1		=	1501,
	THROW_SWINGSTEP1	=	1601,
	THROW_SWINGSTEP2	=	1602,
	THROW_SPINSTEP1		=	1701,
	THROW_SPINSTEP2		=	1702,

}
