/*
 * Shows a view of the user's versus lineup for one roster, with team details, deck and uniform
 * info, the lineup player list and win-loss record tables for the action and simulation modes.
 * Init builds the shared LineupBoxSetInfo and initializes each child widget. Apply then picks the
 * mode and roster, fills the team and record panels, and ends in RefreshUI, which redraws the
 * roster button, toggles and player list from setInfo. Button handlers change setInfo (lineup
 * type, DH, roster, selected player) and redraw only when the value actually changes. The nested
 * record classes mirror the standalone RateInfoItemUI, RateInfoNameUI and VersusRateRecordsInfoUI
 * types, and inside this class those names refer to the nested versions.
 */
using System.Collections.Generic;
using UnityEngine;

using Manage;
using UnitEnum;

public class VersusLineupViewBoxUI : UIBase
{
    #region UIClass

    /// <summary>
    /// Declared inside the box, this type hides the top-level RateInfoItemUI for every use within
    /// VersusLineupViewBoxUI, so the serialized arrays below hold this nested version.
    /// </summary>
    [System.Serializable]
    public class RateInfoItemUI
    {
        public Versus.eModeRecordType recordType;
        public UILabel label_Record;

        #region Setter
        public void SetRecordType(Versus.eModeRecordType type) { recordType = type; }
        #endregion Setter

        public void Apply(VersusRateInfo rateInfo)
        {
            SetValue(rateInfo);
        }

        void SetValue(VersusRateInfo rateInfo)
        {
            if (null != label_Record)
            {
                UIUtil.SetLabel(label_Record, GetRecordValue(rateInfo));
            }
        }

        /// <summary>
        /// Rate prints winRate with two decimals (0.5 becomes "0.50"); the other handled types go
        /// through GetMoneyText, and any unhandled type shows "-".
        /// </summary>
        string GetRecordValue(VersusRateInfo rateInfo)
        {
            switch (recordType)
            {
                case Versus.eModeRecordType.RankPoint:      return Manage.Utility.GetMoneyText(rateInfo.currSeasonCurrPoint);
                case Versus.eModeRecordType.NowRank:        return Manage.Utility.GetMoneyText(rateInfo.currRankUser);
                case Versus.eModeRecordType.PrevRank:       return Manage.Utility.GetMoneyText(rateInfo.prevRankUser);
                case Versus.eModeRecordType.Win:            return Manage.Utility.GetMoneyText(rateInfo.nWinCount);
                case Versus.eModeRecordType.Lose:           return Manage.Utility.GetMoneyText(rateInfo.nLoseCount);
                case Versus.eModeRecordType.Draw:           return Manage.Utility.GetMoneyText(rateInfo.nDrawCount);
                case Versus.eModeRecordType.Rate:           return rateInfo.winRate.ToString("0.00");
                case Versus.eModeRecordType.NowSuccessiveCount: return Manage.Utility.GetMoneyText(rateInfo.nNowSuccessiveCount);
                case Versus.eModeRecordType.MaxSuccessiveCoun:  return Manage.Utility.GetMoneyText(rateInfo.nMaxSuccessiveCount);
            }
            return "-";
        }

        public void Apply(VsModeRankInfo vsRankInfo)
        {
        }

        void SetValue(VsModeRankInfo rateInfo)
        {
            if (null != label_Record)
            {
                UIUtil.SetLabel(label_Record, GetRecordValue(rateInfo));
            }
        }

        /// <summary>
        /// No NowRank or NowSuccessiveCount case exists here, so such rows get "-" from this
        /// mapping.
        /// </summary>
        string GetRecordValue(VsModeRankInfo rateInfo)
        {
            switch (recordType)
            {
                case Versus.eModeRecordType.RankPoint:      return Manage.Utility.GetMoneyText(rateInfo.rankPoint);
                case Versus.eModeRecordType.PrevRank:       return Manage.Utility.GetMoneyText(rateInfo.lastRanking);
                case Versus.eModeRecordType.Win:            return Manage.Utility.GetMoneyText(rateInfo.winCount);
                case Versus.eModeRecordType.Lose:           return Manage.Utility.GetMoneyText(rateInfo.loseCount);
                case Versus.eModeRecordType.Draw:           return Manage.Utility.GetMoneyText(rateInfo.drawCount);
                case Versus.eModeRecordType.Rate:           return rateInfo.winRate.ToString("0.00");
                case Versus.eModeRecordType.MaxSuccessiveCoun:  return Manage.Utility.GetMoneyText(rateInfo.maxWinContinue);
            }
            return "-";
        }
    }  //class RateInfoItemUI

    //==================================================================//
    [System.Serializable]
    public class RateInfoNameUI
    {
        public Versus.eModeRecordType recordType;
        public UILabel label_RecordName;

        public void Apply()
        {
            SetRecordName();
        }

        #region Setter
        public void SetRecordType(Versus.eModeRecordType type) { recordType = type; }
        #endregion Setter

        void SetRecordName()
        {
            if (null != label_RecordName)
            {
                UIUtil.SetLabel(label_RecordName, GetRecordName());
            }
        }

        /// <summary>
        /// The nine handled types map to consecutive string ids; anything else shows "-".
        /// </summary>
        string GetRecordName()
        {
            switch (recordType)
            {
                case Versus.eModeRecordType.RankPoint:      return Manage.Utility.GetString(913013);
                case Versus.eModeRecordType.NowRank:        return Manage.Utility.GetString(913014);
                case Versus.eModeRecordType.PrevRank:       return Manage.Utility.GetString(913015);
                case Versus.eModeRecordType.Win:            return Manage.Utility.GetString(913016);
                case Versus.eModeRecordType.Lose:           return Manage.Utility.GetString(913017);
                case Versus.eModeRecordType.Draw:           return Manage.Utility.GetString(913018);
                case Versus.eModeRecordType.Rate:           return Manage.Utility.GetString(913019);
                case Versus.eModeRecordType.NowSuccessiveCount: return Manage.Utility.GetString(913020);
                case Versus.eModeRecordType.MaxSuccessiveCoun:  return Manage.Utility.GetString(913021);
            }
            return "-";
        }

    }  //class RateInfoNameUI

    //==================================================================//
    [System.Serializable]
    public class VersusRateRecordsInfoUI
    {
        /// <summary>
        /// The three arrays are parallel: index i of the action values, simulation values and
        /// headings all receive the same record type in Init, so each column lines up with its
        /// heading.
        /// </summary>
        [UnityEngine.SerializeField]
        private RateInfoItemUI[]    uiActionRateInfos;
        [UnityEngine.SerializeField]
        private RateInfoItemUI[]    uiSimulRateInfos;
        [UnityEngine.SerializeField]
        private RateInfoNameUI[]    uiRateInfoNames;

        /// <summary>
        /// Assigns seven record types to indices 0 through 6 in display order. Arrays shorter than
        /// seven simply skip the extra types, and rows past index 6 keep whatever type was set in
        /// the inspector.
        /// </summary>
        public void Init()
        {
            int i = 0;
            SetRateRecordType(i++, Versus.eModeRecordType.RankPoint);
            SetRateRecordType(i++, Versus.eModeRecordType.Win);
            SetRateRecordType(i++, Versus.eModeRecordType.Lose);
            SetRateRecordType(i++, Versus.eModeRecordType.Draw);
            SetRateRecordType(i++, Versus.eModeRecordType.Rate);
            SetRateRecordType(i++, Versus.eModeRecordType.MaxSuccessiveCoun);
            SetRateRecordType(i++, Versus.eModeRecordType.PrevRank);
        }

        public void Apply(VersusRateInfo actionRateInfo, VersusRateInfo simulRateInfo)
        {            
            SetActionRateInfos(actionRateInfo);
            SetSimulRateInfos(simulRateInfo);

            SetRateInfoNames();
        }


        /// <summary>
        /// Reads each mode's VsModeRankInfo from userVsRank, which must not be null; a mode that
        /// yields null leaves its column unchanged because the Set helpers return early.
        /// </summary>
        public void Apply(UserVsRankInfo userVsRank)
        {
            SetActionRateInfos(userVsRank.GetModeRankInfo(Versus.eModeType.Action));
            SetSimulRateInfos(userVsRank.GetModeRankInfo(Versus.eModeType.Simulation));
            SetRateInfoNames();
        }

        #region Setter
        /// <summary>
        /// Only the upper bound is checked, so callers pass indices from 0 upward, as Init does.
        /// </summary>
        public void SetRateRecordType(int index, Versus.eModeRecordType type) 
        { 
            if( uiActionRateInfos != null && index < uiActionRateInfos.Length)
                uiActionRateInfos[index].SetRecordType(type);
            if( uiSimulRateInfos != null && index < uiSimulRateInfos.Length)
                uiSimulRateInfos[index].SetRecordType(type);
            if( uiRateInfoNames != null && index < uiRateInfoNames.Length)
                uiRateInfoNames[index].SetRecordType(type);
        }
        #endregion Setter

        /// <summary>
        /// A null rateInfo or array leaves the column's labels as they were rather than clearing
        /// them.
        /// </summary>
        void SetActionRateInfos(VersusRateInfo rateInfo)
        {
            if (rateInfo == null) return;
            if (uiActionRateInfos == null) return;
            foreach(RateInfoItemUI row in uiActionRateInfos)
            {
                row.Apply(rateInfo);
            }
        }

        void SetSimulRateInfos(VersusRateInfo rateInfo)
        {
            if (rateInfo == null) return;
            if (uiSimulRateInfos == null) return;
            foreach (RateInfoItemUI row in uiSimulRateInfos)
            {
                row.Apply(rateInfo);
            }
        }

        void SetActionRateInfos(VsModeRankInfo rateInfo)
        {
            if (rateInfo == null) return;
            if (uiActionRateInfos == null) return;
            foreach (RateInfoItemUI row in uiActionRateInfos)
            {
                row.Apply(rateInfo);
            }
        }

        void SetSimulRateInfos(VsModeRankInfo rateInfo)
        {
            if (rateInfo == null) return;
            if (uiSimulRateInfos == null) return;
            foreach (RateInfoItemUI row in uiSimulRateInfos)
            {
                row.Apply(rateInfo);
            }
        }
        void SetRateInfoNames()
        {
            if (uiRateInfoNames != null)
            {
                foreach (RateInfoNameUI row in uiRateInfoNames)
                {
                    row.Apply();
                }
            }
        }

    }  //class VersusRateRecordsInfoUI

    //==================================================================//
    [System.Serializable]
    public class VersusModeRateRecordsUI
    {
        /// <summary>
        /// One mode's record table: label_ModeType names the mode, and uiRateInfos and
        /// uiRateInfoNames are parallel rows typed by Init the same way as in
        /// VersusRateRecordsInfoUI.
        /// </summary>
        [UnityEngine.SerializeField]
        private UILabel label_ModeType;
        [UnityEngine.SerializeField]
        private RateInfoItemUI[]    uiRateInfos;
        [UnityEngine.SerializeField]
        private RateInfoNameUI[]    uiRateInfoNames;

        public void Init()
        {
            int i = 0;
            SetRateRecordType(i++, Versus.eModeRecordType.RankPoint);
            SetRateRecordType(i++, Versus.eModeRecordType.Win);
            SetRateRecordType(i++, Versus.eModeRecordType.Lose);
            SetRateRecordType(i++, Versus.eModeRecordType.Draw);
            SetRateRecordType(i++, Versus.eModeRecordType.Rate);
            SetRateRecordType(i++, Versus.eModeRecordType.MaxSuccessiveCoun);
            SetRateRecordType(i++, Versus.eModeRecordType.PrevRank);
        }

        /// <summary>
        /// vsInfo must not be null; its own modeType and rateInfo decide the heading and the
        /// values.
        /// </summary>
        public void Apply(VersusInfo vsInfo)
        {
            Apply(vsInfo.modeType, vsInfo.rateInfo);
        }

        /// <summary>
        /// Action uses string id 913022 and every other mode 913023, the same ids SetStaticUI uses
        /// for the fixed action and simulation captions.
        /// </summary>
        public void Apply(Versus.eModeType modeType, VersusRateInfo rateInfo)
        {
            int _id = (modeType == Versus.eModeType.Action) ? 913022 : 913023;
            UIUtil.SetLabel(label_ModeType, _id);

            SetModeRateInfos(rateInfo);
            SetRateInfoNames();
        }

        #region Setter
        public void SetRateRecordType(int index, Versus.eModeRecordType type) 
        { 
            if( uiRateInfos != null && index < uiRateInfos.Length)
                uiRateInfos[index].SetRecordType(type);
            if( uiRateInfoNames != null && index < uiRateInfoNames.Length)
                uiRateInfoNames[index].SetRecordType(type);
        }
        #endregion Setter

        void SetModeRateInfos(VersusRateInfo rateInfo)
        {
            if (rateInfo == null) return;
            if (uiRateInfos == null) return;
            foreach(RateInfoItemUI row in uiRateInfos)
            {
                row.Apply(rateInfo);
            }
        }

        void SetRateInfoNames()
        {
            if (uiRateInfoNames != null)
            {
                foreach (RateInfoNameUI row in uiRateInfoNames)
                {
                    row.Apply();
                }
            }
        }

    }  //class VersusModeRateRecordsUI

    #endregion UIClass

    #region UI

    /// <summary>
    /// onChangeLineup is invoked by OnClickMoveChangeLineup and onRefresh by the static Refresh;
    /// both are optional and skipped when unassigned.
    /// </summary>
    public dgOnUIEvent onChangeLineup;
    public dgOnUIEvent onRefresh;

    [UnityEngine.SerializeField]
    UIButton button_Roster;

    [UnityEngine.SerializeField]
    RosterSelectBoxUI                   uiRosterSelectBox;

    [UnityEngine.SerializeField]
    Unit.TeamInfoUI                     unit_TeamInfo;

    [UnityEngine.SerializeField]
    LineupViewPlayerListUI              uiLineupList;

    [UnityEngine.SerializeField]
    TeamDeckIDsInfoUI                   uiTeamDeckInfo;

    [UnityEngine.SerializeField]
    UniformInfoItemUI                   uiUniformInfo;

    [UnityEngine.SerializeField]
    UIButtonEx buttonEx_MoveChangeLineup;

    public LineupToggleGroupUI uiToggleGroup;

    public VersusRateRecordsInfoUI  uiRateRecordsInfo;

    public VersusModeRateRecordsUI  uiModeRateInfo;
    #endregion UI

    #region define

    /// <summary>
    /// Shared selection state read by the toggle group, roster button and player list; it is
    /// created in Init, so every Apply and handler needs Init to have run first.
    /// </summary>
    public LineupBoxSetInfo setInfo { get; private set; }

    /// <summary>
    /// Changed only by Apply with a versus contents type; otherwise it keeps its previous value,
    /// starting from the enum's default.
    /// </summary>
    public Versus.eModeType curMode { get; private set; }

    /// <summary>
    /// Looked up from VersusManager on every read, so it follows curMode; curRecord treats a null
    /// result as no record.
    /// </summary>
    public VersusInfo curInfo
    {
        get
        {
            return versusMgr.GetVersusInfo(curMode);
        }
    }

    /// <summary>
    /// Null when curInfo is null; otherwise the record for the play type stored in that mode's
    /// setInfo, which is passed on to the lineup list.
    /// </summary>
    public TeamRecord curRecord
    {
        get
        {
            return (curInfo != null) ? versusMgr.GetVersusRecord(curInfo.setInfo.playType) : null;
        }
    }

    #endregion define

    #region Global

    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }
    public VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }

    #endregion Global

    #region Init
    /// <summary>
    /// setInfo is constructed with SelectType.Only and immediately switched to None, so the box
    /// starts with no selection mode, and the DH setting comes from the user's team number. The
    /// roster select box is initialized and then closed so it starts hidden, and the lineup list's
    /// card callback is bound to OnClickPlayer before any Apply fills the list.
    /// </summary>
    public override void Init()
    {
        base.Init();
        setInfo = new LineupBoxSetInfo(LineupView.ContentsType.VersusAction, false, LineupBoxSetInfo.SelectType.Only);
        setInfo.SetSelectType(LineupBoxSetInfo.SelectType.None);
        setInfo.SetDHTypeByTeamNo(userBase.TeamNo, false);

        if (null != uiTeamDeckInfo)
        {
            uiTeamDeckInfo.Init();
        }

        if (null != uiUniformInfo)
        {
            uiUniformInfo.Init();
        }

        if (uiToggleGroup != null)
        {
            uiToggleGroup.Init();
        }

        if (null != uiRosterSelectBox)
        {
            uiRosterSelectBox.Init();
            uiRosterSelectBox.OnClose();
        }

        if (null != uiLineupList)
        {
            uiLineupList.Init();
            uiLineupList.onClickCard = OnClickPlayer;
        }

        if (uiRateRecordsInfo != null)
        {
            uiRateRecordsInfo.Init();
        }

        if (uiModeRateInfo != null)
        {
            uiModeRateInfo.Init();
        }

        // The title is set only when a BoxBaseFrameUI sits on the same GameObject.
        BoxBaseFrameUI boxBaseFrameUI = GetComponent<BoxBaseFrameUI>();

        if (null != boxBaseFrameUI)
        {
            boxBaseFrameUI.SetTitleString(900169);
        }

        SetStaticUI();
    }

    #endregion Init

    #region Shuts
    /// <summary>
    /// Plays the cancel sound and hides the box; it always returns true.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();
        return true;
    }
    #endregion Shuts


    #region Set
    /// <summary>
    /// Captions and the move-to-change-lineup button text do not depend on data, so Init sets them
    /// once.
    /// </summary>
    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_ActionText", 913022);
        UIUtil.SetLabel(transform, "Label_SimulText", 913023);

        UIUtil.SetLabel(transform, "Label_ModeRecordDesc", 900148);

        UIUtil.SetButton(buttonEx_MoveChangeLineup, true, 911201);
    }
    #endregion Set


    /// <summary>
    /// Mode follows the contents type: VersusAction gives Action, VersusSimul gives Simulation, and
    /// any other type keeps the previous curMode. When the roster number is not found, only
    /// RefreshUI runs, which still redraws the button and toggles and clears the player selection.
    /// </summary>
    public void Apply(LineupView.ContentsType type, int _rosterNo)
    {
        setInfo.SetContentsType(type);
        if (type == LineupView.ContentsType.VersusAction) curMode = Versus.eModeType.Action;
        else if (type == LineupView.ContentsType.VersusSimul) curMode = Versus.eModeType.Simulation;

        setInfo.SetRosterNo(_rosterNo);

        Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (roster != null)
        {
            //예전 로스터를 만들어질 때 unifromItemID를 0을 셋팅하기 때문에 강제로 유니폼 세팅
            Manage.Utility.RefreshUniformToRoster(roster);

            if (null != unit_TeamInfo)
            {
                unit_TeamInfo.SetTeamSymbolFromTeamID(userBase.TeamID, UnitEnum.TeamSymbol.Symbol_32);
                unit_TeamInfo.SetUserName(userBase.TeamName);
                unit_TeamInfo.SetUserNation(userBase.nNation, true);
            }

            if (null != uiTeamDeckInfo)
            {
                uiTeamDeckInfo.Apply(roster.teamDeckIDs);
            }

            if (null != uiUniformInfo)
            {
                uiUniformInfo.Apply(userBase.TeamID, roster.uniformItemID);
            }

            // Unlike the widgets above, the toggle group and both record panels are used without a
            // null check, so they must be assigned whenever a roster is found.
            uiToggleGroup.Apply(setInfo);

            // The two-column panel always shows both modes; the single-mode panel below shows only
            // the mode chosen by type.
            uiRateRecordsInfo.Apply(versusMgr.vsAction.rateInfo, versusMgr.vsSimulation.rateInfo);

            if (type == LineupView.ContentsType.VersusAction)
            {
                uiModeRateInfo.Apply(versusMgr.vsAction);
            }
            else if (type == LineupView.ContentsType.VersusSimul)
            {
                uiModeRateInfo.Apply(versusMgr.vsSimulation);
            }
        }

        RefreshUI();
    }

    /// <summary>
    /// Switches roster while keeping the current contents type and mode; the single-mode record
    /// panel is not refilled here.
    /// </summary>
    public void Apply(int _rosterNo)
    {
        setInfo.SetRosterNo(_rosterNo);

        Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (roster != null)
        {
            //예전 로스터를 만들어질 때 unifromItemID를 0을 셋팅하기 때문에 강제로 유니폼 세팅
            Manage.Utility.RefreshUniformToRoster(roster);

            if (null != unit_TeamInfo)
            {
                unit_TeamInfo.SetTeamSymbolFromTeamID(userBase.TeamID, UnitEnum.TeamSymbol.Symbol_32);
                unit_TeamInfo.SetUserName(userBase.TeamName);
                unit_TeamInfo.SetUserNation(userBase.nNation, true);
            }

            if (null != uiTeamDeckInfo)
            {
                uiTeamDeckInfo.Apply(roster.teamDeckIDs);
            }

            if (null != uiUniformInfo)
            {
                uiUniformInfo.Apply(userBase.TeamID, roster.uniformItemID);
            }

            uiToggleGroup.Apply(setInfo);

            uiRateRecordsInfo.Apply(versusMgr.vsAction.rateInfo, versusMgr.vsSimulation.rateInfo);
        }

        RefreshUI();
    }

    /// <summary>
    /// Selected players are cleared first, so a redraw never keeps a selection from the previous
    /// roster or lineup type. The list comes from GetLineupPitchers for the pitcher type,
    /// GetLineupBatters() with DH, or GetLineupBatters(setInfo.starterNo) without DH; an unknown
    /// roster leaves the list as it was.
    /// </summary>
    public void ApplyPlayers()
    {
        setInfo.SelPlayersClear();

        Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);

        if (roster != null)
        {
            List<PlayerBase> playerList = null;

            if (setInfo.isPitcherType)
            {
                playerList = roster.GetLineupPitchers();
            }
            else if (setInfo.isDH)
            {
                playerList = roster.GetLineupBatters();
            }
            else
            {
                playerList = roster.GetLineupBatters(setInfo.starterNo);
            }

            uiLineupList.Apply(setInfo, playerList,curRecord);
            uiLineupList.SetSelectActive(setInfo); 
        }
    }

    /// <summary>
    /// Common redraw after any change to setInfo: roster button, toggles, then the player list. It
    /// also hides the roster select box, so picking a roster or changing the lineup closes it.
    /// </summary>
    void RefreshUI()
    {
        SetRosterButton(setInfo);
        SetToggleGroup(setInfo);
        ApplyPlayers();

        UIUtil.SetActive(uiRosterSelectBox, false);
    }

    #region Event

    public void OnClose()
    {
        SetActive(false);
    }

    /// <summary>
    /// Roster 1 is labelled "A" and every other number "B", so 2 gives "B", and so would 0 or 3.
    /// </summary>
    string GetRosterName(int _rosterNo)
    {
        if (_rosterNo == 1)
            return "A";

        return "B";
    }

    /// <summary>
    /// Formats string 912017 with that letter; for example, roster 1 puts "A" into the format.
    /// </summary>
    void SetRosterButton(LineupBoxSetInfo _setInfo)
    {
        UIUtil.SetButton(button_Roster, true, Manage.Utility.GetStringFormat(912017, new object[] { GetRosterName(_setInfo.rosterNo) }));
    }

    void SetToggleGroup(LineupBoxSetInfo _setInfo)
    {
        if (uiToggleGroup != null)
        {
            uiToggleGroup.Apply(_setInfo);
        }
    }

    /// <summary>
    /// Returns early when the type is unchanged, which avoids a redraw that would also clear the
    /// selected players.
    /// </summary>
    void OnChange_Lineup(LineupBoxSetInfo.LineupType type)
    {
        if (setInfo.lineupType == type) return;

        setInfo.SetLineupType(type);

        if (setInfo.lineupType == LineupBoxSetInfo.LineupType.Pitcher)
        {
            setInfo.SetSelectType(LineupBoxSetInfo.SelectType.None);
        }
        else
        {
            setInfo.SetSelectType(LineupBoxSetInfo.SelectType.None);
        }

        RefreshUI();
    }

    /// <summary>
    /// Same early return as OnChange_Lineup; a real change triggers RefreshUI, which reloads the
    /// list with or without DH.
    /// </summary>
    void OnChange_DH(bool bDHo)
    {
        if (setInfo.isDH == bDHo) return;

        setInfo.SetDHType(bDHo);

        RefreshUI();
    }

    /// <summary>
    /// Only the selection highlight is updated; the list itself is not reloaded.
    /// </summary>
    void OnClickPlayer(int uID)
    {
        setInfo.SetPlayer(uID);
        uiLineupList.SetSelectActive(setInfo);
    }
    #endregion Event


    #region Roster

    public void OnClickRoster()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (uiRosterSelectBox != null)
        {
            SetActiveRosterSelectBox(true);
        }
    }

    public void OnClick_RosterBoxOpen()
    {
        if (uiRosterSelectBox != null)
        {
            SetActiveRosterSelectBox(true);
        }
    }

    /// <summary>
    /// The box is hidden even when the same roster is picked; only a different number reloads
    /// through Apply(int).
    /// </summary>
    public void OnClick_SelectRoster(int _rosterNo)
    {
        if (uiRosterSelectBox != null)
        {
            uiRosterSelectBox.SetActive(false);
        }

        if (setInfo.rosterNo == _rosterNo) return;

        Apply(_rosterNo);
    }

    /// <summary>
    /// Re-initializes and re-fills the select box on every call, marking the current roster and
    /// re-binding onSelectRoster before setting its visibility.
    /// </summary>
    void SetActiveRosterSelectBox(bool bActive)
    {
        if (uiRosterSelectBox != null)
        {
            uiRosterSelectBox.Init();
            uiRosterSelectBox.Apply(setInfo.rosterNo);
            uiRosterSelectBox.onSelectRoster = OnClick_SelectRoster;

            uiRosterSelectBox.SetActive(bActive);
        }
    }
#endregion Roster

    #region OnClick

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
    /// <summary>
    /// Only notifies the owner through onChangeLineup; the box itself does nothing else here.
    /// </summary>
    public void OnClickMoveChangeLineup()
    {
        AppSound.PlayUISound( UIEffectSound.Ok);
        if (onChangeLineup != null) onChangeLineup();
    }

    #endregion OnClick


    #region static

    #region Not use
    /// <summary>
    /// Converts the versus mode to a contents type and opens the box through the other overload.
    /// </summary>
    public static VersusLineupViewBoxUI Open(Versus.eModeType mode, int _rosterNo)
    {
        return Open(LineupView.Utility.GetConvertByVersusMode(mode),_rosterNo);
    }

    /// <summary>
    /// Activates or creates the box from the BoxUI/VersusLineupViewBoxUI resource through MainUI,
    /// and applies type and roster when it is returned.
    /// </summary>
    public static VersusLineupViewBoxUI Open(LineupView.ContentsType type, int _rosterNo)
    {
        VersusLineupViewBoxUI ui = MainUI.ActiveUI<VersusLineupViewBoxUI>(UI.VersusLineupViewBox, new UIResc("BoxUI/VersusLineupViewBoxUI"), true);
        if (ui != null)
        {
            ui.Apply(type,_rosterNo);
        }

        return ui;
    }
    #endregion Not use

    /// <summary>
    /// Notifies onRefresh only when the box exists and is active, and returns the box in that case;
    /// otherwise, including when it is hidden, it returns null.
    /// </summary>
    public static VersusLineupViewBoxUI Refresh()
    {
        VersusLineupViewBoxUI ui = MainUI.GetUI<VersusLineupViewBoxUI>(UI.VersusLineupViewBox);
        if (ui != null && ui.isActive)
        {
            if (ui.onRefresh != null) ui.onRefresh();
            return ui;
        }

        return null;
    }
    #endregion static

}
