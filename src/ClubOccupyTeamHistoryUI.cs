/*
 * Shows a team's history under three tabs, match history, pitcher records and batter records, each
 * backed by its own content view. Init hides all three views, registers them in a TStateManager
 * keyed by TabType, gives each tab header its type and then selects History. Tab clicks go through
 * OnChangeHistoryTab, which changes the state and then recolours every tab header from
 * stateMgr.currentState; Apply repeats only that recolouring. The panel itself is an IState whose
 * Enter shows it and raises onEnterEvent and whose Exit hides it.
 */
using UnityEngine;

public class ClubOccupyTeamHistoryUI : UIBase, IState
{
    #region Event Handler
    public dgOnUIEvent onEnterEvent;
    #endregion

    #region UI
    /// <summary>
    /// Max is not registered as a state and has no tab caption.
    /// </summary>
    public enum TabType
    {
        History,
        Pitcher,
        Batter,
        Max,
    }

    /// <summary>
    /// tabType is the tab this header stands for; the type passed to Apply is the currently
    /// selected tab, and the two are compared to choose colours.
    /// </summary>
    [System.Serializable]
    public class TeamHistoryTabUI
    {
        [SerializeField] TabType tabType;
        [SerializeField] UILabel label_TabName;
        [SerializeField] UISprite sprite_TabBG;

        // Action
        public void Apply(TabType tabType)
        {
            SetName(tabType);
            SetBG(tabType);
        }

        public void SetType(TabType type)
        {
            tabType = type;
        }

        void SetName(TabType currType)
        {
            UIUtil.SetLabel(label_TabName, GetName());
            // The selected tab's caption uses colour entry 21 and every other tab uses entry 10;
            // with Pitcher selected, only the Pitcher caption gets entry 21.
            UIUtil.SetColor(label_TabName, (currType != tabType) ? ContentsColorTBL.GetColor(10) : ContentsColorTBL.GetColor(21));
        }

        string GetName()
        {   // OutSource: Admin
            switch (tabType)
            {
                case TabType.History: return Manage.Utility.GetString(970716);
                case TabType.Pitcher: return Manage.Utility.GetString(970717);
                case TabType.Batter: return Manage.Utility.GetString(970718);
            }

            // Max or any other value gives an empty caption.
            return string.Empty;
        }

        void SetBG(TabType currType)
        {
            // The background follows the same rule, with entry 7 for the selected tab and entry 4
            // otherwise.
            UIUtil.SetColor(sprite_TabBG, (currType != tabType) ? ContentsColorTBL.GetColor(4) : ContentsColorTBL.GetColor(7));
        }
    }

    // Team Info
    [SerializeField] UILabel label_clubName;
    [SerializeField] UILabel label_Rank;
    [SerializeField] UILabel label_teamName;

    // TabGroup
    [SerializeField] TeamHistoryTabUI[] uiTab;

    // Content
    [SerializeField] ClubOccupyMyHistoryInfoUI uiHistoryTeamInfo;
    [SerializeField] ClubOccupyPitcherInfoUI uiHistoryRecordPitcherrInfo;
    [SerializeField] ClubOccupyBatterInfoUI uiHistoryRecordBatterInfo;
    #endregion

    #region State
    public TStateManager<TabType> stateMgr {get; private set;}
    #endregion

    #region Action From State
    public void Enter()
    {
        SetActive(true);

        if (null != onEnterEvent)
            onEnterEvent();
    }

    public void Execute()
    {
    }

    public void Exit()
    {
        SetActive(false);
    }
    #endregion

    #region Action
    public override void Init()
    {
        base.Init();

        // All content views start hidden, and only the state change at the end of Init shows one.
        SetActiveAll(false);

        // State
        stateMgr = new TStateManager<TabType>();
        if (null != stateMgr)
        {
            stateMgr.Initialize();
            stateMgr.Add(TabType.History, uiHistoryTeamInfo);
            stateMgr.Add(TabType.Pitcher, uiHistoryRecordPitcherrInfo);
            // The Batter state is mapped to the batter view.
            stateMgr.Add(TabType.Batter, uiHistoryRecordBatterInfo);
        }

        // Tab UI Init
        if (null != uiTab)
        {
            int i = 0;
            // Needs at least three tab entries, which take History, Pitcher and Batter in that
            // order; any further entries keep their inspector type.
            uiTab[i++].SetType(TabType.History);
            uiTab[i++].SetType(TabType.Pitcher);
            uiTab[i++].SetType(TabType.Batter);
        }

        // Selecting History last makes it the starting tab and colours the headers to match.
        OnChangeHistoryTab(TabType.History);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        // Only tab colours are refreshed; the content views are not changed here.
        ApplyTabUI();
    }

    public void Adjust()
    {
    }
    #endregion

    #region Tab Action
    void ApplyTabUI()
    {
        if (null != uiTab && 0 < uiTab.Length)
        {
            foreach(TeamHistoryTabUI ui in uiTab)
            {
                // Reads stateMgr.currentState, so Init must have created the state manager before
                // Apply or any tab click runs.
                ui.Apply(stateMgr.currentState);
            }
        }
    }
    #endregion

    #region Action
    void SetStaticUI()
    {   // OutSource: Admin
        UIUtil.SetLabel(transform, "Label_PointDesc", 970615, ContentsColorTBL.GetColor(10));
        UIUtil.SetLabel(transform, "Label_TogMatchRecord", 970616, ContentsColorTBL.GetColor(10));
        UIUtil.SetLabel(transform, "Label_TogPitcherRecord", 970617, ContentsColorTBL.GetColor(10));
        UIUtil.SetLabel(transform, "Label_TogBatterRecord", 970618, ContentsColorTBL.GetColor(10));
    }

    /// <summary>
    /// All three views are touched without null checks, so each must be assigned in the inspector.
    /// </summary>
    void SetActiveAll (bool bActive)
    {
        uiHistoryTeamInfo.SetActive(bActive);
        uiHistoryRecordPitcherrInfo.SetActive(bActive);
        uiHistoryRecordBatterInfo.SetActive(bActive);
    }
    #endregion

    #region Event
    public void OnClickHistoryRecord()
    {
        OnChangeHistoryTab(TabType.History);
    }

    public void OnClickPitcherRecord()
    {
        OnChangeHistoryTab(TabType.Pitcher);
    }

    public void OnClickBatterRecord()
    {
        OnChangeHistoryTab(TabType.Batter);
    }

    void OnChangeHistoryTab(TabType type)
    {
        // The state changes first so that ApplyTabUI reads the new current state; in the other
        // order the previous tab would be coloured as selected.
        stateMgr.ChangeState(type);
        ApplyTabUI();
    }
    #endregion
}
