/*
 * Fills a pooled scroll view with one row per weekly rank reward band and marks the row whose
 * range holds the player's current rank. Apply clears the view, adds a HomerunRankRewardListItem
 * for each table entry, then resets the scroll position and repositions the rows. Reset empties
 * the view when the dialog closes.
 */
using UnityEngine;

public class HomerunRankRewardListUI : UIBase
{
	#region Variable
	[SerializeField]
	private UILabel		label_Rank;				//Text(등수) 타이틀
	[SerializeField]
	private UILabel		label_Reward;			//Text(보상) 타이틀
	[SerializeField]
	private Unit.ScrollViewUI	uiRewardList;	//Scroll_View_RankView(pa) 아이템 스크롤
	#endregion

	#region Init / Clear
	public override void Init()
	{
		base.Init();
		uiRewardList.MakeGameObjectPool(10, 5);
		SetDefaultUI();	
	}

	public void Reset()
	{
		uiRewardList.RemoveAll();
	}
	#endregion
	#region Set UI
	private void SetDefaultUI()
	{
		UIUtil.SetLabel(label_Rank, 914003);
		UIUtil.SetLabel(label_Reward, 914039);
	}

	public void Apply(HomerunManager hMgr)
	{
		if(null == uiRewardList)
		{
			return;
		}

		bool isUserRank = false;
		// The rank stays 0 when the manager has no rank info, so a band is marked only if its
		// range contains 0.
		int userRank = 0;

		Homerun.RankRecordInfo info = hMgr.GetMyRankInfo();
		if(null != info)
		{
			userRank = info.rank;
		}


		System.Collections.Generic.List<HomerunWeeklyResultRewardData>	lstData = HomerunWeeklyResultRewardTBL.GetRewardItemDataList();
		if(null != lstData)
		{
			uiRewardList.RemoveAll();
			foreach(HomerunWeeklyResultRewardData data in lstData)
			{
				HomerunRankRewardListItem listItemUI = uiRewardList.AddItem<HomerunRankRewardListItem>();
				if(null == listItemUI)
				{
					// If a row can't be added, that band is skipped and gets no row.
					continue;
				}

				if(data.rankingMIN <= userRank && userRank <= data.rankingMAX)
				{
					isUserRank = true;
				}
				else
				{
					isUserRank = false;
				}
				listItemUI.Apply(data, isUserRank);
			}

			uiRewardList.ResetPosition();
			uiRewardList.Reposition();
		}
	}
	#endregion
}
