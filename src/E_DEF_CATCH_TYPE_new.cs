//===================================================
//기능					:	수비 캐치정보
//최초작성일			:	2015.06.11
//특이사항				:	없음.
//최종수정일			:	2015.07.25
//===================================================
public enum E_DEF_CATCH_TYPE_NEW
{
	/// <summary>
	/// Lowercase none is 0, outside every hundred band, and is also the default value.
	/// </summary>
	none,

	/// <summary>
	/// Each family takes its own hundred, from 1 to 13 in listed order, and the name's trailing
	/// digit is the variant: STEP9 is 309 and SIDE_SLIDE2 is 1002. Unsuffixed families such as HAND
	/// and JUMP use variant 1 (701, 1201), and integer division by 100 gives the family (309 / 100
	/// = 3).
	/// </summary>
	NORMAL1			=	101,
	NORMAL2			=	102,
	NORMAL3			=	103,
	NORMAL4			=	104,
	NORMAL5			=	105,
									
	DOUBLE_STEP1	=	201,
	DOUBLE_STEP2	=	202,
	DOUBLE_STEP3	=	203,
	DOUBLE_STEP4	=	204,
	DOUBLE_STEP5	=	205,
	DOUBLE_STEP6	=	206,
	
	STEP1			=	301,
	STEP2			=	302,
	STEP3			=	303,
	STEP4			=	304,
	STEP5			=	305,
	STEP6			=	306,
	STEP7			=	307,
	STEP8			=	308,
	STEP9			=	309,
	
	STAND1			=	401,
	STAND2			=	402,
						
	STAND4			=	404,
	SIDE_STEP1		=	501,
	SIDE_STEP2		=	502,
	SIDE_STEP3		=	503	,					

	DIVING1			=	601,	
	DIVING2			=	602,	
	DIVING3			=	603,
					
	HAND			=	701,
						
	BACK_STEP1		=	801,
	BACK_STEP2		=	802,
					
	SLIDING1		=	901,
				
	SIDE_SLIDE1		=	1001,
	SIDE_SLIDE2		=	1002,
					
	LINEDRIVE1		=	1101,
	LINEDRIVE2		=	1102,
	LINEDRIVE3		=	1103,
	LINEDRIVE4		=	1104,
	LINEDRIVE5		=	1105,
	LINEDRIVE6		=	1106,
	LINEDRIVE7		=	1107,
	LINEDRIVE8		=	1108,
					
	JUMP			=	1201,	
					
	FENSE_JUMP1		=	1301,
	FENSE_JUMP2		=	1302
}
