/*
 * Builds one reward row for a single rank kind. Apply stores the kind and the VersusInfo. SetTitle
 * then picks a title text, and SetAchievement works out the player's number for that kind.
 * SetRewardInfo uses that number as the key for the weekly reward table. A match shows up to three
 * item icons, money first; otherwise an empty-reward label appears.
 */
using UnityEngine;

public class VersusWeeklyRewardListItem : UIBase
{
	public enum eRewardIconType
	{
		Money = 0,
		Item1,
		Item2,
	}

	[SerializeField] private UILabel label_Title = null;
	[SerializeField] private UILabel label_Achievement = null;
	[SerializeField] private UILabel label_RewardEmpty = null;
	[SerializeField] private GameObject go_RewardGroup = null;
	/// <summary>
	/// SetRewardIcon reads indices 0, 1 and 2, so this needs at least three entries.
	/// </summary>
	[SerializeField] private Unit.ItemUnitUX[] uiRewardItems = null;

	Versus.eRankKind currRewardType;
	VersusInfo currVsInfo = null;

	public void Apply(Versus.eRankKind eType, VersusInfo vsInfo)
	{
		// A null info returns before anything is stored, so the row keeps its previous content.
		if (null == vsInfo)
		{
			return;
		}

		currRewardType = eType;
		currVsInfo = vsInfo;

		SetTitle();
		SetAchievement();
	}

	void SetTitle()
	{
		// Any kind outside the five cases leaves textID at 0.
		int textID = 0;
		switch (currRewardType)
		{
		case Versus.eRankKind.UserRank:		textID = 912026;	break;
		case Versus.eRankKind.UserClass:	textID = 912027;	break;
		case Versus.eRankKind.MaxSuccessive:textID = 912028;	break;
		case Versus.eRankKind.HomeRun:		textID = 912029;	break;
		case Versus.eRankKind.StrikeOut:	textID = 912030;	break;
		}
		UIUtil.SetLabel(label_Title, textID);
	}

	void SetAchievement()
	{
		int achievement = 0;
		string strAchievement = string.Empty;

		Versus.eRankKind type = currRewardType;
		switch (type)
		{
		//순위
		case Versus.eRankKind.UserRank:
			{
				achievement = currVsInfo.resultInfo.rank_Point;
				strAchievement = Manage.Utility.GetStringFormat(900414, achievement);
			}
			break;

		//그룹(랭킹 포인트 기준)
		case Versus.eRankKind.UserClass:
			{
				var defineData = VersusDefineTBL.GetData();
				// The class counts only after playCount reaches playCountForDefaultReward; below
				// that, achievement stays 0. When group data is found, achievement becomes
				// classID, not rankPoint, and that is the key used for the reward lookup.
				if (defineData.playCountForDefaultReward <= currVsInfo.resultInfo.playCount) {
					achievement = currVsInfo.resultInfo.rankPoint;
					VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(currVsInfo.modeType, currVsInfo.resultInfo.rankPoint);
					if (null != data)
					{
						strAchievement = Manage.Utility.GetString(data.classNameStringID);
						achievement = data.classID;
					}
				}
			}
			break;

		case Versus.eRankKind.MaxSuccessive:
			{
				achievement = currVsInfo.resultInfo.rank_Successive;
				strAchievement = Manage.Utility.GetStringFormat(900414, achievement);
			}
			break;

		case Versus.eRankKind.HomeRun:
			{
				achievement = currVsInfo.resultInfo.rank_HomeRun;
				strAchievement = Manage.Utility.GetStringFormat(900414, achievement);
			}
			break;

		case Versus.eRankKind.StrikeOut:
			{
				achievement = currVsInfo.resultInfo.rank_StrikeOut;
				strAchievement = Manage.Utility.GetStringFormat(900414, achievement);
			}
			break;
		}

		// Zero means nothing was achieved for any kind, and the text is replaced with 912079.
		if (0 == achievement) {
			strAchievement = Manage.Utility.GetString(912079);
		}

		UIUtil.SetLabel(label_Achievement, strAchievement);

		SetRewardInfo(achievement);
	}

	void SetRewardInfo(int rank)
	{		
		// The player's group data must exist before any reward is shown, whatever the row's kind.
		VersusUserGroupPointData pointData = VersusUserGroupPointTBL.GetData(currVsInfo.modeType, currVsInfo.resultInfo.rankPoint);
		if (null != pointData)
		{
			Versus.eModeType modeType = currVsInfo.modeType;

			// The rank key is the achievement: a position for most kinds, or classID for
			// UserClass. A key of 0 can still match a table row.
			VersusNewResultRewardData rewardData = VersusNewWeeklyResultRewardTBL.GetData(modeType, currRewardType, rank);
			if (null != rewardData)
			{
				UIUtil.SetActive(label_RewardEmpty, false);
				UIUtil.SetActive(go_RewardGroup, true);
				SetRewardIcon(currVsInfo, rewardData);
				return;
			}
		}

		UIUtil.SetActive(go_RewardGroup, false);
		UIUtil.SetActive(label_RewardEmpty, true);
	}

	void SetRewardIcon(VersusInfo vsInfo, VersusNewResultRewardData rewardData)
	{
		// 초기화
		for (int i = 0; i < uiRewardItems.Length; ++i) {
			// All slots are initialised again on every call before any is filled, so icons left
			// over from a previous Apply are replaced.
			uiRewardItems[i].Init(new UIResc(AppResc.uiItemUnit42R), Singleton<ItemToolTip>.Inst);
		}

		// 생성 및 세팅
		var data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
		// Slot 0 always shows the game-money item with rewardMoney cast to int. Slots 1 and 2 are
		// filled only when their item id is above zero, and hidden otherwise.
		uiRewardItems[0].Apply(new ItemUnit(data.uID, (int)rewardData.rewardMoney), true);

		if (0 < rewardData.rewardItemId1) {
			uiRewardItems[1].Apply(new ItemUnit(rewardData.rewardItemId1, rewardData.rewardItemValue1), true);
		} else {
			UIUtil.SetActive(uiRewardItems[1].goItemRoot, false);
		}

		if (0 < rewardData.rewardItemId2) {
			uiRewardItems[2].Apply(new ItemUnit(rewardData.rewardItemId2, rewardData.rewardItemValue2), true);
		} else {
			UIUtil.SetActive(uiRewardItems[2].goItemRoot, false);
		}
	}
}
