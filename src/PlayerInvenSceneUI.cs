/*
 * Drives a player inventory screen that shows inventory counts, a selectable player list and
 * roster tabs. Init hooks the PlayerListGroupUI callbacks to this class's handlers and sets the
 * fixed label and tab texts. The owner then pushes counts through Apply and players through
 * Apply_PlayerList or Adjust. Each selection change from the group, whether a card click or
 * select-all, recomputes which of the release, recharter, unlock and lock buttons are enabled
 * before it is forwarded. Every click handler calls its public delegate only when one is assigned,
 * so an unset delegate makes that click do nothing beyond any sound.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class PlayerInvenSceneUI : UIBase
{
	public delegate void dgOnClick ();
	public delegate bool dgOnIsEvent ();
	/// <summary>
	/// Its bool result is not read by OnClick_Back.
	/// </summary>
	public PlayerInvenSceneUI.dgOnIsEvent onBackScene;

	[SerializeField]
	private PlayerListGroupUI groupUI;
	[SerializeField]
	private UILabel label_InvenSize;
	[SerializeField]
	private UILabel label_InvenSizeValue;

	[SerializeField]
	private UILabel label_RosterPlayerCount;
	[SerializeField]
	private UILabel label_RosterPlayerCountValue;

	[SerializeField]
	private UILabel label_NonRosterPlayerCount;
	[SerializeField]
	private UILabel label_NonRosterPlayerCountValue;
	[SerializeField]
	private UILabel label_SelectPlayerCount;

	[SerializeField]
	private UIButton btn_Recharter;
	[SerializeField]
	private UIButton btn_Release;
	[SerializeField]
	private UIButton btn_UnLock;
	[SerializeField]
	private UIButton btn_Lock;

	[SerializeField]
	private UIToggle toggle_RosterA;
	[SerializeField]
	private UIToggle toggle_RosterB;
	[SerializeField]
	private UIToggle toggle_NonRoster;

	[SerializeField]
	private UIButton btn_RosterA;
	[SerializeField]
	private UIButton btn_RosterB;
	[SerializeField]
	private UIButton btn_NonRoster;

	public PlayerInvenSceneUI.dgOnClick onClickRosterA;
	public PlayerInvenSceneUI.dgOnClick onClickRosterB;
	public PlayerInvenSceneUI.dgOnClick onClickNonRoster;
	public PlayerInvenSceneUI.dgOnClick onClickPlus;
	public PlayerInvenSceneUI.dgOnClick onClickRecharter;
	public PlayerInvenSceneUI.dgOnClick onClickRelease;
	public PlayerInvenSceneUI.dgOnClick onClickUnLock;
	public PlayerInvenSceneUI.dgOnClick onClickLock;

	public CardUI.dgOnClickCard onClickPlayer;
	public dgOnUIEventArg3 onClickAllSelectPlayer;

	public PlayerInvenSceneUI.dgOnClick onClickTeamSort;
	public PlayerInvenSceneUI.dgOnClick onClickYearSort;
	public PlayerInvenSceneUI.dgOnClick onClickNameSort;
	public PlayerInvenSceneUI.dgOnClick onClickOverallSort;
	public PlayerInvenSceneUI.dgOnClick onClickEnchantSort;
	public PlayerInvenSceneUI.dgOnClick onClickPositionSort;
	public PlayerInvenSceneUI.dgOnClick onClickLevelSort;
	public PlayerInvenSceneUI.dgOnClick onClickContractSort;
	public PlayerInvenSceneUI.dgOnClick onClickPriceSort;

	public dgOnUIEventArg1 onClickPlayerDetail;

	public override void Init ()
	{
		base.Init ();

		groupUI.Init();
		// The group's events go through this class's handlers rather than straight to the public
		// delegates, so RefreshButton runs on each selection change first.
		groupUI.onClickPlayerCard = new PlayerListGroupUI.dgOnClickCard(this.OnClickCard);
		groupUI.onClickDetail = new dgOnUIEventArg1(this.OnClickPlayerDetail);
		groupUI.onAllCheck = new dgOnUIEventArg3(this.OnClickAllSelectPlayer);

		Init_StaticText();
	}

	private void Init_StaticText ()
	{
		UIUtil.SetLabel(label_InvenSize, 925816, CustomColor.Color_01);
		UIUtil.SetLabel(label_RosterPlayerCount, 925817, CustomColor.Color_10);
		UIUtil.SetLabel(label_NonRosterPlayerCount, 925818, CustomColor.Color_10);
		UIUtil.SetButton(btn_RosterA, true, 925801);
		UIUtil.SetButton(btn_RosterB, true, 925802);
		UIUtil.SetButton(btn_NonRoster, true, 925803);
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Each count is shown over InvenCount. For example, AllPlayerCnt 37, RosterPlayerCnt 25 and
	/// InvenCount 50 give "37/50" and "25/50".
	/// </summary>
	public void Apply(int AllPlayerCnt, int RosterPlayerCnt, int NonRosterPlayerCnt, int InvenCount, int rosterAPlayerCnt, int rosterBPlayerCnt)
	{
		Apply_AllPlayerCount(AllPlayerCnt, InvenCount);
		Apply_RosterPlayerCount(RosterPlayerCnt, InvenCount);
		Apply_NonRosterPlayerCount(NonRosterPlayerCnt, InvenCount);
	}

	/// <summary>
	/// groupUI.AllCheck(false) is called before RefreshButton, so the button checks read the
	/// group's selection as it stands after that call.
	/// </summary>
	public void Adjust(List<PlayerBase> lst)
	{
		groupUI.Adjust(lst);
		allCheck = false;
		RefreshButton();
	}

	public void Adjust(PlayerBase pb)
	{
		groupUI.Adjust(pb);
		allCheck = false;
		RefreshButton();
	}

	public void Refresh()
	{		
	}

	public void OnClick_Back()
	{
		if (this.onBackScene != null)
		{
			this.onBackScene();
		}
	}

	public int selCount
	{
		get { return groupUI.GetSelPlayerCount(); }
	}

	/// <summary>
	/// Write-only: setting it forwards the value to groupUI.AllCheck, and nothing can read it back.
	/// </summary>
	public bool allCheck
	{
		set { groupUI.AllCheck(value);  }
	}

	/// <summary>
	/// Unlike Adjust, this leaves the select-all state untouched before the buttons are recomputed.
	/// </summary>
	public void Apply_PlayerList(List<PlayerBase> lst)
	{
		groupUI.Apply(lst, true, false, true, true, true);
		RefreshButton();
	}

	public void Apply_AllPlayerCount (int countCurr, int countMax)
	{
		UIUtil.SetLabel(label_InvenSizeValue, string.Format("{0}/{1}", countCurr, countMax), CustomColor.Color_08);
	}

	/// <summary>
	/// Zero or negative counts take Color_10 and positive ones take Color_12. For example, count 3
	/// is written into text 925823 in Color_12.
	/// </summary>
	public void Apply_SelectPlayerCount (int count)
	{
		if ( count <= 0)
		{
			UIUtil.SetLabel(label_SelectPlayerCount, string.Format(Utility.GetString(925823), count), CustomColor.Color_10);
		}
		else
		{
			UIUtil.SetLabel(label_SelectPlayerCount, string.Format(Utility.GetString(925823), count), CustomColor.Color_12);
		}
	}

	public void Apply_RosterPlayerCount (int countCurr, int countMax)
	{
		UIUtil.SetLabel(label_RosterPlayerCountValue, string.Format("{0}/{1}", countCurr, countMax), CustomColor.Color_10);
	}

	public void Apply_NonRosterPlayerCount (int countCurr, int countMax)
	{
		UIUtil.SetLabel(label_NonRosterPlayerCountValue, string.Format("{0}/{1}", countCurr, countMax), CustomColor.Color_10);
	}

	/// <summary>
	/// The int is cast to ROSTER_TYPE. Values outside the three cases, and toggles left unassigned,
	/// are skipped silently.
	/// </summary>
	public void SetToggle(int roster)
	{
		switch((ROSTER_TYPE)roster)
		{
		case ROSTER_TYPE.AROSTER:

			if( null != toggle_RosterA)
			{
				toggle_RosterA.Set(true);
			}
			break;

		case ROSTER_TYPE.BROSTER:

			if( null != toggle_RosterB)
			{
				toggle_RosterB.Set(true);
			}
			break;

		case ROSTER_TYPE.NONROSTER:
			if( null != toggle_NonRoster)
			{
				toggle_NonRoster.Set(true);
			}
			break;

		default :
			break;
		}
	}

	/// <summary>
	/// The sort handlers play no sound, unlike the tab and action handlers below.
	/// </summary>
	public void OnClickTeamSort()
	{
		if( null != onClickTeamSort)
		{
			onClickTeamSort();
		}
	}

	public void OnClickYearSort()
	{
		if( null != onClickYearSort)
		{
			onClickYearSort();
		}
	}

	public void OnClickNameSort()
	{
		if( null != onClickNameSort)
		{
			onClickNameSort();
		}
	}

	public void OnClickOverallSort()
	{
		if( null != onClickOverallSort)
		{
			onClickOverallSort();
		}
	}

	public void OnClickEnchantSort()
	{
		if( null != onClickEnchantSort)
		{
			onClickEnchantSort();
		}
	}

	public void OnClickPositionSort()
	{
		if( null != onClickPositionSort)
		{
			onClickPositionSort();
		}
	}

	public void OnClickLevelSort()
	{
		if( null != onClickLevelSort)
		{
			onClickLevelSort();
		}
	}

	public void OnClickContractSort()
	{
		if( null != onClickContractSort)
		{
			onClickContractSort();
		}
	}

	public void OnClickPriceSort()
	{
		if( null != onClickPriceSort)
		{
			onClickPriceSort();
		}
	}

	public void OnClickRosterA ()
	{
		// The sound plays even when no delegate is assigned.
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (onClickRosterA != null) {
			onClickRosterA ();
		}
	}

	public void OnClickRosterB ()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (onClickRosterB != null) {
			onClickRosterB ();
		}
	}

	public void OnClickNonRoster ()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (onClickNonRoster != null) {
			onClickNonRoster ();
		}
	}

	/// <summary>
	/// Buttons are refreshed before the delegate runs, so its handler sees the updated states. Only
	/// the UID is passed on, not the check flag.
	/// </summary>
	public void OnClickCard(int UID, bool check)
	{
		RefreshButton();

		if (this.onClickPlayer != null) {
			this.onClickPlayer(UID);
		}
	}

	public void OnClickPlayerDetail(int uID)
	{
		if (this.onClickPlayerDetail != null) {
			this.onClickPlayerDetail(uID);
		}
	}

	/// <summary>
	/// Each call sets a button's enabled state and its text id together.
	/// </summary>
	private void RefreshButton()
	{
		UIUtil.SetButton(btn_Release, IsEnableCheckPlayerRelease(), 925820);
		UIUtil.SetButton(btn_Recharter, IsEnablePlayerRecharter(), 925819);
		UIUtil.SetButton(btn_UnLock, IsEnablePlayerUnlock(), 925821);
		UIUtil.SetButton(btn_Lock, IsEnablePlayerLock(), 925822);
	}
	/// <summary>
	/// Release is enabled only when something is selected, no selected player is on a roster, and
	/// GetSelPlayerLuckCount(true) is zero. For example, 3 selected, none on a roster and 1 counted
	/// by that call leaves it disabled.
	/// </summary>
	private bool IsEnableCheckPlayerRelease()
	{
		if( selCount == 0)
			return false;
		
		if( 0 < groupUI.GetSelPlayerRosterCount())
			return false;

		if( 0 < groupUI.GetSelPlayerLuckCount(true))
			return false;

		return true;
	}

	/// <summary>
	/// Recharter needs every selected player to be counted by GetSelPlayerRecharterCount. For
	/// example, 4 selected with 3 counted leaves it disabled.
	/// </summary>
	private bool IsEnablePlayerRecharter()
	{
		if( selCount == 0)
			return false;
		
		if( selCount != groupUI.GetSelPlayerRecharterCount())
			return false;

		return true;
	}

	/// <summary>
	/// Unlock needs GetSelPlayerLuckCount(true) above zero, and Lock needs
	/// GetSelPlayerLuckCount(false) above zero. A mixed selection can therefore enable both at
	/// once.
	/// </summary>
	private bool IsEnablePlayerUnlock()
	{
		if( selCount == 0)
			return false;

		if( groupUI.GetSelPlayerLuckCount(true) == 0)
			return false;
		return true;
	}

	/// <summary>
	/// This mirrors IsEnablePlayerUnlock with the flag passed as false.
	/// </summary>
	private bool IsEnablePlayerLock()
	{
		if( selCount == 0)
			return false;

		if( groupUI.GetSelPlayerLuckCount(false) == 0)
			return false;
		return true;
	}	

	public void OnClickPlus()
	{
		// The action buttons play the Ok sound before their delegate, and the sound plays whether
		// or not a delegate is assigned.
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onClickPlus != null) {
			onClickPlus ();
		}
	}

	public void OnClickRecharter ()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onClickRecharter != null) {
			onClickRecharter ();
		}
	}

	public void OnClickRelease ()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onClickRelease != null) {
			onClickRelease ();
		}
	}

	public void OnClickUnLock ()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onClickUnLock != null) {
			onClickUnLock ();
		}
	}

	public void OnClickLock ()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onClickLock != null) {
			onClickLock ();
		}
	}

	/// <summary>
	/// Buttons are recomputed first, then the active flag is passed on unchanged.
	/// </summary>
	public void OnClickAllSelectPlayer(bool active)
	{
		RefreshButton();

		if (this.onClickAllSelectPlayer != null) {
			this.onClickAllSelectPlayer (active);
		}
	}
}
