using System;
using UnityEngine;
using Unit;
using Auction;

/// <summary>
/// 통합UI - 카드 콤보 그룹
/// </summary>
public class PRCardComboGroupUI : UIBase
{
	#region Inspector

	/// <summary> 참조 : '코스트' 연관 그룹 게임오브젝트 </summary>
	[SerializeField]
	private GameObject			go_CostGroup = null;

	/// <summary> 참조 : 카드FRONT UI 더미 </summary>
	[SerializeField]
	private GameObject			go_CardDummy = null;

	/// <summary> 프리팹 : 카드FRONT UI </summary>
	[SerializeField]
	private GameObject			prefab_FrontCard = null;

	/// <summary> 참조 : '정보' 그룹 게임오브젝트 </summary>
	[SerializeField]
	private GameObject			go_InfoGroup = null;

	/// <summary> 참조 : '안내문' 라벨 </summary>
	[SerializeField]
	private UILabel				label_Desc = null;

	/// <summary> 참조 : '이벤트 판매' 정보 그룹 게임오브젝트 </summary>
	[SerializeField]
	private GameObject			go_EventSellGroup = null;

	/// <summary> 참조 : '이벤트 판매' 정보 그룹 참조 집약클래스 </summary>
	[SerializeField]
	private EventSellUI			uiEventSell = null;

	/// <summary> 참조 : '거래' 정보 그룹 게임오브젝트 </summary>
	[SerializeField]
	private GameObject			go_DealGroup = null;

	/// <summary> 참조 : '거래번호' 타이틀 라벨 </summary>
	[SerializeField]
	private UILabel				label_DealNumTitle = null;

	/// <summary> 참조 : '거래번호' 밸류 라벨 </summary>
	[SerializeField]
	private UILabel				label_DealNumValue = null;

	/// <summary> 참조 : '거래금액' 타이틀 라벨 </summary>
	[SerializeField]
	private UILabel				label_DealCostTitle = null;

	/// <summary> 참조 : '거래금액' 밸류 라벨 </summary>
	[SerializeField]
	private UILabel				label_DealCostValue = null;

	/// <summary> 참조 : '구단주 할인' 타이틀 라벨 </summary>
	[SerializeField]
	private UILabel				label_ConcessionTitle = null;

	/// <summary> 참조 : '구단주 할인' 밸류 라벨 </summary>
	[SerializeField]
	private UILabel				label_ConcessionValue = null;

	/// <summary> 참조 : '이벤트' 타이틀 라벨 </summary>
	[SerializeField]
	private UILabel				label_EventTitle = null;

	/// <summary> 참조 : '이벤트' 밸류 라벨 </summary>
	[SerializeField]
	private UILabel				label_EventDesc = null;

	/// <summary> 참조 : '비용' 타이틀 라벨 </summary>
	[SerializeField]
	private UILabel				label_CostTitle = null;

	/// <summary> 참조 : '코스트' 밸류 라벨 </summary>
	[SerializeField]
	private UILabel				label_CostValue = null;

	/// <summary> 참조 : '이벤트' 연관 그룹 게임오브젝트 </summary>
	[SerializeField]
	private GameObject			go_EventGroup = null;

	#endregion

	#region UI Methods

	/// <summary>
	/// UI 초기화
	/// </summary>
	public override void Init()
	{
		base.Init();

		UIUtil.SetLabel(this.label_Desc, Manage.Utility.GetString(933017));

		UIUtil.SetLabel(this.label_DealNumTitle, Manage.Utility.GetString(933021));

		UIUtil.SetLabel(this.label_DealCostTitle, Manage.Utility.GetString(933023));

		UIUtil.SetLabel(this.label_ConcessionTitle, Manage.Utility.GetString(933022));

		// The event title is a fixed literal rather than a string-table entry.
		UIUtil.SetLabel(this.label_EventTitle, "E");

		UIUtil.SetLabel(this.label_CostTitle, Manage.Utility.GetString(933018));

		// 초기 세팅 : INFO, DEAL, EVENT
		if (null != this.go_InfoGroup)
		{
			this.go_InfoGroup.SetActive(false);
		}
		if (null != this.go_DealGroup)
		{
			this.go_DealGroup.SetActive(false);
		}
		if (null != this.go_EventGroup)
		{
			this.go_EventGroup.SetActive(false);
		}
		if (null != this.go_CostGroup)
		{
			this.go_CostGroup.SetActive(true);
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
	/// UI 정보 세팅 : 양도 DEF
	/// </summary>
	/// <param name="info"></param>
	/// <param name="eventValue"></param>
	/// <param name="isRegist"></param>
	public void SetComboInfo(DefaultRegistInfo info, int eventValue, bool isRegist)
	{
		// 카드 정면
		if (isRegist)
		{ // 양도 등록 화면
			// The registration screen builds a fresh card from the player ID and enchant, because
			// the listing has no trade UID yet.
			SetCardFrontInfoByMake(info.defInfo.playerID, info.defInfo.enchant);
		}
		else
		{ // 거래 화면
		  // DEF가 보유하는 양도고유번호로 체크
			if (0 < info.uID)
			{
				// The trade screen looks up the existing card by its listing UID, so the card
				// shown is the listed one.
				SetCardFrontInfoByFind(info.uID);
			}
			else
			{ // 에러대비 : 일반적인 상황에서 없는 루틴
				SetCardFrontInfoByMake(info.defInfo.playerID, info.defInfo.enchant);
			}
		}

		// 기타정보
		SetCardDealInfo(info, eventValue, isRegist);
	}

	/// <summary>
	/// UI 정보 세팅 : 이벤트 판매 DEF
	/// </summary>
	/// <param name="info"></param>
	public void SetComboInfo(EventSellInfo info)
	{
		// 카드 정면
		SetCardFrontInfoByMake(info.playerInfo.playerID, info.playerInfo.enchant);

		// 기타정보
		SetCardEventSellInfo(info);
	}

	#endregion

	#region Private Methods [ SET UI ]

	/// <summary>
	/// 카드 정면 UI 세팅 - FIND[ 플레이어 UID BASE ]
	/// </summary>
	/// <param name="playerUID"></param>
	/// <param name="enchant"></param>
	private void SetCardFrontInfoByFind(int playerUID, int enchant = 0)
	{
		PlayerBase player = Manage.Utility.FindPlayerCard(playerUID);
		// A missing card logs a warning and pauses the editor through Debug.Break, then leaves the
		// card slot unchanged.
		if (player == null)
		{
			Debug.LogWarning("!---PLAYERBASE NULL---!");
			Debug.Break();
			return;
		}

		// GetPrefab places the front-card prefab under the dummy object, and the card is filled in
		// only if that succeeds.
		CardUI card = UIUtil.GetPrefab<CardUI>(go_CardDummy, prefab_FrontCard);
		if (null != card)
		{
			UIUtil.SetActive(card, true);
			card.Apply(player);
		}
	}

	/// <summary>
	/// 카드 정면 UI 세팅 - MAKE[ 플레이어ID, ENCHANT +값 BASE ]
	/// </summary>
	/// <param name="playerID"></param>
	/// <param name="enchant"></param>
	private void SetCardFrontInfoByMake(int playerID, int enchant)
	{
		PlayerBase player = PlayerFactory.BuildNewCard(playerID, enchant, 0);
		if (player == null)
		{
			Debug.LogWarning("!---PLAYERBASE NULL---!");
			Debug.Break();
			return;
		}

		CardUI card = UIUtil.GetPrefab<CardUI>(go_CardDummy, prefab_FrontCard);
		if (null != card)
		{
			UIUtil.SetActive(card, true);
			card.Apply(player);
		}
	}

	/// <summary>
	/// UI 세팅 : 카드 기타정보... 비용, 정보, 딜, 이벤트?
	/// </summary>
	/// <param name="info"></param>
	/// <param name="eventValue"></param>
	/// <param name="isRegist"></param>
	private void SetCardDealInfo(DefaultRegistInfo info, int eventValue, bool isRegist)
	{

		// 이벤트 판매 비활성
		UIUtil.SetActive(this.go_CostGroup, true);
		// Whatever was open before, the regular cost group is shown again and the event-sell panel
		// is hidden.
		UIUtil.SetActive(this.go_EventSellGroup, false);


		if (isRegist)
		{ // 양도 등록 화면
			// Registration shows the info group and the asking price; the trade branch shows the
			// deal group instead.
			SetActiveGroupUIs(true);
			UIUtil.SetLabel(label: this.label_CostValue,
							text: Manage.Utility.GetMoneyText(info.userPrice));
		}
		else
		{ // 거래 화면
			SetActiveGroupUIs(false);

			// 거래 할인
			int sellConcession = GameCommonTBL.GetData(GameCommonData.MarketSellingConcession);
			// The owner discount is a percentage from the common table, and the division drops the
			// fraction. For example, price 10000 at 30 gives 3000.
			long concessionPrice = info.defInfo.price * sellConcession / 100;

			// 거래 이벤트
			bool isActiveEvent = false;
			if (0 < eventValue)
			{ // 이벤트가 진행 중이면
				isActiveEvent = true;

				// 이벤트 할인까지 최종
				concessionPrice -= concessionPrice * eventValue / 100;
			}

			// UI
			UIUtil.SetLabel(label: this.label_DealNumValue,		text: $"{Manage.Utility.GetString(933040)}{info.defInfo.tradeNo}");
			UIUtil.SetLabel(label: this.label_DealCostValue,	text: Manage.Utility.GetMoneyText(info.defInfo.price));
			UIUtil.SetLabel(label: this.label_ConcessionValue,	text: Manage.Utility.GetMoneyText(concessionPrice));
			// The final cost is the price minus the discount, after the event has been applied.
			UIUtil.SetLabel(label: this.label_CostValue,		text: Manage.Utility.GetMoneyText(info.defInfo.price - concessionPrice));

			// 이벤트 활성화
			this.go_EventGroup.SetActive(isActiveEvent);
			if (isActiveEvent)
			{
				string eventDesc = Manage.Utility.GetStringFormat(933025, eventValue);
				UIUtil.SetLabel(this.label_EventDesc, eventDesc);
			}

		}
	}

	/// <summary>
	/// 카드 기타정보 : 이벤트 판매 정보
	/// </summary>
	/// <param name="info"></param>
	private void SetCardEventSellInfo(EventSellInfo info)
	{
		// If either the panel reference or the info is null, nothing changes, and the groups stay
		// as they were.
		if (this.uiEventSell != null && info != null)
		{
			// 비용 비활성, 정보 비활성, 거래 비활성
			UIUtil.SetActive(go_CostGroup,	false);
			UIUtil.SetActive(go_InfoGroup,	false);
			UIUtil.SetActive(go_DealGroup,	false);

			// 이벤트 활성
			UIUtil.SetActive(go_EventSellGroup, true);

			// UI 세팅
			uiEventSell.Apply(info);
		}
	}

	#endregion

	#region Local Methods [ Util ]

	/// <summary>
	/// 그룹 세팅
	/// </summary>
	/// <param name="isActive"></param>
	private void SetActiveGroupUIs(bool isActive)
	{
		// The info and deal groups are always toggled opposite each other.
		UIUtil.SetActive(this.go_InfoGroup, isActive);
		UIUtil.SetActive(this.go_DealGroup, !isActive);
	}

	#endregion

	#region class : EventSellUI

	/// <summary>
	/// UI 집약 : 이벤트 판매 정보
	/// </summary>
	[System.Serializable]
	public class EventSellUI
	{
		/// <summary> 참조 : 정적 문자 UI 그룹 [ 최소가 / 스카우팅 / 시세 / 최대가 / 수수료 ] </summary>
		public StringUIs stringUIs;

		/// <summary> 참조 : '스카우팅 비용' 라벨 </summary>
		public UILabel label_PriceScout;

		/// <summary> 참조 : '시세' 범위 라벨 </summary>
		public UILabel label_PriceMax;

		/// <summary> 참조 : '수수료' 타이틀 라벨 </summary>
		public UILabel label_TitleCommission;

		/// <summary> 참조 : '수수료' 가격 라벨 </summary>
		public UILabel label_Commission;

		/// <summary> 참조 : '지급액' 가격 라벨 </summary>
		public UILabel label_Cost;

		/// <summary> 참조 : '이벤트  수수료' 라벨[ 기본수수료 --> 현재수수료 ] </summary>
		public UILabel label_EventCommision;

		/// <summary> 참조 : 이벤트 수수료 연동 오브젝트 </summary>
		public GameObject go_Event;

		// -------------------------------------------

		/// <summary>
		/// 각 UI 정보 세팅
		/// </summary>
		public void Apply(EventSellInfo info)
		{
			StaticUIs();
			SetEventSellInfo(info);
			// Both commission values are bytes, so each lies between 0 and 255.
			SetEventCommision(info.commisionBase, info.commisiionPer);
			SetActiveEvent(info.isCommisionEvent);
		}

		// -------------------------

		/// <summary>
		/// 정적 UI 세팅
		/// </summary>
		private void StaticUIs()
		{
			// Indices 0 to 2 of stringUIs receive fixed strings, so the inspector must provide at
			// least three entries.
			StringUIs.SetLabel(this.stringUIs, 0, 933140);
			StringUIs.SetLabel(this.stringUIs, 1, 933141);
			StringUIs.SetLabel(this.stringUIs, 2, 933143);
		}

		/// <summary>
		/// UI 세팅 : 이벤트 판매 정보
		/// </summary>
		/// <param name="info"></param>
		private void SetEventSellInfo(EventSellInfo info)
		{
			// 가격 정보
			UIUtil.SetLabel(label_PriceScout,		Manage.Utility.GetMoneyText(info.priceScout));
			// Despite its name, this label shows the price range, from min to max.
			UIUtil.SetLabel(label_PriceMax,			$"{Manage.Utility.GetMoneyText(info.priceMin)} ~ {Manage.Utility.GetMoneyText(info.priceMax)}");
			// The title embeds the current commission percentage.
			UIUtil.SetLabel(label_TitleCommission,	Manage.Utility.GetStringFormat(933142, info.commisiionPer));
			UIUtil.SetLabel(label_Commission,		Manage.Utility.GetMoneyText(info.priceCommission));
			UIUtil.SetLabel(label_Cost,				Manage.Utility.GetMoneyText(info.priceSell));
		}

		/// <summary>
		/// UI 세팅 : 이벤트 수수료[ 기본수수료 --> 현재수수료 ]
		/// </summary>
		/// <param name="baseCommision"></param>
		/// <param name="currCommision"></param>
		private void SetEventCommision(byte baseCommision, byte currCommision)
		{
			UIUtil.SetLabel(label_EventCommision, Manage.Utility.GetStringFormat(933148, baseCommision, currCommision)); }

		/// <summary>
		/// UI 활성화 : 이벤트 수수료
		/// </summary>
		/// <param name="isActive"></param>
		private void SetActiveEvent(bool isActive)
		{
			if (null != this.go_Event)
			{
				UIUtil.SetActive(go_Event, isActive);
			}
		}
	}

	#endregion

}
