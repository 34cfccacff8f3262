/*
 * Shows one roster card on the uniform screen. Apply and Refresh look up the uniform equipped on
 * that roster through ItemManager, with none when the roster is locked, and redraw the icon, buff
 * text and name. Update keeps the remaining-time label current and raises onEndItem when the item
 * reports it has ended. Selection, set through Apply or RefreshRoster, raises the panel depth and
 * hides the dimming background. Clicking an unselected card reports its roster number through
 * onClickRoster, while clicking a selected locked card starts a roster purchase that must pass a
 * confirm box and two money checks before the request is sent.
 */
using System;
using UnityEngine;

public class EquipmentUniformRosterUI : UIBase
{
	[SerializeField]
	private UIPanel panel;

	[SerializeField]
	private UILabel label_Roster;

	[SerializeField]
	private UILabel label_Time;

	[SerializeField]
	private UITexture texture_Uniform;

	[SerializeField]
	private UILabel label_Buff;

	[SerializeField]
	private UILabel label_Uniform;

	[SerializeField]
	private GameObject go_HideBG;

	[SerializeField]
	private GameObject goNone;

	[SerializeField]
	private UILabel label_Lock;

	public Action<int> onClickRoster;

	public Action<ItemData> onEndItem;

	/// <summary>
	/// Costs are read from roster-add table entry 2 when the purchase box opens. A table value of 0
	/// is stored as -1, the same value the other message-box calls here pass for amount slots they
	/// leave empty.
	/// </summary>
	private int rosterAddCashCost;

	private int rosterAddMoneyCost;

	private int depth
	{
		get
		{
			// Reads 0 when no panel is assigned.
			return (!(null != panel)) ? 0 : panel.depth;
		}
		set
		{
			panel.depth = value;
		}
	}

	public int rosterNo
	{
		get;
		private set;
	}

	public bool isLock
	{
		get;
		private set;
	}

	public bool isSelect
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

	public ItemData itemData
	{
		get;
		private set;
	}

	private ItemManager itemMgr
	{
		get
		{
			return Singleton<ItemManager>.Inst;
		}
	}

	private void Update()
	{
		// Locked or empty rosters have no time to count down, so the label keeps what SetUniform
		// wrote.
		if (itemData == null || isLock)
		{
			return;
		}
		bool isEnd = false;
		UIUtil.SetLabel(label_Time, itemMgr.GetRemainString(itemData.nUniqueID, out isEnd), null);
		if (isEnd && onEndItem != null)
		{
			onEndItem(itemData);
		}
	}

	public void Apply(int rosterNo, bool isLock, bool isSelect)
	{
		this.rosterNo = rosterNo;
		this.isLock = isLock;
		// A locked roster never holds an item, which also makes invenID read 0.
		itemData = ((!isLock) ? Singleton<ItemManager>.Inst.GetUniformItemByRosterNo(rosterNo) : null);
		this.isSelect = isSelect;
		OnRoster();
		SetRotserName();
		SetUniform();
	}

	public void Refresh(bool isLock)
	{
		this.isLock = isLock;
		itemData = ((!isLock) ? Singleton<ItemManager>.Inst.GetUniformItemByRosterNo(rosterNo) : null);
		SetUniform();
	}

	public void RefreshRoster(bool isSelect)
	{
		this.isSelect = isSelect;
		OnRoster();
	}

	private void SetRotserName()
	{
		// The default roster is labelled with "A" and every other roster with "B".
		UIUtil.SetLabel(label_Roster, (Roster.defRosterNo != rosterNo) ? Manage.Utility.GetStringFormat(929002, new object[]
		{
			"B"
		}) : Manage.Utility.GetStringFormat(929002, new object[]
		{
			"A"
		}), null);
	}

	private void SetUniform()
	{
		if (isLock)
		{
			SetActiveUniformUIs(false);
			return;
		}
		SetActiveUniformUIs(true);
		string uniformName = string.Empty;
		if (itemData == null)
		{
			UIUtil.SetLabel(label_Time, 929003, null);
			UIUtil.SetTexture(texture_Uniform, Manage.Utility.GetItemIcon(TeamListTBL.GetData(Singleton<UserBase>.Inst.TeamID).teamUniformIcon), false);
			UIUtil.SetLabel(label_Buff, 929086, null);
			uniformName = Manage.Utility.GetString(929054);
		}
		else
		{
			UIUtil.SetLabel(label_Time, 929003, null);
			UIUtil.SetTexture(texture_Uniform, Manage.Utility.GetItemIcon(itemData.nItemID), false);
			UniformBuffData buffInfo = ManageUniformSpecTBL.GetBuffInfo(itemData.nItemEffValue);
			UIUtil.SetLabel(label_Buff, Manage.Utility.GetStringFormat((!buffInfo.isCondition) ? 929146 : 929010, new object[]
			{
				buffInfo.Value
			}), null);
			uniformName = buffInfo.GetName();
		}
		// The name label is written only while this card is selected, so an unselected card keeps
		// its previous name text.
		if (isSelect)
		{
			UIUtil.SetLabel(label_Uniform, uniformName, null);
		}
	}

	private void OnRoster()
	{
		// The selected card gets depth 3 and the other stays at 2, so under NGUI panel ordering
		// the selected card draws on top.
		depth = (isSelect ? 3 : 2);
		UIUtil.SetActive(go_HideBG, !isSelect);
		SetUniform();
	}

	private void OnLockRoster()
	{
		// Only the non-default roster shows the lock overlay, and goNone follows isLock whether
		// the uniform widgets are being shown or hidden.
		if (Roster.defRosterNo != rosterNo)
		{
			UIUtil.SetLabel(label_Lock, 929069, null);
			UIUtil.SetActive(goNone, isLock);
		}
	}

	private void SetActiveUniformUIs(bool isActive)
	{
		OnLockRoster();
		UIUtil.SetActive(label_Time, isActive);
		UIUtil.SetActive(label_Buff, isActive);
		UIUtil.SetActive(label_Uniform, isActive);
		UIUtil.SetActive(texture_Uniform, isActive);
	}

	public void OnClickRoster()
	{
		// A selected card that is unlocked does nothing on click.
		if (isSelect)
		{
			if (isLock)
			{
				AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
				ManageRosterAddData data = ManageRosterAddTBL.GetData(2);
				if (data == null)
				{
					return;
				}
				rosterAddCashCost = ((data.rosterAddCash == 0) ? -1 : data.rosterAddCash);
				rosterAddMoneyCost = ((data.rosterAddMoney == 0) ? -1 : data.rosterAddMoney);
				MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(OnMsgRosterAdd), NotiType.Notification, 925001, 925237, 0, 0, (long)rosterAddCashCost, (long)rosterAddMoneyCost, -1L);
			}
		}
		else
		{
			AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
			if (onClickRoster != null)
			{
				onClickRoster(rosterNo);
			}
		}
	}

	private void OnMsgRosterAdd(MsgID id)
	{
		if (id != MsgID.Ok)
		{
			return;
		}
		// Both currencies must pass IsValidByMoney, point first and then cash, before the purchase
		// is attempted. If either fails, the flow ends here without another message.
		if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, rosterAddMoneyCost, null))
		{
			return;
		}
		if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, rosterAddCashCost, null))
		{
			return;
		}
		OnClickRosterAdd();
	}

	private void OnClickRosterAdd()
	{
		if (!Roster.IsAddable())
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 921170, 0, 0, -1L, -1L, -1L);
			return;
		}
		// Requests the next roster number; with 1 roster owned, the request is for roster 2.
		Net.GProtocol.OnSend_R_ROSTER_PURCHASE(Singleton<RosterManager>.Inst.rosterCount + 1);
	}
}
