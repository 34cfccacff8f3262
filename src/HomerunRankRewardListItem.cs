using UnityEngine;

/// <summary>
/// One row of the bracket list: rank range, tier colour, up to three rewards and a marker for the
/// player's bracket.
/// </summary>
public class HomerunRankRewardListItem : UIBase
{
	#region Enum
	public enum IconType
	{
		None = -1,

		Money,
		Item,
		Item2,

		Max,
	}
	#endregion

	#region Variable
	[SerializeField]
	private UILabel		label_Rank;					//Text(99위) 해당 순위
	[SerializeField]
	private UISprite	sprite_RankBG;				//Box_RankList(img) 해당 순위 배경 색 이미지(아래 4종류)
	[SerializeField]
	private UISprite	sprite_UserRank;			//Box_RankListMy(img) 유저 순위 표기 배경 색 이미지
	[SerializeField]
	private UIGrid		uiGrid;						//	리워드 아이템 아이콘 정렬용 그리드 : 현재 리워드는 세 종류
	[SerializeField]
	private Unit.ItemUnitUX[] uxRewardItems;		//	[0] 골드, [1] 보상, [2] 보상2
	#endregion

	#region Set UI
	public void Apply(HomerunWeeklyResultRewardData data, bool isUserRank)
	{
		SetRank(data.rankingMIN, data.rankingMAX);
		// The tier colour is picked from the bracket's upper bound, not from its lower bound.
		SetRankBG(data.rankingMAX);
		SetRewardItem(data);
		SetUserRankBG(isUserRank);
	}
	private void SetRank(int rankMin, int rankMax)
	{
		// A single-rank bracket shows only the number; a range uses a format string taking min and
		// max.
		if(rankMin == rankMax)
		{
			UIUtil.SetLabel(label_Rank, rankMax.ToString());
		}
		else
		{
			UIUtil.SetLabel(label_Rank, Manage.Utility.GetStringFormat(914038, rankMin, rankMax));
		}
	}

	/// <summary>
	/// 배경색(명예,금,은,동) 설정
	/// </summary>
	/// <param name="rank"></param>
	private void SetRankBG(int rank)
	{
		UIUtil.SetColor(sprite_RankBG, Manage.Utility.GetColorByRankBG(rank));
	}
	private void SetRewardItem(HomerunWeeklyResultRewardData data)
	{
		// Slots are initialised again on every Apply because pooled rows are reused. At least
		// three slots are required, since indexes 0 to 2 are used directly.
		for(int j=0; j<uxRewardItems.Length; j++)
		{
			uxRewardItems[j].Init(new UIResc(AppResc.uiItemUnit42R), Singleton<ItemToolTip>.Inst);
		}
		SetItemIcon(uxRewardItems[0].gcItemUnit, Manage.App.Utility.GetDefaultGoldItemID(), data.rewardMoney);
		SetItemIcon(uxRewardItems[1].gcItemUnit, data.rewardItem, data.rewardItem_Value);
		SetItemIcon(uxRewardItems[2].gcItemUnit, data.rewardItem2, data.rewardItem2_Value);
		uiGrid.Reposition();
	}
	private void SetItemIcon(Unit.ItemUnitUI itemIcon, int itemID, int itemCount)
	{
		// Only an ID of exactly 0 hides the icon. A count of 0 with a real ID is still shown.
		if(itemID == 0)
		{
			itemIcon.SetActive(false);
		}
		else
		{
			itemIcon.SetActive(true);

			itemIcon.SetViewer(new Unit.ItemUnitUI.Viewer
			(
				true,	/// <summary> 아이템 뷰어 버튼 활성화 </summary>
				true,	/// <summary> Itemtool tip 활성화 </summary>
				0.0f	/// <summary> 강화 수치 </summary>
			));
			itemIcon.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon42), false);
			itemIcon.Apply(new ItemUnit(itemID, itemCount), false);
		}
	}

	/// <summary>
	/// 유저 순위 배경 표시
	/// </summary>
	/// <param name="isUser"></param>
	private void SetUserRankBG(bool isUser)
	{
		UIUtil.SetActive(sprite_UserRank, isUser);
	}
	#endregion
}
