/*
 * Builds the weekly versus reward box. VersusWeeklyRewardBoxUI holds two child groups, and static
 * Open applies a VersusInfo to both before showing the box. RewardSimpleInfoGroupUI shows the
 * final grade, the rank and a pooled list holding a grade row plus reward rows. RewardListGroupUI
 * adds one VersusWeeklyRewardListItem for each rank kind. Each group creates its item pool in
 * Init, which the box's Init calls, so Init must come before Apply. Closing the box opens the
 * grade effect for the stored info.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardListGroupUI : UIBase
{
	[SerializeField] private UILabel label_List = null;
	[SerializeField] private UILabel label_Result = null;
	[SerializeField] private UILabel label_Reward = null;
	[SerializeField] private UIScrollView uiScrollView = null;
	[SerializeField] private UIGrid uiGrid = null;
	[SerializeField] private UIBase prefab_ListItem = null;

	/// <summary>
	/// Created only in Init. ClearListItem and AddItem use it without a null check, so Apply
	/// depends on Init having run.
	/// </summary>
	private GameObjectPool pool_ListItem = null;

	public override void Init()
	{
		base.Init();
		if (null == pool_ListItem) {
			pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 5, 1);
		}
		SetDefaultUI();
	}

	public override void Clear()
	{
		base.Clear();
	}

	void ClearListItem()
	{
		// The grid is re-laid out only when Remove reports that something was removed.
		if (pool_ListItem.Remove(uiGrid.gameObject)) {
			uiGrid.Reposition();
		}
	}

	void SetDefaultUI()
	{
		UIUtil.SetLabel(label_List, 912080);
		UIUtil.SetLabel(label_Result, 912081);
		UIUtil.SetLabel(label_Reward, 912082);
	}

	public void Apply(VersusInfo vsInfo)
	{
		//Clear
		ClearListItem();

		// Adds one row for every enum value from 0 up to, but not including, Max, so the row order
		// follows the enum order.
		for(int i = 0; i < (int)Versus.eRankKind.Max; ++i)
		{
			AddItem((Versus.eRankKind)i, vsInfo);
		}

		RefreshScrollUI();
	}

	void AddItem(Versus.eRankKind eType, VersusInfo vsInfo)
	{
		GameObject objItem = pool_ListItem.AddChild(uiGrid.gameObject);
		if(null != objItem) {
			VersusWeeklyRewardListItem rewardGiftsItem = objItem.GetComponent<VersusWeeklyRewardListItem>();
			if(null != rewardGiftsItem) {
				rewardGiftsItem.Apply(eType, vsInfo);
			}
		}
	}

	void RefreshScrollUI()
	{
		if (null != uiScrollView) {
			uiScrollView.ResetPosition();
		}
		if (null != uiGrid) {
			// repositionNow asks the grid to lay out its children again, which picks up the rows
			// just added.
			uiGrid.repositionNow = true;
		}
		// Scrolling is turned on only when the grid holds more than five children.
		// Transform.childCount includes inactive children.
		uiScrollView.enabled = (uiGrid.transform.childCount > 5);
	}
}

public class RewardSimpleInfoGroupUI : UIBase
{
	[SerializeField] private UILabel label_GradeTitle = null;
	[SerializeField] private UILabel label_RankTitle = null;
	[SerializeField] private UILabel label_RewardTitle = null;
	[SerializeField] private UILabel label_Desc = null;

	[SerializeField] private RankGradeIconUI uiRankGrade = null;
	[SerializeField] private UILabel label_RankValue = null;

	[SerializeField] private UIScrollView uiScrollView = null;
	[SerializeField] private UIGrid uiGrid = null;
	[SerializeField] private UIBase prefab_ListItem = null;

	private GameObjectPool pool_ListItem = null;

	public override void Init()
	{
		base.Init();
		if (null == pool_ListItem) {
			pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 4, 1);
		}
		SetDefaultUI();
	}

	public override void Clear()
	{
		base.Clear();
	}

	void ClearListItem()
	{
		if (pool_ListItem.Remove(uiGrid.gameObject)) {
			uiGrid.Reposition();
		}
	}

	void SetDefaultUI()
	{
		UIUtil.SetLabel(label_GradeTitle, 912076);
		UIUtil.SetLabel(label_RankTitle, 912077);
		UIUtil.SetLabel(label_RewardTitle, 912078);
		UIUtil.SetLabel(label_Desc, 912085);
	}

	public void Apply(VersusInfo vsInfo)
	{
		SetFinalGrade(vsInfo);
		// The rank shown is rank_Point, a position, while SetFinalGrade looks up the grade table
		// by rankPoint.
		SetFinalRank(vsInfo.resultInfo.rank_Point);
		SetRewardList(vsInfo);
	}

	void SetFinalGrade(VersusInfo vsInfo)
	{
		SetActiveClassSprite(true);
		var tblData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.resultInfo.rankPoint);
		uiRankGrade.Apply(tblData);
	}

	void SetActiveClassSprite(bool isActive)
	{
		uiRankGrade.SetActive(isActive);
	}

	void SetFinalRank(int rank)
	{
		// A rank of 0 or below counts as unranked and shows text 913063. A rank of 12 shows "12".
		if (0 < rank) {
			UIUtil.SetLabel(label_RankValue, rank.ToString());
		} else {
			UIUtil.SetLabel(label_RankValue, 913063);
		}
	}

	void SetRewardList(VersusInfo vsInfo)
	{
		ClearListItem();

		// The grade row is added first, so it always takes the first grid slot. It is then hidden
		// when the player does not qualify.
		AddGradeItem(vsInfo);

		List<ItemUnit> outInfo = vsInfo.rewardInfo.GetTotalRewardItem();
		for (int i = 0; i < outInfo.Count; ++i) {
			var rewardItem = outInfo[i];
			if (rewardItem.isValid) {
				// The name index comes from the full reward list, so skipping an invalid item
				// leaves a gap in the numbering.
				AddRewardItem(rewardItem, i);
			}
		}
		RefreshScrollUI();
	}

	void AddGradeItem(VersusInfo vsInfo)
	{
		GameObject objItem = pool_ListItem.AddChild(uiGrid.gameObject);
		if (null != objItem) {
			RewardSimpleInfoListItem rewardGiftsItem = objItem.GetComponent<RewardSimpleInfoListItem>();
			if (null != rewardGiftsItem) {
				VersusNewResultRewardData data = Versus.Utility.GetDataByRankClass(vsInfo.modeType, Versus.eRankKind.UserRank, vsInfo.resultInfo.rank_Point);
				if (null != data && IsRanker(data, vsInfo)) {
					rewardGiftsItem.Apply(vsInfo);
					rewardGiftsItem.name = string.Format("RewardSimpleInfoListItem_Grade");
				} else {
					// The hidden row stays a child of the grid, so RefreshScrollUI still counts it
					// toward the scroll threshold of four.
					objItem.SetActive(false);
					rewardGiftsItem.SetActive(false);
				}
			}
		}
	}

	void AddRewardItem(ItemUnit info, int index)
	{
		GameObject objItem = pool_ListItem.AddChild(uiGrid.gameObject);
		if (null != objItem) {
			RewardSimpleInfoListItem rewardItem = objItem.GetComponent<RewardSimpleInfoListItem>();
			if (null != rewardItem) {
				rewardItem.Init(new UIResc(AppResc.uiItemUnit64R));
				rewardItem.Apply(info);
				rewardItem.name = string.Format("RewardSimpleInfoListItem_Reward_{0}", index);
			}
		}
	}

	void RefreshScrollUI()
	{
		if (null != uiScrollView) {
			uiScrollView.ResetPosition();
		}
		if (null != uiGrid) {
			uiGrid.repositionNow = true;
		}
		uiScrollView.enabled = (uiGrid.transform.childCount > 4);
	}

	/// <summary>
	/// True only when reward data exists, the player's group data is flagged isTopRank, and the
	/// data's rankIcon is not "-".
	/// </summary>
	bool IsRanker(VersusNewResultRewardData inData, VersusInfo vsInfo)
	{
		if (null == inData)
			return false;

		VersusUserGroupPointData dataGroupPoint = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.resultInfo.rankPoint);
		if (false == dataGroupPoint.isTopRank)
			return false;

		if (inData.rankIcon.Equals("-"))
			return false;

		return true;
	}
}

public class RewardSimpleInfoListItem : UIBase
{
	[SerializeField] private GameObject go_GradeIcon = null;
	[SerializeField] private UILabel label_Name = null;
	[SerializeField] private UILabel label_GradeEmpty = null;
	[SerializeField] private UISprite sprite_GradeIcon = null;
	[SerializeField] private Unit.ItemUnitUX uxRewardItem = new Unit.ItemUnitUX();

	public void Start()
	{
		// The empty-grade label gets its text here but starts hidden. Apply(VersusInfo) turns it
		// on for unranked players.
		UIUtil.SetLabel(label_GradeEmpty, 912079);
		UIUtil.SetActive(label_GradeEmpty, false);
	}

	public void Init(UIResc item_prefab)
	{
		// The item viewer is initialised only when a root object is assigned.
		if (null != uxRewardItem.goItemRoot)
			uxRewardItem.Init(item_prefab, Singleton<ItemToolTip>.Inst);
	}

	public void Apply(VersusInfo vsInfo)
	{
		UIUtil.SetActive(uxRewardItem.goItemRoot, false);

		int rank = vsInfo.resultInfo.rank_Point;
		// An unranked player (rank ≤ 0) gets the empty label instead of an icon, and the table
		// lookup is skipped.
		if (rank <= 0) {
			UIUtil.SetActive(go_GradeIcon, false);
			UIUtil.SetActive(sprite_GradeIcon, false);
			UIUtil.SetActive(label_GradeEmpty, true);
			return;
		}

		var tblData = VersusNewWeeklyResultRewardTBL.GetData(vsInfo.modeType, Versus.eRankKind.UserRank, rank);
		// On a table miss the method returns without touching the icon or label, so they keep
		// whatever state they had.
		if (null == tblData) {
			return;
		}

		UIUtil.SetActive(go_GradeIcon, true);
		UIUtil.SetActive(sprite_GradeIcon, true);
		UIUtil.SetActive(label_GradeEmpty, false);
		UIUtil.SetSprite(sprite_GradeIcon, tblData.rankIcon);
		UIUtil.SetLabel(label_Name, Manage.Utility.GetString(900151));
	}

	public void Apply(ItemUnit info)
	{
		// An invalid item returns at once and leaves the row unchanged.
		if (false == info.isValid) {
			return;
		}

		go_GradeIcon.SetActive(false);

		if(null != uxRewardItem.gcItemUnit)
		{
			// The viewer is set before Apply, so the item draws with these settings.
			uxRewardItem.gcItemUnit.SetViewer(new Unit.ItemUnitUI.Viewer(true, true, 0.0f));
		}
		uxRewardItem.Apply(info, true, false);
	}
}

public class VersusWeeklyRewardBoxUI : UIBase
{
	public VersusInfo	curInfo { get; private set; }

	[SerializeField] private	RewardSimpleInfoGroupUI	uiRewardSimpleInfo = null;
	[SerializeField] private	RewardListGroupUI		uiRewardListGroup = null;

	public override void Init()
	{
		base.Init();
		if (null != uiRewardSimpleInfo) {
			uiRewardSimpleInfo.Init();
		}
		if (null != uiRewardListGroup) {
			uiRewardListGroup.Init();
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		// The grade effect gets curInfo, which Apply set, so the effect follows the data last
		// shown.
		EffectVersusGrade.Open(curInfo, EffectVersusGrade.Type.NewWeek);
		SetActive(false);
	}

	public void Open()
	{
		SetActive(true);
	}

	public void Apply(VersusInfo vsInfo)
	{
		curInfo = vsInfo;
		if (null != uiRewardSimpleInfo) {
			uiRewardSimpleInfo.Apply(vsInfo);
		}
		if (null != uiRewardListGroup) {
			uiRewardListGroup.Apply(vsInfo);
		}
	}

	public static VersusWeeklyRewardBoxUI Open(VersusInfo vsInfo)
	{
		VersusWeeklyRewardBoxUI inst = MainUI.ActiveUI<VersusWeeklyRewardBoxUI>(UI.VersusWeeklyRewardBox, new UIResc("Versus/VersusWeeklyRewardBoxUI"));
		if (null != inst) {
			// Apply runs before Open, so the content is filled in before the box is made visible.
			inst.Apply(vsInfo);
			inst.Open();
		}
		return (inst);
	}

	public static void Close()
	{
		// InactiveUI gives back the box, and OnClose then plays the sound and opens the grade
		// effect as a manual close would.
		VersusWeeklyRewardBoxUI box = MainUI.InactiveUI<VersusWeeklyRewardBoxUI>(UI.VersusWeeklyRewardBox);
		if (null != box) {
			box.OnClose();
		}
	}
}
