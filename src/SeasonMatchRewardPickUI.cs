/*
 * Shows the post-match item pick and keeps Next closed until an item has been picked. Apply hides
 * Next and hands the reward's pick and decoration items, with the scene's onPickItem callback, to
 * the inner MatchRewardPickUI. When the season auto player is running, Apply also picks
 * automatically. The scene turns Next back on from its pick handler.
 */
using UnityEngine;

public class SeasonMatchRewardPickUI : UIBase
{
	// Static Member
	[SerializeField] private UILabel					label_Next;
	[SerializeField] private UIButton					button_Next;

	[SerializeField] private GameObject					root_rewardPick;
	[SerializeField] private MatchRewardPickUI			prefab_rewardPick;

	// Property
	public MatchRewardPickUI	uiRewardPick { get; set; }

	public dgOnUIEvent			onPickItem	{ get; set; }
	public dgOnUIEvent			onClickNext	{ get; set; }

	// Member
	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(label_Next, 910901);

		uiRewardPick	= UIBase.MakeUI<MatchRewardPickUI>(root_rewardPick, 
			new UIResc("Match/MatchRewardPickUI", prefab_rewardPick), true, false);
	}

	public override void Clear()
	{
		uiRewardPick	= null;

		onPickItem		= null;
		onClickNext		= null;

		base.Clear();
	}

	public bool Apply(Match.GameReward gReward)
	{
		if (null == uiRewardPick)
		{
			return false;
		}

		SetActiveButtonNext(false);

		bool isAutoPicking = Singleton<Season.AutoPlayer>.Inst.isPlaying;

		// onPickItem is passed in at this point, so the scene must assign it before the page is
		// applied.
		if (false == uiRewardPick.Apply(gReward.pickItem, gReward.decoItems, onPickItem, isAutoPicking))
		{
			Debug.LogError("[SEASON] SeasonMatchRewardPickUI is failed");
			return false;
		}

		if (isAutoPicking)
		{
			OnAutoPicking();
		}

		return true;
	}

	private void OnAutoPicking()
	{
		if (null != uiRewardPick && false == uiRewardPick.isPicked)
		{
			uiRewardPick.OnPickAuto();
		}
	}

	public void OnClickNext()
	{
		// Next is ignored while nothing is picked, even if the button is visible.
		if (null != uiRewardPick && false == uiRewardPick.isPicked)
		{
			return;
		}

		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickNext)
		{
			onClickNext();
		}
	}

	public void SetActiveButtonNext(bool isActive)
	{
		UIUtil.SetActive(button_Next, isActive);
	}
}
