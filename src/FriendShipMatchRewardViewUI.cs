/*
 * Shows the points and the item earned from a friendly match, reading everything from the
 * manager's game reward.
 */
using UnityEngine;
using Versus;
using Match;

public class FriendShipMatchRewardViewUI : UIBase 
{
	[SerializeField] private Unit.StringUIs stringUIs;
	[SerializeField] private MatchRewardViewFrameUI uiRewardResult;
	[SerializeField] private MatchRewardViewFrameUI uiRewardMatch;
	[SerializeField] private MatchRewardViewFrameUI uiRewardAdd;
	[SerializeField] private MatchRewardViewFrameUI uiRewardPick;
	
	public System.Action	onClickNext			{ get; set; }
	
	public override void Init()
	{
		base.Init();
		StaticUIs();
	}

	public override void Clear()
	{
		base.Clear();
	}
	
	private void StaticUIs()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 910910);				// 연습경기 승점
		Unit.StringUIs.SetLabel(stringUIs, 1, 910912);				// 출장 승점
		Unit.StringUIs.SetLabel(stringUIs, 2, 910901);				// 돌아가기
	}

	public void Apply(VersusManager versusMgr)
	{
		Match.GameReward gameReward = versusMgr.matchDataMgr.gameReward;
		// With no reward, the frames keep whatever they showed before.
		if (null != gameReward)
		{
			SetRewardInfo(gameReward);
		}
	}

	private void SetRewardInfo(Match.GameReward reward)
	{
		// The three point frames each get their own label ID and all share reward.eventGoldRate;
		// the fourth frame shows the picked item by ID and count.
		uiRewardResult.ApplyGold(912062, reward.matchPoint, null, false, reward.eventGoldRate);
		uiRewardMatch.ApplyGold(912063, reward.activePoint, null, false, reward.eventGoldRate);
		uiRewardAdd.ApplyGold(912064, reward.additionPoint, null, false, reward.eventGoldRate);
		uiRewardPick.ApplyItem(912059, reward.pickItem.itemID, reward.pickItem.itemCount);
	}

	public void OnClickNext()
	{
		if(onClickNext != null)		onClickNext();
	}
}
