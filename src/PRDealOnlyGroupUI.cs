using UnityEngine;

/// <summary>
/// 통합UI - 딜OnLy 그룹
/// </summary>
public class PRDealOnlyGroupUI : UIBase
{
	#region Inspector

	/// <summary> 참조 : '거래금액' 타이틀 라벨 </summary>
	[SerializeField]
	private UILabel			label_DealCostTitle = null;

	/// <summary> 참조 : '거래금액' 밸류 라벨 </summary>
	[SerializeField]
	private UILabel			label_DealCostValue = null;

	/// <summary> 참조 : '구단주할인' 타이틀 라벨 </summary>
	[SerializeField]
	private UILabel			label_ConcessionTitle = null;

	/// <summary> 참조 : '구단주할인' 밸류 라벨 </summary>
	[SerializeField]
	private UILabel			label_ConcessionValue = null;

	/// <summary> 참조 : '이벤트할인' 타이틀 라벨 </summary>
	[SerializeField]
	private UILabel			label_EventCostTitle = null;

	/// <summary> 참조 : '이벤트할인' 밸류 라벨 </summary>
	[SerializeField]
	private UILabel			label_EventCostValue = null;

	/// <summary> 참조 : '이벤트' 타이틀 라벨 </summary>
	[SerializeField]
	private UILabel			label_EventTitle = null;

	/// <summary> 참조 : '이벤트' 밸류 라벨 </summary>
	[SerializeField]
	private UILabel			label_EventDesc = null;

	/// <summary> 참조 : '지급액' 타이틀 라벨 </summary>
	[SerializeField]
	private UILabel			label_CulcCostTitle = null;

	/// <summary> 참조 : '지급액' 밸류 라벨 </summary>
	[SerializeField]
	private UILabel			label_CulcCostValue = null;

	/// <summary> 참조 : '이벤트' 연관 그룹 게임오브젝트 </summary>
	[SerializeField]
	private GameObject		go_EventGroup = null;

	#endregion

	#region UI Methods

	/// <summary>
	/// UI 초기화
	/// </summary>
	public override void Init()
	{
		base.Init();

		UIUtil.SetLabel(this.label_DealCostTitle, Manage.Utility.GetString(933027));
		UIUtil.SetLabel(this.label_ConcessionTitle, Manage.Utility.GetString(933022));
		UIUtil.SetLabel(this.label_EventCostTitle, Manage.Utility.GetString(933029));
		UIUtil.SetLabel(this.label_EventTitle, "E");
		UIUtil.SetLabel(this.label_CulcCostTitle, Manage.Utility.GetString(933018));

		// 초기 세팅 : EVENT
		if (null != this.go_EventGroup)
		{
			this.go_EventGroup.SetActive(false);
		}
	}

	/// <summary>
	/// UI 정리
	/// </summary>
	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// UI 숨기기
	/// </summary>
	/// <returns></returns>
	public override bool Shuts()
	{
		return true;
	}

	#endregion

	#region Public Methods [ SET UI ]

	/// <summary>
	/// UI 정보 세팅 : 거래 정보 ( 구단주할인 / 이벤트할인 / 지급액 )
	/// </summary>
	/// <param name="totalCost"></param>
	/// <param name="eventPer"></param>
	public void SetDealInfo(long totalCost, int eventPer)
	{
		// 이벤트
		SetEventInfo(eventPer);

		// 거래금액
		UIUtil.SetLabel(this.label_DealCostValue, Manage.Utility.GetMoneyText(totalCost));

		// 구단주 할인
		int sellConcession = GameCommonTBL.GetData(GameCommonData.MarketSellingConcession);
		// The owner discount is the table percentage of the total, truncated to a whole value.
		long concessionPrice = totalCost * sellConcession / 100;
		UIUtil.SetLabel(this.label_ConcessionValue, Manage.Utility.GetMoneyText(concessionPrice));

		// 이벤트 할인
		long eventPrice = 0;
		if(0 < eventPer)
		{ // 이벤트 할인이 진행 중이면
			// The event amount is a percentage of the discount and is added back into the payout.
			// For example, total 10000 with a discount of 3000 and event 10 gives 300.
			eventPrice = concessionPrice * eventPer / 100;
		}
		UIUtil.SetLabel(this.label_EventCostValue, Manage.Utility.GetMoneyText(eventPrice));

		// 지급액 산출
		long culcPrice = totalCost - concessionPrice + eventPrice;
		UIUtil.SetLabel(this.label_CulcCostValue, Manage.Utility.GetMoneyText(culcPrice));
	}

	#endregion

	#region Local Methods [ List OB ]

	/// <summary>
	/// UI세팅 : 이벤트 할인이 진행 중일 경우 노출 UI
	/// </summary>
	/// <param name="eventPer"></param>
	private void SetEventInfo(int eventPer)
	{
		bool isActiveEvent = false;

		// 이벤트 할인이 진행 중이면
		if (0 < eventPer)
		{
			isActiveEvent = true;
		}

		// 이벤트 정보 활성화/비활성화
		this.go_EventGroup.SetActive(isActiveEvent);

		if (isActiveEvent)
		{
			string eventDesc = Manage.Utility.GetStringFormat(933025, eventPer);
			UIUtil.SetLabel(this.label_EventDesc, eventDesc);
		}
	}

	#endregion
}
