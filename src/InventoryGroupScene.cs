using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mailbox sub-scene for the inventory tab; it owns the category filter bitmask and forwards
/// delete, use and team-change requests to the scene protocol.
/// </summary>
public class InventoryGroupScene : MailBoxSubScene
{
    private InventoryGroupUI InventorySceneUI;
    /// <summary>
    /// Bitmask of ITEM_FILTER_TYPE flags; 15 sets the low four bits, so with four flag values each
    /// one bit, every filter tab starts switched on.
    /// </summary>
    private int InventoryFilterType = 15;


    public InventoryGroupScene(MailBoxScene root) : base(root, Type.Inventory)
    {

    }

    /// <summary>
    /// The callbacks are bound before RefreshInven, because Refresh selects an item and the panel's
    /// buttons call straight into these actions.
    /// </summary>
    public override void Enter()
    {
        base.Enter();
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(981015));
        InventorySceneUI = sceneUI.ActiveInventoryUI();
        InventorySceneUI.Apply(InvenFilterAction, SendDeleteInven, SendUseInven, OnMoveAction);

        RefreshInven();
        Manage.Utility.CheckNoticeMark_Inventory();
    }

    /// <summary>
    /// Dropping the UI reference first means a late RefreshInven from this scene fails on null
    /// rather than drawing into a panel that is being hidden.
    /// </summary>
    public override void Exit()
    {
        InventorySceneUI = null;
        sceneUI.InActiveInventoryUI();
        base.Exit();
    }

    /// <summary>
    /// Leaves the mailbox for the scene where an item of this category is spent; categories not
    /// listed here do nothing.
    /// </summary>
    public void OnMoveAction(ITEM_EFFECT_CATEGORY category)
    {
        switch (category)
        {
            case ITEM_EFFECT_CATEGORY.Condition:
            case ITEM_EFFECT_CATEGORY.StaminaItem:
            case ITEM_EFFECT_CATEGORY.QuickTicket:
                AppScene.Load(SceneType.SeasonScene);
                break;
            case ITEM_EFFECT_CATEGORY.ExpItem:
                AppScene.Load(SceneType.TeamManageScene, (int)TeamManageSubScene.Type.Roster_A);          //1-03
                break;
            case ITEM_EFFECT_CATEGORY.PlayerEquip:
            case ITEM_EFFECT_CATEGORY.EquipUpgradeItem:
                AppScene.Load(SceneType.TeamManageScene, (int)TeamManageSubScene.Type.EquipManage);   //1-08
                break;
            case ITEM_EFFECT_CATEGORY.VersusTicket:
                AppScene.Load(SceneType.VersusScene);         //F-01
                break;
            case ITEM_EFFECT_CATEGORY.HomerunTicket:
                AppScene.Load(SceneType.HomerunScene);        //F-08
                break;
            case ITEM_EFFECT_CATEGORY.RouletteCashItem:
                // Cash roulette items open roulette tab 2 and gold items tab 1.
                AppScene.Load(SceneType.RouletteScene, (int)Roulette.eType.CASH);
                break;
            case ITEM_EFFECT_CATEGORY.RouletteGoldItem:
                AppScene.Load(SceneType.RouletteScene, (int)Roulette.eType.GOLD);
                break;
            case ITEM_EFFECT_CATEGORY.TeamChange:
                // Team change is the one category that stays in the mailbox and opens a picker
                // instead of loading another scene.
                OpenTeamChangeBox();
                break;
            default:
                break;
        }
    }

    public void SendDeleteInven(int nUniqueID, int nDeleteCount)
    {
        sceneProtocol.OnSend_R_ITEM_DELETE(nUniqueID, nDeleteCount);
    }

    public void SendUseInven(int nUniqueID, int count)
    {
        sceneProtocol.OnSend_R_ITEM_USE(nUniqueID, count);
    }

    /// <summary>
    /// XOR toggles a single filter flag, so pressing the same tab twice restores the previous mask;
    /// e.g. 15 ^ 4 = 11, then 11 ^ 4 = 15.
    /// </summary>
    public void InvenFilterAction(ITEM_FILTER_TYPE type)
    {
        InventoryFilterType ^= (int)type;
        RefreshInven();
    }

    /// <summary>
    /// Re-gathers items under the current mask and pushes them to the list; the tab title is given
    /// ItemManager.totalCount as it stands after the gather.
    /// </summary>
    public void RefreshInven()
    {
        List<ItemData> itemDataList = null;
        Singleton<ItemManager>.Inst.GatherItem4MailboxEx(InventoryFilterType, out itemDataList);
        InventorySceneUI.Refresh(itemDataList);
        sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Inven, Singleton<ItemManager>.Inst.totalCount);
    }


    private void OpenTeamChangeBox()
    {
        TeamChangeBoxUI.Open(Singleton<UserBase>.Inst.TeamNo, OnChangeTeam);
    }

    /// <summary>
    /// Callback from the team picker. The first owned team-change item is spent; with none owned an
    /// alert is shown and nothing is sent.
    /// </summary>
    private void OnChangeTeam(int teamNo)
    {
        int useItemUid = 0;
        var dataList = Manage.Utility.GetMyItemList(ITEM_EFFECT_CATEGORY.TeamChange);
        if (0 < dataList.Count)
        {
            useItemUid = dataList[0].nUniqueID;
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(920070), Manage.Utility.GetStringFormat(920074, "1001")); ;//신규 팀생성 티켓 1장으로 생성 가능합니다.
            return;
        }

        // The team number is narrowed to a byte for the protocol, so only values 0 to 255 survive
        // unchanged.
        sceneProtocol.OnSend_R_TEAM_CHANGE((byte)teamNo, useItemUid);
    }
}



public partial class InventoryGroupUI : UIBase
#region ELEMENT
{
    //title
    [SerializeField] private UILabel[] label;
    [SerializeField] private UILabel label_Empty;
    [SerializeField] private UILabel label_SelectItemTitle;
    [SerializeField] private UILabel label_SelectItemDesc;
    [SerializeField] private UIButton button_UseBtn;
    
    [SerializeField] private GameObject SelectItemGroup;
    [SerializeField] private GameObject nullItemGroup;

    [SerializeField] private UIGrid grid;
    [SerializeField] private UIScrollView scroll;

    //카테고리별 탭 UI
    [SerializeField] private UIToggle[] toggle;

    [SerializeField] private GameObjectPool pool;
    [SerializeField] private Unit.ItemUnitUI itemUI;

    //filter
    private System.Action<ITEM_FILTER_TYPE> typeAction;
    /// <summary>
    /// Both int pairs are (unique id, count) and go straight to SendDeleteInven and SendUseInven.
    /// </summary>
    private System.Action<int, int> deleteAction;
    private System.Action<int, int> useAction;
    private System.Action<ITEM_EFFECT_CATEGORY> moveAction;

    /// <summary>
    /// Matched by reference in Refresh, so the selection only survives a refresh if the same
    /// ItemData instance comes back in the new list.
    /// </summary>
    private ItemData SelectedItemData = null;
    /// <summary>
    /// How many items a use request asks for; set by OnUse and read again later by the confirm
    /// callback.
    /// </summary>
    private int UseItemCount = 0;
}
#endregion
public partial class InventoryGroupUI : UIBase
#region INIT
{
    public override void Init()
    {
        base.Init();
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// The label array must hold at least six entries, because indexes 0 to 5 are written without a
    /// bounds check.
    /// </summary>
    void Start()
    {
        UIUtil.SetLabel(label[0], 981009);
        
        UIUtil.SetLabel(label[1], 981010);
        UIUtil.SetColor(label[1], ContentsColorTBL.GetColor(10));

        UIUtil.SetLabel(label[2], 981011);
        UIUtil.SetColor(label[2], ContentsColorTBL.GetColor(10));

        UIUtil.SetLabel(label[3], 981012);
        UIUtil.SetColor(label[3], ContentsColorTBL.GetColor(10));

        UIUtil.SetLabel(label[4], 981016);
        UIUtil.SetColor(label[4], ContentsColorTBL.GetColor(10));

        UIUtil.SetLabel(label[5], 981018);

        UIUtil.SetLabel(label_Empty, 981014);
        
        UIUtil.SetColor(label_SelectItemTitle, ContentsColorTBL.GetColor(10));
        UIUtil.SetColor(label_SelectItemDesc, ContentsColorTBL.GetColor(8));
    }
    #endregion
    #region PROTOCOL
    /// <summary>
    /// Must be called before any button or item is clicked; the button handlers invoke these
    /// actions without null checks.
    /// </summary>
    public void Apply(System.Action<ITEM_FILTER_TYPE> _typeAction, System.Action<int, int> _deleteAction, System.Action<int, int> _useAction, System.Action<ITEM_EFFECT_CATEGORY> _moveAction)
    {
        typeAction = _typeAction;
        deleteAction = _deleteAction;
        useAction = _useAction;
        moveAction = _moveAction;
    }

    #endregion
    #region REFRESH
    /// <summary>
    /// Rebuilds the pooled list. The old children go back to the pool first so no stale row stays
    /// under the grid.
    /// </summary>
    public void Refresh(List<ItemData> dataList)
    {
        pool.Remove(grid.gameObject);

        // On an empty list the use button is disabled and the method returns early, so
        // SelectedItemData keeps whatever it held before.
        if (dataList.Count == 0)
        {
            label_Empty.gameObject.SetActive(true);
            SelectItemGroup.SetActive(false);
            nullItemGroup.SetActive(true);
            button_UseBtn.isEnabled = false;
            UIUtil.SetLabel(label_SelectItemDesc, 981013);

            return;
        }

        label_Empty.gameObject.SetActive(false);
        SelectItemGroup.SetActive(true);
        nullItemGroup.SetActive(false);


        int nReSelectIndex = -1;
        for (int i = 0; i < dataList.Count; ++i)
        {
            ItemTBLData itemData = ItemTBL.GetData(dataList[i].nItemID);
            if (itemData == null)
            {
                Debug.LogError(string.Format("아이템이 없습니다.{0}", dataList[i].nItemID.ToString()));
                // Rows whose id is missing from ItemTBL are skipped, yet the index still counts
                // them, so dataList[0] may still be chosen even though it has no row.
                continue;
            }

            GameObject obj = pool.AddChild(grid.gameObject);
            obj.GetComponent<InventoryListItem>().Apply(dataList[i], OnSelect);

            if (SelectedItemData != null)
            {
                if (SelectedItemData == dataList[i])
                    nReSelectIndex = i;
            }
        }

        // Keeps the previous selection when its instance is still listed, otherwise falls back to
        // the first item.
        OnSelect(nReSelectIndex != -1 ? dataList[nReSelectIndex] : dataList[0]);
        grid.Reposition();
        scroll.ResetPosition();
    }

    /// <summary>
    /// 아이템 선택 시 보여줌
    /// </summary>
    /// <param name="data"></param>
    public void OnSelect(ItemData data)
    {
        SelectedItemData = data;
        ITEM_EFFECT_CATEGORY copyCategory = (ITEM_EFFECT_CATEGORY)data.nItemEffCategory;
        switch (copyCategory)
        {
            case ITEM_EFFECT_CATEGORY.PlayerPack:       // Player_Pack
            case ITEM_EFFECT_CATEGORY.SkillPack:        // Skill_Pack
            case ITEM_EFFECT_CATEGORY.GameMoneyPack:    // GameMoney_Pack
            case ITEM_EFFECT_CATEGORY.Package:          // Package
            case ITEM_EFFECT_CATEGORY.PlayerEquip:      // Equip
            case ITEM_EFFECT_CATEGORY.Condition:        // Condition Item
            case ITEM_EFFECT_CATEGORY.StaminaItem:      // Stamina Item
            case ITEM_EFFECT_CATEGORY.ExpItem:          // Exp Item
            case ITEM_EFFECT_CATEGORY.VersusTicket:     // Versus ticket Item
            case ITEM_EFFECT_CATEGORY.QuickTicket:      // QuickTicket
            case ITEM_EFFECT_CATEGORY.RouletteGoldItem:     // 자유선수뽑기 코인권
            case ITEM_EFFECT_CATEGORY.RouletteCashItem:     // 스페셜 선수뽑기 코인
            case ITEM_EFFECT_CATEGORY.TeamChange:
            case ITEM_EFFECT_CATEGORY.HomerunTicket:
            case ITEM_EFFECT_CATEGORY.EquipUpgradeItem:
            case ITEM_EFFECT_CATEGORY.PieceBox:
                button_UseBtn.isEnabled = true;
                break;
            default:
                button_UseBtn.isEnabled = false;
                break;
        };

        for (int i = 0; i < grid.transform.childCount; ++i)
        {
            grid.GetChild(i).GetComponent<InventoryListItem>().CheckSelect(data);
        }


        // No null check is made on the table lookup here; Refresh only warns about missing ids, so
        // the item must exist in ItemTBL.
        ItemTBLData itemTable = ItemTBL.GetData(data.nItemID);
        UIUtil.SetLabel(label_SelectItemTitle, itemTable.itemName);
        UIUtil.SetLabel(label_SelectItemDesc, itemTable.itemDesc);
        if (null != itemUI)
        {
            itemUI.SetToolTip(Singleton<ItemToolTip>.Inst, false);
            itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(true, true, 0f));
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
            itemUI.Apply(new ItemUnit(data.nItemID, data.nStackCount), false);
        }

        // Runs last because it reads the SelectedItemData set above.
        SetPlayerListBtn();
    }

    /// <summary>
    /// 아이템 사용
    /// </summary>
    public void OnUse()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (SelectedItemData == null)
            return;

        ItemTBLData itemTbl = Manage.Utility.GetItemData(SelectedItemData.nItemID);
        if (itemTbl == null)
            return;

        // A single use request is capped at 5; e.g. a stack of 12 sends 5, a stack of 3 sends 3.
        UseItemCount = SelectedItemData.nStackCount <= 5 ? SelectedItemData.nStackCount : 5;

        ITEM_EFFECT_CATEGORY cat = (ITEM_EFFECT_CATEGORY)itemTbl.itemEffectCategory;
        switch (cat)
        {
            case ITEM_EFFECT_CATEGORY.PlayerPack:
            case ITEM_EFFECT_CATEGORY.SkillPack:
            case ITEM_EFFECT_CATEGORY.GameMoneyPack:
                useAction(SelectedItemData.nUniqueID, UseItemCount);
                break;
            case ITEM_EFFECT_CATEGORY.Package:
                // Package items are always used one at a time, whatever the stack size.
                useAction(SelectedItemData.nUniqueID, 1);
                break;
            case ITEM_EFFECT_CATEGORY.PieceBox:
                // 선수파편교환권 & 파편교환기간 체크
                var specialData = Singleton<DynamicEventManager>.Inst.GetEventData<SpecialEvent>(DynamicEvent.Type.PlayerPiece);
                // The piece box is used straight away only while the PlayerPiece event's number
                // matches this item's effect value. Outside that, the player confirms first and is
                // shown a gold amount of UseItemCount times PieceExchangeGold; with 5 items and a
                // rate of 100 that is 500.
                if(specialData != null && specialData.eventNum == itemTbl.itemEffectValue){
                    useAction(SelectedItemData.nUniqueID, UseItemCount);
                }else{
                    int nMoney = UseItemCount * GameCommonTBL.GetData(GameCommonData.PieceExchangeGold);
                    MessageBoxUI.Open(MsgType.OkCancel, OnInvenUse_Ok, NotiType.Question, 0, 981020, 0, 0, -1, nMoney);
                }
                break;
            case ITEM_EFFECT_CATEGORY.TeamChange:
                // Team change skips the confirm box and calls the move handler directly with Ok.
                OnMove_Ok(MsgID.Ok);
                break;
            case ITEM_EFFECT_CATEGORY.Condition:
            case ITEM_EFFECT_CATEGORY.StaminaItem:
            case ITEM_EFFECT_CATEGORY.QuickTicket:
                MessageBoxUI.Open(MsgType.OkCancel, OnMove_Ok, NotiType.Question, null, Manage.Utility.GetStringFormat(981032, Manage.Utility.GetString(911000)), Manage.Utility.GetStringFormat(900089));
                break;
            case ITEM_EFFECT_CATEGORY.ExpItem:
                MessageBoxUI.Open(MsgType.OkCancel, OnMove_Ok, NotiType.Question, null, Manage.Utility.GetStringFormat(981032, Manage.Utility.GetString(925001)), Manage.Utility.GetStringFormat(900089));
                break;
            case ITEM_EFFECT_CATEGORY.HomerunTicket:
                MessageBoxUI.Open(MsgType.OkCancel, OnMove_Ok, NotiType.Question, null, Manage.Utility.GetStringFormat(981032, Manage.Utility.GetString(901008)), Manage.Utility.GetStringFormat(900089));
                break;
            case ITEM_EFFECT_CATEGORY.VersusTicket:
                MessageBoxUI.Open(MsgType.OkCancel, OnMove_Ok, NotiType.Question, null, Manage.Utility.GetStringFormat(981032, Manage.Utility.GetString(901006)), Manage.Utility.GetStringFormat(900089));
                break;
            case ITEM_EFFECT_CATEGORY.PlayerEquip:
            case ITEM_EFFECT_CATEGORY.EquipUpgradeItem:
                MessageBoxUI.Open(MsgType.OkCancel, OnMove_Ok, NotiType.Question, null, Manage.Utility.GetStringFormat(981032, Manage.Utility.GetString(901051)), Manage.Utility.GetStringFormat(900089));
                break;
            case ITEM_EFFECT_CATEGORY.RouletteGoldItem:
            case ITEM_EFFECT_CATEGORY.RouletteCashItem:
                MessageBoxUI.Open(MsgType.OkCancel, OnMove_Ok, NotiType.Question, null, Manage.Utility.GetStringFormat(981032, Manage.Utility.GetString(936128)), Manage.Utility.GetStringFormat(900089));
                break;
            default:
                Debug.LogError("Effect Category Error : " + itemTbl.itemEffectCategory);
                break;
        }
    }

    //2-20 아이템 사용 이동 Ok
    void OnMove_Ok(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            ItemTBLData itemTbl = Manage.Utility.GetItemData(SelectedItemData.nItemID);
            moveAction((ITEM_EFFECT_CATEGORY)itemTbl.itemEffectCategory);
        }
    }
    //2-24 선수파편 제거 동의 후 사용 Ok
    void OnInvenUse_Ok(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            useAction(SelectedItemData.nUniqueID, UseItemCount);
            SelectedItemData = null;
        }
    }


    /// <summary>
    /// 아이템 삭제
    /// </summary>
    public void OnDelete()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (SelectedItemData == null)
            return;

        ItemTBLData itemTbl = Manage.Utility.GetItemData(SelectedItemData.nItemID);
        if (itemTbl == null)
            return;

        MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, SelectedItemData.nItemID, SelectedItemData.nStackCount, MsgType.OkCancel, OnInvenDelete_Ok, NotiType.Question,
            string.Format("{0} {1}", Manage.Utility.GetString(981016), Manage.Utility.GetString(981017)), Manage.Utility.GetString(981021));
    }

    /// <summary>
    /// Deletes the whole stack in one request, never a partial count.
    /// </summary>
    public void OnInvenDelete_Ok(MsgID id)
    {
        if (id != MsgID.Ok)
            return;
        deleteAction(SelectedItemData.nUniqueID, SelectedItemData.nStackCount);
        SelectedItemData = null;
    }
    #endregion
    #region BUTTON EVENT
    public void OnPackage()
    {
        typeAction(ITEM_FILTER_TYPE.Package);
    }

    public void OnPlayer()
    {
        typeAction(ITEM_FILTER_TYPE.RandomPack);
    }

    public void OnEquip()
    {
        typeAction(ITEM_FILTER_TYPE.Equip);
    }

    public void OnItem()
    {
        typeAction(ITEM_FILTER_TYPE.Item);
    }
    #endregion
    #region PLAYER LIST
    [SerializeField] private UIButton btn_PlayerList;
    /// <summary>
    /// 구입한 선수 목록 보기 버튼 On/Off
    /// </summary>
    private void SetPlayerListBtn()
    {
        if (SelectedItemData == null)
        {
            UIUtil.SetActive(btn_PlayerList, false);
            return;
        }

        if (Manage.Utility.GetMarketPlayerList(SelectedItemData.nItemID, out _))
        {
            UIUtil.SetActive(btn_PlayerList, true);
            UIUtil.SetButton(btn_PlayerList, true, Manage.Utility.GetString(936428));
        }
        else
        {
            UIUtil.SetActive(btn_PlayerList, false);
        }
            
    }

    /// <summary>
    /// 구입한 선수 목록 보기 클릭
    /// </summary>
    public void OnClick_PlayerList()
    {
        List<PlayerBase> marketList = null;
        if (!Manage.Utility.GetMarketPlayerList(SelectedItemData.nItemID, out marketList))
        {
            return;
        }
        PackagePlayerListBoxUI.Open(SelectedItemData.nItemID, marketList);
    }
    #endregion
}
