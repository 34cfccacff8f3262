/*
 * Shows the player's rank, total score and next-week reward items. ApplyUserInfo does nothing
 * without rank info. Otherwise it writes the rank through a format string and the score as money
 * text, then scans the weekly reward table for the first band that holds the rank. A match fills
 * the item slots and hides the empty-reward text. No match shows that text and hides each slot's
 * item root.
 */
using UnityEngine;

public class HomerunUserInfoUI : UIBase
{
	#region Variable
	[SerializeField]
	private UILabel label_Title;				//Title(유저정보)
	[SerializeField]
	private UILabel label_UserRankTitle;		//Text(유저랭크) 타이틀
	[SerializeField]
	private UILabel label_UserRankValue;		//Text(RANK) 값

	[SerializeField]
	private UILabel label_UserScoreTitle;		//Text(총점) 타이틀
	[SerializeField]
	private UILabel label_UserScoreValue;		//Text(000,000,000P) 값

	[SerializeField]
	private UILabel label_RewardEmptyDesc;		//Text(리워드가 없습니다.) 안내문구

	[SerializeField]
	private Unit.ItemUnitUX[]	uxItemUnits;
	#endregion


	#region Init / Clear
	public override void Init()
	{
		base.Init();
		SetDefaultUI();
	}

	public override void Clear()
	{
		base.Clear();
	}
	#endregion
	#region Set UI
	private void SetDefaultUI()
	{
		UIUtil.SetLabel(label_Title, 914008);
		UIUtil.SetLabel(label_UserRankTitle, 914007);
		UIUtil.SetLabel(label_UserScoreTitle, 914006);
		UIUtil.SetLabel(label_RewardEmptyDesc, 914011);

		// Every slot is set up here with the item unit resource and the shared tooltip before any
		// Apply uses it.
		for(int i=0; i<uxItemUnits.Length; i++)
		{
			uxItemUnits[i].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
		}
	}

	/// <summary>
	/// 유저 정보 ( 점수, 랭킹, 다음 주 리워드)
	/// </summary>
	/// <param name="hMgr"></param>
	public void ApplyUserInfo(HomerunManager hMgr)
	{
		Homerun.RankRecordInfo	info = hMgr.GetMyRankInfo();
		if(null == info)
		{
			return;
		}

		SetUserRankInfo(info);
		SetUserScoreInfo(info);
		SetRewardItemInfo(info);
	}

	/// <summary>
	/// 유저 랭킹 갱신
	/// </summary>
	private void SetUserRankInfo(Homerun.RankRecordInfo info)
	{
		UIUtil.SetLabel(label_UserRankValue, Manage.Utility.GetStringFormat(900414, info.rank)); // "%d위"
	}

	/// <summary>
	/// 유저 득점(점수) 표시 갱신
	/// </summary>
	/// <param name="info"></param>
	private void SetUserScoreInfo(Homerun.RankRecordInfo info)
	{
		UIUtil.SetLabel(label_UserScoreValue, Manage.Utility.GetMoneyText(info.value));
	}

	/// <summary>
	/// 유저 다음주 리워드 갱신
	/// </summary>
	/// <param name="info"></param>
	private void SetRewardItemInfo(Homerun.RankRecordInfo info)
	{
		System.Collections.Generic.List<HomerunWeeklyResultRewardData>	lstData = HomerunWeeklyResultRewardTBL.GetRewardItemDataList();
		if(null != lstData)
		{
			bool	isReward = true;
			foreach(HomerunWeeklyResultRewardData data in lstData)
			{
				if(data.rankingMIN <= info.rank && info.rank <= data.rankingMAX)
				{
					// Slot order here is gold, item, second item, then the empty unit in the
					// fourth slot. HomerunRankRewardInfoUI puts the empty unit first instead. A
					// slot index at or past the array length is skipped.
					ItemUnit	itemUnit0;
					itemUnit0 = new ItemUnit();

					ItemUnit	itemUnit1 = new ItemUnit(Manage.App.Utility.GetDefaultGoldItemID(), data.rewardMoney);
					ItemUnit	itemUnit2 = new ItemUnit(data.rewardItem, data.rewardItem_Value);
					ItemUnit	itemUnit3 = new ItemUnit(data.rewardItem2, data.rewardItem2_Value);

					//	보상 추가
					if(0 < uxItemUnits.Length)		{ uxItemUnits[0].Apply(itemUnit1, true, false); }
					if(1 < uxItemUnits.Length)		{ uxItemUnits[1].Apply(itemUnit2, true, false); }
					if(2 < uxItemUnits.Length)		{ uxItemUnits[2].Apply(itemUnit3, true, false); }
					if(3 < uxItemUnits.Length)		{ uxItemUnits[3].Apply(itemUnit0, true, false); }	// 아이템 카운트 0일때 NONE 처리 되게 

					UIUtil.SetActive(label_RewardEmptyDesc, false);
					isReward = false;
					// Only the first band that matches is used, even if later bands overlap it.
					break;
				}
			}

			//	보상 없다고 표시 요청(서식 참고)
			if(isReward)
			{
				// Reaching here means no band held the rank. Slots are hidden through goItemRoot
				// rather than emptied. If the table list is null, nothing in the panel changes.
				UIUtil.SetActive(label_RewardEmptyDesc, true);
				for(int i=0; i<uxItemUnits.Length; i++)
				{
					UIUtil.SetActive(uxItemUnits[i].goItemRoot, false);
				}
			}
		}
	}
	#endregion
}
