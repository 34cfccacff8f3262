/*
 * Runs the homerun rank reward dialog. The dialog pairs a list of every weekly rank reward band
 * with a panel for the player's own rank and reward. OpenDialog activates the dialog through
 * MainUI and fills it through Apply with the manager it is given. Refresh and the tab handler
 * refill both parts from the HomerunManager singleton instead. Closing, by button or through
 * Shuts, plays the cancel sound, hides the dialog and empties the reward list.
 */
using UnityEngine;

public class HomerunRankRewardBoxUI : UIBase
{
	#region Variables
	private HomerunManager	homerunMgr	{ get { return Singleton<HomerunManager>.Inst; } }

	[SerializeField]
	private HomerunRankRewardListUI		uiList;
	[SerializeField]
	private HomerunRankRewardInfoUI		uiInfo;

	#endregion

	#region Init / Clear
	public override void Init()
	{
		base.Init();

		if(null != uiList)			{ uiList.Init(); }
		if(null != uiInfo)			{ uiInfo.Init(); }
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		OnClickClose();
		return true;
	}
	#endregion

	#region Data Control
	public void Apply(HomerunManager hMgr)
	{
		if(null != uiList) { uiList.Apply(hMgr); }
		// The info panel gets only myRankInfo from the manager's rank info, while the list reads
		// the whole manager.
		if(null != uiInfo) { uiInfo.Apply(hMgr.GetRankInfo().myRankInfo); }
	}

	public void Refresh()
	{
		uiList.Apply(homerunMgr);
		uiInfo.Apply(homerunMgr.GetRankInfo().myRankInfo);
	}
	#endregion
	#region Event - Tap
	private void SetChangeTap()
	{
		Refresh();
	}
	#endregion

	#region Event Handlermessage
	public void OnClickClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true);
		SetActive(false);
		uiList.Reset();
	}
	#endregion

	#region Open / Close
	public static HomerunRankRewardBoxUI OpenDialog(HomerunManager hMgr)
	{
		HomerunRankRewardBoxUI ui = MainUI.ActiveUI<HomerunRankRewardBoxUI>(UI.HomerunRankRewardBox, new UIResc("Homerun/HomerunRewardRankBoxUI"), true);
		if(null != ui)
		{
			ui.Apply(hMgr);
		}

		return ui;
	}

	public static void CloseDialog()
	{
		MainUI.InactiveUI<HomerunRankRewardBoxUI>(UI.HomerunRankRewardBox);
	}

	#endregion
}
