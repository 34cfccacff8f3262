using UnityEngine;

/// <summary>
/// One list row per versus mode, filled by Apply and forwarding clicks to the owner through the
/// public delegates.
/// </summary>
public class VersusMainListItem : UIBase, IVersusMode
{
	public dgOnClickRule onRule;
	public dgOnClickPlayType onHistory;
	public dgOnClickRoster onRotserChange;
	public dgOnClickButton onModeManage;
	public dgOnClickButton onMatchJoin;
	public dgOnClickButton onPrevResult;

#region UI node and event function
	[SerializeField]
	private UILabel label_TitleName;			// UI : 타이틀 이름 (모드명)
	[SerializeField]
	private UILabel label_MatchRecord;			// UI : 전적 정보 (승, 무, 패)
	[SerializeField]
	private UISprite sprite_ModeType;			// UI : 모드 타입

	[SerializeField] private UISprite sprite_ClassIcon;
	[SerializeField] private UISprite sprite_ClassMark_S;
	[SerializeField] private UILabel label_TopRank;

	[SerializeField]
	private GameObject go_NeedMatchGroup;		// UI : 우정전 필요 계급전 경기수 그룹
	[SerializeField]
	private UILabel label_NeedMatchTitle;		// UI : 우정전 필요 계급전 경기수 그룹 타이틀
	[SerializeField]
	private GameObject[] go_NeedMatchCount;		// UI : 우정전 필요 계급전 경기수 (0부터 필요수)

	[SerializeField]
	private GameObject go_RankingPointGroup;	// UI : 계급전 랭킹 포인트 그룹
	[SerializeField]
	private UILabel label_RankingPoint;			// UI : 계급전 랭킹 포인트
	[SerializeField]
	private UIProgressBar pb_RankingPoint;		// UI : 계급전 랭킹 포인트 바
	[SerializeField]
	private UISprite sprite_CurrPoint;			// UI : 계급전 랭킹 포인트 점수 이미지
	[SerializeField]
	private UISprite sprite_Degrade;			// UI : 계급전 경계(강등) 선
	[SerializeField]
	private UISprite sprite_Upgrade;			// UI : 계급전 경계(승급) 선

	[SerializeField]
	private GameObject go_InningTypeGroup;		// UI : 우정전 이닝 타입 선택 그룹
	[SerializeField]
	private UILabel label_InningType;			// UI : 우정전 이닝 타입 선택 그룹 타이틀

	[SerializeField]
	private GameObject go_RuleTypeGroup;		// UI : 계급전 경기 방식 규칙 선택 그룹
	[SerializeField]
	private UIToggle[] toggle_Rule;				// UI : 계급전 경기 방식 규칙 선택 체크버튼(일반, 풀카운트 등)
	[SerializeField]
	private UILabel label_NormalTitle;				// UI : 계급전 일반 타이틀
	[SerializeField]
	private UILabel label_Inning1;				// UI : 계급전 경기 이닝 방식 선택 라벨
	[SerializeField]
	private UILabel label_Inning4;				// UI : 계급전 경기 이닝 방식 선택 라벨
	[SerializeField]
	private UILabel label_FullcountTitle;		// UI : 계급전 풀카운트 타이틀

	[SerializeField]
	private UIButton button_Roster;				// UI : 라인업 버튼
	[SerializeField]
	private UIButton button_History;			// UI : 경기 랭킹 버튼
	[SerializeField]
	private UIButton button_LineupView;			// UI : 라인업 정보 보기
	[SerializeField]
	private UIButton button_MatchJoin;			// UI : 매칭 시작 버튼
	[SerializeField]
	private UIButton button_PrevResult;			// UI : 지난주 결과보기 버튼
	[SerializeField]
	private RosterSelectBoxUI uiRosterSelectBox;	// UI : 로스터 선택 UI
#endregion

	private VersusInfo currVsInfo = null;

	/// <summary>
	/// Does nothing on a null info, so the row keeps whatever it last showed.
	/// </summary>
	public void Apply(VersusInfo vsInfo)
	{
		if(vsInfo == null)
			return;

		currVsInfo = vsInfo;

		// 스태틱 부분 라벨 넣어주기
		SetStaticUI();
		
		// 이름 세팅
		SetTitleName (vsInfo.modeType);
		// bg 정보 세팅
		SetBackground (vsInfo.modeType);
		// 계급 아이콘 세팅
		SetNowRankIcon (vsInfo);
		// 전적 정보 세팅
		SetMatchResultCount();
		// 랭크 관련 세팅
		SetRankInfoUI();
		// 매치 룰 세팅
		SetMatchPlayTypeUI();
		// 로스터 정보 세팅
		SetRoster (vsInfo.playRoster);
		// 매칭버튼
		SetPrevButton(vsInfo.isPrevResultValid);

		// Rebuilds the roster box from the manager's current info but leaves it closed.
		SetRosterSelectBox(false);
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel(label_NeedMatchTitle, Manage.Utility.GetString(912010));
		UIUtil.SetLabel(label_InningType, Manage.Utility.GetString(912014));
		UIUtil.SetLabel(label_NormalTitle, Manage.Utility.GetString(912015));
		UIUtil.SetLabel(label_Inning1, Manage.Utility.GetString(912240));
		UIUtil.SetLabel(label_Inning4, Manage.Utility.GetString(912241));
		UIUtil.SetLabel(label_FullcountTitle, Manage.Utility.GetString(912016));

		go_NeedMatchGroup.SetActive(false);
		go_RankingPointGroup.SetActive(false);
		go_InningTypeGroup.SetActive(false);
		go_RuleTypeGroup.SetActive(false);
	}

	/// <summary>
	/// 액션 / 시뮬레이션 타이틀 텍스트
	/// </summary>
	private void SetTitleName(Versus.eModeType type)
	{
		// An unhandled mode type keeps key 0.
		int strKey = 0;

		switch (type)
		{
			case Versus.eModeType.Action:
			strKey = 912013;
			break;

			case Versus.eModeType.Simulation:
			strKey = 912012;
			break;
		}

		UIUtil.SetLabel(label_TitleName, Manage.Utility.GetString(strKey));
	}

	/// <summary>
	/// 액션 / 시뮬레이션 BG 이미지
	/// </summary>
	private void SetBackground(Versus.eModeType type)
	{
		string bgImg = string.Empty;

		// Reads currVsInfo rather than the type parameter, so Apply must set currVsInfo before
		// this runs.
		switch (currVsInfo.modeType)
		{
			case Versus.eModeType.Action:
			bgImg = "BG_VS_02";
			break;

			case Versus.eModeType.Simulation:
			bgImg = "BG_VS_01";
			break;
		}

		// 배경 이미지 세팅
		UIUtil.SetSprite(sprite_ModeType, bgImg, true);	
	}

	/// <summary>
	/// 승무패 숫자 텍스트
	/// </summary>
	private void SetMatchResultCount()
	{
		UIUtil.SetLabel(label_MatchRecord, Manage.Utility.GetStringFormat(912009, currVsInfo.winCount, currVsInfo.drawCount, currVsInfo.loseCount));
	}

	private void SetRankInfoUI()
	{
		// 랭킹 포인트 세팅
		SetRankingPointGroup();
	}

	/// <summary>
	/// 계급 경기수 그룹
	/// </summary>
	private void SetNeedMatchCountGroup(int currMatchCount, int needMatchCount)
	{
		go_NeedMatchGroup.SetActive(true);

		for (int count = 0; count < needMatchCount; count++)
		{
			bool bEnough = false;

			// Slots up to and including currMatchCount count as reached, e.g. currMatchCount 2
			// lights slots 0, 1 and 2.
			if (currMatchCount >= count)
				bEnough = true;

			var countLabel = GameObjectUtil.FindChildComponentByName<UILabel>(go_NeedMatchCount[count].transform, "Label_Count");
			if (countLabel != null)
				countLabel.text = (count + 1).ToString();	//  순번 텍스트 인덱스 0부터시작이라서 +1

			var countBG = GameObjectUtil.FindChildComponentByName<UISprite>(go_NeedMatchCount[count].transform, "Sprite_BG");
			if(countBG != null)
			{
				UIColor color = null;

				if(bEnough)
				{
					// The slot equal to currMatchCount gets its own color; earlier slots get the
					// fixed green.
					if(currMatchCount == count)
						color = CustomColor.Color_22;
					else
						color = new UIColor(119, 147, 60);
				}
				else
				{
					color = CustomColor.Color_10;
				}

				countBG.color = color;
			}
		}
	}

	/// <summary>
	/// 계급 랭킹 포인트 그룹
	/// </summary>
	private void SetRankingPointGroup()
	{
		// Returns with the group still hidden when no tier row covers the current points.
		VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(currVsInfo.modeType, currVsInfo.nowRankPoint);
		if (data == null)
			return;

		go_RankingPointGroup.SetActive(true);

		// 진행바 구하기
		CulcProgressbarInfo(data);
		// 진행바 점수 색상 표시 구하기
		SetProgressbarColorInfo(data);
	}

	/// <summary>
	/// 진행바 구하기
	/// </summary>
	private void CulcProgressbarInfo(VersusUserGroupPointData data)
	{
		// Assumes the bar has a child named "Sprite_BG"; without it this line throws.
		float width = GameObjectUtil.FindChildComponentByName<UISprite>(pb_RankingPoint.transform, "Sprite_BG").width;
		// Tier span in points; a span of 0 divides by zero below.
		int count = data.pointMax - data.pointMin;
	
		// 진행바
		pb_RankingPoint.Set((float)(currVsInfo.nowRankPoint - data.pointMin) / count, true);
	
		// 강등컷
		float degradePos = (data.DegradePoint - data.pointMin) * (width / count);
		// A cut at the tier minimum puts the marker at 0, so it is hidden.
		if(degradePos == 0)
			sprite_Degrade.gameObject.SetActive(false);
		else
		{
			sprite_Degrade.gameObject.SetActive(true);
			sprite_Degrade.transform.localPosition = new Vector3(degradePos,
				sprite_Degrade.transform.localPosition.y, 0);
		}

		// 승급컷
		float upgradePos = (data.UpgradePoint - data.pointMin) * (width / count);

		if (upgradePos == 0 || width == upgradePos)
			sprite_Upgrade.gameObject.SetActive(false);
		else
		{
			sprite_Upgrade.gameObject.SetActive(true);
			// Uses the demotion marker's y so both markers stay on one line.
			sprite_Upgrade.transform.localPosition = new Vector3(upgradePos,
				sprite_Degrade.transform.localPosition.y, 0);
		}
	}
	
	private void SetProgressbarColorInfo(VersusUserGroupPointData data)
	{
		// 진행바 색상
		string labelText = string.Empty;
		Color textColor = new Color();
		Color nowPointTextColor = new Color();

		// Challenger and Demotion replace the point text with a status label.
		if (currVsInfo.GetBalance(true) == Versus.eBalanceType.Challenger)
		{
			labelText = Manage.Utility.GetString(912020);
			textColor = CustomColor.Color_17;
			nowPointTextColor = CustomColor.Color_17;
		}
		else if (currVsInfo.GetBalance(true) == Versus.eBalanceType.Demotion)
		{
			labelText = Manage.Utility.GetString(912021);
			// Color takes 0 to 1 channels, so 255 clamps to full red.
			textColor = new Color(255f, 0, 0);
			nowPointTextColor = new Color(255f, 0, 0);
		}
		else
		{
			labelText = Manage.Utility.GetStringFormat(912019, currVsInfo.nowRankPoint);
			textColor = CustomColor.Color_07;
			nowPointTextColor = CustomColor.Color_22;
		}

		// 현재 랭킹 점수
		UIUtil.SetLabel(label_RankingPoint, labelText, textColor);
		sprite_CurrPoint.color = nowPointTextColor;
	}
	/// <summary>
	/// 계급 경기 규칙 그룹
	/// </summary>
	private void SetMatchPlayTypeUI()
	{
		// 플레이 타입
		// 시뮬레이션일 경우 이닝 선택, 그 외 규칙 선택
		if (currVsInfo.modeType == Versus.eModeType.Simulation)
		{
			go_InningTypeGroup.SetActive(true);
		}
		else
		{
			go_RuleTypeGroup.SetActive(true);
			SetMatchRule();
		}
	}

	/// <summary>
	/// 경기규칙
	/// </summary>
	private void SetMatchRule()
	{
		// 경기규칙
		switch(currVsInfo.setInfo.ruleType)
		{
			// 관련 토글 순서 (1번째 0, 2번째 1, 3번째 2 ...) 유의해서 작업할 것
			case Match.GameRule.Normal:
				toggle_Rule[1].value = true;
			break;

			case Match.GameRule.FullCount:
				toggle_Rule[3].value = true;
			break;
		}
	}

	/// <summary>
	/// 로스터 정보 텍스트
	/// </summary>
	public void SetRoster(int roster)
	{
		string rosterString = string.Empty;

		// Any value other than 1 shows as roster B.
		if (roster == 1)
		{
			rosterString = "A";
		}
		else
		{
			rosterString = "B";
		}

		// 로스터 범위 표시
		UIUtil.SetButton(button_Roster, true, Manage.Utility.GetStringFormat(912017, rosterString), null);
	}

	/// <summary>
	/// 티어 별 아이콘 표시
	/// </summary>
	private void SetNowRankIcon(VersusInfo vsInfo)
	{
		VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);

		if(data != null)
		{
			// Hides the icon when the emblem cannot be set.
			if (Manage.Utility.SetGradeEmblemAtlas (sprite_ClassIcon, data.classIcon, UnitEnum.IconSize.IconSize_64) == false)
				UIUtil.SetActive (sprite_ClassIcon, false);
			UIUtil.SetSprite (sprite_ClassMark_S, data.classMark_S, true);

			// 최고 계급 순위 아이콘
			UIUtil.SetLabel(label_TopRank, string.Empty);
			VersusDefineData defineData = VersusDefineTBL.GetData();
			// The rank number shows only in the top grade and for ranks 1 to 100.
			if( defineData != null 
				&& defineData.topRankGradeNo == data.classID && vsInfo.nowRank <= 100 && vsInfo.nowRank > 0)
			{
				UIUtil.SetLabel(label_TopRank, vsInfo.nowRank);
			}
		}
	}

	private void SetPrevButton(bool bPrevResult)
	{
		// 매칭버튼 (default)
		UIUtil.SetButton(button_MatchJoin, !bPrevResult, Manage.Utility.GetString(912011));
		// 이전결과 보기 버튼
		UIUtil.SetButton(button_PrevResult, bPrevResult, Manage.Utility.GetString(912018));

		button_MatchJoin.gameObject.SetActive(!bPrevResult);
		button_PrevResult.gameObject.SetActive(bPrevResult);
	}
#region RosterSelectBoxUI 관련

	// 독립된 UI (씬 마다 달라지는 UI 관련)
	private void SetRosterSelectBox(bool bActive)
	{
		if( uiRosterSelectBox != null )
		{
			// Reads the manager's info, not currVsInfo, so the box shows the stored roster.
			VersusInfo vsInfo = Singleton<VersusManager>.Inst.GetVersusInfo(currVsInfo.modeType);
			if(vsInfo == null)
				return;

			uiRosterSelectBox.Init();
			uiRosterSelectBox.Apply( vsInfo.playRoster );	// 현재 선택한 로스터 표시
			// Reassigned on every call, which replaces rather than adds the handler.
			uiRosterSelectBox.onSelectRoster = new dgOnSelectRoster( OnClick_SelectRoster );

			uiRosterSelectBox.SetActive(bActive);
		}
	}
#endregion

#region 사운드
	public void OnClickSoundOk()			{			AppSound.PlayUISound(UIEffectSound.Ok);		}
	public void OnClickSoundChoice()		{			AppSound.PlayUISound(UIEffectSound.Ok);		}
#endregion

#region 버튼 이벤트
	// 클릭 시 리더보드로 이동
	public void OnClick_History()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onHistory != null)
			onHistory(currVsInfo.playType);
	}

	// 로스터 선택 클릭
	public void OnClick_RosterBoxOpen()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if( uiRosterSelectBox != null )
		{
			SetRosterSelectBox(true);
		}
	}

	/// <summary>
	/// 로스터 버튼 클릭 시 이벤트 ( SceneFlow로 전달 )
	/// </summary>
	/// <param name="roster"></param>
	public void OnClick_SelectRoster(int roster)
	{
		// 박스 닫아주고
		if( uiRosterSelectBox != null )
		{
			uiRosterSelectBox.SetActive(false);
		}

		// 기존선택한 로스터와 같으면 그냥 리턴
		if (currVsInfo.playRoster == roster)
			return;
		
		if (onRotserChange != null)
			onRotserChange(currVsInfo.modeType, this);
	}

	/// <summary>
	/// 모드 별 경기 관리 버튼
	/// </summary>
	public void OnClick_ModeManage()
	{
		if (onModeManage != null)
			onModeManage(currVsInfo.modeType);
	}

	/// <summary>
	/// 매칭 시작
	/// </summary>
	public void OnClick_MatchJoin()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onMatchJoin != null)
			onMatchJoin(currVsInfo.modeType);
	}

	/// <summary>
	/// 이전결과 보기
	/// </summary>
	public void OnClick_PrevResult()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onPrevResult != null)
			onPrevResult(currVsInfo.modeType);
	}

	/// <summary>
	/// 라인업 보기 (상세 라인업 뷰어)
	/// </summary>
	public void OnClick_LineupView()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		VersusLineupViewBoxUI ui = VersusLineupViewBoxUI.Open(currVsInfo.modeType, currVsInfo.playRoster);
		if ( null != ui )
			ui.onChangeLineup = OnClick_ChangeLineup;
	}

	private void OnClick_ChangeLineup()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		MessageBoxUI.Open(MsgType.OkCancel, OnChangeLineup, NotiType.Alert, 912097, 912098);
	}

	private void OnChangeLineup(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			WaitingUI.Active(true);

			VersusManager mgr = Singleton<VersusManager>.Inst;
			if (null != mgr)
			{
				mgr.OnStatus (Versus.eStatus.Main);
				// Team scene argument is 1 for roster 1 and 2 for anything else.
				AppScene.Load (SceneType.TeamManageScene, (currVsInfo.playRoster == 1) ? 1 : 2);
			}
		}
	}
#endregion

#region 규칙 타입 전환

	/// <summary>
	/// UIToggle also fires when a toggle turns off; only the newly checked one is forwarded.
	/// </summary>
	public void OnClick_ChangeRule_Inn1()			{		if(!UIToggle.current.value)	return;		if (onRule != null) onRule(currVsInfo.modeType, Match.GameRule.Normal, Versus.eInningType.Inning1);		}
	public void OnClick_ChangeRule_Inn4()			{		if(!UIToggle.current.value)	return;		if (onRule != null) onRule(currVsInfo.modeType, Match.GameRule.Normal, Versus.eInningType.Inning4);		}
	public void OnClick_ChangeRule_Inn9()			{		if(!UIToggle.current.value)	return;		if (onRule != null) onRule(currVsInfo.modeType, Match.GameRule.Normal, Versus.eInningType.Inning9);		}
	public void OnClick_ChangeRule_Fullcount()		{		if(!UIToggle.current.value)	return;		if (onRule != null) onRule(currVsInfo.modeType, Match.GameRule.FullCount, Versus.eInningType.Inning9);		}

#endregion
}
