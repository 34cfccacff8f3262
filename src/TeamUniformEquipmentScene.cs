/*
 * Drives the uniform equipment sub-scene. Enter activates and applies the scene UI, wires its
 * equip, unequip, delete and expire callbacks, and registers a shop-close refresh under the key
 * "UniformEquipment", which Exit removes. Each equip, unequip or delete request from the UI first
 * stores its target in a tmp field, then opens an OK/Cancel box. The box's MsgID overload sends
 * the matching request through sceneProtocol using those stored values. Refresh is the IRefresh
 * entry point and is also used after expiry and on shop close to redraw the roster cards and the
 * list.
 */
using Net;
using System;
using UnityEngine;

public class TeamUniformEquipmentScene : TeamManageSubScene, EquipManageScene.IRefresh
{
	private TeamUniformEquipmentSceneUI uniformSceneUI;

	/// <summary>
	/// These fields hold the pending targets between opening a confirmation box and its answer. A
	/// second request before the answer replaces them.
	/// </summary>
	private int tmpEquipInvenID;

	private int tmpUnEquipRosterNo;

	private int tmpUnEquipInvenID;

	private int tmpDeleteInvenID;

	private Bit32Flag tmpEquipSlot = default(Bit32Flag);

	private ItemManager itemMgr
	{
		get
		{
			return Singleton<ItemManager>.Inst;
		}
	}

	public TeamUniformEquipmentScene(TeamManageScene root, bool bRootScene, bool bBackScene) : base(root, TeamManageSubScene.Type.TeamUniform, bRootScene, bBackScene)
	{
	}

	public override void Enter()
	{
		base.Enter();
		MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(TeamManageSubScene.Type.EquipManage), null, -1);
		AppScene.Change((int)this.sceneType);
		this.uniformSceneUI = this.sceneUI.ActiveTeamUniformEquipmentSceneUI();
		if (null != this.uniformSceneUI)
		{
			this.uniformSceneUI.Apply();
			this.uniformSceneUI.onEquipUniform = new Action<Bit32Flag, int, bool>(this.OnEquipUniform);
			this.uniformSceneUI.onExpireUniform = new Action<ItemData>(this.OnExpireUniform);
			this.uniformSceneUI.onUnEquipUniform = new Action<int, int>(this.UnEquipUniform);
			this.uniformSceneUI.onDeleteUniform = new Action<int>(this.OnDeleteUniform);
			// Callbacks are attached after Apply, so the list and cards already show data when the
			// handlers become active.
			this.uniformSceneUI.OnCloseBoxs();
		}
		RefreshUI.Register("UniformEquipment", RefreshType.Shop_Close, new Action(this.OnRefreshUniformEquipment), false);
	}

	public override void Exit()
	{
		if (null != this.uniformSceneUI)
		{
			this.uniformSceneUI = null;
			this.sceneUI.InactiveTeamUniformEquipmentSceneUI();
		}
		RefreshUI.Remove("UniformEquipment");
		base.Exit();
	}

	public override bool OnBack()
	{
		return false;
	}

	public override void Adjust()
	{
	}

	public void Refresh()
	{
		if (this.uniformSceneUI != null)
		{
			this.uniformSceneUI.Refresh();
		}
	}

	private void OnEquipUniform(Bit32Flag xEquipSlot, int invenID, bool change)
	{
		ItemData itemData = null;
		if (this.itemMgr.GetItemByUniqueID(invenID, out itemData))
		{
			this.tmpEquipSlot = xEquipSlot;
			this.tmpEquipInvenID = invenID;
			UniformBuffData buffInfo = ManageUniformSpecTBL.GetBuffInfo(itemData.nItemEffValue);
			// Text 929017 is used when a selected roster already wears a uniform, and 929016
			// otherwise.
			MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.OnEquipUniform), NotiType.Question, Manage.Utility.GetString(929001), Manage.Utility.GetStringFormat((!change) ? 929016 : 929017, new object[]
			{
				buffInfo.GetName()
			}), null, null, -1L, -1L, -1L);
		}
	}

	private void OnEquipUniform(MsgID msgID)
	{
		if (msgID == MsgID.Ok)
		{
			this.sceneProtocol.OnSend_R_EQUIP_UNIFORM(this.tmpEquipSlot, this.tmpEquipInvenID);
		}
	}

	private void UnEquipUniform(int rosterNo, int invenID)
	{
		ItemData itemData = null;
		if (this.itemMgr.GetItemByUniqueID(invenID, out itemData))
		{
			// The item must already occupy this roster's bit in its equip slots.
			App.Utility.Assert(itemData.xEquipSlot[rosterNo]);
			this.tmpUnEquipRosterNo = rosterNo;
			this.tmpUnEquipInvenID = invenID;
			UniformBuffData buffInfo = ManageUniformSpecTBL.GetBuffInfo(itemData.nItemEffValue);
			// Reuses the equip confirmation text 929016 filled with the string that roster cards
			// show when no uniform is worn.
			MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.UnEquipUniform), NotiType.Question, Manage.Utility.GetString(929001), Manage.Utility.GetStringFormat(929016, new object[]
			{
				Manage.Utility.GetString(929054)
			}), null, null, -1L, -1L, -1L);
		}
	}

	private void UnEquipUniform(MsgID msgID)
	{
		if (msgID == MsgID.Ok)
		{
			this.sceneProtocol.OnSend_R_UNEQUIP_UNIFORM(this.tmpUnEquipRosterNo, this.tmpUnEquipInvenID);
		}
	}

	private void OnDeleteUniform(int invenID)
	{
		ItemData itemData = null;
		if (this.itemMgr.GetItemByUniqueID(invenID, out itemData))
		{
			this.tmpDeleteInvenID = invenID;
			ItemTBLData data = ItemTBL.GetData(itemData.nItemID);
			MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.OnDeleteUniform), NotiType.Question, Manage.Utility.GetString(929001), Manage.Utility.GetStringFormat(929019, new object[]
			{
				Manage.Utility.GetString(data.itemName)
			}), null, null, -1L, -1L, -1L);
		}
	}

	private void OnDeleteUniform(MsgID msgID)
	{
		if (msgID == MsgID.Ok)
		{
			// Deletes a count of 1 of the stored item.
			this.sceneProtocol.OnSend_R_ITEM_DELETE(this.tmpDeleteInvenID, 1);
		}
	}

	private void OnExpireUniform(ItemData data)
	{
		App.Utility.Assert(data.isExpire);
		// Sets the item's count to 0 in ItemManager before redrawing, so the cards and the list
		// pick up the change.
		this.itemMgr.ChangeItemCount(data.nUniqueID, 0);
		this.Refresh();
	}

	private void OnRefreshUniformEquipment()
	{
		this.Refresh();
	}
}
