/*
 * Runs the auction lineup box: it shows the user's team, deck, uniform and the pitcher or batter
 * lineup of the chosen roster, and requests weekly auction graph data for the selected player.
 * Init builds the shared LineupBoxSetInfo, which holds roster number, lineup type, DH flag and
 * selected players. Every Apply, toggle and roster choice edits that object and then calls
 * Refresh, which rebuilds the roster button, toggle group and list. After each list rebuild the
 * first player is auto-selected, which sends the graph request. Price data is passed in through
 * the static RefreshWeeklyAuctionPrice, which feeds the graph.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Unit;
public class AuctionLineupViewBoxUI : UIBase
{
    #region MemberVariable(s)
    [SerializeField]    private UIButton                button_Roster        = null;
    [SerializeField]    private RosterSelectBoxUI       uiRosterSelectBox       = null;
    [SerializeField]    private TeamInfoUI              unit_TeamInfo           = null;
    [SerializeField]    private AuctionLineupListUI     uiLineupList            = null;
    
    [SerializeField]    private TeamDeckIDsInfoUI       uiTeamDeckInfo          = null;
    [SerializeField]    private UniformInfoItemUI       uiUniformInfo           = null;
    
    
    [SerializeField]    private AuctionGraphUI             uiAuctionGraph        = null;

    public LineupToggleGroupUI       uiToggleGroup;

    public LineupBoxSetInfo setInfo      { get; private set; }
    public Roster           roster       { get; private set; }
    
    /// <summary>
    /// Returns the first listed player found in setInfo.selPlayers, or null when none is selected.
    /// </summary>
    public PlayerBase selPlayerBase             { get { return this.GetSelPlayerBase(setInfo); } }
    public UserBase userBase                 { get { return Singleton<UserBase>.Inst; } }
    public RosterManager rosterMgr               { get { return Singleton<RosterManager>.Inst; } }

    public List<PlayerBase> lstPlayers          { get { return (null != uiLineupList ? uiLineupList.lstPlayers : null); } }

    /// <summary>
    /// Roster picked in the selector; it is kept while the confirmation box is open and applied
    /// only on Ok.
    /// </summary>
    public int  selRosterNo                     { get; private set; }    
    #endregion    
    #region Method

    public override void Init() 
    {
        base.Init();
        
        setInfo = new LineupBoxSetInfo(LineupView.ContentsType.Auction, false, LineupBoxSetInfo.SelectType.Only); // 경매장에선 무조건 false.
        setInfo.SetSelectType(LineupBoxSetInfo.SelectType.Only);
        setInfo.SetDHTypeByTeamNo(userBase.TeamNo, false);  // 니즈사항이 없어서.
        
        if (null != uiTeamDeckInfo)
            uiTeamDeckInfo.Init();

        if (null != uiUniformInfo)
            uiUniformInfo.Init();

        if (null != uiAuctionGraph)
            uiAuctionGraph.Init();

        if (null != uiToggleGroup)
            uiToggleGroup.Init();

        if (null != uiRosterSelectBox)
        {
            uiRosterSelectBox.Init();
            // Init is followed by OnClose so the selector starts hidden.
            uiRosterSelectBox.OnClose();
        }


        if (null != uiLineupList)
        {
            uiLineupList.Init();
            // Only clicks are bound; the list's press events are not handled by this box.
            uiLineupList.onClickCard = this.OnClickPlayer;
        }

        BoxBaseFrameUI BaseFrame = this.GetComponent<BoxBaseFrameUI>();
        if (null != BaseFrame)
            BaseFrame.SetTitleString(900169);   // 내 로스터 <현재 주간 보상을 받을 수 있는 로스터 선수들>

        SetStaticUI();
    }

    public override bool Shuts()
    {
        this.OnClose();

        return true;
    }

    void SetStaticUI()
    {
        UIUtil.SetLabel(this.transform, "Label_AuctionGraph", 900203);
    }

    /// <summary>
    /// Keeps the roster number already in setInfo, refreshes its uniform and reloads the roster.
    /// The team, deck and uniform widgets update only when the roster is found, but Refresh runs
    /// either way.
    /// </summary>
    public void Apply(LineupView.ContentsType type)
    {
        setInfo.SetContentsType(type);

        int cachingRosterNo = setInfo.rosterNo;
        Manage.Utility.RefreshUniformToRoster(cachingRosterNo);
        setInfo.SetRosterNo(cachingRosterNo);
        
        roster = rosterMgr.FindRoster(cachingRosterNo);

        if (null != roster)
        {
            if (null != unit_TeamInfo)
            {
                this.unit_TeamInfo.SetTeamSymbolFromTeamID(userBase.TeamID, UnitEnum.TeamSymbol.Symbol_32);
                this.unit_TeamInfo.SetUserName(userBase.TeamName);
                this.unit_TeamInfo.SetUserNation(userBase.nNation, true);
            }

            if (null != uiTeamDeckInfo)
                uiTeamDeckInfo.Apply(roster.teamDeckIDs);

            if (null != uiUniformInfo)
                uiUniformInfo.Apply(userBase.TeamID, roster.uniformItemID);

            uiToggleGroup.Apply(setInfo);
        }

        Refresh();
    }

    /// <summary>
    /// Same flow as the type-based Apply, except it switches to the given roster number first.
    /// </summary>
    public void Apply(int _rosterNo)
    {
        Manage.Utility.RefreshUniformToRoster(_rosterNo);
        setInfo.SetRosterNo(_rosterNo);

        roster = rosterMgr.FindRoster(setInfo.rosterNo);
        
        if (null != roster)
        {
            if (null != unit_TeamInfo)
            {
                this.unit_TeamInfo.SetTeamSymbolFromTeamID(userBase.TeamID, UnitEnum.TeamSymbol.Symbol_32);
                this.unit_TeamInfo.SetUserName(userBase.TeamName);
                this.unit_TeamInfo.SetUserNation(userBase.nNation, true);
            }

            if (null != uiTeamDeckInfo)
                uiTeamDeckInfo.Apply(roster.teamDeckIDs);

            if (null != uiUniformInfo)
                uiUniformInfo.Apply(userBase.TeamID, roster.uniformItemID);

            uiToggleGroup.Apply(setInfo);
        }

        Refresh();
    }

    public void OnClose()
    {
        SetActive(false);
    }

    /// <summary>
    /// With a player selected, today's price is stored through SetToday first; today's info is then
    /// appended before drawing. Nothing happens without a graph widget.
    /// </summary>
    void ApplyAuction(Auction.WeeklyPrice graphData)
    {
        if (null != uiAuctionGraph)
        {
            if(setInfo.isSelPlayer)
                graphData.SetToday(graphData.todayPrice);     // (선수 보유 확률 포인트) 오늘 계산한 포인트를 갱신 해준다.

            // 오늘은 마지막 값이다.
            graphData.AddAuctionInfo(graphData.todayInfo);
            uiAuctionGraph.Apply(graphData);
        }
    }

    private PlayerBase GetSelPlayerBase(LineupBoxSetInfo _setInfo)
    {
        // 선수가 없는 경우도 있다.
        foreach (PlayerBase pb in lstPlayers)
        {
            if (true == _setInfo.selPlayers.Contains(pb.playerID))
            {
                return pb;
            }
        }

        return null;
    }

    /// <summary>
    /// SetLineupList may auto-select the first player and send a graph request; the roster selector
    /// is hidden last.
    /// </summary>
    private void Refresh()
    {
        SetRosterButton(setInfo);
        SetToggleGroup(setInfo);
        SetLineupList(setInfo);

        UIUtil.SetActive(uiRosterSelectBox, false);
    }
    #endregion

    #region Event
    /// <summary>
    /// All cards are re-highlighted. The graph request, with the player ID and enchant cast to
    /// byte, is sent only when a player remains selected.
    /// </summary>
    void OnClickPlayer(int playerID)
    {
        setInfo.SetPlayer(playerID);

        this.uiLineupList.SetSelectActive(setInfo);

        // 그래프 데이타를 요청한다.
        if (true == setInfo.isSelPlayer)
        {
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_AUCTION_WEEKLY_GRAPH(selPlayerBase.playerID, (byte)selPlayerBase.playerEnchant);
        }
    }

    /// <summary>
    /// Roster 1 is labelled A; any other number, 0 included, is labelled B.
    /// </summary>
    private string GetRosterName(int _rosterNo)
    {
        if (_rosterNo == 1)
            return "A";

        return "B";
    }

    private void SetRosterButton(LineupBoxSetInfo _setInfo)
    {
        UIUtil.SetButton(button_Roster, true, Manage.Utility.GetStringFormat(912017, GetRosterName(_setInfo.rosterNo)));
    }
    private void SetToggleGroup(LineupBoxSetInfo _setInfo)
    {
        if (null != uiToggleGroup)
            uiToggleGroup.Apply(_setInfo);
    }

    /// <summary>
    /// A lineup type other than Pitcher or Batter leaves plist null, which the list turns into an
    /// empty grid. When players exist, the first is clicked automatically.
    /// </summary>
    private void SetLineupList(LineupBoxSetInfo _setInfo)
    {
        List<PlayerBase> plist = null;

        switch (_setInfo.lineupType)
        {
            case LineupBoxSetInfo.LineupType.Pitcher:
                {
                    plist = GetPitcherLineupList();
                }
                break;

            case LineupBoxSetInfo.LineupType.Batter:
                {
                    plist = GetBatterLineupList(_setInfo);
                }
                break;
        }

        uiLineupList.Apply(_setInfo, plist);

        if (null != plist && 0 < plist.Count)
            this.OnClickPlayer(plist[0].playerID);
    }

    /// <summary>
    /// Before showing or hiding, the selector is re-initialised with the current roster and its
    /// selection callback is bound again.
    /// </summary>
    private void SetActiveRosterSelectBox(bool bActive)
    {
        if (null != uiRosterSelectBox)
        {
            uiRosterSelectBox.Init();
            uiRosterSelectBox.Apply(setInfo.rosterNo);

            uiRosterSelectBox.onSelectRoster = this.OnClick_SelectRoster;

            uiRosterSelectBox.SetActive(bActive);
        }
    }

    private List<PlayerBase> GetPitcherLineupList()
    {
        Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (null == roster)
            return null;

        return roster.GetLineupPitchers();
    }

    /// <summary>
    /// With DH the parameterless GetLineupBatters is used; without DH, the overload taking 0 is
    /// used.
    /// </summary>
    private List<PlayerBase> GetBatterLineupList(LineupBoxSetInfo _setInfo)
    {
        Roster roster = rosterMgr.FindRoster(_setInfo.rosterNo);
        if (null == roster)
            return null;

        if (true == _setInfo.isDH)
            return roster.GetLineupBatters();

        return roster.GetLineupBatters(0);
    }

    /// <summary>
    /// Does nothing for the current type; otherwise selected players are cleared before Refresh so
    /// the old selection does not carry over.
    /// </summary>
    private void OnChange_Lineup(LineupBoxSetInfo.LineupType type)
    {
        if (setInfo.lineupType == type)
            return;

        setInfo.SetLineupType(type);
        setInfo.SelPlayersClear();

        if (setInfo.lineupType == LineupBoxSetInfo.LineupType.Pitcher)
            setInfo.SetSelectType(LineupBoxSetInfo.SelectType.Only);
        else
            setInfo.SetSelectType(LineupBoxSetInfo.SelectType.Only);

        Refresh();
    }

    /// <summary>
    /// Does nothing when the DH flag already matches; otherwise it sets the flag and rebuilds.
    /// </summary>
    private void OnChange_DH(bool bDHo)
    {
        if (setInfo.isDH == bDHo)
            return;

        setInfo.SetDHType(bDHo);
        Refresh();
    }

    /// <summary>
    /// On Ok it shows the waiting indicator and loads the team manage scene with 1 for roster 1 and
    /// 2 for any other roster.
    /// </summary>
    void OnMsgChangeLineup(MsgID id)
    {
        if (MsgID.Ok == id)
        {
            WaitingUI.Active(true, null);
            AppScene.Load(SceneType.TeamManageScene, (setInfo.rosterNo == 1 ? 1 : 2), false);
        }
    }

    public void OnClickRoster()
    {
        if (null != uiRosterSelectBox)
        {
            SetActiveRosterSelectBox(true);
        }
    }

    public void OnClick_RosterBoxOpen()
    {
        if(null != uiRosterSelectBox)
        {
            SetActiveRosterSelectBox(true);
        }
    }

    /// <summary>
    /// The selector always closes. Choosing the current roster stops there; otherwise the choice is
    /// stored and a confirmation is shown, and OnApplyPlayRoster applies it on Ok.
    /// </summary>
    public void OnClick_SelectRoster(int rosterNo)
    {
        if(null != uiRosterSelectBox)
        {
            uiRosterSelectBox.SetActive(false);
        }

        if (setInfo.rosterNo == rosterNo)
        {
            return;
        }

        selRosterNo = rosterNo;
        MessageBoxUI.Open(MsgType.OkCancel, OnApplyPlayRoster, NotiType.Question, 911150, 911151);

    }

    private void OnApplyPlayRoster(MsgID id)
    {
        if (MsgID.Ok == id)
        {
            setInfo.SetRosterNo(selRosterNo);

            Apply(setInfo.rosterNo);
        }
    }

    public void OnClick_ChangeLineup()
    {
        MessageBoxUI.Open(MsgType.OkCancel, OnMsgChangeLineup, NotiType.Alert, 912097, 912098);
    }

    public void OnClickPitcher()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_Lineup(LineupBoxSetInfo.LineupType.Pitcher);
    }

    public void OnClickBatter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_Lineup(LineupBoxSetInfo.LineupType.Batter);
    }

    public void OnClick_DHo()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_DH(true);
    }

    public void OnClick_DHx()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_DH(false);
    }
#endregion


    /// <summary>
    /// Activates the box through MainUI and applies the contents type; the returned box may be
    /// null.
    /// </summary>
    public static AuctionLineupViewBoxUI Open(LineupView.ContentsType type)
    {
        AuctionLineupViewBoxUI ui = MainUI.ActiveUI<AuctionLineupViewBoxUI>(UI.AuctionLineupViewBox, new UIResc("BoxUI/AuctionLineupViewBoxUI"), true, false);

        if (null != ui)
        {
            ui.Apply(type);
        }

        return ui;
    }

    public static AuctionLineupViewBoxUI Open(int _rosterNo)
    {
        AuctionLineupViewBoxUI ui = MainUI.ActiveUI<AuctionLineupViewBoxUI>(UI.AuctionLineupViewBox, new UIResc("BoxUI/AuctionLineupViewBoxUI"), true, false);

        if(null != ui)
        {
            // The contents type is forced to Auction before the roster is applied.
            ui.setInfo.SetContentsType(LineupView.ContentsType.Auction);
            ui.Apply(_rosterNo);
        }

        return ui;
    }


    /// <summary>
    /// Fetches the same box through MainUI and passes it the weekly price data.
    /// </summary>
    public static AuctionLineupViewBoxUI RefreshWeeklyAuctionPrice(Auction.WeeklyPrice data)
    {
        AuctionLineupViewBoxUI ui = MainUI.ActiveUI<AuctionLineupViewBoxUI>(UI.AuctionLineupViewBox, new UIResc("BoxUI/AuctionLineupViewBoxUI"), true, false);

        if (null != ui)
        {
            ui.ApplyAuction(data);
        }

        return ui;
    }
}
