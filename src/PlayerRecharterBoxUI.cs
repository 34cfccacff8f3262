/*
 * Shows a popup where the player ticks player cards for a recharter, totals the point-money cost
 * of the ticked cards, and shows owned, used and remaining money. On confirm it passes the ticked
 * unique IDs to a caller-set callback. The static Open activates the box and then calls Apply.
 * Every selection change reported by the player list group runs RefreshMoney and then
 * RefreshButton. RefreshMoney stores isEnoughMoney, which OnRecharterOK reads to choose between
 * calling the callback and offering to open the shop. Hiding the box empties the list, and
 * CloseDialog also drops both callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerRecharterBoxUI : UIBase 
{
    /// <summary>
    /// Receives the selected unique IDs from OnRecharterOK, but only when the last money refresh
    /// found enough money and the group reports a selection.
    /// </summary>
    public dgOnRecharterOK onRecharterOK;
    public dgOnUIEvent onRecharterCancel;

    [SerializeField]
    private UILabel label_MoneyHave;
    [SerializeField]
    private UILabel label_MoneyUsed;
    [SerializeField]
    private UILabel label_MoneyRemain;
    [SerializeField]
    private UILabel label_MoneyHaveValue;
    [SerializeField]
    private UILabel label_MoneyUsedValue;
    [SerializeField]
    private UILabel label_MoneyRemainValue;
    [SerializeField]
    private UILabel label_Recharter;
    [SerializeField]
    private UIButton button_Recahrter;
    [SerializeField]
    private PlayerListGroupUI group_PlayerList;

    /// <summary>
    /// Written only by RefreshMoney, so OnRecharterOK sees the result of the last refresh rather
    /// than a fresh check.
    /// </summary>
    private bool isEnoughMoney = false;

    /// <summary>
    /// Read from the user singleton on every access, so each RefreshMoney picks up money gained in
    /// the shop.
    /// </summary>
    private long userMoney
    {
        get { return Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT); }
    }

    public delegate void dgOnRecharterOK(List<int> uIDs);

    public override void Init()
    {
        base.Init();

        SetStaticUI();

        if (group_PlayerList != null)
        {
            group_PlayerList.Init();
            // Both hooks end in RefreshMoney then RefreshButton, which keeps the totals and the
            // confirm button in step with the ticks.
            group_PlayerList.onCheckPlayerCard = OnCheckPlayerCard;
            group_PlayerList.onAllCheck = OnClickCheckAllPlayerCard;
        }

        //상점 닫을때 머니 갱신
        RefreshUI.Register("Shop", RefreshType.Shop_Close, () => RefreshMoney());
    }

    public override void Clear()
    {
        if (group_PlayerList != null)
        {
            group_PlayerList.Clear();
        }

        base.Clear();
    }

    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);

        return true;
    }

    /// <summary>
    /// Hiding empties the player list so old cards do not linger, and a later Open refills it
    /// through Apply.
    /// </summary>
    public override void SetActive(bool value)
    {
        if (!value)
        {
            if(group_PlayerList != null)
            {
                group_PlayerList.ClearPlayers();
            }
        }

        base.SetActive(value);
    }

    #region Apply

    private void SetStaticUI()
    {
        UIUtil.SetLabel(label_MoneyHave, 911098);
        UIUtil.SetLabel(label_MoneyUsed, 911099);
        UIUtil.SetLabel(label_MoneyRemain, 911100);

        UIUtil.SetLabel(label_Recharter, 900086);
    }

    /// <summary>
    /// Money labels are refreshed only when a list is passed, which Open skips by default with
    /// null; the button state is always recomputed.
    /// </summary>
    public void Apply(List<PlayerBase> playerList)
    {
        if(group_PlayerList != null)
        {
            group_PlayerList.Apply(playerList, true, true, true, true);
        }

        if(playerList != null)
        {
            RefreshMoney();
        }

        RefreshButton();
    }

    public void AddPlayer(PlayerBase player)
    {
        if(group_PlayerList != null)
        {
            group_PlayerList.AddPlayer(player);
        }
    }

    /// <summary>
    /// None keeps the list's current sort key, and the list's current direction is always reused.
    /// </summary>
    public void Refresh(PlayerListGroupUI.Type sortType)
    {
        if (sortType == PlayerListGroupUI.Type.None)
        {
            sortType = group_PlayerList.sortType;
        }

        if(group_PlayerList != null)
        {
            group_PlayerList.Sort(sortType, group_PlayerList.sortLesser);
        }

        RefreshMoney();
        RefreshButton();
    }
    #endregion

    #region EventHandler
    private void OnClickCheckAllPlayerCard(bool check)
    {
        RefreshMoney();
        RefreshButton();
    }

    private void OnClickPlayerCard(int uID, bool check)
    {
        Debug.LogFormat("[RECAHRTER] player({0}) check({1}) change!", uID, check);

        RefreshMoney();
        RefreshButton();
    }

    private void OnCheckPlayerCard()
    {
        RefreshMoney();
        RefreshButton();
    }

    private void RefreshButton()
    {
        bool enable = false;
        if(group_PlayerList != null && button_Recahrter != null)
        {
            // The button needs at least one ticked card; it ignores whether money suffices, which
            // is checked on confirm instead.
            enable = group_PlayerList.GetSelPlayerCount() > 0 ? true : false;
        }

        UIUtil.SetButton(button_Recahrter, enable);
    }

    private void RefreshMoney()
    {
        long totalMoney = CalRecharterMoney();

        // For example, 1,000 owned and 1,200 due gives a remain of -200, so isEnoughMoney is false
        // and the remain label is drawn in red.
        long remain = userMoney - totalMoney;
        isEnoughMoney = remain >= 0 ? true : false;

        UIUtil.SetLabel(label_MoneyHaveValue, Manage.Utility.GetMoneyText(userMoney));
        UIUtil.SetLabel(label_MoneyUsedValue, Manage.Utility.GetMoneyText(totalMoney));
        UIUtil.SetLabel(label_MoneyRemainValue, Manage.Utility.GetMoneyText(remain), 
            remain >= 0 ? null : CustomColor.ETC_Red);
    }

    /// <summary>
    /// Sums the cost of each selected unique ID, looking each card up by ID; the total is 0 when
    /// the group reports no selection.
    /// </summary>
    private int CalRecharterMoney()
    {
        int total = 0;

        List<int> selectUIds = null;
        if(group_PlayerList.GetSelPlayerUIDs(out selectUIds))
        {
            foreach(int uID in selectUIds)
            {
                total += GetRecharterMoney(Manage.Utility.FindPlayerCard(uID));
            }
        }

        return total;
    }

    private int GetRecharterMoney(PlayerBase player)
    {
        if(player != null)
        {
            ManageContractData contractData = ManageContractTBL.GetData(player.cardKind, player.playerEnchant, player.overall);
            if(contractData != null)
            {
                // Cost grows with how far remainRecharter is below 30, so cost 100 with
                // remainRecharter 25 gives 100 * 5 = 500. A result of zero or less is logged and
                // counted as 0, and so is a missing player or contract row.
                int value = contractData.cost * (30 - player.remainRecharter);
                if (value <= 0)
                {
                    Debug.LogErrorFormat("[RECHARTER] player({0}) recharter cost value ({1})", player.uniqueID, value);
                    return 0;
                }
                    
                return value;
            }
        }

        return 0;
    }



    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);

        if(onRecharterCancel != null)
        {
            onRecharterCancel();
        }
    }

    public void OnRecharterOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // When money is short, no callback runs and the box stays open; answering OK in the
        // question box opens the shop.
        if (!isEnoughMoney)
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnChangeGoldShopScene, NotiType.Question, 0, 900306);
            return;
        }

        if(onRecharterOK != null && group_PlayerList != null)
        {
            List<int> selUIDs = null;
            if(group_PlayerList.GetSelPlayerUIDs(out selUIDs))
            {
                onRecharterOK(selUIDs);
            }
        }

        // The box closes after confirming, including when the group reports no selection and no
        // callback ran.
        SetActive(false);
    }

    private void OnChangeGoldShopScene(MsgID id)
    {
        if(id == MsgID.Ok)
        {
            ShopPopUp.Open(6, 1);
        }
    }
    #endregion

    #region Static - UIControl

    /// <summary>
    /// SetActive(true) runs before Apply, so the list is filled on an already visible box.
    /// </summary>
    public static PlayerRecharterBoxUI Open(List<PlayerBase> players = null)
    {
        PlayerRecharterBoxUI ui = MainUI.ActiveUI<PlayerRecharterBoxUI>(UI.PlayerRecharterBox, new UIResc("BoxUI/PlayerRecharterBox/PlayerRecharterBoxUI"));
        if(ui != null)
        {
            ui.SetActive(true);
            ui.Apply(players);
        }

        return ui;
    }

    /// <summary>
    /// Hides the box and drops both callbacks, so the next opener must set them again.
    /// </summary>
    public static void CloseDialog()
    {
        PlayerRecharterBoxUI ui = MainUI.InactiveUI<PlayerRecharterBoxUI>(UI.PlayerRecharterBox);
        ui.onRecharterOK = null;
        ui.onRecharterCancel = null;
    }
    #endregion
}
