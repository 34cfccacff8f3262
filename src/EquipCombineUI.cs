using UnityEngine;
using System;
using System.Collections.Generic;
using TeamManage.Equip;

/// <summary>
/// Combine panel: three unequipped pieces are picked from the list (a fourth pick drops the
/// oldest) and combined into one; the new piece is shown when the server answers.
/// </summary>
public class EquipCombineUI : UIBase
{
	public Action<List<int>> onClickCombine;

	[SerializeField] private EquipmentConbineListUI uiEquipList;
	[SerializeField] private EquipSelectEquipInfoItemUI[] uiSelectSlots;
	[SerializeField] private UIButton button_Combine;
	[SerializeField] private EquipSelectEquipInfoItemUI uiResultItem;
	[SerializeField] private Animation ani_EffCombine;

	private EquipUpgrade.SetInfo setInfo = new EquipUpgrade.SetInfo(true);

	private EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }

	public override void Init()
	{
		base.Init();

		if (null != uiEquipList)
		{
			uiEquipList.Init();
			uiEquipList.onSelectEquip = OnSelectEquip;
			uiEquipList.onClickFilterBox = () => uiEquipList.OpenFilterBox(setInfo);
			uiEquipList.onClickSortBox = () => uiEquipList.OpenSortBox(setInfo);
			uiEquipList.onFilterType = OnFilterType;
			uiEquipList.onSortType = OnSortType;
		}

		foreach (EquipSelectEquipInfoItemUI slot in uiSelectSlots)
		{
			slot.Init();
			slot.onSelectEquip = OnSelectEquip;
		}

		if (null != uiResultItem)
		{
			uiResultItem.Init();
		}
	}

	/// <summary>
	/// The picks are dropped and the list is built again from the unequipped pieces.
	/// </summary>
	public void Apply()
	{
		setInfo.ClearSelectItemData();
		UIUtil.SetActive(uiResultItem, false);
		UIUtil.SetActive(ani_EffCombine, false);

		uiEquipList.Apply(setInfo, equipMgr.GetNoneEquips());
		RefreshSelected();
	}

	public void Refresh()
	{
		Apply();
	}

	/// <summary>
	/// Shows the piece the combine made, with the combine effect.
	/// </summary>
	public void OnCombinePlay(EquipBase equipData)
	{
		Apply();

		UIUtil.SetActive(ani_EffCombine, true);
		UIUtil.SetActive(uiResultItem, true);
		uiResultItem.Apply(equipData);
	}

	private void RefreshSelected()
	{
		List<EquipBase> picks = setInfo.GetCloneItemDatas();
		for (int i = 0; i < uiSelectSlots.Length; i++)
		{
			if (i < picks.Count)
				uiSelectSlots[i].Apply(picks[i]);
			else
				uiSelectSlots[i].Reset();
		}

		uiEquipList.SetSelected(setInfo);
		UIUtil.SetButton(button_Combine, setInfo.isEnableCombine);
	}

	private void OnSelectEquip(EquipBase equip)
	{
		if (null == equip)
			return;

		setInfo.SetSelectEquip(equip);
		RefreshSelected();
	}

	private void OnFilterType(EquipFilterType type)
	{
		setInfo.SetEquipFilterType(type);
		uiEquipList.RefreshFilter(setInfo);
	}

	private void OnSortType(EquipSortType type)
	{
		setInfo.SetEquipSortType(type);
		uiEquipList.RefreshFilter(setInfo);
	}

	public void OnClickCombine()
	{
		if (false == setInfo.isEnableCombine)
			return;

		AppSound.PlayUISound(UIEffectSound.Ok);

		List<int> uIDs = new List<int>();
		foreach (EquipBase equip in setInfo.GetCloneItemDatas())
			uIDs.Add(equip.uniqueID);

		if (null != onClickCombine)
			onClickCombine(uIDs);
	}
}
