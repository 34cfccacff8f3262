/*
 * Drives the roster management screen. TeamManageRosterSceneUI turns button clicks into a UI sound
 * plus a delegate call for its owner, and redraws the top toggles, pitcher tooltip, lineup group
 * and inventory group from a TeamManage.SetInfo and two player lists. SetInfo holds the selection
 * state those calls work on: a destination and a source card slot, which slot was filled first,
 * the current change direction, the sort and filter choices and the step type. Its lineup type and
 * DH flag are not kept in fields. They are read and written through PlayerPrefs under keys built
 * from the contents type and roster number, so they persist between sessions and between SetInfo
 * instances for the same roster.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TeamManageRosterSceneUI : UIManager
{
    public delegate bool dgOnIsEvent();
    /// <summary>
    /// forced defaults to false, and the click handlers in this class never pass it, so only other
    /// callers can request a forced change.
    /// </summary>
    public delegate void dgOnChangeDH(bool isDHo, bool forced = false);
    public delegate void dgOnChangeLineupType(TeamManage.Roster.LineupType type, bool forced = false);

    /// <summary>
    /// Returns bool, but OnClick_Back ignores the result.
    /// </summary>
    public dgOnIsEvent onBackScene;
    public dgOnChangeDH onChangeDH;
    public dgOnChangeLineupType onChangeLineupType;
    public dgOnUIEvent onPreview;
    public dgOnUIEvent onAutoLineup;

    public dgOnUIEvent onClickSort;
    public dgOnUIEvent onClickFilter;

    public TeamManageLineupGroupUI uiLineupGroup;
    public TeamManageInvenGroupUI uiInvenGroup;

    [System.Serializable]
    public class TopToggleGroupUI
    {
        [SerializeField] UIToggle toggle_Pitcher;
        [SerializeField] UIToggle toggle_Batter;
        [SerializeField] UIToggle toggle_DHo;
        [SerializeField] UIToggle toggle_DHx;

        public void Apply(TeamManage.SetInfo setInfo)
        {
            // The pitcher and batter toggles mirror the stored lineup type, which SetInfo reads
            // from PlayerPrefs on every access.
            toggle_Pitcher.value = setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher;
            toggle_Batter.value = setInfo.lineupType == TeamManage.Roster.LineupType.Batter;
            // The DH pair is shown only for the batter lineup and only when Config.isWithoutDH is
            // set; SetToggleDH still updates their values when they are hidden.
            UIUtil.SetActive(toggle_DHo, setInfo.lineupType == TeamManage.Roster.LineupType.Batter && Config.isWithoutDH);
            UIUtil.SetActive(toggle_DHx, setInfo.lineupType == TeamManage.Roster.LineupType.Batter && Config.isWithoutDH);
            SetToggleDH(setInfo.isDH);
        }

        public void SetStaticUI()
        {
            // Each toggle's child named Label_Name gets its text from the numeric text ID passed
            // to UIUtil.SetLabel.
            UIUtil.SetLabel(toggle_Pitcher.transform, "Label_Name", 925201);
            UIUtil.SetLabel(toggle_Batter.transform, "Label_Name", 925202);
            UIUtil.SetLabel(toggle_DHo.transform, "Label_Name", 925203);
            UIUtil.SetLabel(toggle_DHx.transform, "Label_Name", 925204);
        }

        void SetToggleDH(bool bDH)
        {
            // Both toggles leave their radio group (group 0) while their values are set, so the
            // group's one-on rule cannot interfere mid-update. They then rejoin the shared group
            // 12 with exactly one of the pair on.
            toggle_DHo.group = 0;
            toggle_DHx.group = 0;

            toggle_DHo.value = bDH;
            toggle_DHx.value = !bDH;

            toggle_DHo.group = 12;
            toggle_DHx.group = 12;
        }
    }
    public TopToggleGroupUI uiTopButtonGroup;

    public PositionFilterBoxUI uiPosFilterBox;
    public RosterInvenSortBoxUI uiSortBox;
    public UISprite sprite_SortSelectBG;   //정렬 버튼이 눌렸을때의 배경이미지
    public UISprite sprite_FilterSelectBG; //필터 버튼이 눌렸을대의 배경이미지

    public RosterWaitStepUI uiWaitStep;
    public RosterSelectStepUI uiSelectStep;
    public RosterChangeStepUI uiChangeStep;

    public GameObject goPitcherToolTip;

    public override void Init()
    {
        // The base slot array is sized by StepType.Max, so each step UI below can be registered at
        // the index of its own StepType.
        NewBases((int)TeamManage.Roster.StepType.Max);
        base.Init();

        Active<RosterWaitStepUI>((int)TeamManage.Roster.StepType.Wait, new UIResc(uiWaitStep), null, true);
        Active<RosterSelectStepUI>((int)TeamManage.Roster.StepType.Select, new UIResc(uiSelectStep), null, true);
        Active<RosterChangeStepUI>((int)TeamManage.Roster.StepType.Change, new UIResc(uiChangeStep), null, true);
        // All three step UIs start hidden.
        SetActiveAll(false);

        if (null != uiLineupGroup) { uiLineupGroup.Init(); }
        if (null != uiInvenGroup) { uiInvenGroup.Init(); }

        if (null != uiPosFilterBox)
        {
            uiPosFilterBox.Init();
            // Closing either box calls the same handler, which hides both selection backgrounds.
            uiPosFilterBox.onCloseEvent = OnSortFilterCloseEvent;
        }

        if (null != uiSortBox)
        {
            uiSortBox.Init();
            uiSortBox.onCloseEvent = OnSortFilterCloseEvent;
        }
        // Called once directly so both selection backgrounds start hidden before any box has been
        // opened or closed.
        OnSortFilterCloseEvent();
        
        SetStaticUI();
    }

    public override void Clear()
    { base.Clear();  }

    /// <summary>
    /// Full redraw: besides both player groups, it also updates the top toggles and the pitcher
    /// tooltip, which Adjust below leaves untouched.
    /// </summary>
    public void Apply(TeamManage.SetInfo setInfo, List<PlayerBase> lineupList, List<PlayerBase> invenList)
    {
        SetTopGroupUI(setInfo);
        SetActivePitcherToolTip(setInfo.isPitcherType);
        uiLineupGroup.Apply(setInfo, lineupList);
        uiInvenGroup.Apply(setInfo, invenList);
    }
    public void Adjust(TeamManage.SetInfo setInfo, List<PlayerBase> lineupList, List<PlayerBase> invenList)
    {
        uiLineupGroup.Adjust(setInfo, lineupList);
        uiInvenGroup.Adjust(setInfo, invenList);
    }

    public void Refresh()
    { }

    /// <summary>
    /// 정렬 박스가 열려 있으면 닫는다.
    /// </summary>
    public void CloseSortBox()
    { if ((null != uiSortBox) && uiSortBox.isActive) { uiSortBox.CloseSortUI(); } }

    /// <summary>
    /// Does nothing when the filter box is missing or already inactive, so it can be called with no
    /// box open.
    /// </summary>
    public void CloseFilterBox()
    { if((null != uiPosFilterBox) && uiPosFilterBox.isActive){uiPosFilterBox.CloseFiterUI(); } }

    public void SetTopGroupUI(TeamManage.SetInfo setInfo)
    {
        if(uiTopButtonGroup != null)
        {
            uiTopButtonGroup.Apply(setInfo);
        }
    }

    /// <summary>
    /// Both labels are found by name under this UI's transform; Init calls this last, after the
    /// child groups and boxes are initialized.
    /// </summary>
    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_PreviewName", 925205);
        UIUtil.SetLabel(transform, "Label_AutoLineupName", 925206);
        uiTopButtonGroup.SetStaticUI();
    }

    public void OnClickPitcher()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // The tooltip is switched on at once, before the owner reacts. The lineup change is
        // requested without forcing, and with no handler attached only the sound and tooltip
        // change.
        SetActivePitcherToolTip(true);
        if (onChangeLineupType != null) { onChangeLineupType(TeamManage.Roster.LineupType.Pitcher); }
    }

    public void OnClickBatter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetActivePitcherToolTip(false);
        if (onChangeLineupType != null) { onChangeLineupType(TeamManage.Roster.LineupType.Batter); }
    }

    public void OnClick_DHo()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // Only reports the choice; the toggles and the stored DH flag are left for the onChangeDH
        // handler to change.
        if (onChangeDH != null) { onChangeDH(true); }
    }

    public void OnClick_DHx()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onChangeDH != null) { onChangeDH(false); }
    }

    public void OnClickSort()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onClickSort != null) { onClickSort(); }
    }

    public void OnClickFilter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onClickFilter != null) { onClickFilter(); }
    }

    void OnFilterByInven() 
    {
    }

    public void OnSelectSortType()                                                                                                                              
    { OnSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType.SortType);}

    public void OnSelectFilterType()                                                                                                                                    
    {OnSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType.FilterType); }

 
    /// <summary>
    /// Each background is active only when its own type is passed, so opening one box also hides
    /// the other box's highlight.
    /// </summary>
    void OnSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType type)                                                            {
        UIUtil.SetActive(sprite_SortSelectBG, TeamManage.Roster.SortFilterOpenType.SortType == type);
        UIUtil.SetActive(sprite_FilterSelectBG, TeamManage.Roster.SortFilterOpenType.FilterType == type);
    }

    void OnSortFilterCloseEvent()
    {
        UIUtil.SetActive(sprite_SortSelectBG, false);
        UIUtil.SetActive(sprite_FilterSelectBG, false);
    }

    public void OnClickPreview()                                                                                                                      
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onPreview != null) { onPreview(); }
    }

    public void OnClickAutoLineup()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onAutoLineup != null) { onAutoLineup(); }
    }

    /// <summary>
    /// Unlike the other click handlers, this one plays no sound.
    /// </summary>
    public void OnClick_Back()
    { if(onBackScene != null) { onBackScene(); }}

    void SetActivePitcherToolTip(bool bActive)
    { UIUtil.SetActive(goPitcherToolTip, bActive); }
}

namespace TeamManage
{
    /// <summary>
    /// Per-roster selection state for the roster screen. The card slots and change markers live
    /// only in this object, while the lineup type and DH flag live in PlayerPrefs.
    /// </summary>
    public class SetInfo
    {
        /// <summary>
        /// One selected card slot holding a player and how it was selected; a new slot starts empty
        /// with SelectCardType.None.
        /// </summary>
        public class CardInfo
        {
            public CardInfo() { Reset(); }

            public PlayerBase player { get; private set; }
            public int uID { get { return (null == player) ? 0 : player.uniqueID; } }
            /// <summary>
            /// A slot counts as filled only when its player's uniqueID is above zero. A null player
            /// yields uID 0 and is empty, as is a player whose ID is 0 or negative.
            /// </summary>
            public bool isValid { get { return ((0 < uID) ? 1 : 0) != 0; } }

            public Roster.SelectCardType selType { get; private set; }

            public void SetCard(PlayerBase _player, Roster.SelectCardType _type)
            {
                player = null;
                player = _player;
                selType = _type;
            }

            public void Reset()
            {
                player = null;
                selType = Roster.SelectCardType.None;
            }
        }

        /// <summary>
        /// Lineup type and DH are written to PlayerPrefs only when force is true. Otherwise
        /// lineupType and bDHo are ignored, and the values saved earlier for the same contents type
        /// and roster number stay in effect, or the defaults if none were saved.
        /// </summary>
        public SetInfo(ContentsType type, int rosterNo, Roster.LineupType lineupType, bool bDHo = false, bool force = false, bool isPositionHighlight = false)
        {
            contentsType = type;

            this.rosterNo = rosterNo;
            this.isPositionHighlight = isPositionHighlight;

            if (force)
            {
                this.lineupType = lineupType;
                isDH = bDHo;
            }

            changeType = Roster.ChangeCardType.None;
            destInfo = new CardInfo();
            // Each instance gets its own empty destination and source slots, with changeType set
            // to None.
            srcInfo = new CardInfo();
        }

        public ContentsType contentsType { get; private set; }
        /// <summary>
        /// Used as the PlayerPrefs key prefix, so two contents types keep separate saved settings
        /// for the same roster number.
        /// </summary>
        public string regName { get { return contentsType.ToString(); } }

        public int rosterNo { get; private set; }
        public bool isPositionHighlight { get; private set; }

        public CardInfo destInfo { get; private set; }
        public PlayerBase destPlayer { get { return destInfo.player; } }
        public int destUID { get { return destInfo.uID; } }
        public Roster.SelectCardType destSelType { get { return destInfo.selType; } }

        public bool isDestCard { get { return destInfo.isValid; } }
        public bool isDestChange { get { return (changeType == Roster.ChangeCardType.Dest); } }
        /// <summary>
        /// True while the destination slot is the one that was filled first, as tracked by
        /// SetFirstType.
        /// </summary>
        public bool isDestBlind { get { return firstType == Roster.ChangeCardType.Dest; } }

        public CardInfo srcInfo { get; private set; }
        public PlayerBase srcPlayer { get { return srcInfo.player; } }
        public int srcUID { get { return srcInfo.uID; } }
        public Roster.SelectCardType srcSelType { get { return srcInfo.selType; } }

        public bool isSrcCard { get { return srcInfo.isValid; } }
        public bool isSrcChange { get { return (changeType == Roster.ChangeCardType.Src); } }
        public bool isSrcBlind { get { return firstType == Roster.ChangeCardType.Src; } }

        public Roster.LineupType lineupType
        {
            // Example key for rosterNo 2: the contents type name followed by
            // _TeamManageRoster2_LineupType. A missing key reads as enum value 0.
            get { return (Roster.LineupType)PlayerPrefs.GetInt(string.Format("{0}_TeamManageRoster{1}_LineupType", regName, rosterNo), 0); }
            private set { PlayerPrefs.SetInt(string.Format("{0}_TeamManageRoster{1}_LineupType", regName, rosterNo), (int)value); }
        }
        public bool isPitcherType { get { return (lineupType == Roster.LineupType.Pitcher); } }

        public bool isDH
        {
            // Any stored value other than 0 reads as true; a missing key reads as false.
            get { return ((0 == PlayerPrefs.GetInt(string.Format("{0}_TeamManageRoster{1}_DH", regName, rosterNo), 0)) ? 0 : 1) != 0; }
            private set { PlayerPrefs.SetInt(string.Format("{0}_TeamManageRoster{1}_DH", regName, rosterNo), value ? 1 : 0); }
        }

        public byte btDH
        {
            get { return isDH ? (byte)1 : (byte)0; }
            // Any nonzero byte means DH on. For example, assigning 2 stores 1, and btDH then
            // returns 1.
            set { bool bFlag = ((0 == value) ? 0 : 1) != 0; isDH = bFlag; }
        }

        public int starterPitcher { get; private set; }

        public Roster.PlayerSortType sortType { get; private set; }
        public Roster.PositionFilterType filterType { get; private set; }

        public Roster.ChangeCardType firstType { get; private set; }
        public Roster.ChangeCardType changeType { get; private set; }

        public Roster.StepType stepType { get; private set; }

        public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
        public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }

        public void SetStepType(Roster.StepType type)
        { stepType = type; }
        public void SetLineupType(Roster.LineupType type)
        { lineupType = type; }
        public void SetDHType(bool bDHo)
        { isDH = bDHo; }

        public void SetStarterPitcher(int starter)
        { starterPitcher = starter; }

        public void SetDestInfo(PlayerBase player, Roster.SelectCardType type)
        { destInfo.SetCard(player, type); SetDestChangeType(); SetFirstType(); }
        public void ResetDestInfo()
        { destInfo.Reset(); SetDestChangeType(); SetFirstType(); }
        void SetDestChangeType()
        { changeType = Roster.ChangeCardType.None; if (isSrcCard) { changeType = Roster.ChangeCardType.Dest; } }

        public void SetSrcInfo(PlayerBase player, Roster.SelectCardType type)
        { srcInfo.SetCard(player, type); SetSrcChangeType(); SetFirstType(); }
        public void ResetSrcInfo()
        { srcInfo.Reset(); SetSrcChangeType(); SetFirstType(); }
        void SetSrcChangeType()
        { changeType = Roster.ChangeCardType.None; if (isDestCard) { changeType = Roster.ChangeCardType.Src; } }

        /// <summary>
        /// Clears both slots and the change marker and resets the position filter to pitcher or
        /// batter to match the lineup type. With both slots empty, SetFirstType returns firstType
        /// to None; sortType is kept.
        /// </summary>
        public void ResetCardUID()
        {
            destInfo.Reset(); srcInfo.Reset();
            changeType = Roster.ChangeCardType.None;
            filterType = (isPitcherType ? Roster.PositionFilterType.PosPitcher : Roster.PositionFilterType.PosBatter);
            SetFirstType();
        }

        /// <summary>
        /// Keeps firstType pointing at the slot filled earlier. From None it takes whichever slot
        /// alone is filled, and stays None if both or neither are. Once set, it holds while its
        /// slot stays filled, moves to the other slot when its own empties but the other is filled,
        /// and returns to None when both are empty.
        /// </summary>
        Roster.ChangeCardType SetFirstType()
        {
            if(firstType == Roster.ChangeCardType.None)
            {
                if (isDestCard && !isSrcCard) { firstType = Roster.ChangeCardType.Dest; }
                else if (!isDestCard && isSrcCard) { firstType = Roster.ChangeCardType.Src; }
            }
            else if(firstType == Roster.ChangeCardType.Dest)
            {
                if (!isDestCard) 
                { 
                    if (isSrcCard) { firstType = Roster.ChangeCardType.Src; }
                    else { firstType = Roster.ChangeCardType.None; }
                }
            }
            else
            {
                if (!isSrcCard)
                {
                    if (isDestCard) { firstType = Roster.ChangeCardType.Dest; }
                    else { firstType = Roster.ChangeCardType.None; }
                }
            }
            return firstType;
        }

        Roster.ChangeCardType SetFirstTypeX()
        {
            if (firstType == Roster.ChangeCardType.None)
            {
                if (isDestCard && !isSrcCard) { firstType = Roster.ChangeCardType.Dest; }
                else if (!isDestCard && isSrcCard) { firstType = Roster.ChangeCardType.Src; }
            }
            else
            {
                if (!isDestCard && !isSrcCard) { firstType = Roster.ChangeCardType.None; }
            }
            return firstType;
        }

        public void SetSortType(Roster.PlayerSortType type)
        { sortType = type; }

        public void SetFilterType(Roster.PositionFilterType type)
        { filterType = type; }
    }
}
