/*
 * Hosts a two-step occupation history box that switches between a club history view and a team
 * history view. OpenBox activates the box and calls Apply, which refreshes the toggles, the round
 * label and the frame text, then hands the step stored in setInfo to the state manager. Each
 * view's Enter raises its onEnterEvent, which Init wires to ApplyClubHistory or ApplyTeamHistory,
 * so a view's content is filled from this box when it is entered. setInfo holds the selected step
 * that the toggles, the click handlers and the state change all read.
 */
using UnityEngine;
using System;
using ClubOccupyHistory;

public class ClubOccupyHistoryBoxUI : UIManager
{
    #region UI
    /// <summary>
    /// Two toggles mirror setInfo.stepType; a toggle left unassigned in the inspector is skipped
    /// rather than touched.
    /// </summary>
    [System.Serializable]
    public class StepToggleGroupUI
    {
        [SerializeField] UIToggle toggle_ClubHistory;
        [SerializeField] UIToggle toggle_TeamHistory;

        #region UI Action
        public void Init()
        {
            SetStaticUI();
        }

        /// <summary>
        /// Both toggles are set on every call, so the one matching the current step is turned on
        /// and the other is explicitly turned off.
        /// </summary>
        public void Apply(SetInfo setInfo)
        {
            SetToggle(toggle_ClubHistory, (setInfo.stepType == StepType.ClubHistory));
            SetToggle(toggle_TeamHistory, (setInfo.stepType == StepType.TeamHistory));
        }
        #endregion

        #region Static UI
        void SetStaticUI()
        {   // OutSource: Admin
            if (null != toggle_ClubHistory)
            {
                UIUtil.SetLabel(toggle_ClubHistory.transform, "Label_Name", 970712);
            }
            if (null != toggle_TeamHistory)
            {
                UIUtil.SetLabel(toggle_TeamHistory.transform, "Label_Name", 970713);
            }
        }

        void SetToggle(UIToggle ui, bool bActive)
        {
            if (null != ui)
            {
                ui.Set(bActive);
            }
        }
        #endregion
    }

    [SerializeField] StepToggleGroupUI uiStepGroup;
    [SerializeField] ClubOccupyClubHistoryUI uiClubHistory;
    [SerializeField] ClubOccupyTeamHistoryUI uiTeamHistory;

    // 클럽대전 회차
    [SerializeField] UILabel label_OccupyNo;

    // 닫힘
    [SerializeField] ClubBoxBaseFrameUI uiBoxFrame;
    #endregion

    #region Data
    public TStateManager<ClubOccupyHistory.StepType> stateMgr { get; private set; }
    public SetInfo setInfo { get; private set; }
    #endregion

    #region Action
    public static ClubOccupyHistoryBoxUI OpenBox()
    {
        // ActiveUI is called with true here and with false in CloseBox; Apply runs only when an
        // instance comes back.
        ClubOccupyHistoryBoxUI retBox = MainUI.ActiveUI<ClubOccupyHistoryBoxUI>(UI.ClubOccupyHistoryBoxUI, new UIResc("Club/BoxUI/ClubOccupyHistoryBox/ClubOccupyHistoryBoxUI"), true);

        if (null != retBox)
        {
            retBox.Apply();
        }

        return retBox;
    }

    public static void CloseBox()
    {
        ClubOccupyHistoryBoxUI ui = MainUI.ActiveUI<ClubOccupyHistoryBoxUI>(UI.ClubOccupyHistoryBoxUI, new UIResc("Club/BoxUI/ClubOccupyHistoryBox/ClubOccupyHistoryBoxUI"), false);
        if (null != ui)
        {
            ui.Close();
        }
    }

    public override void Init()
    {
        // setInfo is replaced on every Init, so the selected step falls back to the default
        // StepType value.
        setInfo = new SetInfo();

        NewBases(2);
        base.Init();

        // Each view is registered under the integer value of its StepType.
        Active<ClubOccupyTeamHistoryUI>((int)StepType.TeamHistory, new UIResc(uiTeamHistory));
        Active<ClubOccupyClubHistoryUI>((int)StepType.ClubHistory, new UIResc(uiClubHistory));

        // Both views start hidden until a state change selects one.
        SetActiveAll(false);

        if (null != uiStepGroup)
        {
            uiStepGroup.Init();
        }

        if (null != uiClubHistory)
        {
            // Entering a view calls back into this box, which is how each view gets its content.
            uiClubHistory.onEnterEvent = ApplyClubHistory;
        }

        if (null != uiTeamHistory)
        {
            uiTeamHistory.onEnterEvent = ApplyTeamHistory;
        }

        // Maps each StepType to its view; ChangeStepState switches between them through this
        // manager.
        stateMgr = new TStateManager<StepType>();
        if (null != stateMgr)
        {
            stateMgr.Initialize();
            stateMgr.Add(StepType.TeamHistory, uiTeamHistory);
            stateMgr.Add(StepType.ClubHistory, uiClubHistory);
        }
    }

    public override void Clear()
    {
        // Each assigned child view is cleared first, then the box itself.
        if (null != uiTeamHistory)
        {
            uiTeamHistory.Clear();
        }

        if (null != uiClubHistory)
        {
            uiClubHistory.Clear();
        }

        base.Clear();
    }

    /// <summary>
    /// Closing through Shuts plays the cancel sound, hides the box and always returns true.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();
        return true;
    }
    #endregion

    #region Action
    public void ChangeStepState(StepType selStepType)
    {
        // The step is stored before the state change, so setInfo already names the new step when
        // the entered view's callback reads it.
        setInfo.SetStepType(selStepType);
        stateMgr.ChangeState(selStepType, true);
    }

    public void OnClose()
    {
        SetActive(false);
    }

    public void Apply()
    {
        // Toggles are refreshed here and again in the step callbacks, both times from setInfo.
        uiStepGroup.Apply(setInfo);

        // 클럽대전 회차
        int occupyNo = 32;
        // For example, 32 is shown as "클럽대전 32회".
        SetClubOccupyNo(occupyNo);

        SetBoxFrame();

        // Re-enters the stored step, which is how a click that only changed setInfo reaches the
        // matching view.
        ChangeStepState(setInfo.stepType);
    }

    void ApplyClubHistory()
    {
        uiStepGroup.Apply(setInfo);

        uiClubHistory.Apply();

        // Shows a notice for 1.5 seconds after the club view is filled.
        MessageUI.Active("'클럽 기록' 중비 중", 1.5f);
    }

    void ApplyTeamHistory()
    {
        uiStepGroup.Apply(setInfo);

        if (null != uiTeamHistory)
        {
            uiTeamHistory.Apply();
        }

        MessageUI.Active("'내 팀 기록' 중비 중", 1.5f);
    }
    #endregion

    #region Static UI
    void SetBoxFrame()
    {   // OutSource: Admin
        if (null != uiBoxFrame)
        {
            uiBoxFrame.SetTitle(970714);
            uiBoxFrame.SetOKButtonName(970330);
            uiBoxFrame.SetCancelButtonName(900082);
        }
    }

    void SetClubOccupyNo(int occupyNo)
    {
        string occupyNoDesc = string.Format("클럽대전 {0}회", occupyNo);
        UIUtil.SetLabel(label_OccupyNo, occupyNoDesc);
    }
    #endregion

    #region Event
    public void Close()
    {
    }

    /// <summary>
    /// Both handlers only set the step and then re-run the whole Apply, so the round label and
    /// frame text are rewritten on every tab click.
    /// </summary>
    public void OnClickClubHisotory()
    {
        setInfo.SetStepType(StepType.ClubHistory);
        Apply();
    }

    public void OnClickTeamHisotory()
    {
        setInfo.SetStepType(StepType.TeamHistory);
        Apply();
    }
    #endregion
}

namespace ClubOccupyHistory
{
    /// <summary>
    /// Per-box selection state: stepType and historyTabType change only through their setter
    /// methods, while pageIndex is a public field that starts at 0.
    /// </summary>
    public class SetInfo
    {
        #region History Data
        public StepType stepType { get; private set; }
        public ClubHistoryTabType historyTabType { get; private set; }
        #endregion

        public int pageIndex = 0;

        public void SetHistoryTab(ClubHistoryTabType type)
        {
            historyTabType = type;
        }

        public void SetStepType(StepType type)
        {
            this.stepType = type;
        }
    }
}
