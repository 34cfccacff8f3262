/*
 * Scene controller for equipment upgrading. On entry it switches the app scene, shows the upgrade
 * UI and wires its three callbacks, which turn combine, experience-up and transcend requests into
 * protocol sends. OnCombinePlay hands equipment to the UI for playback, and Refresh redraws the UI
 * only while it is active.
 */
using static Net.GProtocol;
using System.Collections.Generic;

public class EquipUpgradeScene : TeamManageSubScene, EquipManageScene.IRefresh
{
    #region property

    public EquipUpgradeSceneUI uiUpgradeScene { get; private set; }

    #endregion property

    #region public - method

    public EquipUpgradeScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, TeamManageSubScene.Type.EquipUpgrade, bRootScene, bBackScene)
    {
    }

    public override void Enter()
    {
        base.Enter();

        // The bottom bar gets the equipment-manage scene name, not this scene's own type.
        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(TeamManageSubScene.Type.EquipManage));

        AppScene.Change((int)sceneType);

        uiUpgradeScene = sceneUI.ActiveEquipUpgradeSceneUI();

        if (null != uiUpgradeScene)
        {
            uiUpgradeScene.Apply();

            // Set again on every Enter; Exit drops the UI reference but leaves these assigned.
            uiUpgradeScene.onClickCombine = OnClickCombine;
            uiUpgradeScene.onClickExpup = OnEquipExpup;
            uiUpgradeScene.onEquipTranscend = OnEquipTranscend;
        }
    }

    public override void Exit()
    {
        if (null != uiUpgradeScene)
        {
            // The reference is cleared before the UI is deactivated, and Refresh checks it, so a
            // refresh after Exit does nothing.
            uiUpgradeScene = null;

            sceneUI.InactiveEquipUpgradeSceneUI();
        }

        base.Exit();
    }

    public override void Adjust()
    {
    }
    #region EquipManageScene.IRefresh

    public void Refresh()
    {
        if (uiUpgradeScene != null)
        {
            uiUpgradeScene.Refresh();
        }
    }
    #endregion

    #endregion public - method

    #region private - method

    private void OnClickCombine(List<int> _uIDs)
    {
        // Copies the list into an array for the send, e.g. [3, 7] becomes int[2] {3, 7}; an empty
        // list sends an empty array.
        int[] arrUID = new int[_uIDs.Count];
        for (int i = 0; i < _uIDs.Count; i++)
        {
            arrUID[i] = _uIDs[i];
        }

        sceneProtocol.OnSend_R_EQUIP_ITEM_MIX(arrUID);
    }

    /// <summary>
    /// Forwards directly; uiUpgradeScene is only set between Enter and Exit.
    /// </summary>
    public void OnCombinePlay(EquipBase equipData)
    {
        uiUpgradeScene.OnCombinePlay(equipData);
    }

    public void OnCombinePlay(int equipUID)
    {
        // An unknown UID finds nothing, and then nothing plays.
        EquipBase equipData = equipMgr.FindEquip(equipUID);
        if (equipData != null)
        {
            uiUpgradeScene.OnCombinePlay(equipData);
        }
    }

    private void OnEquipExpup(int eqUID, List<int> matEquipUIDs, List<ItemData> itemDatas)
    {
        sceneProtocol.OnSend_R_EQUIP_EXPUP(eqUID, matEquipUIDs, itemDatas);
    }

    private void OnEquipTranscend(int eqUID, List<TranscendItemInfo> srcItems)
    {
        // Transcend requests go out as the enchant message.
        sceneProtocol.OnSend_R_EQUIP_ENCHANT(eqUID, srcItems);
    }
    #endregion private - method
}
