/*
 * Popup listing two roster choices, built as pooled RosterSelectListItem rows under uiGrid.
 * Apply(int) checks rosters through the RosterManager singleton and routes clicks to
 * OnClick_SelectRoster, which turns a click on an unavailable second roster into a purchase
 * dialog. Apply(int, UserRosterInfo) checks against the given info, and clicks on an unavailable
 * roster just close the box. On purchase, OnMsgRosterAdd checks both currencies and
 * OnClickRosterAdd sends the request. Init must run before Apply, because it creates the pool.
 */
using UnityEngine;

public class RosterSelectBoxUI : UIBase
{
    /// <summary>
    /// The values start at 1, the same numbering Apply gives the two rows.
    /// </summary>
    public enum RosterType
    {
        Roster_A = 1,
        Roster_B,
    }

    [SerializeField] private UIGrid uiGrid;

    [SerializeField]
    private UIBase prefab_ListItem;
    public dgOnSelectRoster onSelectRoster;

    private GameObjectPool pool_ListItem;

    /// <summary>
    /// Set when a purchase dialog opens and read later in OnMsgRosterAdd, so they carry state
    /// between the two steps. A table value of 0 is stored as -1.
    /// </summary>
    private long rosterAddCashCost = 0;
    private long rosterAddMoneyCost = 0;

    // User Roster Info
    public UserRosterInfo rosterInfo { get; private set; }

    public override void Init()
    {
        base.Init();

        // The pool is created only once, on the first Init.
        if (pool_ListItem == null)
            pool_ListItem = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 2, 1);
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void ClearListItem()
    {
        // The grid is re-laid out only when Remove reports true.
        if (pool_ListItem.Remove(uiGrid.gameObject))
        {
            uiGrid.Reposition();
        }
    }

    public void Apply(int playroaster)
    {
        ClearListItem();

        // Always exactly two rows, with roster numbers 1 and 2.
        for (int i = 0; i < 2; ++i)
        {
            AddItem(playroaster, i + 1);
        }

        RefreshUI();
    }

    public void Apply(int playroaster, UserRosterInfo _rosterInfo)
    {
        // Stored before the rows are built so that CheckRosterInfoValid can see it on later
        // clicks.
        rosterInfo = _rosterInfo;

        ClearListItem();

        for (int i = 0; i < 2; ++i)
        {
            AddItem(playroaster, i + 1, _rosterInfo);
        }

        RefreshUI();
    }

    private void AddItem(int playroster, int rosterNo)
    {
        GameObject obj = pool_ListItem.AddChild(uiGrid.gameObject);

        if (obj != null)
        {
            RosterSelectListItem item = obj.GetComponent<RosterSelectListItem>();

            if (item != null)
            {
                item.Apply(playroster, rosterNo);
                item.onSelectRoster = OnClick_SelectRoster;

                // Roster 1 is named _0, and any other number is named _1.
                obj.name = string.Format("RosterSelectListItem_{0}", rosterNo == 1 ? 0 : 1);
            }
        }
    }

    private void AddItem(int playroster, int rosterNo, UserRosterInfo _rosterInfo)
    {
        GameObject obj = pool_ListItem.AddChild(uiGrid.gameObject);

        if (obj != null)
        {
            RosterSelectListItem item = obj.GetComponent<RosterSelectListItem>();

            if (item != null)
            {
                item.Apply(playroster, rosterNo, _rosterInfo);
                item.onSelectRoster = OnClick_SelectRosterUser;

                obj.name = string.Format("RosterSelectListItem_{0}", rosterNo == 1 ? 0 : 1);
            }
        }
    }

    private void RefreshUI()
    {
        // repositionNow asks the grid to lay out on its next update instead of at once.
        if (uiGrid != null)
            uiGrid.repositionNow = true;
    }

    public void OnClick_SelectRoster(int roster)
    {
        // A purchase starts only for roster 2 or higher. For example, an invalid roster 2 opens
        // the dialog, while an invalid roster 1 falls through to onSelectRoster.
        if (false == CheckRosterValid(roster) && roster >= 2)
        {
            // 로스터를 구매하는 액션을 보여준다.
            ManageRosterAddData rosterData = ManageRosterAddTBL.GetData(2); //2개째 를 구매할때 필요한 가격의 로스타밖에 캐쉬 구매하는 거니까 2고정
            if (rosterData == null)
            {
                return;
            }

            // Zero costs become -1 before they go to the dialog and, later, to IsValidByMoney.
            rosterAddCashCost = rosterData.rosterAddCash == 0 ? -1 : rosterData.rosterAddCash;
            rosterAddMoneyCost = rosterData.rosterAddMoney == 0 ? -1 : rosterData.rosterAddMoney;

            MessageBoxUI.Open(
            MsgType.OkCancel,
            OnMsgRosterAdd,
            NotiType.Notification,
            925001,
            925237,
            0,
            0,
            rosterAddCashCost,
            rosterAddMoneyCost,
            -1
            );

            // The box closes right after the dialog opens, and onSelectRoster is not called.
            OnClose();
            return;
        }

        if (onSelectRoster != null)
        {
            onSelectRoster(roster);
        }
    }

    public void OnClose()
    {
        this.SetActive(false);
    }

    private void OnClick_SelectRosterUser(int roster)
    {
        // While rosterInfo is null, as after Apply(int), every roster counts as invalid and the
        // box simply closes.
        if (false == CheckRosterInfoValid(roster))
        {
            OnClose();
            return;
        }

        if (onSelectRoster != null)
        {
            onSelectRoster(roster);
        }
    }

    private bool CheckRosterValid(int roster)
    {
        return Singleton<RosterManager>.Inst.IsValidRoster(roster);
    }

    private bool CheckRosterInfoValid(int roster)
    {
        return rosterInfo != null && rosterInfo.IsValidRoster(roster);
    }

    /// <summary>
    /// Builds the same costs as OnClick_SelectRoster, but only after an Ok. It opens the dialog as
    /// a Question with another message ID and does not close this box.
    /// </summary>
    private void OnMsgRosterPurchase(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            // 로스터를 구매하는 액션을 보여준다.
            ManageRosterAddData rosterData = ManageRosterAddTBL.GetData(2); //2개째 를 구매할때 필요한 가격의 로스타밖에 캐쉬 구매하는 거니까 2고정
            if (rosterData == null)
            {
                return;
            }

            rosterAddCashCost = rosterData.rosterAddCash == 0 ? -1 : rosterData.rosterAddCash;
            rosterAddMoneyCost = rosterData.rosterAddMoney == 0 ? -1 : rosterData.rosterAddMoney;

            MessageBoxUI.Open(
            MsgType.OkCancel,
            OnMsgRosterAdd,
            NotiType.Question,
            925001,
            925249,
            0,
            0,
            rosterAddCashCost,
            rosterAddMoneyCost,
            -1
            );
        }
    }

    private void OnMsgRosterAdd(MsgID id)
    {
        if (id != MsgID.Ok)
            return;

        // Point money is checked before cash, and a failure in either check stops the purchase.
        if (Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, rosterAddMoneyCost) == false)
        {
            return;
        }
        if (Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, rosterAddCashCost) == false)
        {
            return;
        }

        OnClickRosterAdd();
    }

    private void OnClickRosterAdd()
    {
        // When Roster.IsAddable is false, an alert is shown and no request is sent.
        if( false == Roster.IsAddable() )
        {
            MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, 0, 921170 );
            return;
        }

        // Requests the roster number after the current count; for example, a count of 1 asks for
        // roster 2.
        Net.GProtocol.OnSend_R_ROSTER_PURCHASE(Singleton<RosterManager>.Inst.rosterCount + 1);
    }
}
