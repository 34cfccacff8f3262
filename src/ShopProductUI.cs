/*
 * Runs the confirmation box for buying one good: the item name and description, the price slots,
 * and the purchase-withdrawal notice. Open activates the box, then Setup wires slot clicks from
 * listUI, then Apply fills it from a GoodsData and keeps a reference to it. Slot clicks write the
 * chosen index into that same GoodsData, and OnClick_Buy hands it to onClickBuy after a
 * purchase-count check.
 */
using System;
using Manage;
using Utility = Manage.Utility;
using Unit;
using UnityEngine;

public class ShopProductUI : UIBase
{
	public ShopProductUI.dgOnClickEventElement onClickBuy;

	private GoodsData m_goodsData;

	[SerializeField]
	private UILabel lable_Title;

	[SerializeField]
	private UILabel label_Button_Buy;

	[SerializeField]
	private UILabel label_Button_Cancel;

	[SerializeField]
	private GameObject group_Withdrawal;

	[SerializeField]
	private UILabel label_ItemName;

	[SerializeField]
	private UILabel label_Desc;

	[SerializeField]
	private UILabel label_Quetion;

	[SerializeField]
	private ItemUnitUI itemUI;

	[SerializeField]
	private GoodsPriceListUI listUI;

	[SerializeField]
	private GameObject group_Event;

	[SerializeField]
	private UILabel label_Event;

	[SerializeField]
	private UISprite sprite_Event;

	/// <summary>
	/// Returns string.Empty in every case.
	/// </summary>
	private string countryCode
	{
		get
		{
			return string.Empty;
		}
	}

	public override void Init()
	{
		base.Init();
		this.m_goodsData = null;
	}

	public override void Clear()
	{
		this.m_goodsData = null;
		this.listUI.Cleanup();
		base.Clear();
	}

	/// <summary>
	/// Hides the box instead of calling the base shutdown, and always reports success.
	/// </summary>
	public override bool Shuts()
	{
		this.SetActive(false);
		return true;
	}

	private void Awake()
	{
		this.Apply_StaticText();
	}

	public void Setup()
	{
		this.listUI.onClickSlot = new dgOnUIEventArg1(this.OnClick_Slot);
		this.listUI.Setup();
	}

	public void Apply(GoodsData goods)
	{
		this.m_goodsData = goods;
		// Resets the selected slot on the caller's own GoodsData object, not on a copy.
		this.m_goodsData.selSlotIndex = 0;
		ItemTBLData data = ItemTBL.GetData(goods.itemUID);
		// On an unknown item the error is logged and the labels, slots and buy method are not
		// refreshed, but m_goodsData is already set.
		if (data == null)
		{
			Debug.LogErrorFormat("Find Error Item UID : {0}", new object[]
			{
				goods.itemUID
			});
			return;
		}
		this.Apply_Item(goods, data);
		this.listUI.Adjust(goods);
		this.Apply_BuyMehtod(goods.buyMethod, data);
	}

	private void Apply_Item(GoodsData goods, ItemTBLData itemData)
	{
		UIUtil.SetLabel(this.label_ItemName, Utility.GetItemName(itemData.uID, 0, true), null);
		UIUtil.SetLabel(this.label_Desc, itemData.itemDesc, null);
		if (null != this.itemUI)
		{
			this.itemUI.SetToolTip(null, false);
			this.itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128), false);
			this.itemUI.Apply(new ItemUnit(goods.itemUID, 0), false);
		}
	}

	private void Apply_StaticText()
	{
		UIUtil.SetLabel(this.lable_Title, 941027, null);
		UIUtil.SetLabel(this.label_Button_Buy, 900081, null);
		UIUtil.SetLabel(this.label_Button_Cancel, 900082, null);
	}

	private void Apply_BuyMehtod(GoodsBuyMethod buyMethod, ItemTBLData itemData)
	{
		UIUtil.SetLabel(this.group_Withdrawal, "Label_Withdrawal", Utility.GetWithdrawalComment(), null);
		// Buy methods not listed here leave the withdrawal group and question label as a previous
		// Apply set them.
		switch (buyMethod)
		{
		case GoodsBuyMethod.Gold:
		case GoodsBuyMethod.Diamond:
		case GoodsBuyMethod.Mileage:
		case GoodsBuyMethod.ClubGold:
			this.group_Withdrawal.SetActive(false);
			UIUtil.SetLabel(this.label_Quetion, string.Format("{0} {1}", this.SetNotUseNewLineText(itemData), Utility.GetString(936330)), null);
			break;
		case GoodsBuyMethod.Directly:
			if (Config.isKBO)
			{
				// With countryCode returning string.Empty, this comparison is false, so the group
				// is hidden on this path.
				this.group_Withdrawal.SetActive(this.countryCode != null && this.countryCode == "KR");
				UIUtil.SetLabel(this.label_Quetion, string.Empty, null);
			}
			else if (Config.isMLB && GameSetting.Language == 0)
			{
				this.group_Withdrawal.SetActive(true);
				UIUtil.SetLabel(this.label_Quetion, string.Empty, null);
			}
			else
			{
				this.group_Withdrawal.SetActive(false);
				UIUtil.SetLabel(this.label_Quetion, string.Format("{0} {1}", this.SetNotUseNewLineText(itemData), Utility.GetString(936330)), null);
			}
			break;
		}
	}

	/// <summary>
	/// Line breaks in the item name become spaces so the name sits inline in the question sentence;
	/// a null lookup result is returned as null.
	/// </summary>
	private string SetNotUseNewLineText(ItemTBLData itemData)
	{
		string result = Utility.GetString(itemData.itemName);
		if (result != null && result.Contains("\n"))
		{
			return result.Replace("\n", " ");
		}
		if (result != null && result.Contains("\r\n"))
		{
			return result.Replace("\r\n", " ");
		}
		return result;
	}

	public void OnClick_Slot(int slotIdx)
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		// OnClick_Buy sends the stored selection with the goods data; this method assumes Apply
		// has already set m_goodsData.
		if (this.m_goodsData.selSlotIndex != slotIdx)
		{
			this.m_goodsData.selSlotIndex = slotIdx;
		}
	}

	public void OnClick_Buy()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.m_goodsData == null)
		{
			return;
		}
		GoodsEventType eventType = this.m_goodsData.eventType;
		// Only count-limited goods are checked here; Period expiry is not checked in this method.
		if (eventType != GoodsEventType.TotalCount && eventType != GoodsEventType.PersonalCount)
		{
		}
		else if (this.m_goodsData.limitNowCount >= this.m_goodsData.limitCount)
		{
			MessageUI.Active(936350, 2f, true, false, null, true);
			return;
		}
		if (this.onClickBuy != null)
		{
			this.onClickBuy(this.m_goodsData);
		}
	}

	public void OnClick_Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
		this.SetActive(false);
	}

	public void OnClick_Withdrawal()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		WithdrawalUI.Open();
	}

	public static ShopProductUI Open(GoodsData data)
	{
		ShopProductUI shopProductUI = MainUI.ActiveUI<ShopProductUI>(UI.ShopProductUI, new UIResc("Shop/ShopProductBox"), true, false);
		if (null != shopProductUI)
		{
			shopProductUI.Setup();
			shopProductUI.Apply(data);
		}
		return shopProductUI;
	}

	public static void Close()
	{
		MainUI.InactiveUI<ShopProductUI>(UI.ShopProductUI);
	}

	public delegate void dgOnClickEventElement(GoodsData shopData);
}
