using UnityEngine;
using Auction;
using PlayerPiece;

/// <summary>
/// 통합UI 팝업 : 양도시장 + 선수수급
/// </summary>
public class PlayerRecruitCommonPopupUI : UIBase
{
	#region Sub Data Types

	/// <summary> 팝업 타입 </summary>
	public enum Type
	{
		Auction_Regist,				// 양도 등록
		Auction_Recruit,			// 양도 거래
		Auction_RecvAll,			// 일괄 수령
		Auction_EventSell,			// 이벤트 판매
		Scout_Confirm,				// 스카우팅 영입 확인
		PlayerPiece_Exchange,		// 선수조각 교환
	}

	#endregion

	#region Inspector

	/// <summary> 참조 : 카드FRONT 그룹 관리 UI  </summary>
	[SerializeField]
	private PRCardFrontGroupUI			uiCardFrontGroup = null;

	/// <summary> 참조 : 카드COMBO 그룹 관리 UI </summary>
	[SerializeField]
	private PRCardComboGroupUI			uiCardComboGroup = null;

	/// <summary> 참조 : 딜정보ONLY 그룹 관리 UI </summary>
	[SerializeField]
	private PRDealOnlyGroupUI			uiDealOnlyGroup = null;

	/// <summary> 참조 : 하단DESC ONLY 그룹 관리 UI </summary>
	[SerializeField]
	private PRBottomDescOnlyGroupUI		uiBottomDescOnlyGroup = null;

	/// <summary> 참조 : 하단COMBO 그룹 관리 UI </summary>
	[SerializeField]
	private PRBottomComboGroupUI		uiBottomComboGroup = null;

	/// <summary> 참조 : '1' 버튼 게임오브젝트</summary>
	[SerializeField]
	private GameObject					go_1stBtn = null;

	/// <summary> 참조 : '2' 버튼 게임오브젝트 </summary>
	[SerializeField]
	private GameObject					go_2ndBtn = null;

	#endregion

	#region Members

	/// <summary>
	/// 메세지 처리
	/// </summary>
	private dgMsgInvoke				onMessage { get; set; }

	/// <summary>참조 : 프레임 UI</summary>
	private SmallBoxBaseFrameUI				uiBoxFrame;

	/// <summary> UI 타입 구분 : '연출형' </summary>
	private bool					isEffectPopup;

	/// <summary> 타이머 : 연출 애니메이션 </summary>
	private CustomTimer				effAniTimer;

	/// <summary> 현재 팝업타입 </summary>
	private Type					currType;

	#endregion

	#region Static UI Methods

	/// <summary>
	/// UI 열기
	/// </summary>
	/// <param name="type">팝업 타입</param>
	/// <param name="onMsg">응답</param>
	/// <param name="btn1Text">버튼1 문구 [ 비어있으면 '확인' ]</param>
	/// <param name="btn2Text">버튼2 문구 [ 빈값이면 '취소' ]</param>
	/// <returns>UI객체</returns>
	public static PlayerRecruitCommonPopupUI Open(Type type, dgMsgInvoke onMsg = null, string btn1Text = "", string btn2Text = "")
	{
		// Open reuses the single popup instance that MainUI manages, so each call resets its type,
		// layout and callback.
		var path = "PlayerRecruit/PlayerRecruitCommonPopupUI";
		var ui = MainUI.ActiveUI<PlayerRecruitCommonPopupUI>(UI.PlayerRecruitCommonPopupUI, new UIResc(path));
		if (null != ui)
		{
			// Open passes the given button texts; empty ones fall back to the default OK and Cancel
			// strings.
			ui.Apply(type, btn1Text, btn2Text);
			// The callback is set after Apply, so any earlier callback is replaced.
			ui.onMessage = onMsg;
		}

		return ui;
	}

	/// <summary>
	/// UI 새로고침
	/// </summary>
	/// <param name="type"></param>
	/// <param name="info"></param>
	/// <returns>UI객체</returns>
	public static PlayerRecruitCommonPopupUI Refresh(Type type, EventSellInfo info)
	{
		var path = "PlayerRecruit/PlayerRecruitCommonPopupUI";
		var ui = MainUI.ActiveUI<PlayerRecruitCommonPopupUI>(UI.PlayerRecruitCommonPopupUI, new UIResc(path));
		if (null != ui)
		{
			// Apply with Auction_EventSell only sets the title; Refresh then fills in the
			// event-sell content.
			ui.Apply(type, string.Empty, string.Empty);
			// Refresh does not set onMessage, so an earlier callback stays in place.
			ui.Refresh(info);
		}

		return ui;
	}

	/// <summary>
	/// UI 닫기
	/// </summary>
	public static void Close()
	{
		MainUI.InactiveUI<PlayerRecruitCommonPopupUI>(UI.PlayerRecruitCommonPopupUI);
	}

	#endregion

	// -----------------------------------

	#region Local Members

	/// <summary>
	/// '양도시장' 캐싱
	/// </summary>
	private AuctionManager auctionMgr
	{
		get
		{
			return Singleton<AuctionManager>.Inst;
		}
	}

	/// <summary>
	/// '스카우팅' 캐싱
	/// </summary>
	private ScoutManager scoutMgr
	{
		get
		{
			return Singleton<ScoutManager>.Inst;
		}
	}

	/// <summary>
	/// '선수조각' 캐싱
	/// </summary>
	private PlayerPieceManager playerPieceMgr
	{
		get
		{
			return Singleton<PlayerPieceManager>.Inst;
		}
	}

	#endregion

	#region UI Methods

	/// <summary>
	/// UI 초기화
	/// </summary>
	public override void Init()
	{
		base.Init();

		if (null != this.uiCardFrontGroup)
		{
			this.uiCardFrontGroup.Init();
		}

		if (null != this.uiCardComboGroup)
		{
			this.uiCardComboGroup.Init();
		}

		if (null != this.uiDealOnlyGroup)
		{
			this.uiDealOnlyGroup.Init();
		}

		if (null != this.uiBottomDescOnlyGroup)
		{
			this.uiBottomDescOnlyGroup.Init();
		}

		if (null != this.uiBottomComboGroup)
		{
			this.uiBottomComboGroup.Init();
		}

		// 기본값
		this.isEffectPopup = false;
		// A new timer is created here; the other methods read effAniTimer.Active and assume Init
		// has already run.
		this.effAniTimer = new CustomTimer();
		this.onMessage = null;

		// FRAME UI
		this.uiBoxFrame = gameObject.GetComponent<SmallBoxBaseFrameUI>();
		if (null != this.uiBoxFrame)
		{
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
		// While the effect animation is running, a close request is accepted but ignored, so the
		// animation can finish and report Ok.
		if (this.effAniTimer.Active)
		{
			return true;
		}

		OnClose();

		return true;
	}

	/// <summary>
	/// UI 업데이트
	/// </summary>
	public void Update()
	{
		// 이펙트 팝업일때
		if (this.isEffectPopup && this.effAniTimer.Active)
		{
			// 연출 애니메이션 타이머
			this.effAniTimer.Time -= Time.deltaTime;
			// When the timer expires after the effect delay, Ok is delivered automatically; the
			// confirm press itself does not send a message in effect popups.
			if (this.effAniTimer.Time <= 0)
			{
				this.effAniTimer.Active = false;

				// 처리
				OnMessage(MsgID.Ok);
			}
		}
	}

	#endregion

	#region UI Events

	/// <summary>
	/// UI 이벤트 : 팝업 닫기
	/// </summary>
	public void OnClose()
	{
		// 연출중에는 처리할 수 없다
		if (this.effAniTimer.Active)
		{
			return;
		}

		// 사운드
		AppSound.PlayUISound(UIEffectSound.Cancel);

		// 처리
		this.isEffectPopup = false;
		SetActive(false);
	}

	/// <summary>
	/// UI 이벤트 : 1버튼
	/// </summary>
	public void OnClick1stBtn()
	{
		if (this.isEffectPopup)
		{
			// 연출중이 아닐때만
			if (!this.effAniTimer.Active)
			{
				//처리
				AppSound.PlayUISound(UIEffectSound.Ok);
				// In effect popups, confirm starts the card effect and a 1.15-second timer, and
				// Update sends Ok when the timer ends.
				ActiveAnimation();
				this.effAniTimer.Active = true;
				this.effAniTimer.Time = 1.15f;
			}
		}
		else
		{
			// 사운드
			AppSound.PlayUISound(UIEffectSound.Ok);

			// 처리
			OnMessage(MsgID.Ok);
		}
	}

	/// <summary>
	/// UI 이벤트 : 2버튼
	/// </summary>
	public void OnClick2ndBtn()
	{
		// 연출중에는 처리할 수 없다
		if (this.effAniTimer.Active)
		{
			return;
		}

		// 사운드
		AppSound.PlayUISound(UIEffectSound.Cancel);

		// 처리
		OnMessage(MsgID.Cancel);
	}

	/// <summary>
	/// UI 이벤트 : 시스템 백그라운드 처리 ( 휴대폰 ! Only )
	/// </summary>
	public void OnBreak()
	{
		// 1버튼 확인
		if (null != this.go_1stBtn &&
			this.go_1stBtn.activeSelf)
		{
			// If both buttons are active, both Ok and Cancel are attempted. Only Ok reaches the
			// callback, because OnMessage clears it before calling.
			OnMessage(MsgID.Ok);
		}

		// 2버튼 확인
		if (null != this.go_2ndBtn &&
			this.go_2ndBtn.activeSelf)
		{
			OnMessage(MsgID.Cancel);
		}
	}

	/// <summary>
	/// 내부 UI 이벤트
	/// </summary>
	/// <param name="msgID"></param>
	private void OnMessage(MsgID msgID)
	{
		// The popup hides before the callback runs, so the handler can reopen it.
		SetActive(false);

		if (null != this.onMessage)
		{
			dgMsgInvoke dgMessage = this.onMessage;
			// The callback is cleared before it is invoked, so it runs at most once, and a handler
			// that sets a new callback keeps it.
			this.onMessage = null;

			dgMessage(msgID);
		}
	}

	#endregion

	#region Private Methods [ SET UI ]

	/// <summary>
	/// UI 그룹 정리
	/// </summary>
	private void ResetGroupUI()
	{
		// These calls have no null checks, so every group must be assigned in the inspector.
		this.uiCardFrontGroup.SetActive(false);
		this.uiCardComboGroup.SetActive(false);
		this.uiDealOnlyGroup.SetActive(false);
		this.uiBottomComboGroup.SetActive(false);
		this.uiBottomDescOnlyGroup.SetActive(false);
	}

	/// <summary>
	/// UI 버튼 문구 
	/// </summary>
	/// <param name="btn1Text"></param>
	/// <param name="btn2Text"></param>
	private void SetButtonText(string btn1Text, string btn2Text)
	{

		// 0. 1버튼
		if (null != this.go_1stBtn &&
			this.go_1stBtn.activeSelf)
		{
			// The first button takes its label from any child, while the second looks for a child
			// named "Label". The two prefabs differ in this way.
			UILabel btnLabel = GameObjectUtil.FindChildInComponent<UILabel>(this.go_1stBtn.transform);
			if (string.IsNullOrEmpty(btn1Text))
			{
				// Empty or null text falls back to the default confirm string.
				btn1Text = Manage.Utility.GetString(900081);
			}
			if (null != btnLabel && !string.IsNullOrEmpty(btn1Text))
			{
				btnLabel.text = btn1Text;
			}
		}
		
		// 1. 2버튼
		if (null != this.go_2ndBtn &&
			this.go_2ndBtn.activeSelf)
		{
			UILabel btnLabel = GameObjectUtil.FindChildComponentByName<UILabel>(this.go_2ndBtn.transform, "Label");
			if (string.IsNullOrEmpty(btn2Text))
			{
				btn2Text = Manage.Utility.GetString(900082);
			}
			if (null != btnLabel && !string.IsNullOrEmpty(btn2Text))
			{
				btnLabel.text = btn2Text;
			}
		}
	}

	// --------------------------------

	/// <summary>
	/// 세팅 UI ( 정보 )
	/// </summary>
	/// <param name="type"></param>
	/// <param name="btn1Text"></param>
	/// <param name="btn2Text"></param>
	private void Apply(Type type, string btn1Text = "", string btn2Text = "")
	{
		// isEffectPopup is set only by the effect types and cleared only in OnClose, so a popup
		// reused after an effect type without OnClose keeps the animated confirm.
		this.currType = type;

		// 그룹 정리
		ResetGroupUI();

		// 버튼 문구
		SetButtonText(btn1Text, btn2Text);

		// 종류별 UI 세팅
		switch (type)
		{
			case Type.Auction_Regist:			// 양도 등록
				SetTitle(933020);
				SetAuctionRegistInfo();
				break;
			case Type.Auction_Recruit:			// 양도 거래
				SetTitle(933034);
				SetAuctionRecruitInfo();
				break;
			case Type.Auction_RecvAll:			// 일괄 수령
				SetTitle(933026);
				SetAuctionRecvAllInfo();
				break;
			case Type.Auction_EventSell:		// 이벤트 판매
				SetTitle(933139);
				break;
			case Type.Scout_Confirm:			// 스카우팅 영입 확인
				SetTitle(931018);
				SetScoutConfirmInfo();
				this.isEffectPopup = true;
				break;
			case Type.PlayerPiece_Exchange:		// 선수조각 교환
				SetTitle(928018);
				SetPlayerPieceExchangeInfo();
				this.isEffectPopup = true;
				break;
		}
	}

	/// <summary>
	/// 갱신 UI ( 정보 )
	/// </summary>
	/// <param name="info"></param>
	private void Refresh(EventSellInfo info)
	{
		SetAuctionEventSell(info);
	}

	/// <summary>
	/// 타이틀 UI 세팅
	/// </summary>
	/// <param name="stringID"></param>
	private void SetTitle(int stringID)
	{
		if(null != this.uiBoxFrame)
		{
			this.uiBoxFrame.Title.text = Manage.Utility.GetString(stringID);
		}
	}

	// --------------------------------

	/// <summary>
	/// 양도시장 - 양도등록 UI 세팅
	/// </summary>
	private void SetAuctionRegistInfo()
	{
		var selectInfo = this.auctionMgr.registInfo.selectInfo;
		if(null == selectInfo)
		{
			return;
		}

		// 카드COMBO ( 카드정보/비용/이벤트 )
		this.uiCardComboGroup.SetActive(true);
		this.uiCardComboGroup.SetComboInfo(selectInfo, 0, true);

		// 하단COMBO ( 명함정보/지급액 )
		this.uiBottomComboGroup.SetActive(true);
		var player = PlayerFactory.BuildNewCard(selectInfo.defInfo.playerID);
		// The net amount for a listing depends on the card kind and is computed by the price table
		// from the user's asking price.
		long culcPrice = MarketCommonPriceTBL.GetChargePrice(player.cardKind, selectInfo.userPrice);
		this.uiBottomComboGroup.SetComboGroupInfo(1, culcPrice, Manage.Utility.GetString(933019));
	}

	/// <summary>
	/// 양도시장 - 양도거래 UI 세팅
	/// </summary>
	private void SetAuctionRecruitInfo()
	{
		var selectInfo = this.auctionMgr.registInfo.selectInfo;
		var lobbyInfo = this.auctionMgr.lobbyInfo;
		if (null == selectInfo || null == lobbyInfo)
		{
			return;
		}

		// 카드COMBO ( 카드정보/비용/이벤트 )
		this.uiCardComboGroup.SetActive(true);
		this.uiCardComboGroup.SetComboInfo(selectInfo, lobbyInfo.btEventPer, false);

		// 하단DESC ONLY ( 보상정산 )
		this.uiBottomDescOnlyGroup.SetActive(true);
		this.uiBottomDescOnlyGroup.SetDesc(Manage.Utility.GetString(933024));
	}

	/// <summary>
	/// 양도시장 - 양도거래 '일괄' UI 세팅
	/// </summary>
	private void SetAuctionRecvAllInfo()
	{
		var recordInfo = this.auctionMgr.registRecord;
		var lobbyInfo = this.auctionMgr.lobbyInfo;
		if (null == recordInfo || null == lobbyInfo)
		{
			return;
		}

		// Only records in the SaleOk state count toward the total and the item count. With none,
		// the total shows 0.
		int itemCount = 0;
		long totalPrice = 0;
		foreach (DefaultRegistInfo info in recordInfo.lstRecordInfo)
		{
			// 수령 가능 상태이면
			if(info.stat == AuctionRegistState.SaleOk)
			{
				totalPrice += info.defInfo.price;
				itemCount++;
			}
		}

		// 딜정보(거래금액/구단주할인/이벤트할인/지급액)
		this.uiDealOnlyGroup.SetActive(true);
		this.uiDealOnlyGroup.SetDealInfo(totalPrice, lobbyInfo.btEventPer);

		// 하단DESC ONLY ( 건수 )
		this.uiBottomDescOnlyGroup.SetActive(true);
		this.uiBottomDescOnlyGroup.SetDesc(Manage.Utility.GetStringFormat(933032, itemCount));
	}

	/// <summary>
	/// 양도시장 - 이벤트 판매 UI 세팅
	/// </summary>
	/// <param name="info"></param>
	private void SetAuctionEventSell(EventSellInfo info)
	{
		// 카드COMBO ( 카드정보/비용/이벤트정보 )
		this.uiCardComboGroup.SetActive(true);
		this.uiCardComboGroup.SetComboInfo(info);

		// 하단DESC ONLY ( 결과 청구금 )
		this.uiBottomDescOnlyGroup.SetActive(true);
		this.uiBottomDescOnlyGroup.SetDesc(Manage.Utility.GetString(933144));
	}

	// ---------------------------------

	/// <summary>
	/// 스카우팅 영입 확인 UI 세팅
	/// </summary>
	private void SetScoutConfirmInfo()
	{
		// 선택 정보 가져오기
		ScouterPlayer info = this.scoutMgr.GetSelectedScoutPlayer();
		if(null == info)
		{
			return;
		}

		// 카드정면UI
		this.uiCardFrontGroup.SetActive(true);
		this.uiCardFrontGroup.SetCardFrontInfo(info.nPlayerID, info.btEnchantValue);

		// 하단COMBO ( 스카우팅 비용 지급 )
		this.uiBottomComboGroup.SetActive(true);
		this.uiBottomComboGroup.SetComboGroupInfo(1, info.nScoutCost, Manage.Utility.GetString(931019));
	}

	/// <summary>
	/// 선수조각 교환 UI 세팅
	/// </summary>
	private void SetPlayerPieceExchangeInfo()
	{
		// 선택 정보 가져오기
		PiecePlayerInfo info = this.playerPieceMgr.GetSelectedPlayerPieceData();
		if (null != info)
		{
			// 카드정면UI
			this.uiCardFrontGroup.SetActive(true);
			this.uiCardFrontGroup.SetCardFrontInfo(info.playerUID, info.enchant);

			// 하단COMBO ( n원 지급 )
			this.uiBottomComboGroup.SetActive(true);
			this.uiBottomComboGroup.SetComboGroupInfo(1, info.needGold, Manage.Utility.GetStringFormat(928011, info.needPiece));
		}
	}

	#endregion
	
	#region Local Methods

	/// <summary>
	/// 연출중 팝업일 경우 애니메이션 출력
	/// </summary>
	private void ActiveAnimation()
	{
		// 연출중 팝업이 아닐때
		if (!this.isEffectPopup)
		{
			return;
		}

		// 타입 구분
		switch (this.currType)
		{
			case Type.Auction_Regist:	// 양도 등록
			case Type.Auction_Recruit:	// 양도 거래
			case Type.Auction_RecvAll:	// 일괄 수령
				break;
			case Type.Scout_Confirm:	// 스카우팅 영입 확인
			case Type.PlayerPiece_Exchange:		// 선수조각 교환
				this.uiCardFrontGroup.ActiveCardEffect();
				break;
		}
	}

	#endregion
}
