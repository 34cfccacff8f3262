using UnityEngine;

/// <summary>
/// Shows the player's rank, score and the reward for that rank, or a no-reward image instead.
/// </summary>
public class HomerunRankRewardInfoUI : UIBase
{
	#region Variable
	[SerializeField]
	private Unit.StringUIs		stringUIs;		//	[0:구간] [1:점수] [2:보상] ...

	[SerializeField]
	private GameObject	goNoneReward;			//	현재 보상 없는 경우 표시 될 오브젝트 - 이미지만

	[SerializeField]
	private GameObject	goReward;				//	보상이 있는 경우 표시 될 오브젝트 
	[SerializeField]
	private UILabel		label_RankValue;		//	현재 순위 표시 라벨
	[SerializeField]
	private UILabel		label_RecordValue;		//	현재 점수 표시 라벨
	[SerializeField]
	private UIGrid		grid_Item;				//	보상 리스트 정렬용 그리드
	[SerializeField]
	private Unit.ItemUnitUX[]	uxItemUnits;	//	보상 리스트
	#endregion

	#region Init / Clear
	public override void Init()
	{
		base.Init();
		Initialize();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public bool Initialize()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 914007);		// 유저랭크
		Unit.StringUIs.SetLabel(stringUIs, 1, 914006);		// 총점
		Unit.StringUIs.SetLabel(stringUIs, 2, 954018);		// 다음주 보상 정보
		// Slot 3 of stringUIs holds the no-reward text, beyond the three slots the field comment
		// lists.
		Unit.StringUIs.SetLabel(stringUIs, 3, 912242);		// 아이템 보상이 없습니다.

		for(int i=0; i<uxItemUnits.Length; i++)
		{
			uxItemUnits[i].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
		}
		return true;
	}

	public void Apply(Homerun.RankRecordInfo info)
	{
		SetInfoValue(info);
		SetInfoReward(info);
	}
	#endregion
	#region Set UI
	private void SetInfoValue(Homerun.RankRecordInfo info)
	{
		SetRankValue(info.rank);
		SetRecordValue(info.value);
	}
	/// <summary>
	/// A rank of zero or less counts as unranked: it shows "-" and switches to the no-reward
	/// object. Because of this, SetInfoReward can stop early.
	/// </summary>
	private void SetRankValue(int value)
	{
		if(value <= 0)
		{
			SetActiveReward(false);
			UIUtil.SetLabel(label_RankValue, "-");
		}
		else
		{
			SetActiveReward(true);
			// Rank is formatted like money, so 1234 gets the same grouping as a score would.
			UIUtil.SetLabel(label_RankValue, Manage.Utility.GetMoneyText(value), CustomColor.Color_20);
		}
	}
	private void SetRecordValue(long value)
	{
		if(value <= 0)
		{
			UIUtil.SetLabel(label_RecordValue, "-");
		}
		else
		{
			UIUtil.SetLabel(label_RecordValue, Manage.Utility.GetMoneyText(value));
		}
	}
	private void SetInfoReward(Homerun.RankRecordInfo info)
	{
		// 현재 순위 없을 경우 보상 데이터 갱신하지 않는다. ( 위 SetRankValue 에서 보상 미표시 처리 됨 )
		if(0 >= info.rank)
		{
			return;
		}

		// 현재 순위에 정의된 보상 없는 경우 보상 안보이게 끝낸다.
		HomerunWeeklyResultRewardData rewardData = HomerunWeeklyResultRewardTBL.GetRewardItemData(info.rank);
		// A ranked player whose rank falls outside every bracket still sees the no-reward object.
		if(null == rewardData)
		{
			SetActiveReward(false);
			return;
		}

		// 현재 순위에 정의된 보상 표시 (아이템 1, 2, 3)
		SetReward(rewardData);
	}
	private void SetReward(HomerunWeeklyResultRewardData data)
	{
		ItemUnit itemUnit0;
		itemUnit0 = new ItemUnit();

		ItemUnit	itemUnit1 = new ItemUnit(Manage.App.Utility.GetDefaultGoldItemID(), data.rewardMoney);
		ItemUnit	itemUnit2 = new ItemUnit(data.rewardItem, data.rewardItem_Value);
		ItemUnit	itemUnit3 = new ItemUnit(data.rewardItem2, data.rewardItem2_Value);

		//	보상 추가
		if(0 < uxItemUnits.Length)		{ uxItemUnits[0].Apply(itemUnit0, true, false); }	// 아이템 카운트 0일때 NONE처리 되게 
		if(1 < uxItemUnits.Length)		{ uxItemUnits[1].Apply(itemUnit1, true, false); }
		if(2 < uxItemUnits.Length)		{ uxItemUnits[2].Apply(itemUnit2, true, false); }
		if(3 < uxItemUnits.Length)		{ uxItemUnits[3].Apply(itemUnit3, true, false); }

		// Reposition must come after Apply so the grid lays out the final slot contents.
		grid_Item.Reposition();
	}
	private void SetActiveReward(bool isActive)
	{
		UIUtil.SetActive(goReward, isActive);
		UIUtil.SetActive(goNoneReward, !isActive);
	}
	#endregion
}
