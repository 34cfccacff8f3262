/*
 * Runs the shop pop-up's view: the top and sub-category tabs, the scrolling list of goods, and the
 * mileage and monthly-pass labels, with every user action forwarded to the public delegates set by
 * the owner. Init must run before any list call because it creates the element pool and the
 * goodsObjList. Each good is built by MakeListItem and recorded by AddGoods, keyed by goodsID, in
 * dicGoods. AdjustShopList and GetGoodsObj read dicGoods and goodsObjList back later. Awake fills
 * the static labels and registers sub-tabs in dicSubTab, so onClick_ChildToggle only reaches
 * toggles registered by then.
 */
using Manage;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopPopUpUI : UIBase
{
	public ShopPopUpUI.dgOnClickEventElement onClick_SelectShopList;

	public ShopPopUpUI.dgOnClickEventIndex onClick_Toggle;

	public ShopPopUpUI.dgOnClickEventIndex onClick_ToggleButton;

	public dgOnUIEvent onClick_MonthlyPass;

	public dgOnUIEvent onClick_ChainGoods;

	public dgOnUIEvent onClick_MissionPackage;

	public dgOnUIEvent onClick_Close;

	/// <summary>
	/// Starts at the enum default, Shop, so a first SetShopSceneState(Shop) call returns early and
	/// leaves both groups as they were.
	/// </summary>
	private ShopPopUpUI.ShopSceneToggleState m_ShopState;

	/// <summary>
	/// Only GoodsCategory.Charge is registered, by SetUp_SubTab, so lookups for other categories
	/// find nothing.
	/// </summary>
	private Dictionary<GoodsCategory, UIToggle[]> dicSubTab = new Dictionary<GoodsCategory, UIToggle[]>();

	/// <summary>
	/// Maps goodsID to its list element; a repeated goodsID replaces the earlier entry.
	/// </summary>
	private Dictionary<int, ElementShop> dicGoods = new Dictionary<int, ElementShop>();

	private GameObjectPool goPool_ShopList;

	/// <summary>
	/// Every pooled object made for the list, in creation order, including ones that lack an
	/// ElementShop.
	/// </summary>
	private List<GameObject> goodsObjList;

	[SerializeField]
	private GameObject grid_TopTab;

	[SerializeField]
	private GameObject grid_TopTab_Charge;

	[SerializeField]
	private UIToggle[] toggleTab;

	[SerializeField]
	private GameObject[] subCategoryGroup;

	[SerializeField]
	private UIToggle[] subTab_Hot;

	[SerializeField]
	private UIToggle[] subTab_Package;

	[SerializeField]
	private UIToggle[] subTab_PlayerPack;

	[SerializeField]
	private UIToggle[] subTab_Item;

	[SerializeField]
	private UIToggle[] subTab_Uniform;

	[SerializeField]
	private UIToggle[] subTab_Mileage;

	[SerializeField]
	private UIToggle[] subTab_Charge;

	[SerializeField]
	private GameObject element_Shop;

	[SerializeField]
	private UILabel label_EmptyList;

	[SerializeField]
	private GameObject group_Shop;

	[SerializeField]
	private UIScrollView sv_ShopList;

	[SerializeField]
	private UIGrid grid_ShopList;

	[SerializeField]
	private GameObject group_Charge;

	[SerializeField]
	private UILabel label_Mileage;

	[SerializeField]
	private UILabel label_MileageDesc;

	[SerializeField]
	private UILabel label_MonthlyPass;

	[SerializeField]
	private UILabel label_MonthlyDay;

	[SerializeField]
	private GameObject group_Monthly;

	[SerializeField]
	private UILabel label_ChainGoods;

	[SerializeField]
	private UILabel label_MissionPackage;

	[SerializeField]
	private FreeNoticeGroupUI freeNoticeGroupUI;

	[SerializeField]
	private UIButton btn_MissionPackage;

	/// <summary>
	/// Write-only: assigning it copies the delegate onto the ShopChildTapUI of each toggle
	/// registered in dicSubTab at that moment.
	/// </summary>
	public dgOnUIEventArg1 onClick_ChildToggle
	{
		set
		{
			this.SetChildToggleDelegate(value);
		}
	}

	public override void Init()
	{
		base.Init();
		// The pool is built only once; Clear sets it to null so that the next Init builds a new
		// one.
		if (null == this.goPool_ShopList)
		{
			this.goPool_ShopList = GameObjectPool.MakeComponent(base.gameObject, this.element_Shop, 20, 4);
		}
		this.goodsObjList = new List<GameObject>();
		int num = GameCommonTBL.GetData(GameCommonData.SHOPDIRECT_ON_OFF);
		// The mission package button is shown only when the common table value is exactly 1.
		UIUtil.SetActive(this.btn_MissionPackage, num == 1);
	}

	private void Awake()
	{
		this.SetUp_StaticText();
		this.SetUp_SubTab();
		WaitingUI.Active(false, null);
	}

	private void SetUp_StaticText()
	{
		UIUtil.SetLabel(this.toggleTab[0].gameObject, "Label_Name", Utility.GetString(936301), null);
		UIUtil.SetLabel(this.toggleTab[1].gameObject, "Label_Name", Utility.GetString(936302), null);
		UIUtil.SetLabel(this.toggleTab[2].gameObject, "Label_Name", Utility.GetString(936303), null);
		UIUtil.SetLabel(this.toggleTab[3].gameObject, "Label_Name", Utility.GetString(936304), null);
		UIUtil.SetLabel(this.toggleTab[4].gameObject, "Label_Name", Utility.GetString(936305), null);
		UIUtil.SetLabel(this.toggleTab[5].gameObject, "Label_Name", Utility.GetString(936306), null);
		UIUtil.SetLabel(this.toggleTab[6].gameObject, "Label_Name", Utility.GetString(936307), null);
		UIUtil.SetLabel(this.subTab_Hot[0].gameObject, "Label_Name", Utility.GetString(936360), null);
		UIUtil.SetLabel(this.subTab_Package[0].gameObject, "Label_Name", Utility.GetString(936308), null);
		UIUtil.SetLabel(this.subTab_Package[1].gameObject, "Label_Name", Utility.GetString(936309), null);
		UIUtil.SetLabel(this.subTab_PlayerPack[0].gameObject, "Label_Name", Utility.GetString(936310), null);
		UIUtil.SetLabel(this.subTab_PlayerPack[1].gameObject, "Label_Name", Utility.GetString(936311), null);
		UIUtil.SetLabel(this.subTab_Item[0].gameObject, "Label_Name", Utility.GetString(936312), null);
		UIUtil.SetLabel(this.subTab_Item[1].gameObject, "Label_Name", Utility.GetString(936313), null);
		this.Setup_UniformText();
		UIUtil.SetLabel(this.subTab_Mileage[0].gameObject, "Label_Name", Utility.GetString(936320), null);
		UIUtil.SetLabel(this.subTab_Mileage[1].gameObject, "Label_Name", Utility.GetString(936321), null);
		UIUtil.SetLabel(this.subTab_Charge[0].gameObject, "Label_Name", Utility.GetString(936322), null);
		UIUtil.SetLabel(this.subTab_Charge[1].gameObject, "Label_Name", Utility.GetString(936323), null);
		UIUtil.SetLabel(this.label_MonthlyPass, 936374, null);
		UIUtil.SetLabel(this.label_ChainGoods, 936361, null);
		UIUtil.SetLabel(this.label_MissionPackage, 936403, null);
	}

	private void Setup_UniformText()
	{
		switch (Config.project)
		{
		case Config.ProjectType.MLB:
			UIUtil.SetLabel(this.subTab_Uniform[0].gameObject, "Label_Name", Utility.GetString(936314), null);
			UIUtil.SetLabel(this.subTab_Uniform[1].gameObject, "Label_Name", Utility.GetString(936315), null);
			break;
		case Config.ProjectType.KBO:
			UIUtil.SetLabel(this.subTab_Uniform[0].gameObject, "Label_Name", Utility.GetString(936376), null);
			UIUtil.SetLabel(this.subTab_Uniform[1].gameObject, "Label_Name", Utility.GetString(936377), null);
			break;
		// Only the first uniform sub-tab gets a label here; project types not listed leave both
		// labels untouched.
		case Config.ProjectType.CPBL:
			UIUtil.SetLabel(this.subTab_Uniform[0].gameObject, "Label_Name", Utility.GetString(936376), null);
			break;
		}
	}

	public void SetUp_SubTab()
	{
		// Clearing first keeps repeated calls from throwing on a duplicate key in Add.
		this.dicSubTab.Clear();
		this.dicSubTab.Add(GoodsCategory.Charge, this.subTab_Charge);
	}

	public override void Clear()
	{
		base.Clear();
		this.goPool_ShopList = null;
	}

	/// <summary>
	/// Always reports success after the base shutdown, then notifies the owner through
	/// onClick_Close if it is set.
	/// </summary>
	public override bool Shuts()
	{
		base.Shuts();
		if (this.onClick_Close != null)
		{
			this.onClick_Close();
		}
		return true;
	}

	public void SetToggleState(int nIndex)
	{
		// An index past the end or an empty slot is ignored rather than throwing.
		if (this.toggleTab.Length <= nIndex || null == this.toggleTab[nIndex])
		{
			return;
		}
		UIUtil.SetActive(this.toggleTab[nIndex], true);
		// optionCanBeNone is enabled only for the Set call and is restored to false afterwards.
		this.toggleTab[nIndex].optionCanBeNone = true;
		this.toggleTab[nIndex].Set(true, true);
		this.toggleTab[nIndex].optionCanBeNone = false;
	}

	public void SetToggleCharge(bool bChargeToggle)
	{
		this.grid_TopTab.SetActive(!bChargeToggle);
		this.grid_TopTab_Charge.SetActive(bChargeToggle);
	}

	public void SetShopSceneState(ShopPopUpUI.ShopSceneToggleState eState)
	{
		if (this.m_ShopState == eState)
		{
			return;
		}
		this.m_ShopState = eState;
		switch (eState)
		{
		case ShopPopUpUI.ShopSceneToggleState.Shop:
			this.group_Charge.SetActive(false);
			this.group_Shop.SetActive(true);
			break;
		case ShopPopUpUI.ShopSceneToggleState.Charge:
			this.group_Charge.SetActive(true);
			this.group_Shop.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Hides every sub-category group. For the listed categories it stores subCategory in the
	/// static ShopChildTapUI.currCategory; it never shows a group again, which
	/// SetActiveSubCategoryGroup does.
	/// </summary>
	public void Active_ChildTap(GoodsCategory mainCategory, int subCategory = 0)
	{
		GameObject[] array = this.subCategoryGroup;
		for (int i = 0; i < array.Length; i++)
		{
			GameObject group = array[i];
			UIUtil.SetActive(group, false);
		}
		GoodsCategory goodsCategory = mainCategory;
		switch (goodsCategory)
		{
		case GoodsCategory.Hot:
		case GoodsCategory.Package:
		case GoodsCategory.PlayerPack:
		case GoodsCategory.Item:
		case GoodsCategory.Uniform:
		case GoodsCategory.Mileage:
		case GoodsCategory.Charge:
			ShopChildTapUI.currCategory = subCategory;
			break;
		}
	}

	/// <summary>
	/// Selects sub-tab `sub` of `main` and returns true only when more than one of its toggles is
	/// active. For example, Charge with both tabs visible gives 2, so the result is true. An
	/// unregistered category gives a null array and returns false. sub must be below the array
	/// length or the index throws.
	/// </summary>
	public bool SetChildCategoryState(GoodsCategory main, int sub)
	{
		int num = 0;
		UIToggle[] array = null;
		this.dicSubTab.TryGetValue(main, out array);
		if (array != null)
		{
			array[sub].Set(true, true);
		}
		for (int i = 0; array != null && i < array.Length; i++)
		{
			if (null != array[i] && array[i].gameObject.activeSelf)
			{
				num++;
			}
		}
		return 1 < num;
	}

	public void SetActiveSubCategoryGroup(GoodsCategory main, int sub, bool isActive)
	{
		// The enum's integer value is used directly as the index into subCategoryGroup, so
		// categories beyond the array are skipped.
		if (this.subCategoryGroup.Length <= (int)main)
		{
			return;
		}
		UIUtil.SetActive(this.subCategoryGroup[(int)main], isActive);
		if (isActive)
		{
			this.SetChildCategoryState(main, sub);
		}
	}

	public void Clear_ShopList()
	{
		this.ClearGoods();
		if (null != this.grid_ShopList)
		{
			// Passes the grid to the pool's Remove; the grid is also the parent that MakeListItem
			// passes to AddChild.
			this.goPool_ShopList.Remove(this.grid_ShopList.gameObject);
		}
		this.goodsObjList.Clear();
	}

	public void ActiveEmptyListText(bool active)
	{
		UIUtil.SetActive(this.label_EmptyList, active);
	}

	public void AddShopList(GoodsData shopData)
	{
		this.AddGoods(shopData, this.MakeListItem(shopData));
	}

	private ElementShop MakeListItem(GoodsData shopData)
	{
		// The object is tracked in goodsObjList before the component check, so it stays listed
		// even when MakeListItem returns null.
		GameObject gameObject = this.goPool_ShopList.AddChild(this.grid_ShopList.gameObject);
		this.goodsObjList.Add(gameObject);
		ElementShop component = gameObject.GetComponent<ElementShop>();
		if (null == component)
		{
			return null;
		}
		component.ApplyElementShop(shopData);
		component.onClick_ShopElement = new ElementShop.dgOnClickEventElement(this.OnClick_SelectShopList);
		TweenPosition component2 = gameObject.GetComponent<TweenPosition>();
		if (null != component2)
		{
			component2.enabled = false;
		}
		UIToggle component3 = gameObject.GetComponent<UIToggle>();
		if (null != component3)
		{
			component3.enabled = true;
			// A shared non-zero NGUI toggle group makes the list items behave as one radio set,
			// where selecting one item deselects the rest.
			component3.group = 75757;
		}
		return component;
	}

	public void RePositionScrollView()
	{
		this.sv_ShopList.ResetPosition();
		this.grid_ShopList.repositionNow = true;
	}

	private void AddGoods(GoodsData shopData, ElementShop elementShop)
	{
		if (this.dicGoods == null)
		{
			return;
		}
		// A null element (no ElementShop on the pooled object) is not recorded, so AdjustShopList
		// cannot find that good later.
		if (null == elementShop)
		{
			return;
		}
		if (this.dicGoods.ContainsKey(shopData.goodsID))
		{
			this.dicGoods.Remove(shopData.goodsID);
		}
		this.dicGoods.Add(shopData.goodsID, elementShop);
	}

	private void ClearGoods()
	{
		if (this.dicGoods == null)
		{
			return;
		}
		this.dicGoods.Clear();
	}

	public void Active_FreeNotice(int type, bool active)
	{
		if (null == this.freeNoticeGroupUI)
		{
			return;
		}
		this.freeNoticeGroupUI.Active_Notice(type, active);
	}

	/// <summary>
	/// Returns false when an element with the same goodsID already exists and was refreshed in
	/// place, and true when none matched. For example, goodsID 12 already listed gives false.
	/// </summary>
	public bool AdjustShopList(GoodsData shopData)
	{
		foreach (KeyValuePair<int, ElementShop> current in this.dicGoods)
		{
			if (current.Key == shopData.goodsID)
			{
				current.Value.ApplyElementShop(shopData);
				return false;
			}
		}
		return true;
	}

	public void SetMieageReset(MileageResetData data)
	{
		// Builds the text from GoodsManager's mileageRemainTime days, hours and minutes; the data
		// argument is not read.
		UIUtil.SetLabel(this.label_MileageDesc, string.Format(Utility.GetString(936375), Singleton<GoodsManager>.Inst.mileageRemainTime.days, Singleton<GoodsManager>.Inst.mileageRemainTime.hours, Singleton<GoodsManager>.Inst.mileageRemainTime.minutes), null);
	}

	public void SetMileage(long mileage)
	{
		UIUtil.SetLabel(this.label_Mileage, Utility.GetMoneyText(mileage), null);
	}

	public void SetMonthlyInfo(int monthlyid, int day)
	{
		ChargeMonthData data = ChargeMonthTBL.GetData(monthlyid);
		if (data != null)
		{
			// A day count of zero or less is displayed as 1.
			if (day <= 0)
			{
				day = 1;
			}
			this.group_Monthly.SetActive(true);
			UIUtil.SetLabel(this.label_MonthlyDay, string.Format("{0}: {1}{2}", Utility.GetString(data.itemName), day, Utility.GetString(936355)), null);
		}
		else
		{
			UIUtil.SetLabel(this.label_MonthlyDay, string.Empty, null);
			this.group_Monthly.SetActive(false);
		}
	}

	public void SetMonthlyInfo(List<MonthlyPassData> lstMonthlyData)
	{
		if (lstMonthlyData != null && 0 < lstMonthlyData.Count)
		{
			this.group_Monthly.SetActive(true);
			UIUtil.SetLabel(this.label_MonthlyDay, Utility.GetString(936455), null);
		}
		else
		{
			UIUtil.SetLabel(this.label_MonthlyDay, string.Empty, null);
			this.group_Monthly.SetActive(false);
		}
	}

	public ElementShop GetGoodsObj(int shopUID)
	{
		// A linear scan of goodsObjList that returns the first element whose goodsID matches,
		// skipping objects that have no ElementShop.
		for (int i = 0; i < this.goodsObjList.Count; i++)
		{
			ElementShop component = this.goodsObjList[i].GetComponent<ElementShop>();
			if (!(null == component))
			{
				if (shopUID == component.goodsID)
				{
					return component;
				}
			}
		}
		return null;
	}

	public void SetCPIShopItem()
	{
		// Builds a list entry locally instead of from server data: goodsID -1, one purchase
		// allowed, and GoodsData.slotMaxCount slots each with saleCount 1. It then goes through
		// the same MakeListItem and AddGoods path.
		GoodsData goodsData = new GoodsData();
		goodsData.goodsID = -1;
		goodsData.btGoodsCategory = 6;
		goodsData.itemUID = Manage.App.Utility.GetDefaultCPIShopItemID();
		goodsData.tagType = GoodsTagType.Green;
		goodsData.tagText = Utility.GetString(936121);
		goodsData.isBackground = true;
		goodsData.backGroundType = 1;
		goodsData.btGoodsEventType = 6;
		goodsData.limitCount = 1;
		for (byte b = 0; b < GoodsData.slotMaxCount; b += 1)
		{
			GoodsSlotData goodsSlotData = new GoodsSlotData();
			goodsSlotData.saleCount = 1;
			if (0 < goodsSlotData.saleCount)
			{
				goodsData.slotData.Add(goodsSlotData);
			}
		}
		this.AddGoods(goodsData, this.MakeListItem(goodsData));
	}

	private void OnClick_Toggle(int nIndex)
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		if (this.onClick_Toggle != null)
		{
			this.onClick_Toggle(nIndex);
		}
	}

	private void SetChildToggleDelegate(dgOnUIEventArg1 dg)
	{
		foreach (KeyValuePair<GoodsCategory, UIToggle[]> current in this.dicSubTab)
		{
			for (int i = 0; i < current.Value.Length; i++)
			{
				if (null != current.Value[i])
				{
					ShopChildTapUI component = current.Value[i].GetComponent<ShopChildTapUI>();
					if (null != component)
					{
						component.onClickBtn = dg;
					}
				}
			}
		}
	}

	public void OnClick_Toggle_0()
	{
		this.OnClick_Toggle(0);
	}

	public void OnClick_Toggle_1()
	{
		this.OnClick_Toggle(1);
	}

	public void OnClick_Toggle_2()
	{
		this.OnClick_Toggle(2);
	}

	public void OnClick_Toggle_3()
	{
		this.OnClick_Toggle(3);
	}

	public void OnClick_Toggle_4()
	{
		this.OnClick_Toggle(4);
	}

	public void OnClick_Toggle_5()
	{
		this.OnClick_Toggle(5);
	}

	public void OnClick_Toggle_6()
	{
		this.OnClick_Toggle(6);
	}

	public void OnClick_Toggle_7()
	{
		this.OnClick_Toggle(7);
	}

	/// <summary>
	/// This handler forwards index 11 rather than 8.
	/// </summary>
	public void OnClick_Toggle_8()
	{
		this.OnClick_Toggle(11);
	}

	public void OnClick_Toggle_CashShop()
	{
		if (this.onClick_ToggleButton != null)
		{
			this.onClick_ToggleButton(0);
		}
	}

	public void OnClick_Toggle_Back()
	{
		if (this.onClick_ToggleButton != null)
		{
			this.onClick_ToggleButton(1);
		}
	}

	public void OnClick_SelectShopList(GoodsData goods)
	{
		if (goods == null)
		{
			return;
		}
		GoodsEventType eventType = goods.eventType;
		// A count-limited good that has reached its limit shows a message and is not forwarded;
		// for example, limitCount 1 with limitNowCount 1 is blocked. A Period good with no
		// remaining time is blocked the same way. Other event types pass straight through.
		if (eventType != GoodsEventType.TotalCount && eventType != GoodsEventType.PersonalCount)
		{
			if (eventType == GoodsEventType.Period)
			{
				if (goods.expireTimer.remainTime.TotalSeconds <= 0d)
				{
					MessageUI.Active(936348, -1f, true, false, null, true);
					return;
				}
			}
		}
		else if (goods.limitNowCount >= goods.limitCount)
		{
			MessageUI.Active(936350, -1f, true, false, null, true);
			return;
		}
		if (this.onClick_SelectShopList != null)
		{
			this.onClick_SelectShopList(goods);
		}
	}

	public void OnClick_MonthlyPass()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onClick_MonthlyPass != null)
		{
			this.onClick_MonthlyPass();
		}
	}

	public void OnClick_ChainGoods()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onClick_ChainGoods != null)
		{
			this.onClick_ChainGoods();
		}
	}

	public void OnClick_MissionPackage()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onClick_MissionPackage != null)
		{
			this.onClick_MissionPackage();
		}
	}

	public enum ShopSceneToggleState
	{
		Shop,
		Charge
	}

	/// <summary>
	/// Raised with the clicked GoodsData from OnClick_SelectShopList after its limit and expiry
	/// checks.
	/// </summary>
	public delegate void dgOnClickEventElement(GoodsData data);

	public delegate void dgOnClickEventIndex(int nIndex);
}
