/*
 * Hosts a dialog with a ranking tab and a record tab under a shared header panel that switches
 * between them. The static openers fetch the box through MainUI.ActiveUI, show it, and then fill
 * it from either a user rank list or the VersusManager info for a mode. RefreshTeamRank later
 * refills the ranking tab using the mode stored by that earlier fill. Init wires the header and
 * ranking-tab callbacks back into this class. The class mostly forwards those clicks outward
 * through its public delegates rather than loading data itself.
 */
using System;
using UnityEngine;

/// <summary>
/// 스카우트 히스토리 박스
/// </summary>
public class VersusHistoryBoxUI : UIBase
{
    //================================================================
    // Delegate
    public delegate void dgOnModeType(Versus.eModeType eMode);
    public delegate void dgOnIndexEvent(int index);
    public delegate void dgOnPlayType(Match.PlayType eMode, bool bVsReward = false);
    public delegate void dgOnRankChange(Match.PlayType eMode, Versus.eRankType eRank, int pageNum);

    /// <summary>
    /// Raised when a ranking sub-tab is clicked. It carries the stored mode cast to Match.PlayType,
    /// the rank type converted from the tab value, and that same tab value as the page number.
    /// </summary>
    public dgOnRankChange onChangeRankTab;
    public dgOnPlayType onChangeClubTag;
    /// <summary>
    /// Raised with the current mode when the header's record tab is clicked. The box does not
    /// switch tabs by itself in that case; OpenRecord is the shown path that selects the record
    /// tab.
    /// </summary>
    public dgOnModeType onClickHistory;
    /// <summary>
    /// Receives the user key and byte passed up from the ranking tab's lineup button, unchanged.
    /// </summary>
    public Action<int, byte> onLineupView;

    //----------------------------------------------------------------

    //	Enum
    //----------------------------------------------------------------
    public Versus.eModeType modeType { get; private set; }

    public int pageNum { get; private set; }
    public enum eTabType
    {
        RankTab = 0,
        RecordTab
    }
    /// <summary>
    /// Written only by OnSelectToggle, so it reflects the last tab shown, not the last tab clicked.
    /// </summary>
    public eTabType selectTab { get; private set; }
    //----------------------------------------------------------------

    //	Ref
    //----------------------------------------------------------------
    public VersusManager versusMgr
    {
        // Resolved on every access instead of cached, so each call sees whatever instance the
        // singleton holds at that moment.
        get { return Singleton<VersusManager>.Inst; }
    }
    public DataGlobalProtocol globalProtocol
    {
        get { return Singleton<DataGlobalProtocol>.Inst; }
    }
    //----------------------------------------------------------------

    //	Field
    //----------------------------------------------------------------
    #region Field
    [SerializeField]
    private HistoryCommonInfoUI uiCommonInfo = null;      // 공통 정보 TAB

    [SerializeField]
    private HistoryRankTabUI uiRankTab = null;            // 등급 TAB

    [SerializeField]
    private HistoryRecordTabUI uiRecordTab = null;        // 기록 TAB

    // Box_Frame Component
    private BoxBaseFrameUI uiBoxFrame = null;
    #endregion

    //----------------------------------------------------------------

    public static VersusHistoryBoxUI OpenRank(Versus.UserRankList vsUserRankList, Versus.eRankKind eKind)
    {
        VersusHistoryBoxUI ui = MainUI.ActiveUI<VersusHistoryBoxUI>(UI.VersusHistoryBox
            , new UIResc("Versus/VersusHistoryBoxUI"), false, false);

        // ActiveUI can yield null, in which case nothing is opened or filled and null is returned
        // to the caller.
        if (ui != null)
        {
            ui.Open();
            // The box is activated before it is filled. Apply also stores the mode that
            // RefreshTeamRank and the tab events read later.
            ui.Apply(vsUserRankList, eTabType.RankTab, eKind);
        }
        return ui;
    }
    public static VersusHistoryBoxUI OpenRecord(Versus.eModeType _modeType)
    {
        VersusHistoryBoxUI ui = MainUI.ActiveUI<VersusHistoryBoxUI>(UI.VersusHistoryBox
            , new UIResc("Versus/VersusHistoryBoxUI"), false, false);

        if (ui != null)
        {
            ui.Open();
            ui.ApplyHistory(_modeType);
        }
        return ui;
    }

    public static void CloseDialog()
    {
        // Close plays the cancel sound as well as hiding the box.
        VersusHistoryBoxUI ui = MainUI.ActiveUI<VersusHistoryBoxUI>(UI.VersusHistoryBox
            , new UIResc("Versus/VersusHistoryBoxUI"), false, false);

        if (ui != null)
            ui.Close();
    }
    public static void RefreshTeamRank(Versus.TeamRankList rankInfos, int myTeamID)
    {
        // Unlike the openers, this passes true as the first flag, and it never calls Open. It only
        // refills the ranking tab if a box comes back.
        VersusHistoryBoxUI ui = MainUI.ActiveUI<VersusHistoryBoxUI>(UI.VersusHistoryBox
            , new UIResc("Versus/VersusHistoryBoxUI"), true, false);

        if (ui != null)
        {
            // Uses modeType from the last Apply or ApplyHistory. Before either has run, this is
            // the enum's default value.
            ui.uiRankTab.Apply(ui.versusMgr.GetVersusInfo(ui.modeType), rankInfos, myTeamID);
        }
    }

    #region Base

    //----------------------------------------------------------------
    //	Init
    //	UI 초기화.
    //----------------------------------------------------------------
    public override void Init()
    {
        base.Init();

        // The frame is looked up on the same GameObject. SetTitle skips writing the title when it
        // is absent.
        uiBoxFrame = gameObject.GetComponent<BoxBaseFrameUI>();
        if (uiBoxFrame != null)
        {
        }

        if (uiCommonInfo != null)
        {
            uiCommonInfo.Init();
            // Header tab clicks go through OnChangeTab, which treats the record tab differently
            // from the rank tab.
            uiCommonInfo.onTabChange = OnChangeTab;
        }
        if (uiRankTab != null)
        {
            uiRankTab.Init();
            uiRankTab.onChangeRankTab = OnClickChangeRankTag;
            uiRankTab.onLineupView = OnClickLineupView;
        }
        if (uiRecordTab != null)
        {
            uiRecordTab.Init();
        }
    }
    //----------------------------------------------------------------
    //	Clear
    //	UI 정리 후 종료.
    //----------------------------------------------------------------
    public override void Clear()
    {
        base.Clear();
    }
    //----------------------------------------------------------------

    //-----------------------------------------------------------------
    //	Shuts
    //	UI 닫기 메세지 처리.
    //-----------------------------------------------------------------
    public override bool Shuts()
    {
        // Same visible effect as Close: the cancel sound plays, then the box is hidden.
        AppSound.PlayUISound(UIEffectSound.Cancel);

        OnClose();

        return true;
    }
    public void OnClose()
    {
        SetActive(false);
    }

    #endregion //Base

    #region ApplyUI
    /// <summary>
    /// Requires uiCommonInfo and uiRankTab to be assigned, because neither is null-checked here.
    /// The mode comes from the rank list itself, not from a parameter.
    /// </summary>
    public void Apply(Versus.UserRankList vsUserRankList, eTabType eTab, Versus.eRankKind eKind)
    {
        modeType = vsUserRankList.modeType;
        pageNum = pageNum;

        // Sets selectTab, leaves only the chosen tab's panel active and syncs the header toggle,
        // all before the panels are filled.
        OnSelectToggle(eTab);
        SetTitle(modeType);

        uiCommonInfo.Apply(modeType);

        // Rank
        uiRankTab.Apply(eKind, vsUserRankList);
        return;
    }

    /// <summary>
    /// Only asks the header panel to select the record tab. The tab panels and selectTab are not
    /// touched here.
    /// </summary>
    public void ApplyRecord()
    {
        uiCommonInfo.OnSelectToggle(eTabType.RecordTab);
    }

    private void ApplyHistory(Versus.eModeType _modeType)
    {
        modeType = _modeType;

        OnSelectToggle(eTabType.RecordTab);
        SetTitle(modeType);

        uiCommonInfo.Apply(modeType);

        // Record
        uiRecordTab.Apply(versusMgr.GetVersusInfo(modeType));
        return;
    }

    private void SetTitle(Versus.eModeType eType)
    {
        // Modes other than Simulation and Action leave the ID at 0.
        int nTitleStringID = 0;
        switch (eType)
        {
            case Versus.eModeType.Simulation:
                {
                    nTitleStringID = 912012;
                }
                break;
            case Versus.eModeType.Action:
                {
                    nTitleStringID = 912013;
                }
                break;
        }

        if (uiBoxFrame != null)
            uiBoxFrame.Title.text = Manage.Utility.GetString(nTitleStringID);
    }
    #endregion ApplyUI

    #region EventFunc
    private void OnChangeTab(eTabType eTab)
    {
        // A record-tab click does not toggle here; it only notifies onClickHistory. Every other
        // tab is shown at once.
        if (eTab == eTabType.RecordTab)
        {
            if (onClickHistory != null)
                onClickHistory(modeType);
        }

        else
            OnSelectToggle(eTab);
    }

    private void ChangeTabUI(eTabType eTab)
    {
        // Exactly one panel stays active. For example, RankTab shows uiRankTab and hides
        // uiRecordTab.
        uiRankTab.SetActive(eTabType.RankTab == eTab);
        uiRecordTab.SetActive(eTabType.RecordTab == eTab);
    }

    public void OnSelectToggle(eTabType eTab)
    {
        selectTab = eTab;
        ChangeTabUI(eTab);

        if (uiCommonInfo != null)
            uiCommonInfo.SetToggleUI(eTab);
    }

    public void OnClickChangeRankTag(int changePage)
    {
        // The int is an eRankKind value cast to int by the tab strip, so casting it back recovers
        // the kind.
        Versus.eRankType changeRankType = Versus.Utility.ConvertToRankType((Versus.eRankKind)changePage);

        if (onChangeRankTab != null)
            onChangeRankTab((Match.PlayType)modeType, changeRankType, changePage);
    }

    private void OnClickLineupView(int userKey, byte userDevision)
    {
        if (onLineupView != null)
        {
            onLineupView(userKey, userDevision);
        }
    }
    #endregion EventFunc

    #region OnClick
    /// <summary>
    /// Unlike Close, opening plays no sound.
    /// </summary>
    public void Open()
    {
        SetActive(true);
    }

    public void Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    /// <summary>
    /// Button hook for the close control; it plays the same cancel sound as Close.
    /// </summary>
    public void OnClickClose()
    {
        Close();
    }
    #endregion OnClick

}
