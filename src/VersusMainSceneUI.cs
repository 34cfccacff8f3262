/*
 * Builds the versus main screen's two panels, a top bar and a mode info panel, each in a slot
 * indexed by the UI enum. It relays the panel's events outward through its own public delegates.
 * The scene assigns those delegates, so an event reaches the scene only after both Init here and
 * the scene's wiring have run. Apply fills the top bar's date and ticket info and the mode info,
 * while Refresh redraws only the mode info.
 */
using UnityEngine;

using Versus;

public class VersusMainSceneUI : UIManager
{
	public enum UI
	{
		TopbarBox
		,ModeInfo
		,Max
	}

	public VersusTopbarBoxUI uiTopBarBox 						{ get; private set;	}
	public VersusModeInfoUI uiVersusModeInfo 					{ get; private set;	}

	public dgOnClickPlayType onHistory;
	public dgOnClickRule onRule;
	public dgOnClickRoster onRosterChange;
	public dgOnClickButton onModeManage;		// 로스터 관리 버튼
	public dgOnClickButton onMatchJoin;			// 매칭 시작 버튼
	public dgOnClickButton onPrevResult;		// 이전결과 보기

	public dgOnUIEvent onClickRoomLock;
	public dgOnUIEvent onClickRoomCreate;
	public dgOnClickButton onClickQuickJoin;	
	


	public override void Init ()
	{
		// UI.Max is the slot count, so a new panel needs its enum entry before Max; the slots are
		// allocated before base.Init.
		NewBases ((int)UI.Max); // alloc only one time

		base.Init ();

		uiTopBarBox = Active<VersusTopbarBoxUI> ((int)UI.TopbarBox, new UIResc ("VersusTopbarBox") , null , true);
		if (null != uiTopBarBox)
		{
			uiTopBarBox.Init ();
			uiTopBarBox.SetActive(true);
		}

		uiVersusModeInfo = Active<VersusModeInfoUI> ((int)UI.ModeInfo, new UIResc ("VersusModeInfo"), null, true);
		if( null != uiVersusModeInfo)
		{
			uiVersusModeInfo.SetActive(true);

			uiVersusModeInfo.Init();
			uiVersusModeInfo.onRule = OnClick_RuleChange;
			uiVersusModeInfo.onHistory = OnClick_History;
			uiVersusModeInfo.onRotserChange = OnClick_RosterChange;
			uiVersusModeInfo.onModeManage = OnClick_ModeManage;
			uiVersusModeInfo.onMatchJoin = OnClick_MatchJoin;
			uiVersusModeInfo.onPrevResult = OnClick_PrevResult;
		}
	}

	public override void Clear ()
	{
		base.Clear ();
	}
	
	public void Apply( VersusManager vsMgr )
	{
		uiTopBarBox.ApplyDateInfo (vsMgr.vsDescInfo);
		// True is passed here, while the scene's UpdateTicketInfo passes whether tickets are still
		// short of full.
		uiTopBarBox.ApplyTicketInfo (vsMgr.vsDescInfo, true);
		uiVersusModeInfo.Apply ();
	}

	public void Refresh()
	{
		uiVersusModeInfo.Apply ();
	}

	#region event func

	public void OnClick_Ticket()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		ShopPopUp.Open((int)GoodsCategory.Item);
	}

	// 규칙 변경
	private void OnClick_RuleChange(Versus.eModeType eMode, Match.GameRule eRule , Versus.eInningType inningType)
	{
		// Rule and roster changes are forwarded without a click sound; the other relays play one
		// before forwarding.
		if(onRule != null)
			onRule(eMode, eRule, inningType);
	}

	// 기록 보기
	private void OnClick_History(Match.PlayType ePlay)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if(onHistory != null)
			onHistory(ePlay);
	}

	// 로스터 변경
	private void OnClick_RosterChange(Versus.eModeType eMode, IVersusMode uiVsMode)
	{
		if(onRosterChange != null)
			onRosterChange (eMode, uiVsMode);
	}

	// 로스터 관리 버튼
	private void OnClick_ModeManage(Versus.eModeType eMode)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if(onModeManage != null)
			onModeManage(eMode);
	}

	private void OnClick_MatchJoin(Versus.eModeType eMode)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if(onMatchJoin != null)
			onMatchJoin(eMode);
	}

	private void OnClick_PrevResult(Versus.eModeType eMode)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if(onPrevResult != null)
			onPrevResult(eMode);
	}

	#endregion

}
