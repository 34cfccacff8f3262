//===================================================
//기능					:	스테미나감소타입
//최초작성일			:	2015.07.27
//특이사항				:	없음.
//최종수정일			:	2015.07.28
//===================================================
public enum DecreaseStaminaType
{
	Throw,
	Hit,
	Homerun,
	Hold,
	/// <summary>
	/// Max is 4, the number of stamina decrease types, so it can size arrays.
	/// </summary>
	Max
}
