using UnityEngine;
using System;
using System.Collections.Generic;
using TeamManage.Equip;

/// <summary>
/// Experience panel of the upgrade box: unequipped pieces are picked from the list (up to the
/// enchant limit) to feed the target, and the experience they and the helper's items would add is
/// shown against the target's maximum.
/// </summary>
public class EquipExpEnchantInfoUI : UIBase
{
	public dgOnUIEvent onClickSortOpen;
	public Action<EquipSortType> onSortType;
	public Action<int, List<int>> onClickEnchant;
	public Action<int, List<int>, List<ItemData>> onClickExpup;
	public Action<EquipUpgrade.SetInfo> onSelectEquip;

	[SerializeField] private EquipmentConbineListUI uiEquipList;
	[SerializeField] private UILabel label_Exp;
	[SerializeField] private UILabel label_SelectCount;

	private EquipUpgrade.SetInfo setInfo = new EquipUpgrade.SetInfo(false);

	private EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }

	/// <summary>
	/// The pieces that pass the list's filter.
	/// </summary>
	public int filterEquipItemCount
	{
		get { return (null == uiEquipList || null == uiEquipList.customDatas) ? 0 : uiEquipList.customDatas.Count; }
	}

	public override void Init()
	{
		base.Init();

		if (null != uiEquipList)
		{
			uiEquipList.Init();
			uiEquipList.onSelectEquip = OnSelectMaterial;
			uiEquipList.onClickFilterBox = () => uiEquipList.OpenFilterBox(setInfo);
			uiEquipList.onFilterType = OnFilterType;
			// Sorting goes through the box, which hands it back to OnClickSortBoxOpen and OnEquiprSort.
			uiEquipList.onClickSortBox = () => { if (null != onClickSortOpen) onClickSortOpen(); };
			uiEquipList.onSortType = type => { if (null != onSortType) onSortType(type); };
		}
	}

	public void Apply(EquipBase data)
	{
		setInfo.InitSetInfo();
		setInfo.SetTargetEquip(data);
		Refresh();
	}

	/// <summary>
	/// After an experience gain the picks are spent: they are dropped and the list is built again.
	/// </summary>
	public void Refresh()
	{
		setInfo.ClearSelectItemData();
		// The server's answer may have put a new piece in the target's place.
		setInfo.SetTargetEquip(equipMgr.FindEquip(setInfo.targetEquip.uniqueID) ?? setInfo.targetEquip);

		List<EquipBase> materials = equipMgr.GetNoneEquips();
		materials.RemoveAll(x => x.uniqueID == setInfo.targetEquip.uniqueID);
		uiEquipList.Apply(setInfo, materials);

		RefreshExp();
	}

	private void RefreshExp()
	{
		EquipBase target = setInfo.targetEquip;
		UIUtil.SetLabel(label_Exp, string.Format("{0} (+{1}) / {2}", target.exp, setInfo.customExp, target.maxExpPoint));
		UIUtil.SetLabel(label_SelectCount, string.Format("{0}/{1}", setInfo.selItemCount, setInfo.selEnchantMaxCount));

		if (null != onSelectEquip)
			onSelectEquip(setInfo);
	}

	private void OnSelectMaterial(EquipBase equip)
	{
		if (null == equip)
			return;

		// At the limit only a pick already made may be taken back.
		if (setInfo.isSelEnchantMax && false == setInfo.IsEqurls(equip))
			return;

		setInfo.SetSelectEquip(equip);
		uiEquipList.SetSelected(setInfo);
		RefreshExp();
	}

	private void OnFilterType(EquipFilterType type)
	{
		setInfo.SetEquipFilterType(type);
		uiEquipList.RefreshFilter(setInfo);
	}

	public void OnClickReset()
	{
		setInfo.ClearSelectItemData();
		setInfo.SetTargetEquip(setInfo.targetEquip);
		uiEquipList.SetSelected(setInfo);
		RefreshExp();
	}

	public void OnClickSortBoxOpen()
	{
		uiEquipList.OpenSortBox(setInfo);
	}

	public void OnEquiprSort(EquipSortType type)
	{
		setInfo.SetEquipSortType(type);
		uiEquipList.RefreshFilter(setInfo);
	}

	/// <summary>
	/// Sends the picks and the helper's items; the box passes each on to the request it was
	/// opened for.
	/// </summary>
	public void OnClickExpup()
	{
		List<int> uIDs = new List<int>();
		foreach (EquipBase equip in setInfo.GetCloneItemDatas())
			uIDs.Add(equip.uniqueID);
		List<ItemData> items = setInfo.expupHelper.UsedItems();

		if (0 == uIDs.Count && 0 == items.Count)
			return;

		int targetUID = setInfo.targetEquip.uniqueID;
		if (null != onClickEnchant)
			onClickEnchant(targetUID, uIDs);
		if (null != onClickExpup)
			onClickExpup(targetUID, uIDs, items);
	}
}
