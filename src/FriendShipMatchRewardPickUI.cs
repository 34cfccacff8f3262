/*
 * Hosts the reward-pick widget and keeps its next button from working until an item is picked.
 */
using UnityEngine;
using Match;

public class FriendShipMatchRewardPickUI : UIBase
{
	[SerializeField] private UILabel label_Next;
	[SerializeField] private UIButton button_Next;
	[SerializeField] private GameObject	goRoot_RewardPick;
	[SerializeField] private MatchRewardPickUI prefab_RewardPick;
	
	public MatchRewardPickUI uiRewardPick		{ get; set; }
	public dgOnUIEvent		onPickItem			{ get; set; }
	public System.Action	onClickNext			{ get; set; }

	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(label_Next, 900081);
		uiRewardPick = MakeUI<MatchRewardPickUI>(goRoot_RewardPick, new UIResc("Match/MatchRewardPickUI"), prefab_RewardPick, true);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public bool Apply(GameReward reward)
	{
		if (null == uiRewardPick)
			return false;
		// The next button stays hidden until the scene's pick callback shows it again. onPickItem
		// must already be set because it is handed to the widget here.
		SetActiveButtonNext(false);

		if (false == uiRewardPick.Apply(reward.pickItem, reward.decoItems, onPickItem, false))
		{
			Debug.LogError("[VERSUS_FRIEND] FriendShipResultPickUI is Faild !!");
			return false;
		}
		return true;
	}

	public void OnClickNext()
	{
		// Clicks before a pick are ignored; when the widget is missing, the click goes through.
		if (null != uiRewardPick && false == uiRewardPick.isPicked)
			return ;

		AppSound.PlayUISound(UIEffectSound.Ok);
		if(onClickNext != null)	onClickNext();
	}

	public void SetActiveButtonNext(bool isActive)
	{
		UIUtil.SetActive(button_Next, isActive);
	}
}
