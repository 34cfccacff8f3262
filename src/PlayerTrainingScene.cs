/*
 * Runs the player training screen: Enter wires every TrainingSceneUI callback to a handler here,
 * registers a refresh on shop close and opens the tutorial if it is current. Handlers check money
 * and items locally, ask for confirmation through message boxes and send requests through
 * sceneProtocol. Picking a player opens PlayerSelectPopupUI, whose callback Apply_Slot fills the
 * slot locally. tempSlotIndex and tempSelectSlot carry a slot from a click to its confirmation
 * callback. Exit cleans the training data and removes the refresh.
 */
using Manage;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerTrainingScene : TeamManageSubScene
{
    public TrainingSceneUI uiScene = null;
    /// <summary>
    /// Slot chosen in OnClick_UnLock, read by the confirmation handler; reset to 0 when cash is
    /// short.
    /// </summary>
    private byte tempSlotIndex = 0;
    /// <summary>
    /// Slot set by the start and cancel clicks and read by their confirmation handlers.
    /// </summary>
    private TrainingSlotData tempSelectSlot = null;

    public PlayerTrainingScene(TeamManageScene root, bool bRootScene, bool bBackScene) : base(root, TeamManageSubScene.Type.PlayerTraining, bRootScene, bBackScene)
    {

    }

    /// <summary>
    /// Each read of these properties fetches current data, and the item lists are gathered anew on
    /// every access.
    /// </summary>
    private List<TrainingSlotData> lstSlot { get { return trainingMgr.lstData; } }
    private List<ItemData> lstTrainerItem { get { return GetItemList(ITEM_EFFECT_CATEGORY.Trainer); } }
    private List<ItemData> lstHelpUseItem { get { return GetItemList(ITEM_EFFECT_CATEGORY.TraiingHelpItem); } }

    public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)sceneType);

        uiScene = sceneUI.ActivePlayerTrainingUI();
        if (null != uiScene)
        {
            uiScene.onClickUnLock = OnClick_UnLock;
            uiScene.onClickTrainingStart = OnClick_TrainingStart;
            uiScene.onClickSelectPlayer = OnClick_SelectPlayer;
            uiScene.onClickTrainingComplete = OnClick_TrainingComplete;
            uiScene.onClickOpenItemSlot = OnClick_OpenItemSlot;
            uiScene.onClickUseItem = OnClick_UseItem;
            uiScene.onClickTrainingCancel = OnClick_TrainingCancel;
            uiScene.onAddTrainer = OnClick_AddTrainer;
            uiScene.onPlayerDetail = OnClick_PlayerDetail;
        }

        // refresh
        RefreshUI.Register("Training", RefreshType.Shop_Close, Apply, false);
        
        if (Singleton<TutorialManager>.Inst.CurrentTutorial == TutorialInfoTBL.TYPE.Training)
        {
            TutorialUI.Open(this, true);
        }
    }

    public override void Exit()
    {

        trainingMgr.Clean();
        uiScene = null;
        sceneUI.InactivePlayerTrainingUI();
        

        RefreshUI.Remove("Training");

        base.Exit();
    }

    public override void Adjust()
    {
        // Only slots with an assigned player are adjusted.
        foreach (var data in lstSlot)
        {
            if (data.player == null)
                continue;

            uiScene.Adjust_Slot(data.player);
        }
    }

    public void Apply()
    {
        uiScene.Apply(lstSlot, lstHelpUseItem, lstTrainerItem);
    }

    // display 앉히기
    public List<ItemData> GetItemList(ITEM_EFFECT_CATEGORY category)
    {
        List<ItemData> lstDisplayItem = new List<ItemData>();

        // The callee assigns the out list, so the returned list is the one ItemManager provides
        // for that effect category.
        itemMgr.GatherItemByEffCategory((int)category, out lstDisplayItem);

        return lstDisplayItem;
    }

    public void SetActive(bool active)
    {
        if (null != uiScene)
        {
            uiScene.SetActive(active);
        }
    }


    //-----------------------------
    // 클릭
    private void OnClick_UnLock(byte slotIndex)
    {
        tempSlotIndex = slotIndex;
        MessageBoxUI.Open(MsgType.OkCancel, OnSend_R_TRAINIG_SLOT_ADD, NotiType.Notification, 0, 925629, 0, 0, Singleton<TrainingOpenCostTBL>.Inst.GetStartCost());
    }

    private void OnSend_R_TRAINIG_SLOT_ADD(MsgID id)
    {
        if (id != MsgID.Ok)
            return;

        // Cash is checked again at confirm time; equal cost and cash is enough, for example 100
        // against 100 sends the request.
        if (Singleton<TrainingOpenCostTBL>.Inst.GetStartCost() <= userBase.GetMoney(E_GAME_MONEY.eGM_CASH))
        {
            sceneProtocol.OnSend_R_TRAINING_SLOT_ADD(tempSlotIndex);
        }
        else
        {
            tempSlotIndex = 0;
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 925634);
        }
    }

    private void OnClick_SelectPlayer(byte slotIndex)
    {
        // Apply_Slot receives the chosen player; OnSend_R_ROSTER_PURCHASE handles the roster 2
        // purchase confirmation.
        PlayerSelectPopupUI.Open(slotIndex, Apply_Slot, OnSend_R_ROSTER_PURCHASE);
    }

    /// <summary>
    /// Updates only local slot data without a request: a null player clears the slot, an unknown
    /// index changes nothing, and the UI is refreshed in every case.
    /// </summary>
    public void Apply_Slot(PlayerBase pb, byte slotIndex)
    {
        TrainingSlotData slot = trainingMgr.GetDataBySlotIDx(slotIndex);
        if (slot != null)
        {
            if (pb != null)
            {
                slot.Apply(pb);
            }
            else
            {
                slot.Clear();
            }
        }


        uiScene.Apply(lstSlot, lstHelpUseItem, lstTrainerItem);
    }

    private void OnSend_R_ROSTER_PURCHASE(MsgID id)
    {
        if (id != MsgID.Ok)
            return;

        if (IsCheckMoney() == true)
        {
            // Requests the roster numbered one past the current count.
            sceneProtocol.OnSend_R_ROSTER_PURCHASE(rosterMgr.rosterCount + 1);
        }        
    }


    private bool IsCheckMoney()
    {
        // Both point and cash costs of roster-add row 2 must be affordable; the first failing
        // check returns false.
        var data = ManageRosterAddTBL.GetData(2);

        if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, data.rosterAddMoney))
            return false;

        if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, data.rosterAddCash))
            return false;

        return true;
    }

    // 훈련 시작 
    private void OnClick_TrainingStart(byte slotIndex)
    {
        TrainingSlotData slot = trainingMgr.GetDataBySlotIDx(slotIndex);

        // On failure IsEnableStart has already shown its shop prompt.
        if (IsEnableStart(slot) == false)
            return;

        tempSelectSlot = slot;
        
        MessageBoxUI.Open(MsgType.OkCancel, OnSend_R_TRAINING_START, NotiType.Notification, 0, 925636);
    }

    private void OnSend_R_TRAINING_START(MsgID id)
    {
        if (id != MsgID.Ok)
            return;

        var cost = tempSelectSlot.cost;

        // Item kind 0 means no trainer item is needed, so item UID and count are sent as 0.
        // Otherwise the first trainer item with a matching ID supplies its unique ID; if none
        // matches, only a notice is shown.
        if (cost.trainingCostItemKind == 0)
        {
            sceneProtocol.OnSend_R_TRAINING_START(tempSelectSlot.slotIndex, tempSelectSlot.cardUID, 0, 0);
            return;
        }

        foreach (var item in lstTrainerItem)
        {
            if (item.nItemID == cost.trainingCostItemKind)
            {
                sceneProtocol.OnSend_R_TRAINING_START(tempSelectSlot.slotIndex, tempSelectSlot.cardUID, item.nUniqueID, cost.trainingCostItemCount);
                return;
            }
        }

        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(925646));
    }

    private bool IsEnableStart(TrainingSlotData slot)
    {
        if (slot == null) return false;

        var cost = slot.cost;

        // Money is checked before trainer items, so a user short of both is offered only the money
        // shop.
        if (userBase.GetMoney(E_GAME_MONEY.eGM_POINT) < cost.trainingCostMoney)
        {
            MessageBoxUI.Open(MsgType.OkCancel, MoveShopforMoney, NotiType.Notification, 0, 925642);
            return false;
        }

        // With a required count of 0 this passes even when no item is held, since GetTrainerCount
        // then returns 0.
        if (GetTrainerCount(cost.trainingCostItemKind) < cost.trainingCostItemCount)
        {
            var itemName = Manage.Utility.GetItemName(cost.trainingCostItemKind);

            MessageBoxUI.Open(MsgType.OkCancel, MoveShopforBuyTrainer, NotiType.Notification, null, Manage.Utility.GetStringFormat(925643, itemName));
            return false;
        }
        return true;
    }

    private int GetTrainerCount(int itemID)
    {
        // Returns the stack count of the item ItemManager finds for the ID, or 0 when none is
        // found.
        ItemData itemdata = Singleton<ItemManager>.Inst.GetItemByItemID(itemID);
        if (itemdata == null)
        {
            return 0;
        }
        return itemdata.nStackCount;
    }

    private void MoveShopforMoney(MsgID id)
    {
        if (id != MsgID.Ok)
            return;

        ShopPopUp.Open(6, 1); // 게임머니 
    }

    private void MoveShopforBuyTrainer(MsgID id)
    {
        if (id != MsgID.Ok)
            return;


        ShopPopUp.Open(3, 0); // 기타
    }


    // 훈련 완료
    private void OnClick_TrainingComplete(byte slotIndex)
    {
        sceneProtocol.OnSend_R_TRAINING_END(slotIndex);
    }

    // 아이템 리스트 열기
    private void OnClick_OpenItemSlot(byte slotIndex)
    {
        uiScene.Adjust_HelpItemList(lstHelpUseItem);
        uiScene.OpenItemList(slotIndex);
    }

    // 도움 아이템 사용
    private void OnClick_UseItem(byte slotIndex, List<ItemData> lstItem)
    {
        // An empty selection sends no request.
        if (lstItem.Count <= 0)
        {
            return;
        }

        sceneProtocol.OnSend_R_TRAINING_USE_ITEM(slotIndex, lstItem);
    }

    // 훈련 취소
    private void OnClick_TrainingCancel(byte slotIndex)
    {
        TrainingSlotData slot = trainingMgr.GetDataBySlotIDx(slotIndex);
        if (slot == null)
        { return; }

        // 준비 상태(미시작)
        if (!slot.isTrained)
        {
            slot.Cancel();

            Apply();
            return;
        }    

        tempSelectSlot = slot;

        // 훈련 완료 상태
        if (tempSelectSlot.isComplete)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 925632);
            return;
        }            

        // 훈련 취소
        MessageBoxUI.Open(MsgType.OkCancel, OnSend_R_TRAINING_CANCEL, NotiType.Notification, 0, 925633);
    }

    private void OnSend_R_TRAINING_CANCEL(MsgID id)
    {
        if (id != MsgID.Ok)
            return;

        // Sends the cancel for the slot stored when the cancel button was clicked.
        sceneProtocol.OnSend_R_TRAINING_CANCEL(tempSelectSlot.slotIndex);
    }

    private void OnClick_AddTrainer()
    {
        ShopPopUp.Open(3, 0);
    }

    private void OnClick_PlayerDetail(int uID)
    {
        PlayerDetailBoxUI.Open(uID, true);
    }
}
