/*
 * Holds the two roster cards and the uniform list and turns list actions into scene requests.
 * Roster A is bound to Roster.defRosterNo and starts selected, and roster B is bound to
 * Roster.maxRosterNo and starts unselected. Each card is locked when RosterManager reports its
 * roster as not valid. Clicking either card marks only the clicked roster as selected and passes
 * its number to the list. Equip and delete choices from the list are checked against the selected
 * cards here, then forwarded through onEquipUniform, onUnEquipUniform or onDeleteUniform, which
 * the scene sets after Apply.
 */
using System;
using UnityEngine;

public class TeamUniformEquipmentSceneUI : UIManager
{
	[SerializeField]
	private EquipmentUniformRosterUI uiUniformRosterA;

	[SerializeField]
	private EquipmentUniformRosterUI uiUniformRosterB;

	[SerializeField]
	private TeamUniformListInfoUI uiList;

	public Action<int> onClickRoster;

	public Action<Bit32Flag, int, bool> onEquipUniform;

	public Action<int, int> onUnEquipUniform;

	public Action<int> onDeleteUniform;

	public Action<ItemData> onExpireUniform;

	public override void Init()
	{
		// Three bases are reserved to match the three Add calls at indices 0 to 2.
		base.NewBases(3);
		base.Init();
		this.Add<EquipmentUniformRosterUI>(0, this.uiUniformRosterA.gameObject, base.gameObject, true, false);
		this.Add<EquipmentUniformRosterUI>(1, this.uiUniformRosterB.gameObject, base.gameObject, true, false);
		this.Add<TeamUniformListInfoUI>(2, this.uiList.gameObject, base.gameObject, true, false);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply()
	{
		if (null != this.uiUniformRosterA)
		{
			this.uiUniformRosterA.Apply(Roster.defRosterNo, !Singleton<RosterManager>.Inst.IsValidRoster(Roster.defRosterNo), true);
			this.uiUniformRosterA.onClickRoster = new Action<int>(this.OnClickRoster);
		}
		if (null != this.uiUniformRosterB)
		{
			this.uiUniformRosterB.Apply(Roster.maxRosterNo, !Singleton<RosterManager>.Inst.IsValidRoster(Roster.maxRosterNo), false);
			this.uiUniformRosterB.onClickRoster = new Action<int>(this.OnClickRoster);
		}
		if (null != this.uiList)
		{
			this.uiList.Apply(1);
			this.uiList.onEquipUniform = new Action<int>(this.OnEquipUniform);
			this.uiList.onDeleteUniform = new Action<int>(this.OnDeleteUniform);
		}
	}

	public void Refresh()
	{
		if (this.uiUniformRosterA != null)
		{
			this.uiUniformRosterA.Refresh(!Singleton<RosterManager>.Inst.IsValidRoster(Roster.defRosterNo));
		}
		if (this.uiUniformRosterB != null)
		{
			this.uiUniformRosterB.Refresh(!Singleton<RosterManager>.Inst.IsValidRoster(Roster.maxRosterNo));
		}
		if (this.uiList != null)
		{
			this.uiList.Refresh();
		}
	}

	private void OnClickRoster(int rosterNo)
	{
		if (this.uiUniformRosterA != null)
		{
			// Each card is told whether it is the clicked one, so exactly one card ends up
			// selected.
			this.uiUniformRosterA.RefreshRoster(Roster.defRosterNo == rosterNo);
		}
		if (this.uiUniformRosterB != null)
		{
			this.uiUniformRosterB.RefreshRoster(Roster.maxRosterNo == rosterNo);
		}
		if (this.uiList != null)
		{
			this.uiList.RefreshRosterNo(rosterNo);
		}
	}

	private void OnEquipUniform(int itemUID)
	{
		bool change = false;
		Bit32Flag bit = default(Bit32Flag);
		// Only selected, unlocked cards not already wearing the chosen item join the slot flag,
		// and change becomes true if any of them wears something. Example: A is selected and wears
		// item 12, and the user picks 34, so bit holds A's roster number and change is true.
		if (this.uiUniformRosterA.isSelect && !this.uiUniformRosterA.isLock && this.uiUniformRosterA.invenID != itemUID)
		{
			if (0 < this.uiUniformRosterA.invenID)
			{
				change = true;
			}
			bit.Active(this.uiUniformRosterA.rosterNo);
		}
		else if (this.uiUniformRosterA.isSelect && this.uiUniformRosterA.invenID == itemUID)
		{
			// Reached when the selected card already wears itemUID. With itemUID 0 and an empty
			// card, both IDs are 0, so an empty roster cannot send an unequip.
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929001, 929143, 0, 0, -1L, -1L, -1L);
			return;
		}
		if (this.uiUniformRosterB.isSelect && !this.uiUniformRosterB.isLock && this.uiUniformRosterB.invenID != itemUID)
		{
			if (0 < this.uiUniformRosterB.invenID)
			{
				change = true;
			}
			bit.Active(this.uiUniformRosterB.rosterNo);
		}
		else if (this.uiUniformRosterB.isSelect && this.uiUniformRosterB.invenID == itemUID)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929001, 929143, 0, 0, -1L, -1L, -1L);
			return;
		}
		// An itemUID of 0 stands for unequipping, and the selected card's own item is sent, with A
		// checked before B. Example: A is selected and wears 12, which gives onUnEquipUniform(A's
		// roster number, 12).
		if (itemUID == 0)
		{
			int uniformUid = 0;
			int rosterNo = 0;
			if (this.uiUniformRosterA.isSelect)
			{
				uniformUid = this.uiUniformRosterA.invenID;
				rosterNo = this.uiUniformRosterA.rosterNo;
			}
			else if (this.uiUniformRosterB.isSelect)
			{
				uniformUid = this.uiUniformRosterB.invenID;
				rosterNo = this.uiUniformRosterB.rosterNo;
			}
			if (this.onUnEquipUniform != null)
			{
				this.onUnEquipUniform(rosterNo, uniformUid);
			}
		}
		else if (this.onEquipUniform != null)
		{
			this.onEquipUniform(bit, itemUID, change);
		}
	}

	private void OnDeleteUniform(int itemUID)
	{
		// An ID of 0 has no item to delete, so only a notice is shown.
		if (itemUID == 0)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929132, 929144, 0, 0, -1L, -1L, -1L);
			return;
		}
		if (this.onDeleteUniform != null)
		{
			this.onDeleteUniform(itemUID);
		}
	}

	private void OnExpireUniform(ItemData data)
	{
		if (this.onExpireUniform != null)
		{
			this.onExpireUniform(data);
		}
	}

	public void OnCloseBoxs()
	{
		this.uiList.OnCloseBoxs();
	}
}
