/*
 * Shows a popup that lists the player's cards from roster 1, roster 2 or the non-roster inventory
 * and lets the user pick one card for a given slot. Open activates the popup, then Setup clears
 * any selection and builds the front and back card views once, then Apply loads the roster 1 list.
 * Clicking a list entry sets selectPlayerUID, shows that card and re-checks whether the select
 * button may be enabled. Confirming passes the front card's player and the stored slot index to
 * onClickSelectPlayer and closes the popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerSelectPopupUI : UIBase
{
    /// <summary>
    /// Called by OnClick_SelectPlayer with the front card's player and selectSlotIndex; Open
    /// replaces it after Setup and Apply have run, so passing null clears an earlier handler.
    /// </summary>
    public dgOnClickSelectPlayer onClickSelectPlayer;
    /// <summary>
    /// Used only when roster 2 is not yet valid, as the OkCancel handler of the purchase box; the
    /// box is not opened at all while this is null.
    /// </summary>
    public dgMsgInvoke onClickRosterB;

    /// <summary>
    /// The values 1, 2 and 3 match the cases in SetToggle, so OnClick_Tap_RosterB can cast
    /// selectTap to int to reselect the current tab; RosterA and RosterB also map to roster numbers
    /// 1 and 2 in GetPlayerList.
    /// </summary>
    public enum Type
    {
        RosterA = 1,
        RosterB,
        NonRoster,
    }

    /// <summary>
    /// Chooses between all players, batters and pitchers in GetPlayerList; every call here passes
    /// All.
    /// </summary>
    public enum Fillter
    {
        All = 0,
        Batter,
        Pitcher,
    }

    /// <summary>
    /// Each value except None picks a comparer in SortPlayerList; None leaves the list order
    /// unchanged.
    /// </summary>
    public enum SortState
    {
        None = 0,
        Team,
        Year,
        Name,
        Overall,
        Enchant,
        Position,
        Level,
        Contract,
        Price,
    }

    /// <summary>
    /// The tab whose list is shown; each tab handler returns early when its tab already equals
    /// this. Apply resets it to RosterA.
    /// </summary>
    private Type selectTap = Type.RosterA;
    /// <summary>
    /// Read by Apply_CardInfoGroup to choose which info group is shown; nothing here assigns it, so
    /// it stays TypeA.
    /// </summary>
    private ListTypePlayerCardUI.CardInfoGroup cardInfoGroup = ListTypePlayerCardUI.CardInfoGroup.TypeA;

    [SerializeField] private UIPanel panel = null;
    [SerializeField] private PlayerInvenListUI lstUI = null;

    // card
    [SerializeField] private GameObject frontCardPrefab = null;
    [SerializeField] private GameObject frontCardPos = null;
    /// <summary>
    /// Created lazily by Setup under frontCardPos and reused across openings; its playerBase is the
    /// player returned on confirm. Visibility is driven by activating frontCardPos rather than the
    /// card itself.
    /// </summary>
    private CardUI frontCard = null;
    [SerializeField] private GameObject backCardPrefab = null;
    [SerializeField] private GameObject backCardPos = null;
    private CardUI backCard = null;
    /// <summary>
    /// Placeholder shown while no card is selected, hidden by Apply_SelectCard once a player is
    /// given.
    /// </summary>
    [SerializeField] private GameObject empty = null;
    [SerializeField] private UILabel label_empty;

    // card info
    [SerializeField] private GameObject infoGroupA = null;
    [SerializeField] private GameObject infoGroupB = null;

    // button
    [SerializeField] private UIButton btn_Select = null;

    // SortState
    private SortState sortState = SortState.None;

    public PlayerListGroupUI listGroupUI = null;

    // Tap Toggle
    [SerializeField] private UIToggle toggle_RosterA = null;
    [SerializeField] private UIToggle toggle_RosterB = null;
    [SerializeField] private UIToggle toggle_NonRoster = null;

    // Tap Button
    [SerializeField] private UIButton btn_RosterA = null;
    [SerializeField] private UIButton btn_RosterB = null;
    [SerializeField] private UIButton btn_NonRoster = null;

    [SerializeField] private UILabel label_RosterA = null;
    [SerializeField] private UILabel label_RosterB = null;
    [SerializeField] private UILabel label_NonRoster = null;
    [SerializeField] private UILabel label_OKTitle = null;
    [SerializeField] private UILabel label_EmptySlot = null;

    // Player UID
    private int selectPlayerUID = 0;

    /// <summary>
    /// Slot index given to Open, handed back unchanged to onClickSelectPlayer.
    /// </summary>
    private byte selectSlotIndex = 0;

    private CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }

    // init
    public override void Init()
    {
        base.Init();

        listGroupUI.Init();
        // Routes clicks in the list to OnClick_Card, which drives selection.
        listGroupUI.onClickPlayerCard = OnClick_Card;
    }

    public override bool Shuts()
    {
        // Routes a shut request through OnClose so the tab toggle is reset before hiding.
        OnClose();
        return true;
    }

    public void Setup()
    {
        selectPlayerUID = 0;
        // Passing null with the check on also disables the select button, so a fresh popup cannot
        // confirm before a card is picked.
        Apply_SelectCard(null, true);

        UIUtil.SetActive(empty, true);

        // 전체
        toggle_RosterA.Set(true, true);

        // FrontCard
        if (null == frontCard)
        {
            // If GetPrefab returns null, the field stays null and the next Setup tries again.
            frontCard = UIUtil.GetPrefab<CardUI>(frontCardPos, frontCardPrefab);

            if (null != frontCard)
            {
                UIUtil.SetActive(frontCard, true);

                frontCard.onClick = OnClickPlayerCard;

                // The card itself stays active but its position object is hidden until a player is
                // selected.
                UIUtil.SetActive(frontCardPos, false);
            }
        }

        // BackCard
        if (null == backCard)
        {
            backCard = UIUtil.GetPrefab<CardUI>(backCardPos, backCardPrefab);

            if (null != backCard)
            {
                UIUtil.SetActive(backCard, true);

                backCard.onClick = OnClickBackCard;

                UIUtil.SetActive(backCardPos, false);
            }
        }

        UIUtil.SetActive(empty, true);

        Setup_StaticText();
    }

    private void Setup_StaticText()
    {
        UIUtil.SetLabel(label_RosterA, 925801);
        UIUtil.SetLabel(label_RosterB, 925802);
        UIUtil.SetLabel(label_NonRoster, 925803);
        UIUtil.SetLabel(label_OKTitle, 900081);
        UIUtil.SetLabel(label_EmptySlot, 925901);
    }

    // 닫기
    public void OnClose()
    {
        // Toggle goes back to RosterA before hiding, so the next opening starts on that tab.
        toggle_RosterA.Set(true, true);
        SetActive(false);
    }

    /// <summary>
    /// Applies the player to both cards and shows only the front position, so every new selection
    /// starts face up.
    /// </summary>
    public void Adjust_SelectCard(PlayerBase player)
    {
        if (null != frontCard)
        {
            UIUtil.SetActive(frontCard, true);
            frontCard.Apply(player);
            UIUtil.SetActive(frontCardPos, true);
        }

        if (null != backCard)
        {
            UIUtil.SetActive(frontCard, true);
            backCard.Apply(player);
            UIUtil.SetActive(backCardPos, false);
        }
    }

    private void Apply(byte slotIndex)
    {
        selectSlotIndex = slotIndex;

        // The assignment inside the argument also sets selectTap to RosterA, keeping the tab state
        // in step with the shown list.
        listGroupUI.Apply(GetPlayerList(selectTap = Type.RosterA, PlayerSelectPopupUI.Fillter.All), true, false, false, false, false);

        Apply_CardInfoGroup(cardInfoGroup);
    }

    /// <summary>
    /// A null player hides both card positions and shows the empty placeholder; a non-null one
    /// hides the placeholder and shows the front card. With bCheck (true by default) the select
    /// button state is re-evaluated.
    /// </summary>
    public void Apply_SelectCard(PlayerBase pb, bool bCheck = true)
    {
        if (pb != null)
        {
            UIUtil.SetActive(empty, false);
            Adjust_SelectCard(pb);
        }
        else
        {
            UIUtil.SetActive(frontCardPos, false);
            UIUtil.SetActive(backCardPos, false);

            UIUtil.SetActive(empty, true);
        }


        if (bCheck == true)
        {
            CheckSelectCardState(pb);
        }
    }

    // 육성톱니 기용 상태 체크
    private bool CheckSelectCardState(PlayerBase pb)
    {
        if (pb == null)
        {
            Apply_SelectBtnState(false);
            return true;
        }

        // Looks up selectPlayerUID rather than pb; OnClick_Card sets that field before showing the
        // card, so both refer to the same player there.
        if (CheckTrainingPlayer(selectPlayerUID) == true)
        {
            MessageUI.Active(925638, -1.0f, true, false, null, true);

            Apply_SelectBtnState(false);
            return true;
        }

        if (pb.playerEnchant >= 10)
        {
            MessageUI.Active(925639, -1.0f, true, false, null, true);

            Apply_SelectBtnState(false);
            return true;
        }

        if (pb.isRentalCard == true)
        {
            MessageUI.Active(925640, -1.0f, true, false, null, true);

            Apply_SelectBtnState(false);
            return true;
        }

        Apply_SelectBtnState(true);
        return false;
    }

    public void Apply_SelectBtnState(bool enable)
    {
        UIUtil.SetButton(btn_Select, enable);
    }

    private List<PlayerBase> GetPlayerList(Type tap, Fillter fillter)
    {
        switch (tap)
        {
            case Type.RosterA:
                {
                    if (fillter == Fillter.All)
                    {
                        return cardMgr.GetRosterPlayers(1);
                    }
                    else if (fillter == Fillter.Batter)
                    {
                        return cardMgr.GetRosterBatters(1);
                    }
                    else if (fillter == Fillter.Pitcher)
                    {
                        return cardMgr.GetRosterPitchers(1);
                    }
                }
                break;
            case Type.RosterB:
                {
                    if (fillter == Fillter.All)
                    {
                        return cardMgr.GetRosterPlayers(2);
                    }
                    else if (fillter == Fillter.Batter)
                    {
                        return cardMgr.GetRosterBatters(2);
                    }
                    else if (fillter == Fillter.Pitcher)
                    {
                        return cardMgr.GetRosterPitchers(2);
                    }
                }
                break;
            case Type.NonRoster:
                {
                    if (fillter == Fillter.All)
                    {
                        return cardMgr.GetNonRosterPlayers();
                    }
                    else if (fillter == Fillter.Batter)
                    {
                        return cardMgr.GetNonRosterBatters();
                    }
                    else if (fillter == Fillter.Pitcher)
                    {
                        return cardMgr.GetNonRosterPitchers();
                    }
                }
                break;
        }

        return null;
    }

    // ret : true - 프리즈
    private bool CheckTrainingPlayer(int UID)
    {
        // Returns true when TrainingManager holds an entry for the card UID in selectPlayerUID.
        if (Singleton<TrainingManager>.Inst.GetDataByCardUID(selectPlayerUID) != null)
        {
            return true;
        }
        return false;
    }

    private void SortPlayerList(ref List<PlayerBase> lst)
    {
        // Sorts the list in place with the Manage.Utility comparer for the current sortState.
        switch (sortState)
        {
            case PlayerSelectPopupUI.SortState.None:
            default:
                break;
            case PlayerSelectPopupUI.SortState.Team:
                lst.Sort(Manage.Utility.CompareByTeam);
                break;
            case PlayerSelectPopupUI.SortState.Year:
                lst.Sort(Manage.Utility.CompareByYear);
                break;
            case PlayerSelectPopupUI.SortState.Name:
                lst.Sort(Manage.Utility.CompareByName);
                break;
            case PlayerSelectPopupUI.SortState.Overall:
                lst.Sort(Manage.Utility.CompareByOverRall);
                break;
            case PlayerSelectPopupUI.SortState.Enchant:
                lst.Sort(Manage.Utility.CompareByEnchant);
                break;
            case PlayerSelectPopupUI.SortState.Position:
                lst.Sort(Manage.Utility.CompareByPosition);
                break;
            case PlayerSelectPopupUI.SortState.Level:
                lst.Sort(Manage.Utility.CompareByLevel);
                break;
            case PlayerSelectPopupUI.SortState.Contract:
                lst.Sort(Manage.Utility.CompareByRecharter);
                break;
            case PlayerSelectPopupUI.SortState.Price:
                lst.Sort(Manage.Utility.CompareByPrice);
                break;
        }
    }

    private void HidePanel()
    {
        panel.alpha = 1f;
    }

    private void Apply_CardInfoGroup(ListTypePlayerCardUI.CardInfoGroup group)
    {
        // Both groups are hidden first so exactly one is shown for TypeA or TypeB, and none for
        // any other value.
        UIUtil.SetActive(infoGroupA, false);
        UIUtil.SetActive(infoGroupB, false);

        switch (cardInfoGroup)
        {
            case ListTypePlayerCardUI.CardInfoGroup.TypeA:
                UIUtil.SetActive(infoGroupA, true);
                break;
            case ListTypePlayerCardUI.CardInfoGroup.TypeB:
                UIUtil.SetActive(infoGroupB, true);
                break;
        }
    }

    public void SetToggle(int roster)
    {
        // Accepts 1 to 3 matching the Type values; other numbers and unassigned toggles are
        // ignored.
        switch (roster)
        {
            case 1:
                {
                    if (null != toggle_RosterA)
                        toggle_RosterA.Set(true, true);
                }
                break;
            case 2:
                {
                    if (null != toggle_RosterB)
                        toggle_RosterB.Set(true, true);
                }
                break;
            case 3:
                {
                    if (null != toggle_NonRoster)
                        toggle_NonRoster.Set(true, true);
                }
                break;
        }

    }

    private bool Check_RosterB()
    {
        // Roster 2 counts as available only when RosterManager reports it valid.
        return Singleton<RosterManager>.Inst.IsValidRoster(2);
    }


    // -------------------------------------------------------------------------
    public static PlayerSelectPopupUI Open(byte slotIndex, dgOnClickSelectPlayer dgSelect = null, dgMsgInvoke dgRosterB = null)
    {
        var ui = MainUI.ActiveUI<PlayerSelectPopupUI>(UI.PlayerSelectPopupUI, new UIResc("TeamManage/PlayerSelectPopupUI"));
        // If activation fails nothing is set up and callers receive null.
        if (null == ui)
        {
            return null;
        }

        // setup
        ui.Setup();
        // Setup must come first, since it clears the previous selection and builds the card views
        // before Apply loads the list.
        ui.Apply(slotIndex);

        ui.onClickSelectPlayer = dgSelect;
        ui.onClickRosterB = dgRosterB;

        return ui;
    }

    // -------------------------------------------------------------------------

    public void OnClick_Tap_RosterA()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (selectTap == Type.RosterA)
            return;

        selectPlayerUID = 0;
        Apply_SelectCard(null);

        listGroupUI.Apply(GetPlayerList(selectTap = Type.RosterA, PlayerSelectPopupUI.Fillter.All), true, false, false, false, false);
    }

    public void OnClick_Tap_RosterB()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // When roster 2 is not valid, reads roster-add row 2, turns a zero cash or money cost into
        // -1 for the message box, offers the purchase and reselects the current tab so the toggle
        // does not stay on RosterB. Example: cash 0 and money 5000 become -1 and 5000.
        if (Check_RosterB() == false)
        {
            var data = ManageRosterAddTBL.GetData(2);
            if (data == null)
                return;

            var cash = data.rosterAddCash != 0 ? data.rosterAddCash : -1;
            var money = data.rosterAddMoney != 0 ? data.rosterAddMoney : -1;

            if (onClickRosterB != null)
            {
                MessageBoxUI.Open(MsgType.OkCancel, onClickRosterB, NotiType.Notification, 925001, 925237, 0, 0, cash, money);
            }

            SetToggle((int)selectTap);
            return;
        }

        // The validity check runs before this early return, so an unavailable roster 2 always
        // prompts even if it were the current tab.
        if (selectTap == Type.RosterB)
            return;

        selectPlayerUID = 0;
        Apply_SelectCard(null);

        listGroupUI.Apply(GetPlayerList(selectTap = Type.RosterB, PlayerSelectPopupUI.Fillter.All), true, false, false, false, false);

    }

    public void OnClick_Tap_Inven()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // This tab shows the non-roster players.
        if (selectTap == Type.NonRoster)
            return;

        selectPlayerUID = 0;
        Apply_SelectCard(null);

        listGroupUI.Apply(GetPlayerList(selectTap = Type.NonRoster, PlayerSelectPopupUI.Fillter.All), true, false, false, false, false);
    }


    // 선택 팝업 창의 닫기 버튼
    public void OnClick_Close()
    {
        OnClose();
    }

    // Card Flip
    private void FlipPlayerCard(bool isFrontCard)
    {
        // Passing true shows the back and hides the front, false the reverse; the front card's
        // click flips to the back and the back card's click flips to the front.
        frontCardPos.SetActive(!isFrontCard);
        backCardPos.SetActive(isFrontCard);
    }

    public void OnClickPlayerCard(int nPlayerUID)
    {
        FlipPlayerCard(true);
    }

    public void OnClickBackCard(int nPlayerUID)
    {
        FlipPlayerCard(false);
    }

    // 카드 클릭시
    private void OnClick_Card(int UID, bool check)
    {
        // Clicking the already selected card does nothing, which avoids repeating the eligibility
        // messages.
        if (selectPlayerUID == UID)
        {
            return;
        }
        selectPlayerUID = UID;
        // FindCard's result goes straight to Apply_SelectCard, where a null result is treated as
        // no selection.
        Apply_SelectCard(cardMgr.FindCard(UID));
    }

    // 선택 버튼
    public void OnClick_SelectPlayer()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickSelectPlayer != null)
            onClickSelectPlayer(frontCard.playerBase, selectSlotIndex);

        OnClose();
    }


    /// <summary>
    /// Handler signature receiving the chosen player and the slot index that was passed to Open.
    /// </summary>
    public delegate void dgOnClickSelectPlayer(PlayerBase pb, byte selectSlotIndex);

}
