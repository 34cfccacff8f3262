/*
 * Fills the transcend panel for one piece of equipment: the required material items with owned
 * counts, the current and next grade stats and icons, the success-rate text and the cost. Apply
 * stores the target and runs the setup steps in order. SetMaterialItemListInfo replaces
 * materialItems, which later feeds the description toggles and the request. OnClickTranscend
 * checks eligibility, turns materialItems into protocol entries and passes them, with the target's
 * unique ID, to onTranscend.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class EquipTranscendInfoUI : UIBase
{
	public Action<int, List<Net.GProtocol.TranscendItemInfo>> onTranscend = null;

	[SerializeField]
	private Unit.StringUIs stringUIs;
	[SerializeField]
	private Unit.ItemUnitUI[] materialItemList;
	[SerializeField]
	private UIToggle[] tog_ItemList;
	[SerializeField]
	private UILabel[] label_ItemCount;
	[SerializeField]
	private UILabel label_ItemName;
	[SerializeField]
	private UITexture texture_CurrEquipItem;
	[SerializeField]
	private UISprite sprite_CurrGradeIcon;
	[SerializeField]
	private UILabel label_CurrGradeStat;
	[SerializeField]
	private UITexture texture_NextEquipItem;
	[SerializeField]
	private UISprite sprite_NextGradeIcon;
	[SerializeField]
	private UILabel label_NextGradeStat;
	[SerializeField]
	private UISprite sprite_Random;
	[SerializeField]
	private UILabel label_RandomDesc;
	[SerializeField]
	private UILabel label_ProbResult;
	[SerializeField]
	private UISprite sprite_CostIcon;
	[SerializeField]
	private UILabel label_CostValue;
	[SerializeField]
	private UILabel label_matItemName;
	[SerializeField]
	private UILabel label_matItemGetDesc;

	/// <summary>
	/// Set by Apply. Every setup method and OnClickTranscend read it, so they need Apply to have
	/// run with non-null data.
	/// </summary>
	private EquipBase targetItemData = null;
	/// <summary>
	/// Materials required for the target's grade and equip type. It is never null after Init, since
	/// SetMaterialItemListInfo substitutes an empty list.
	/// </summary>
	private List< EquipPartsTranscendData > materialItems = null;

	#region BASE_FUNCTION

	public override void Init()
	{
		base.Init();

		// All material slots start hidden; SetItemInfo reveals one slot per required material.
		this.materialItems = new List<EquipPartsTranscendData>();
		for (int i = 0; i < this.materialItemList.Length; i++)
		{
			this.materialItemList[i].SetActive(false);
		}

		SetStaticUI();
	}

	public override void Clear()
	{
		this.materialItems.Clear();

		base.Clear();
	}

	#endregion	// BASE_FUNCTION

	#region UI_LOGIC

	private void SetStaticUI()
	{
		Unit.StringUIs.SetLabel(stringUIs,   0, 929189);
		Unit.StringUIs.SetLabel(stringUIs,   1, 929167);
		Unit.StringUIs.SetLabel(stringUIs,   2, 929168);
		Unit.StringUIs.SetLabel(stringUIs,   3, 929169);
	}

	/// <summary>
	/// A null target leaves every earlier value on screen. The first material is selected last,
	/// after materialItems has been refreshed.
	/// </summary>
	public void Apply(EquipBase data)
	{
		if ( data == null )
		{
			return;
		}

		this.targetItemData = data;

		SetMaterialItemListInfo();
		SetTranscendItemInfo();
		SetProbInfo();
		SetCostInfo();

		SetSelectedMatItemDesc(0);
	}

	public void Refresh()
	{

	}

	private void SetMaterialItemListInfo()
	{
		// Replaces the list built in Init; an empty list stands in when none is defined.
		materialItems = Equip.Utility.GetUpgradeMaterialItems(targetItemData.grade, targetItemData.equipType);
		for (int i = 0; i < this.materialItemList.Length; i++)
		{
			this.materialItemList[i].SetActive(false);
		}
		if (materialItems == null)
		{
			materialItems = new List<EquipPartsTranscendData>();
			return;
		}

		int index = 0;
		// Material i fills slot i in list order, so the material count must not exceed the number
		// of slots in materialItemList.
		foreach (EquipPartsTranscendData data in materialItems)
		{
			SetItemInfo(index, data.itemID, data.itemCount);
			index++;
		}
	}

	private void SetItemInfo(int index, int itemID, int itemCount)
	{
		this.materialItemList[index].SetActive(true);
		this.materialItemList[index].SetViewer(new Unit.ItemUnitUI.Viewer(true, true, 0.0f));
		this.materialItemList[index].SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
		this.materialItemList[index].Apply(new ItemUnit(itemID, itemCount), false);

		// The owned count is the stack size of the inventory item with this ID, or 0 when the
		// player holds none.
		int inventoryItemCnt = 0;
		ItemData itemData = Singleton<ItemManager>.Inst.GetItemByItemID(itemID);
		if (itemData != null)
		{
			inventoryItemCnt = itemData.nStackCount;
		}

		UILabel label = this.label_ItemCount[index];
		UIWidget iconWidget = this.materialItemList[index].GetComponentInChildren<UIWidget>();
		// Without a count label or icon widget, the slot keeps its icon but gets no owned/required
		// text.
		if (label == null || iconWidget == null)
		{
			return;
		}

		string strInvenItemCnt = string.Empty;
		float colorAlpha = 1.0f;
		// Owned against required: with 7 owned and 5 needed, the label reads "7/5" at full
		// opacity. With 3 owned and 5 needed, the owned number is wrapped in colour markup and the
		// icon drops to half alpha.
		if(inventoryItemCnt >= itemCount)
		{
			strInvenItemCnt = string.Format("{0}/{1}", inventoryItemCnt, itemCount);
		}
		else
		{
            strInvenItemCnt = string.Format("[c][CE0030]{0}[-][474C54]/{1}", inventoryItemCnt, itemCount);
			colorAlpha = 0.5f;
		}
		UIUtil.SetLabel(label, strInvenItemCnt);
		UIUtil.SetColor(iconWidget, colorAlpha);
	}

	private void SetTranscendItemInfo()
	{
		SetItemIcon();
		SetGradeInfo();
	}

	private void SetItemIcon()
	{
		UIUtil.SetTexture(this.texture_CurrEquipItem, Manage.Utility.GetItemIcon(targetItemData.itemID));
		UIUtil.SetLabel(this.label_ItemName, Manage.Utility.GetItemName(targetItemData.itemID, 0, true));

		PlayerEquipData data = EquipListTBL.GetData(targetItemData.equipID);
		if (data == null)
		{
			UIUtil.SetActive(this.texture_NextEquipItem, false);
			return;
		}

		// A transcendItemID of 0 or less means there is no fixed result item. The random sprite
		// and a description naming the next equip's grade and type are shown instead of the next
		// icon.
		if (0 >= data.transcendItemID)
		{
			UIUtil.SetActive(this.sprite_Random, true);
			UIUtil.SetActive(this.texture_NextEquipItem, false);
			UIUtil.SetActive(this.label_RandomDesc, true);

			string nextGradeName = string.Empty;
			string nextEquipTypeName = string.Empty;
			int nextEquipID = Equip.Utility.GetUpgradeNextEquipID(targetItemData.equipID);
			PlayerEquipData data2 = EquipListTBL.GetData(nextEquipID);
			if (data2 != null)
			{
				// Grade 4 picks one grade-name string and any other grade picks another. If the
				// next equip is missing, both names stay empty in the formatted text.
				nextGradeName = (data2.grade == 4) ? Manage.Utility.GetString(929125) : Manage.Utility.GetString(929193);
				nextEquipTypeName = Equip.Utility.GetCurFilterName(data2.enum_EquipType);
			}

			UIUtil.SetLabel(this.label_RandomDesc, Manage.Utility.GetStringFormat(929190, new object[] { nextGradeName, nextEquipTypeName }));
		}
		else
		{
			UIUtil.SetActive(this.sprite_Random, false);
			UIUtil.SetActive(this.label_RandomDesc, false);

			// The next icon is shown only when the item row for transcendItemID exists; otherwise
			// it keeps its previous state.
			ItemTBLData itemData = Equip.Utility.GetItemTBLDataByEquipID(data.transcendItemID);
			if (itemData == null)
			{
				return;
			}

			UIUtil.SetActive(this.texture_NextEquipItem, true);
			UIUtil.SetTexture(this.texture_NextEquipItem, Manage.Utility.GetItemIcon(itemData.uID));
		}
	}

	private void SetGradeInfo()
	{
		// The current grade icon comes from the item table row; the next grade's icon comes from
		// EquipGradeTBL by grade number.
		SetGradeInfoUI(targetItemData.equipID, sprite_CurrGradeIcon, label_CurrGradeStat);

		int nextEquipID = Equip.Utility.GetUpgradeNextEquipID(targetItemData.equipID);
		SetNextGradeInfoUI(nextEquipID, this.sprite_NextGradeIcon, label_NextGradeStat);
	}

	private void SetNextGradeInfoUI(int equipID, UISprite sprite, UILabel label)
	{
		string infoText = string.Empty;

		PlayerEquipData data = EquipListTBL.GetData(equipID);
		if (data == null)
		{
			return;
		}


		// As for the current stat, only the first addStat entry is shown; a missing row leaves the
		// label and sprite unchanged.
		infoText = string.Format("{0} +{1}", Manage.Utility.GetAddStatName(data.addStat[0].statType), data.addStat[0].statValue);
		UIUtil.SetLabel(label, infoText);

		EquipGradeData gradeData = EquipGradeTBL.GetData(data.grade);
		if (gradeData != null)
		{
			Equip.Utility.SetEquipGrade(sprite, gradeData.gradeIcon);
		}
	}
	private void SetGradeInfoUI(int equipID, UISprite sprite, UILabel label)
	{
		string infoText = string.Empty;

		PlayerEquipData data = EquipListTBL.GetData(equipID);
		if (data == null)
		{
			return;
		}

		infoText = string.Format("{0} +{1}", Manage.Utility.GetAddStatName(data.addStat[0].statType), data.addStat[0].statValue);
		UIUtil.SetLabel(label, infoText);

		ItemTBLData item = Equip.Utility.GetItemTBLDataByEquipID(data.uniqueID);
		if (item != null)
		{
			Equip.Utility.SetEquipGrade(sprite, Manage.Utility.GetEquipGradeIconName(item));
		}
	}

	private void SetProbInfo()
	{
		int stringID = Equip.Utility.GetUpgradeProbStringID(targetItemData.grade, targetItemData.equipType);
		// A returned ID of 0 falls back to string 925549.
		UIUtil.SetLabel(this.label_ProbResult, stringID == 0 ? 925549 : stringID);
	}

	private void SetCostInfo()
	{
		int costType = 0;
		Int64 costValue = 0;

		// When no cost is defined, the method returns before touching the icon or value, so their
		// previous contents remain.
		if(!Equip.Utility.GetUpgradeCostInfo(targetItemData.grade, targetItemData.equipType, out costType, out costValue))
			return;

		// Cost type 101 selects the first sprite; any other type selects the second.
		UIUtil.SetSprite(sprite_CostIcon, (costType == 101) ? "CASH_GOLD_001" : "CASH_GOLD_002");

		UIUtil.SetLabel(this.label_CostValue, Manage.Utility.GetMoneyText(costValue));
	}

	private void SetSelectedMatItemDesc(int index)
	{
		// Nothing happens when there are no materials or no toggles. Otherwise the toggle at index
		// is switched on, and the material's table name and description are shown.
		if (materialItems == null || materialItems.Count == 0 || tog_ItemList.Length == 0)
		{
			return;
		}

		if (materialItems[index] == null || tog_ItemList[index] == null)
		{
			return;
		}

		if (!tog_ItemList[index].value)
		{
			tog_ItemList[index].value = true;
		}

		ItemTBLData itemTbl = ItemTBL.GetData(materialItems[index].itemID);
		if(itemTbl == null)
		{
			return;
		}

		UIUtil.SetLabel(this.label_matItemName, itemTbl.itemName);
		UIUtil.SetLabel(this.label_matItemGetDesc, itemTbl.itemDesc);
	}

	#endregion	// UI_LOGIC
	
	#region EVENT_FUNCTION

	public void OnOpenMatItemListBox()
	{
		Debug.LogError( "========= OnOpenMatItemListBox() is Clicked...!!!" );
	}

	public void OnSelectMaterialItem1()
	{
		SetSelectedMatItemDesc(0);
	}

	public void OnSelectMaterialItem2()
	{
		SetSelectedMatItemDesc(1);
	}

	public void OnSelectMaterialItem3()
	{
		SetSelectedMatItemDesc(2);
	}

	public void OnClickTranscend()
	{
		// Eligibility depends only on grade and equip type; owned counts are not checked here.
		if (!Equip.Utility.IsPossibleTranscend(this.targetItemData.grade, this.targetItemData.equipType))
		{
			MessageUI.Active(929176, -1f, true);
			return;
		}

		List<Net.GProtocol.TranscendItemInfo> srcItems = new List<Net.GProtocol.TranscendItemInfo>();
		for (int i = 0; i < materialItems.Count; i++)
		{
			Net.GProtocol.TranscendItemInfo item = new Net.GProtocol.TranscendItemInfo();
			item.itemID = materialItems[i].itemID;
			item.count = materialItems[i].itemCount;

			// uID is taken from the inventory item when one is held; otherwise it stays at the
			// protocol object's default. itemID and count are always set from the requirement.
			ItemData data = Singleton<ItemManager>.Inst.GetItemByItemID(materialItems[i].itemID);
			if (data != null)
			{
				item.uID = data.nUniqueID;
			}

			srcItems.Add(item);
		}

		if (onTranscend != null)
		{
			onTranscend(this.targetItemData.uniqueID, srcItems);
		}
	}

	#endregion	// EVENT_FUNCTION
}
