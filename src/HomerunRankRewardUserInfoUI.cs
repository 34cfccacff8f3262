/*
 * Shows the player's rank, value and the reward for that rank in three HomerunRankRewardItem
 * slots: money, first item and second item. Apply looks up the reward band for info.rank. With no
 * band it writes zeros, sets the titles and hides every slot. Otherwise it writes the rank and
 * value, shows the slots and fills them, then repositions the grid.
 */
using UnityEngine;

public class HomerunRankRewardUserInfoUI : UIBase
{
	#region Variable
	[SerializeField]
	private UILabel	label_TitleRank;					//Text(등수) 타이틀
	[SerializeField]
	private UILabel	label_TitleRewarType;				//Text(보상) 타이틀
	[SerializeField]
	private UILabel	label_RankValue;					//Text(99위) 내 순위 표시
	[SerializeField]
	private UILabel	label_RewardTypeValue;				//Text(090,000,000 P) 보상 표시
	[SerializeField]
	private UIGrid	uiGrid;								//	리워드 아이템 아이콘 정렬용 그리드 : 현재 리워드는 세 종류
	[SerializeField]
	private HomerunRankRewardItem[] rewardItem;			//	[0] 골드, [1] 보상, [2] 보상2
	#endregion

	#region Set UI
	public void Apply(Homerun.RankRecordInfo info)
	{
		// When the table has no band for this rank, the default path shows 0 for both rank and
		// value.
		HomerunWeeklyResultRewardData data = HomerunWeeklyResultRewardTBL.GetRewardItemData(info.rank);
		if(null == data)
		{
			SetDefaultUserInfo();
			return;
		}

		SetActiveRewardItem(true);
		UIUtil.SetLabel(label_TitleRank, 914035);
		SetUserInfo(info);
		SetUserItemList(data);

	}
	private void SetUserInfo(Homerun.RankRecordInfo info)
	{
		SetRewardType();
		UIUtil.SetLabel(label_RankValue, info.rank);
		UIUtil.SetLabel(label_RewardTypeValue, info.value);
	}
	private void SetRewardTitle(int stringID)
	{
		UIUtil.SetLabel(label_TitleRewarType, stringID);
	}
	private void SetRewardType()
	{
		SetRewardTitle(914001);
	}
	private void SetUserItemList(HomerunWeeklyResultRewardData data)
	{
		// The money slot uses a fixed item ID with the band's money amount and passes false for
		// the name flag. The two item slots pass true. A slot whose item ID is zero or less hides
		// itself inside Apply.
		rewardItem[0].Apply(49900001, data.rewardMoney, false);
		rewardItem[1].Apply(data.rewardItem, data.rewardItem_Value, true);
		rewardItem[2].Apply(data.rewardItem2, data.rewardItem2_Value, true);
		uiGrid.Reposition();
	}
	private void SetDefaultUserInfo()
	{
		UIUtil.SetLabel(label_TitleRank, 914035);
		UIUtil.SetLabel(label_RankValue, 0);
		SetRewardType();
		UIUtil.SetLabel(label_RewardTypeValue, 0);
		SetActiveRewardItem(false);
	}

	private void SetActiveRewardItem(bool bActive)
	{
		for(int i=0; i<rewardItem.Length; i++)
		{
			UIUtil.SetActive(rewardItem[i], bActive);
		}
	}

	#endregion
}
