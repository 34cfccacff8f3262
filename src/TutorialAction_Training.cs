/*
 * Runs the player training tutorial, feeding table-driven players and one item into the real
 * training scene and TrainingManager step by step. goPlayerGrow builds the player and item lists
 * and resets the manager. Later steps work on slot 1 and on playerlist[2], the player being
 * trained. Most steps stop after running. goTeamManagement returns after loading the scene.
 * TrainingComplete pauses and has the parent call Play two seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialAction_Training : TutorialAction
{
    /// <summary>
    /// Scene and popup cached by DefaultSet and OpenSelectPopup, then used directly by later steps.
    /// </summary>
    PlayerTrainingScene training;
    PlayerSelectPopupUI SelectPopupUI;
    List<PlayerBase> playerlist = new List<PlayerBase>();
    List<ItemData> itemlist = new List<ItemData>();

    /// <summary>
    /// Shorthand for the shared TrainingManager singleton.
    /// </summary>
    TrainingManager trainingMgr { get { return Singleton<TrainingManager>.Inst; } }

    public enum Type
    {
        goTeamManagement,
        goPlayerGrow,
        SelectPopup,
        PlayerSelect,
        PlayerSelectOk,
        TrainingStart,
        OpenItem,
        useItem,
        TimeCut,
        TrainingComplete,
        TrainingCompleteClose
    }

    public TutorialAction_Training(TutorialInfoTBL.TYPE type, TutorialUI parent) : base(type, parent) { }

    public override void Play(int index)
    {
        currentType = queue.Dequeue();
        currentIndex = index;

        switch((Type)currentType)
        {
            case Type.goTeamManagement:
                parent.Hide(index, true);
                AppScene.Load(SceneType.TeamManageScene);
                return;
            case Type.goPlayerGrow:
                (ActionObject as TeamManageSceneManager).Change(TeamManageSubScene.Type.PlayerTraining);
                DefaultSet();
                break;
            case Type.SelectPopup:
                OpenSelectPopup();
                break;
            case Type.PlayerSelect:
                SelectPlayer();
                break;
            case Type.PlayerSelectOk:
                SelectPlayerOk();
                break;
            case Type.TrainingStart:
                StartTraining();
                break;
            case Type.OpenItem:
                OpenItemList();
                break;
            case Type.useItem:
                UseItem();
                break;
            case Type.TimeCut:
                Timecut();
                break;
            case Type.TrainingComplete:
                SetTrainingComplete();
                Pause();
                return;
            case Type.TrainingCompleteClose:
                Complete();
                break;
        }

        currentIndex = index;
        Stop();
    }

    public override void Update()
    {
    }

    void DefaultSet()
    {
        training = ActionObject as PlayerTrainingScene;

        List<TutorialTrainingData> data = TutorialTrainingTBL.GetData();
        for (int i = 0; i < data.Count; i++)
        {
            // Players get IDs from 1 upward, each with the enchant material value from its table
            // row.
            PlayerBase player = new PlayerBase(i + 1, data[i].PlayerID);

            player.playerEnchant = data[i].EnchantMaterial;
            playerlist.Add(player);
        }

        // Clears the manager and adds slot 1 before the scene is drawn with it.
        trainingMgr.Cleanup();
        trainingMgr.Add(1, null, 0);

        ItemTBLData itemdata = ItemTBL.GetData(TutorialTrainingItemTBL.GetData()[0].ItemUID);
        ItemData item = new ItemData(1, itemdata.uID, 1, itemdata.itemEffectCategory, itemdata.itemEffectValue, itemdata.itemFilter, false, itemdata.itemProperty);
        itemlist.Add(item);

        training.uiScene.Apply(trainingMgr.lstData, itemlist, new List<ItemData>());

        // Gives the third player trainingEXP 10 above the levelupTotalExp for its next level. For
        // example, at level 5 it is the level-6 total plus 10.
        ManageLevelupExpData managedata = ManageLevelupExpTBL.GetData(playerlist[2].cardKind, playerlist[2].playerLevel + 1);

        playerlist[2].trainingEXP = managedata.levelupTotalExp +10;
    }

    /// <summary>
    /// Lookup installed on TrainingHelper. It returns a new item built from the first tutorial item
    /// row when itemID matches that row's uID. It returns null on a mismatch or when ItemTBL has no
    /// such entry.
    /// </summary>
    ItemData GetTrainingItem(int itemID)
    {
        ItemTBLData itemTBLData = ItemTBL.GetData(TutorialTrainingItemTBL.GetData()[0].ItemUID);
        if (null == itemTBLData)
        {
            return null;
        }

        if (itemID != itemTBLData.uID)
        {
            return null;
        }

        return new ItemData(1, itemTBLData.uID, 1, itemTBLData.itemEffectCategory, itemTBLData.itemEffectValue, itemTBLData.itemFilter, false, itemTBLData.itemProperty);
    }

    void OpenSelectPopup()
    {
        SelectPopupUI = PlayerSelectPopupUI.Open(0);
        SelectPopupUI.listGroupUI.sortType = PlayerListGroupUI.Type.None;
        SelectPopupUI.listGroupUI.Apply(playerlist, false, false, false, false);
    }

    /// <summary>
    /// Selects the third player in the popup, enables the select button and radio-selects that
    /// player's card.
    /// </summary>
    void SelectPlayer()
    {
        SelectPopupUI.Apply_SelectCard(playerlist[2], false);
        SelectPopupUI.Apply_SelectBtnState(true);
        SelectPopupUI.listGroupUI.SelectCard_Radio(playerlist[2].uniqueID);
    }

    /// <summary>
    /// After closing the popup, it recreates slot 1 and places the third player there. It then sets
    /// the slot's clear time to 60 before redrawing.
    /// </summary>
    void SelectPlayerOk()
    {
        SelectPopupUI.OnClose();
        trainingMgr.Cleanup();
        trainingMgr.Add(1, null, 2);

        training.Apply_Slot(playerlist[2], 1);
        TrainingSlotData data = trainingMgr.GetDataBySlotIDx(1);

        data.cost.trainingClearTime = 60;

        training.uiScene.Apply(trainingMgr.lstData, itemlist, new List<ItemData>());
    }

    void StartTraining()
    {
        TrainingSlotData data = trainingMgr.GetDataBySlotIDx(1);
        data.Active(2, 3600);

        training.uiScene.Apply(trainingMgr.lstData, itemlist, new List<ItemData>());
    }

    void OpenItemList()
    {
        // GetTrainingItem serves as the item lookup only while OpenItemList runs. It is cleared
        // right after, so later lookups no longer see the tutorial item.
        TrainingHelper.getTrainingItem = new TrainingHelper.dgGetTrainingItem(GetTrainingItem);
        training.uiScene.OpenItemList(1);
        TrainingHelper.getTrainingItem = null;
    }

    void UseItem()
    {
        training.uiScene.lstTrainingListItem[0].itemList.OnTutorial_UsedItem(TutorialTrainingItemTBL.GetData()[0].ItemUID);
    }

    /// <summary>
    /// Adjusts slot 1's time by -1 and redraws with empty item lists.
    /// </summary>
    void Timecut()
    {
        TrainingSlotData data = trainingMgr.GetDataBySlotIDx(1);
        data.AdjustTime(-1);

        training.uiScene.Apply(trainingMgr.lstData, new List<ItemData>(), new List<ItemData>());
    }

    void SetTrainingComplete()
    { 
        TrainingSlotData trainingData = trainingMgr.GetDataBySlotIDx(1);
        PlayerBase player = trainingData.player;

        PlayerBase[] resultPlayer = new PlayerBase[2];
        if (resultPlayer != null)
        {
            // Clones the player before and after Finish, so the popup gets both states.
            resultPlayer[0] = player.Clone();
            trainingData.Finish(2);
            resultPlayer[1] = player.Clone();
        }

        // Clears slot 1 once the results are captured.
        trainingData.Clear();

        training.uiScene.Apply(trainingMgr.lstData, new List<ItemData>(), new List<ItemData>());

        AppSound.PlayUISound(UIEffectSound.Celebrate);
        TrainingCompletePopupUI.Open(resultPlayer);

        // Has the parent call Play after two seconds, moving past this paused step.
        parent.Invoke("Play", 2);
    }

    /// <summary>
    /// Dismisses the completion popup as if the screen were tapped, then clears the manager.
    /// </summary>
    void Complete()
    {
        MainUI.GetUI<TrainingCompletePopupUI>(UI.TrainingCompletePopupUI).OnClickTouchScreen();

        trainingMgr.Cleanup();
    }
}
