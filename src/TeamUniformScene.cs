/*
 * Runs the team uniform sub-scene and turns UI requests into server calls. Enter activates
 * TeamUniformSceneUI, gives it four callbacks and applies it; Exit removes them before
 * deactivating it. Delete, unequip and equip each work in two steps. The first handler looks up
 * the item, stores its target in tmp fields and opens a confirmation box. The same-named MsgID
 * overload then sends the request with those stored values on Ok. Each action stores only one
 * pending target, so a newer request replaces the target of an older one.
 */
using System;
using Net;
using App;

public class TeamUniformScene : TeamManageSubScene, EquipManageScene.IRefresh
{
    private TeamUniformSceneUI uiEquipScene;

    #region get/set
    private ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }
    #endregion

    public TeamUniformScene(TeamManageScene root, bool bRootScene, bool bBackScene) :
        base(root, Type.TeamUniform, bRootScene, bBackScene)
    {
    }

    #region override
    public override void Enter()
    {
        base.Enter();
        // The bottom bar shows the EquipManage scene name, even though this scene's type is
        // TeamUniform.
        MainBottomUI.Active(
            MainBottomUI.Type.Default,
            TeamManage.Utility.GetCurrSceneName(Type.EquipManage)
        );

        AppScene.Change((int)sceneType);

        uiEquipScene = sceneUI.ActiveTeamUniformUI();
        if (null != uiEquipScene)
        {
            uiEquipScene.onDeleteUniform = OnDeleteUniform;
            uiEquipScene.unEquipUniform = UnEquipUniform;
            uiEquipScene.onEquipUniform = OnEquipUniform;
            uiEquipScene.onExpireUniform = OnExpireUniform;
            uiEquipScene.Apply();
        }
    }

    public override void Exit()
    {
        if (null != uiEquipScene)
        {
            uiEquipScene.onDeleteUniform = null;
            uiEquipScene.unEquipUniform = null;
            uiEquipScene.onEquipUniform = null;
            uiEquipScene.onExpireUniform = null;
            uiEquipScene = null;
            sceneUI.InactiveTeamUniformUI();
        }
        base.Exit();
    }

    public override bool OnBack() { return false; }

    public override void Adjust() { }
    #endregion

    #region IRefresh
    public void Refresh()
    {
        if (null != uiEquipScene)
        {
            uiEquipScene.Refresh();
        }
    }
    #endregion

    /// <summary>
    /// Returns without a prompt when the item is not found. Otherwise it remembers invenID and asks
    /// for confirmation using the item's table name.
    /// </summary>
    private void OnDeleteUniform(int invenID)
    {
        ItemData item = null;
        if (!itemMgr.GetItemByUniqueID(invenID, out item))
        {
            return;
        }

        tmpDeleteInvenID = invenID;

        var tblData = ItemTBL.GetData(item.nItemID);

        MessageBoxUI.Open(
            MsgType.OkCancel, new dgMsgInvoke(OnDeleteUniform), NotiType.Question,
            Manage.Utility.GetString(929001),
            Manage.Utility.GetStringFormat(929019, 
                Manage.Utility.GetString(tblData.itemName)),
            null,
            null,
            -1, -1, -1);
    }
    private int tmpDeleteInvenID = 0;
    /// <summary>
    /// On Ok, deletes a count of 1 of the stored item; any other answer leaves the item in place.
    /// </summary>
    private void OnDeleteUniform(MsgID msgID)
    {
        if (MsgID.Ok == msgID)
        {
            sceneProtocol.OnSend_R_ITEM_DELETE(
                tmpDeleteInvenID,
                1);

        }
    }

    /// <summary>
    /// Asserts that the item's equip slot bit for rosterNo is set, then stores the roster and item
    /// for the confirm step.
    /// </summary>
    private void UnEquipUniform(int rosterNo, int invenID)
    {
        ItemData item = null;
        if (!itemMgr.GetItemByUniqueID(invenID, out item))
        {
            return;
        }

        App.Utility.Assert(item.xEquipSlot[rosterNo]);

        tmpUnEquipRosterNo = rosterNo;
        tmpUnEquipInvenID = invenID;

        var tblData = ManageUniformSpecTBL.GetBuffInfo(item.nItemEffValue);

        MessageBoxUI.Open(
            MsgType.OkCancel, new dgMsgInvoke(UnEquipUniform), NotiType.Question,
            Manage.Utility.GetString(929001),
            Manage.Utility.GetStringFormat(929018, tblData.GetName()),
            null,
            null,
            -1, -1, -1);
    }
    private int tmpUnEquipRosterNo = 0;
    private int tmpUnEquipInvenID = 0;
    private void UnEquipUniform(MsgID msgID)
    {
        if (MsgID.Ok == msgID)
        {
            sceneProtocol.OnSend_R_UNEQUIP_UNIFORM(
                tmpUnEquipRosterNo,
                tmpUnEquipInvenID);
        }
    }

    /// <summary>
    /// change only chooses which message text ID the prompt uses; the slot flags and the item are
    /// stored for the Ok answer.
    /// </summary>
    private void OnEquipUniform(Bit32Flag xEquipSlot, int invenID, bool change)
    {
        ItemData item = null;
        if (!itemMgr.GetItemByUniqueID(invenID, out item))
        {
            return;
        }

        tmpEquipSlot = xEquipSlot;
        tmpEquipInvenID = invenID;

        var tblData = ManageUniformSpecTBL.GetBuffInfo(item.nItemEffValue);

        MessageBoxUI.Open(
           MsgType.OkCancel, new dgMsgInvoke(OnEquipUniform), NotiType.Question,
           Manage.Utility.GetString(929001),
           Manage.Utility.GetStringFormat((change) ? 929017 : 929016, tblData.GetName()),
           null,
           null,
           -1, -1, -1);
    }
    private int tmpEquipInvenID = 0;
    private Bit32Flag tmpEquipSlot = new Bit32Flag();
    private void OnEquipUniform(MsgID msgID)
    {
        if (MsgID.Ok == msgID)
        {
            sceneProtocol.OnSend_R_EQUIP_UNIFORM(tmpEquipSlot, tmpEquipInvenID);
        }
    }

    /// <summary>
    /// Expects an expired item, sets its count to 0 in ItemManager and refreshes the UI at once,
    /// with no confirm step and no request.
    /// </summary>
    private void OnExpireUniform(ItemData data)
    {
        App.Utility.Assert(data.isExpire);

        itemMgr.ChangeItemCount(data.nUniqueID, 0);
        Refresh();
    }
}
