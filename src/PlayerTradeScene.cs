/*
 * Runs the player trade screen: it lists non-roster player cards, lets the user pick up to nine of
 * them, shows how many offers and what overall range a trade would give, and sends trade, pick and
 * re-offer requests through sceneProtocol. Enter wires the PlayerTradeSceneUI callbacks once,
 * fills the roster list and asks the server for fresh offer cards, while Exit tears the UI down
 * and removes the refresh entry. The selection is kept as unique IDs in m_nTradeSelectInven. Each
 * change to it is followed by CalcOverall and a push of the offer count and range to the info
 * panel. GetPlayerList refills the shared lstSort, which OnClick_Sort later re-sorts in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerUpgrade = TeamManage.PlayerUpgrade;

public class PlayerTradeScene : TeamManageSubScene
{
    public PlayerTradeScene(
        TeamManageScene root,
        bool bRootScene,
        bool bBackScene)
        : base(
        root,
        TeamManageSubScene.Type.PlayerTrade,
        bRootScene,
        bBackScene)
    { }

    public PlayerTradeSceneUI uiTradeScene { get; private set; }

    /// <summary>
    /// Initialize must run before Apply, because Apply and its helpers use uiTradeScene, which
    /// Initialize obtains on the first entry.
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)sceneType);

        // 초기화
        Initialize();

        // UI에 적용.
        Apply();

        //  프로토콜로 받아오지 않았던 카드들(주간영입 로스터 인원)을 갱신하기 위해 호출.
        this.sceneProtocol.OnSend_R_TEAMCARD_OFFER_CHECK();
        // When the shop closes, Apply runs again; it drops the current selection and rebuilds the
        // roster list. Exit removes this entry under the same key.
        RefreshUI.Register("PlayerTrade", RefreshType.Shop_Close, this.Apply, false);
    }

    /// <summary>
    /// uiTradeScene is cleared and set to null so that the next Initialize activates and wires a
    /// fresh UI instead of reusing this one.
    /// </summary>
    public override void Exit()
    {
        if (null != sceneUI) { sceneUI.InactivePlayerTradeUI(); }
        uiTradeScene.Clear();
        uiTradeScene = null;
        RefreshUI.Remove("PlayerTrade");
        base.Exit();
    }

    public override void Execute()
    {
    }

    public override bool OnBack()
    {
        return false;
    }

    /// <summary>
    /// Passes each card of the current filter to the roster list so that card display picks up
    /// grown stats.
    /// </summary>
    public override void Adjust()
    {
        // 성장에 의해 스탯 갱신해줄 부분 적용(스탯을 클론카드에 갱신해주는 작업)
        var lst = GetPlayerList(filterType);
        if (null == lst) { return; }
        foreach (var pb in lst)
        { uiTradeScene.Adjust(pb); }
    }

    /// <summary>
    /// Callbacks are wired only while uiTradeScene is null, that is on the first Initialize after
    /// entering. Filter and sort are reset on every call, so each visit starts with all positions
    /// in LowOverall order.
    /// </summary>
    public void Initialize()
    {
        if (null == uiTradeScene)
        {
            uiTradeScene = sceneUI.ActivePlayerTradeUI();
            uiTradeScene.onBackScene = this.OnBack;

            uiTradeScene.onClickAutoSelectThree = this.OnClick_AutoSelectThree;
            uiTradeScene.onClickAutoSelectSix = this.OnClick_AutoSelectSix;
            uiTradeScene.onClickAutoSelectNine = this.OnClick_AutoSelectNine;
            uiTradeScene.onClick_ClearSelectList = this.OnClick_ClearSelectList;
            uiTradeScene.onClickTradeBtn = this.OnClick_TradeBtn;

            uiTradeScene.onClickSort = this.OnClick_Sort;
            uiTradeScene.onClickFilter = this.OnClick_Filter;

            // Both lists share OnClickCard, which toggles selection, so tapping the same card in
            // either list adds or removes the same ID.
            uiTradeScene.onClickCard_roster = this.OnClickCard;
            uiTradeScene.onClickCard_target = this.OnClickCard;

            uiTradeScene.onDetailRosterList = this.OnClickPlayerDetail;
            uiTradeScene.onDetailTargetList = this.OnClickPlayerDetail;

            uiTradeScene.onSout = OnClickScout;
            uiTradeScene.onShop = OnClickShop;
        }

        filterType = PlayerUpgrade.PositionFilterType.PosAll;
        sortType = PlayerUpgrade.PlayerSortType.LowOverall;
    }

    /// <summary>
    /// Only resets local state and the UI panels: selection, stored offers and overall range;
    /// nothing is sent to the server.
    /// </summary>
    public void Clear()
    {
        this.m_nTradeSelectInven.Clear();

        lstSuggestData = null;

        minOverall = 0;
        maxOverall = 0;

        this.uiTradeScene.Clear();
    }

    public void Apply()
    {
        // Clear comes first so that the roster list is drawn with an empty selection.
        Clear();
        CheckEmpty();
        this.uiTradeScene.Apply_RosterList(GetPlayerList(filterType), m_nTradeSelectInven);
    }

    /// <summary>
    /// Uses PosAll whatever the current filter, so the empty state shows only when there are no
    /// non-roster players at all. This call also refills lstSort, which is why Apply fetches the
    /// filtered list after it.
    /// </summary>
    void CheckEmpty()
    {
        var lst = GetPlayerList(PlayerUpgrade.PositionFilterType.PosAll);
        this.uiTradeScene.SetEnableEmptyGroup(0 >= lst.Count);
    }

    /// <summary>
    /// Offers stored by SetSuggestList and handed to the suggest panel by SetActive_SuggestUI; null
    /// after Clear.
    /// </summary>
    public List<TradeSuggestData> lstSuggestData { get; private set; }

    /// <summary>
    /// Recomputed from the selection on every read, so it always matches m_nTradeSelectInven.
    /// </summary>
    public int totalOverallPoint { get { return GetTotalOverallPoint(); } }
    /// <summary>
    /// minOverall and maxOverall are 0 while no range has been computed, after Clear or after the
    /// selection is cleared.
    /// </summary>
    public int minOverall { get; private set; }
    public int maxOverall { get; private set; }

    /// <summary>
    /// Toggles one card and returns -1 if the card is not found, 0 if it was deselected, 1 if it
    /// was selected, and 2 if it was refused. OnClickCard reads these codes.
    /// </summary>
    int SelectCard(int nUniqueID)
    {
        var pb = Manage.Utility.FindPlayerCard(nUniqueID);
        if (null == pb)
        {
            return -1;
        }

        if (m_nTradeSelectInven.Contains(nUniqueID))
        {
            m_nTradeSelectInven.Remove(nUniqueID);
            uiTradeScene.SetSelected_RosterList(nUniqueID, false);
            return 0;
        }

        // The checks short-circuit. With nine cards already selected, no message shows. Otherwise
        // the first of rental, lock or training that matches shows its message, and the remaining
        // checks are skipped.
        if (9 > m_nTradeSelectInven.Count &&
            false == CheckRentalPlayer(pb) &&
            false == CheckLockPlayer(pb) &&
            false == CheckTrainingPlayer(pb))
        {
            m_nTradeSelectInven.Add(nUniqueID);
            // PlayerOverallCompare orders the IDs by descending overall, so the selection is
            // re-sorted after each addition.
            m_nTradeSelectInven.Sort(new PlayerOverallCompare());

            uiTradeScene.SetSelected_RosterList(nUniqueID, true);
            return 1;
        }

        return 2;
    }

    /// <summary>
    /// CheckRentalPlayer, CheckLockPlayer and CheckTrainingPlayer follow one pattern: when the flag
    /// is set, show that case's message and return true so that SelectCard refuses the card.
    /// </summary>
    bool CheckRentalPlayer(PlayerBase pb)
    {
        if (pb.isRentalCard)
        {
            MessageUI.Active(925743, -1f, true, false, null, true);
            return true;
        }

        return false;
    }

    bool CheckLockPlayer(PlayerBase pb)
    {
        if (pb.isLock)
        {
            MessageUI.Active(925749, -1f, true, false, null, true);
            return true;
        }

        return false;
    }

    bool CheckTrainingPlayer(PlayerBase pb)
    {
        if (pb.isTraining)
        {
            MessageUI.Active(925748, -1f, true, false, null, true);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Replaces the selection with up to autoCnt cards from the current filter, taken in ascending
    /// overall order. Locked, training and rental cards are skipped silently, without SelectCard's
    /// messages. Example: autoCnt 3 over overalls 50 (locked), 52, 55, 60, 61 selects 52, 55 and
    /// 60.
    /// </summary>
    bool AutoSelect(int autoCnt)
    {
        OnClick_ClearSelectList();

        List<PlayerBase> lst = GetPlayerList(filterType);
        if (0 >= lst.Count)
        {
            // Returns before the panels are refreshed; OnClick_ClearSelectList has already shown
            // the cleared state.
            return true;
        }

        // lstSort is the list GetPlayerList returned, so this also reorders the shared roster list
        // in place.
        lst.Sort(new PlayerBaseOverallCompare());

        int nCnt = 0;
        foreach (var pb in lst)
        {
            if (pb.isLock || pb.isTraining || pb.isRentalCard)
            {
                continue;
            }

            SelectCard(pb.uniqueID);
            nCnt++;
            if (autoCnt <= nCnt)
            {
                break;
            }
        }

        // The target list is rebuilt from the whole selection at the end, not added to card by
        // card.
        uiTradeScene.Apply_TargetList(m_nTradeSelectInven);

        CalcOverall();

        uiTradeScene.Apply_Info(GetSuggestCnt(), minOverall, maxOverall);
        uiTradeScene.SetActive_AutoSelectGroup(m_nTradeSelectInven.Count);

        return false;
    }

    /// <summary>
    /// Looks up the player kinds allowed for the total trade points. For each kind it gets an
    /// overall range for the average overall, and keeps the lowest minimum and the highest maximum.
    /// Example: ranges 60–70 and 65–80 give 60–80. If the table returns no kinds, both stay 0.
    /// </summary>
    void CalcOverall()
    {
        minOverall = 0;
        maxOverall = 0;

        List<ManageTradeOfferPlayerKindTBLData> lstFilter = new List<ManageTradeOfferPlayerKindTBLData>();
        ManageTradeOfferPlayerKindTBL.GetDataList(totalOverallPoint, ref lstFilter);

        foreach (var item in lstFilter)
        {
            int nMin = 0;
            int nMax = 0;
            ManageTradeOfferOverallTBL.GetOverallRange(item.PlayerKind, (int)GetAverageOverall(), ref nMin, ref nMax);

            // Zero counts as unset, so the first range simply sets the values; a range whose bound
            // is 0 is replaced by the next one.
            if (0 != minOverall)
            { minOverall = (nMin > minOverall) ? minOverall : nMin; }
            else
            { minOverall = nMin; }

            if (0 != maxOverall)
            { maxOverall = (maxOverall > nMax) ? maxOverall : nMax; }
            else
            { maxOverall = nMax; }
        }
    }

    /// <summary>
    /// Averages GetTradeOverall over the selected cards that can still be found; cards that are not
    /// found add nothing but still count in the divisor.
    /// </summary>
    float GetAverageOverall()
    {
        float totalOverall = 0;

        for (int i = 0; i < m_nTradeSelectInven.Count; i++)
        {
            var pb = Manage.Utility.FindPlayerCard(m_nTradeSelectInven[i]);
            if (null != pb)
            {
                totalOverall += GetTradeOverall(pb);
            }
        }

        return (totalOverall / this.m_nTradeSelectInven.Count);
    }

    /// <summary>
    /// Turns on the eCalcBossBoost and eCalcDisplayRelation flags for the overall calculation,
    /// using the pitcher or batter formula according to isPitcher.
    /// </summary>
    int GetTradeOverall(PlayerBase pb)
    {
        Bit32Flag bitOverallFilter;
        bitOverallFilter = new Bit32Flag();
        bitOverallFilter.Active((int)Bit32Flag.Type.eCalcBossBoost);
        bitOverallFilter.Active((int)Bit32Flag.Type.eCalcDisplayRelation);

        return pb.isPitcher ? pb.playerStatus.GetPitcherOverall(bitOverallFilter) :
            pb.playerStatus.GetBatterOverall(bitOverallFilter);
    }

    /// <summary>
    /// Adds each found card's point value from ManageTradePlayerPointTBL, keyed by cardKind; cards
    /// that are not found add nothing.
    /// </summary>
    int GetTotalOverallPoint()
    {
        int nPoint = 0;
        for (int i = 0; i < m_nTradeSelectInven.Count; i++)
        {
            var pb = Manage.Utility.FindPlayerCard(m_nTradeSelectInven[i]);

            if (null != pb)
            { nPoint += ManageTradePlayerPointTBL.GetPlayerPoint(pb.cardKind); }
        }
        return nPoint;
    }

    /// <summary>
    /// One offer for each full group of three: 3 or 5 cards give 1, 9 cards give 3, and 2 give 0.
    /// </summary>
    int GetSuggestCnt()
    {
        return this.m_nTradeSelectInven.Count / 3;
    }

    public void SetActive_SuggestUI(
        bool active, 
        bool reoffer = false)
    {
        uiTradeScene.SetActive_SuggestUI(
            active,
            lstSuggestData, 
            this.OnClick_Trade_Select,
            this.OnClick_Trade_ReOffer, 
            reoffer);
    }

    public void SetSuggestList(List<TradeSuggestData> lstData)
    {
        lstSuggestData = lstData;
    }

    /// <summary>
    /// Copies the chosen non-roster list into lstSort, sorts it by sortType and returns lstSort
    /// itself. Each call overwrites the previous result, so callers share one list instance.
    /// </summary>
    private List<PlayerBase> GetPlayerList(PlayerUpgrade.PositionFilterType filterType)
    {
        List<PlayerBase> lst = null;
        switch (filterType)
        {
            case PlayerUpgrade.PositionFilterType.PosAll:
                lst = this.cardMgr.GetNonRosterPlayers();
                break;
            case PlayerUpgrade.PositionFilterType.PosBatter:
                lst = cardMgr.GetNonRosterBatters();
                break;
            case PlayerUpgrade.PositionFilterType.PosPitcher:
                lst = cardMgr.GetNonRosterPitchers();
                break;
        }

        lstSort.Clear();
        for (int i = 0; i < lst.Count; i++)
        {
            lstSort.Add(lst[i]);
        }

        SortPlayerList(sortType, ref lstSort);

        return lstSort;
    }

    /// <summary>
    /// Returns true and leaves the list untouched for a type not handled here; returns false after
    /// sorting.
    /// </summary>
    private bool SortPlayerList(PlayerUpgrade.PlayerSortType type, ref List<PlayerBase> lst)
    {
        switch (type)
        {
            // HighOverall is the LowOverall order reversed, and OldPlayer is the NewPlayer order
            // reversed.
            case PlayerUpgrade.PlayerSortType.HighOverall:
                lst.Sort(delegate(PlayerBase a, PlayerBase b)
                {
                    return Manage.Utility.CompareByOverRall(a, b);
                });
                lst.Reverse();
                break;
            case PlayerUpgrade.PlayerSortType.LowOverall:
                lst.Sort(delegate(PlayerBase a, PlayerBase b)
                {
                    return Manage.Utility.CompareByOverRall(a, b);
                });
                break;
            case PlayerUpgrade.PlayerSortType.NewPlayer:
                lst.Sort(delegate(PlayerBase a, PlayerBase b)
                {
                    return Manage.Utility.CompareByUniqueID(a, b);
                });
                break;
            case PlayerUpgrade.PlayerSortType.OldPlayer:
                lst.Sort(delegate(PlayerBase a, PlayerBase b)
                {
                    return Manage.Utility.CompareByUniqueID(a, b);
                });
                lst.Reverse();
                break;
            default:
                return true;
        }

        return false;
    }

    /// <summary>
    /// Only results 0 and 1 change the target list and recompute the range. A missing card (-1) or
    /// a refused card (2) leaves everything as it was.
    /// </summary>
    public void OnClickCard(int nUniqueID)
    {
        var nRet = SelectCard(nUniqueID);
        if (0 == nRet)
        { uiTradeScene.Remove_TargetList(nUniqueID); }
        else if (1 == nRet)
        { uiTradeScene.Add_TargetList(nUniqueID); }
        else
        { return; }

        CalcOverall();
        uiTradeScene.Apply_Info(GetSuggestCnt(), minOverall, maxOverall);
        uiTradeScene.SetActive_AutoSelectGroup(m_nTradeSelectInven.Count);
    }

    public void OnClick_AutoSelectThree()
    {
        AutoSelect(3);
    }

    public void OnClick_AutoSelectSix()
    {
        AutoSelect(6);
    }

    public void OnClick_AutoSelectNine()
    {
        AutoSelect(9);
    }

    /// <summary>
    /// Empties the selection and shows it in every panel: empty target list, zero range, 0 offers
    /// and every roster card deselected.
    /// </summary>
    public void OnClick_ClearSelectList()
    {
        if (null != this.m_nTradeSelectInven)
        { this.m_nTradeSelectInven.Clear(); }

        uiTradeScene.Apply_TargetList(m_nTradeSelectInven);

        minOverall = 0;
        maxOverall = 0;

        uiTradeScene.Apply_Info(GetSuggestCnt(), minOverall, maxOverall);
        uiTradeScene.SetSelectedAll_RosterList(false);
    }

    /// <summary>
    /// Opens the popup only when at least three cards are selected, that is when GetSuggestCnt is
    /// at least 1.
    /// </summary>
    public void OnClick_TradeBtn()
    {
        if (0 < GetSuggestCnt())
        {
            uiTradeScene.OpenPopupUI(
                m_nTradeSelectInven.Count,
                GetSuggestCnt(),
                totalOverallPoint, (int)GetAverageOverall(), // 소지 오버롤 합. 평균 오버롤.
                this.OnClick_Trade);
        }
    }

    /// <summary>
    /// Called by the popup with its four chosen options; sends them with the current selection IDs.
    /// </summary>
    void OnClick_Trade(byte offerUp, byte overallUp, byte leagueOption, byte divisionOption)
    {
        this.sceneProtocol.OnSend_R_TEAMCARD_TRADE(
            offerUp, overallUp, leagueOption, divisionOption, this.m_nTradeSelectInven);
    }

    /// <summary>
    /// The offer index is narrowed to a byte for the request.
    /// </summary>
    void OnClick_Trade_Select(int idx)
    {
        sceneProtocol.OnSend_R_TEAMCARD_TRADE_SELECT((byte)idx);
    }

    /// <summary>
    /// The cost row is offerCnt - 1, or offerCnt when that would be 0 or below. Example: offerCnt 3
    /// reads row 2, offerCnt 1 reads row 1. The cost is stored in tempCost for the confirm
    /// callback.
    /// </summary>
    void OnClick_Trade_ReOffer(int offerCnt)
    {
        tempCost = ManageTradeCountTBL.GetReOfferCost(
            ((0 >= (offerCnt - 1)) ? offerCnt : (offerCnt - 1)));

        MessageBoxUI.Open(
            MsgType.OkCancel, OnSend_R_TEAMCARD_TRADE_REOFFER, NotiType.Notification, null, Manage.Utility.GetString(925719),
            null, null, -1, tempCost, -1);
    }

    /// <summary>
    /// On OK, compares current points with tempCost. If points are short, it shows a notice and
    /// sends nothing.
    /// </summary>
    void OnSend_R_TEAMCARD_TRADE_REOFFER(MsgID msg)
    {
        if (msg == MsgID.Ok)
        {
            long nCurrPoint = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
            if (nCurrPoint < tempCost)
            {
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification,
                    null, Manage.Utility.GetString(925733), null, null, -1, -1, -1);
                return;
            }
            sceneProtocol.OnSend_R_TEAMCARD_TRADE_REOFFER(0);
        }
    }

    /// <summary>
    /// Cost of the pending re-offer, set in OnClick_Trade_ReOffer and read when the confirm box
    /// closes.
    /// </summary>
    private int tempCost = 0;

    private PlayerUpgrade.PositionFilterType filterType;

    /// <summary>
    /// The int comes from the sort panel's filter buttons and is cast straight to the enum. The
    /// list is refetched, so the current sortType still applies.
    /// </summary>
    public void OnClick_Filter(int type)
    {
        this.filterType = (PlayerUpgrade.PositionFilterType)type;

        this.uiTradeScene.Apply_RosterList(GetPlayerList(filterType), this.m_nTradeSelectInven);
    }

    private PlayerUpgrade.PlayerSortType sortType = PlayerUpgrade.PlayerSortType.LowOverall;
    private List<PlayerBase> lstSort = new List<PlayerBase>();

    /// <summary>
    /// Re-sorts lstSort, the last fetched list, without refetching. The current filter and its
    /// contents are kept.
    /// </summary>
    public void OnClick_Sort(int type)
    {
        sortType = (PlayerUpgrade.PlayerSortType)type;

        SortPlayerList(sortType, ref lstSort);

        uiTradeScene.Apply_RosterList(lstSort, m_nTradeSelectInven);
    } 

    /// <summary>
    /// Opens the detail box only for a card cardMgr can still find.
    /// </summary>
    private void OnClickPlayerDetail(int uID)
    {
        var pb = cardMgr.FindCard(uID);
        if (null != pb)
        {
            PlayerDetailBoxUI.Open(
                uID, true, 1, PlayerDetailBoxUI.Type.Defalut, 63);
        }
    }

    /// <summary>
    /// Unique IDs of the cards chosen for trade. SelectCard caps it at nine and keeps it in
    /// descending overall order.
    /// </summary>
    public List<int> m_nTradeSelectInven = new List<int>();

    /// <summary>
    /// Ascending by overall; used by AutoSelect so that the lowest cards are taken first.
    /// </summary>
    public class PlayerBaseOverallCompare : IComparer<PlayerBase>
    {
        public int Compare(PlayerBase a, PlayerBase b)
        {
            return (a.overall).CompareTo(b.overall);
        }
    }

    /// <summary>
    /// Resolves both IDs to cards and compares b to a, which gives descending overall.
    /// </summary>
    public class PlayerOverallCompare : IComparer<int>
    {
        public int Compare(int a, int b)
        {
            var pa = Manage.Utility.FindPlayerCard(a);
            var pb = Manage.Utility.FindPlayerCard(b);

            return pb.overall.CompareTo(pa.overall);
        }
    }

    void OnClickScout()
    {
        AppScene.Load(SceneType.PlayerRecruitScene, true);
    }

    void OnClickShop()
    {
        ShopPopUp.Open(0, 0);
    }
}
