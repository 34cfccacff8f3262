/*
 * Shows one roster's uniform in a selectable panel. Apply looks up the roster's equipped uniform,
 * then either shows the locked placeholder, with the unequip button disabled and a grey roster
 * label, or shows the uniform group and fills it through SetUniformInfo. While the roster is in
 * use and has an item, Update refreshes the remaining time and raises onEndItem once the item has
 * ended. The unequip click forwards the roster and item ID through onUnEquip. The select click
 * toggles isSelect and notifies onSelect unless the placeholder is showing.
 */
using System;
using UnityEngine;

public class RosterUniformUI : UIBase
{
	[SerializeField]
	private GameObject group_select;

	[SerializeField]
	private UILabel label_roster;

	[SerializeField]
	private UILabel label_time;

	[SerializeField]
	private GameObject group_uniform;

	[SerializeField]
	private UITexture texture_uniform;

	[SerializeField]
	private UILabel label_uniform;

	[SerializeField]
	private UILabel label_buffValue;

	[SerializeField]
	private UIButton button_unequip;

	[SerializeField]
	private GameObject group_none;

	[SerializeField]
	private UILabel label_noneDesc;

	public Action onSelect;

	public Action<int, int> onUnEquip;

	public Action<ItemData> onEndItem;

	private ItemManager itemMgr
	{
		get
		{
			return Singleton<ItemManager>.Inst;
		}
	}

	public bool isUsed
	{
		get;
		private set;
	}

	public int rosterNo
	{
		get;
		private set;
	}

	public ItemData itemData
	{
		get;
		private set;
	}

	public int invenID
	{
		get
		{
			return (itemData != null) ? itemData.nUniqueID : 0;
		}
	}

	public bool isSelect
	{
		get;
		private set;
	}

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(int rosterNo, bool isLock = false)
	{
		// isUsed is the inverse of isLock, and Apply leaves the panel selected in both cases.
		isUsed = !isLock;
		this.rosterNo = rosterNo;
		itemData = ((!isLock) ? itemMgr.GetUniformItemByRosterNo(rosterNo) : null);
		isSelect = true;
		SetRosterName();
		if (!isUsed)
		{
			UIUtil.SetActive(group_select, false);
			UIUtil.SetActive(group_uniform, false);
			UIUtil.SetActive(group_none, true);
			UIUtil.SetLabel(label_noneDesc, 929015, null);
			UIUtil.SetButtonEnable(button_unequip, false);
			// All three colour components are equal, so the roster label turns grey while the
			// panel is locked.
			label_roster.color = new Color(0.25882354f, 0.25882354f, 0.25882354f);
			return;
		}
		UIUtil.SetActive(group_select, isSelect);
		UIUtil.SetActive(group_uniform, true);
		UIUtil.SetActive(group_none, false);
		UIUtil.SetButtonEnable(button_unequip, true);
		label_roster.color = Color.white;
		SetUniformInfo();
	}

	private void SetRosterName()
	{
		if (rosterNo == Roster.defRosterNo)
		{
			UIUtil.SetLabel(label_roster, Manage.Utility.GetStringFormat(929002, new object[]
			{
				"A"
			}), null);
		}
		else
		{
			UIUtil.SetLabel(label_roster, Manage.Utility.GetStringFormat(929002, new object[]
			{
				"B"
			}), null);
		}
	}

	private void SetUniformInfo()
	{
		// With no item, the unequip button is disabled, so OnClickUnEquip is normally reached only
		// with a positive invenID, which its assert expects.
		if (itemData == null)
		{
			UIUtil.SetButtonEnable(button_unequip, false);
			UIUtil.SetLabel(label_buffValue, 929086, null);
			UIUtil.SetLabel(label_time, 929003, null);
			UIUtil.SetLabel(label_uniform, 929054, null);
			UIUtil.SetTexture(texture_uniform, Manage.Utility.GetItemIcon(TeamListTBL.GetData(Singleton<UserBase>.Inst.TeamID).teamUniformIcon), false);
			return;
		}
		UIUtil.SetButtonEnable(button_unequip, true);
		UniformBuffData buffInfo = ManageUniformSpecTBL.GetBuffInfo(itemData.nItemEffValue);
		UIUtil.SetLabel(label_buffValue, Manage.Utility.GetStringFormat((!buffInfo.isCondition) ? 929146 : 929010, new object[]
		{
			buffInfo.Value
		}), null);
		UIUtil.SetLabel(label_uniform, buffInfo.GetName(), null);
		UIUtil.SetTexture(texture_uniform, Manage.Utility.GetItemIcon(itemData.nItemID), false);
	}

	private void Update()
	{
		// Without an item, or when locked, the time label keeps the text SetUniformInfo or the
		// placeholder left.
		if (itemData == null || !isUsed)
		{
			return;
		}
		bool isEnd = false;
		UIUtil.SetLabel(label_time, itemMgr.GetRemainString(itemData.nUniqueID, out isEnd), null);
		if (isEnd && onEndItem != null)
		{
			onEndItem(itemData);
		}
	}

	public void OnClickUnEquip()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		App.Utility.Assert(0 < invenID);
		if (onUnEquip != null)
		{
			onUnEquip(rosterNo, invenID);
		}
	}

	public void OnClickSelect()
	{
		// The placeholder being active serves as the lock test, so a locked panel shows a notice
		// instead of toggling.
		if (group_none.activeSelf)
		{
			MessageBoxUI.Open(MsgType.Ok, 929069, null, NotiType.Notification, 0, 0, 0, -1L, -1L, -1L);
			return;
		}
		isSelect = !isSelect;
		UIUtil.SetActive(group_select, isSelect);
		if (onSelect != null)
		{
			// onSelect carries no arguments, so the new state is available only through isSelect.
			onSelect();
		}
	}
}
