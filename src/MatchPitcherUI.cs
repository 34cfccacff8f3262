/*
 * Builds and runs the pitcher's input screen during a match. Init loads ten child UIs into fixed
 * slots and wires the joystick, gauge and control-button callbacks to this class. Children that
 * implement IGameStateUI are registered so that game-state events reach them. A pitch moves
 * through three steps kept in pitchStep: PitchSelect, where the stick picks a pitch type;
 * CourseSelect, where the stick moves the aim point; and Pitching, started by pressing the pitch
 * button. Releasing that button sends the aim, type, release result and gauge values to the game
 * interface. Catcher-lead mode takes a computed pitch and aim and goes straight to CourseSelect.
 */
using Match;
using UnityEngine;

public class MatchPitcherUI : UIManager, IGameStateUI
{
    /// <summary>
    /// Slot indices passed to Active. Max equals the number of entries, which matches the
    /// NewBases(10) call in Init.
    /// </summary>
    enum MatchUI
    {
        Joystick,
        StrikeZone,
        ControlButton,
        PitchSelecter,
        PitchingPoint,
        PitchingGauge,
        BallPicker,
        FormShift,
        StaminaMessage,
        FailTutorial,

        Max,
    }

    [HideInInspector]
    public MatchJoystickUI joystickUI { get; private set; }
    [HideInInspector]
    public MatchStrikeZoneUI strikeZoneUI { get; private set; }
    [HideInInspector]
    public MatchControlButtonUI controlButtonUI { get; private set; }
    [HideInInspector]
    public MatchPitchSelecterUI pitchSelecterUI { get; private set; }
    [HideInInspector]
    public MatchPitchGaugeUI pitchGaugeUI { get; private set; }
    [HideInInspector]
    public MatchPitchPointUI pitchPointUI { get; private set; }
    [HideInInspector]
    public MatchBallPickerUI ballPickerUI { get; private set; }
    [HideInInspector]
    public GameFormShiftUI formShiftUI { get; private set; }
    [HideInInspector]
    public GameStaminaMessageUI staminaMsgUI { get; private set; }
    [HideInInspector]
    public GameFailTutorialUI failTutorialUI { get; private set; }
    
    /// <summary>
    /// The three buttons are indices into the control-button container: 0 is pitch, 1 is balls and
    /// 2 is catcher lead. Each accessor returns null until Init has loaded controlButtonUI.
    /// </summary>
    public MatchControlButtonItem button_Pitch
    {
        get { return controlButtonUI != null ? controlButtonUI[0] : null; }
    }
    public MatchControlButtonItem button_Balls
    {
        get { return controlButtonUI != null ? controlButtonUI[1] : null; }
    }
    public MatchControlButtonItem button_CatcherLead
    {
        get { return controlButtonUI != null ? controlButtonUI[2] : null; }
    }

    /// <summary>
    /// Holds the child UIs that implement IGameStateUI, and OnEnter, OnUpdate and OnExit forward to
    /// it. Clear sets it to null, so every forwarding method checks for null first.
    /// </summary>
    private GameStateUI stateUIs { get; set; }
    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    private GameInterface gameInterface { get { return gameMgr.gameInterface; } }
    /// <summary>
    /// Reads the value from the game manager but writes it to the saved play option, so the getter
    /// and the setter use different sources.
    /// </summary>
    private bool isCatcherLead 
    {
        get { return gameMgr.isCatcherLead; }
        set { GameSetting.UpdateSetting(SettingType.PlayOptionCatcherLead, value); }
    }
    private enum PitchStep
    {
        PitchSelect,
        CourseSelect,
        Pitching
    }
    /// <summary>
    /// Current step of the pitch flow. It changes only through ChangeStep, which also shows and
    /// hides the widgets for that step.
    /// </summary>
    private PitchStep pitchStep;
    /// <summary>
    /// Max means no pitch has been chosen yet. The value is set from the selector on stick release,
    /// or by the catcher-lead calculation.
    /// </summary>
    private PitchType pitchType = PitchType.Max;
    private int pitchAndStealStep;

    public override void Init()
    {
        // stateUIs must exist before the LoadUI calls so that each loaded child can be registered
        // in it.
        stateUIs = new GameStateUI();
        NewBases(10);
        base.Init();

        // Every later use of these fields checks for null, so a child that fails to load only
        // disables its own part of the flow.
        joystickUI = LoadUI<MatchJoystickUI>(MatchUI.Joystick, "JoystickUI");
        strikeZoneUI = LoadUI<MatchStrikeZoneUI>(MatchUI.StrikeZone, "StrikeZoneUI");
        controlButtonUI = LoadUI<MatchControlButtonUI>(MatchUI.ControlButton, "ControlButtonUI");
        pitchSelecterUI = LoadUI<MatchPitchSelecterUI>(MatchUI.PitchSelecter, "PitchSelecterUI");
        pitchPointUI = LoadUI<MatchPitchPointUI>(MatchUI.PitchingPoint, "PitchPointUI");
        pitchGaugeUI = LoadUI<MatchPitchGaugeUI>(MatchUI.PitchingGauge, "PitchGaugeUI");
        ballPickerUI = LoadUI<MatchBallPickerUI>(MatchUI.BallPicker, "BallPickerUI");
        formShiftUI = LoadUI<GameFormShiftUI>(MatchUI.FormShift, "FormShiftUI");
        staminaMsgUI = LoadUI<GameStaminaMessageUI>(MatchUI.StaminaMessage, "StaminaMessageUI");
        failTutorialUI = LoadUI<GameFailTutorialUI>(MatchUI.FailTutorial, "FailTutorialUI");

        if (joystickUI != null)
        {
            joystickUI.onBeginEvent = OnPressStick;
            joystickUI.onMoveEvent = OnDragStick;
            joystickUI.onEndEvent = OnReleseStick;
        }

        if (pitchGaugeUI != null)
        {
            pitchGaugeUI.onFinish = OnPitch;
        }

        if (button_Pitch != null)
        {
            button_Pitch.onPress = OnPressPitching;
            button_Pitch.onRelease = OnReleasePitching;
            button_Pitch.onActive = SetActive_ButtonPitch;
            button_Pitch.SetLabel(910029);
            // The pitch button stays hidden until EnterCourseSelect shows it.
            button_Pitch.SetActive(false);
        }
        if (button_Balls != null)
        {
            button_Balls.onClick = OnBalls;
            button_Balls.onActive = SetActive_ButtonBalls;
            button_Balls.SetLabel(910027);
        }
        if (button_CatcherLead != null)
        {
            // The order matters: onClick first flips the saved flag, then OnCatcherLead applies
            // it, because OnCatcherLead reads isCatcherLead.
            button_CatcherLead.onClick = OnSetCatcherLead;
            button_CatcherLead.onClick += OnCatcherLead;
            button_CatcherLead.onActive = SetActive_ButtonCatcherLead;
            button_CatcherLead.SetLabel(910028);
            // Applies the saved catcher-lead mode once at start-up. Nothing happens if the pitch
            // point or the selector failed to load.
            OnCatcherLead();
        }
        
        // Everything starts hidden. OnEnter later shows the screen through SetActive(state).
        SetActiveAll(false);
    }

    public override void Clear()
    {
        joystickUI = null;
        strikeZoneUI = null;
        controlButtonUI = null;
        pitchSelecterUI = null;
        pitchGaugeUI = null;
        pitchPointUI = null;
        ballPickerUI = null;
        formShiftUI = null;

        stateUIs.Clear();
        stateUIs = null;
        
        base.Clear();
    }

    public void Update()
    {
        if (joystickUI != null)
        {
            joystickUI.Refresh();
        }
    }

    /// <summary>
    /// Creates the UI in the given slot from the resource path. If the created object carries an
    /// IGameStateUI component, it is added to stateUIs. The result may be null.
    /// </summary>
    private T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        var result = Active<T>((int)type, new UIResc(path));
        if (stateUIs != null)
        {
            var stateUI = result != null ? result.GetComponent<IGameStateUI>() : null;
            if (stateUI != null)
            {
                stateUIs.Add(stateUI);
            }
        }
        return result;
    }

    /// <summary>
    /// Pressing the stick hides the catcher-lead button until release. In PitchSelect the stick
    /// direction highlights a pitch; in CourseSelect the stick offset moves the aim point. Stick
    /// input changes nothing during Pitching.
    /// </summary>
    public void OnPressStick(Joystick_N.Result result)
    {
        if (joystickUI != null)
        {
            joystickUI.MoveStick((Vector3)result.deltaPosition);
        }

        if (button_CatcherLead != null)
        {
            UIUtil.SetActive(button_CatcherLead, false);
        }

        switch (pitchStep)
        {
            case PitchStep.PitchSelect:
                OnSelectPitch(result.direction);
                break;
            case PitchStep.CourseSelect:
                if (pitchPointUI != null)
                {
                    pitchPointUI.Refresh(result.deltaPosition);
                }
                break;
        }            
    }

    public void OnDragStick(Joystick_N.Result result)
    {
        if (joystickUI != null)
        {
            joystickUI.MoveStick((Vector3)result.deltaPosition);
        }
            
        switch (pitchStep)
        {
            case PitchStep.PitchSelect:
                OnSelectPitch(result.direction);
                break;
            case PitchStep.CourseSelect:
                if (pitchPointUI != null)
                {
                    pitchPointUI.Refresh(result.deltaPosition);
                }
                break;
        }
    }

    /// <summary>
    /// On release, the catcher-lead button returns only if the state is PitchAndSteal. A release
    /// during PitchSelect commits the highlighted pitch (Pitch1 if there is no selector) and moves
    /// to CourseSelect.
    /// </summary>
    public void OnReleseStick(Joystick_N.Result result)
    {
        if (button_CatcherLead != null)
        {
            var state = gameMgr.GetGameState();
            UIUtil.SetActive(button_CatcherLead, state == StateType.PitchAndSteal);
        }

        switch (pitchStep)
        {
            case PitchStep.PitchSelect:
                pitchType = pitchSelecterUI != null ? pitchSelecterUI.selectType : PitchType.Pitch1;
                ChangeStep(PitchStep.CourseSelect);
                if (joystickUI != null)
                {
                    // Turned off for course selection, then the stick is re-centred by hand.
                    // OnEnter turns it back on when a new PitchSelect begins without catcher lead.
                    joystickUI.isReleaseReset = false;
                    joystickUI.MoveStick(Vector3.zero);
                }
                break;
            case PitchStep.CourseSelect:
                break;
        }
    }

    public void OnSelectPitch(StickDirections direction)
    {
        if (pitchSelecterUI != null)
        {
            pitchSelecterUI.OnSeletected(direction);
        }
    }

    /// <summary>
    /// The step change runs EnterPitchStart before the game interface is told that the pitch has
    /// started.
    /// </summary>
    public void OnPressPitching()
    {
        ChangeStep(PitchStep.Pitching);
        gameInterface.OnPitchStart();
    }

    /// <summary>
    /// The gauge is stopped first so that its release result and values are fixed before OnPitch
    /// reads them.
    /// </summary>
    public void OnReleasePitching()
    {
        if (pitchGaugeUI != null)
        {
            pitchGaugeUI.OnStop();
        }                
        OnPitch();        
    }

    /// <summary>
    /// Also used as the gauge's onFinish callback. Any missing child is replaced by a default:
    /// strike-zone centre for the aim, Pitch1 for the type, Fail for the release, and 1 for both
    /// value and speed.
    /// </summary>
    private void OnPitch()
    {
        var pitchingPos = pitchPointUI != null ? (Vector2)pitchPointUI.pitchingPosition : Utility.strikeZoneCenter;
        var type = pitchSelecterUI != null ? pitchSelecterUI.selectType : PitchType.Pitch1;
        var release = pitchGaugeUI != null ? pitchGaugeUI.pitchRelease : PitchRelease.Fail;
        var value = pitchGaugeUI != null ? pitchGaugeUI.pitchValue : 1f;
        var speed = pitchGaugeUI != null ? pitchGaugeUI.curValue : 1f;
        gameInterface.OnPitch(pitchingPos, type, release, value, speed);
    }

    /// <summary>
    /// Hides the joystick and gauge and sends the request to the game interface. It then enters
    /// Pitching, which ignores further stick input.
    /// </summary>
    private void OnBalls()
    {
        if (joystickUI != null)
        {
            joystickUI.SetEnable(false);
            joystickUI.SetActive(false);
        }
        if (pitchGaugeUI != null)
        {
            pitchGaugeUI.SetActive(false);
        }
        gameInterface.OnBallsThrow();

        ChangeStep(PitchStep.Pitching);
    }

    public void SetCatcherLead(bool blead)
    {
        isCatcherLead = blead;
        OnCatcherLead();
    }

    /// <summary>
    /// XOR with true flips the saved flag.
    /// </summary>
    private void OnSetCatcherLead()
    {
        const bool on = true;
        isCatcherLead ^= on;
    }

    /// <summary>
    /// When catcher lead is off, this clears the lead marker, re-centres the aim and returns to
    /// PitchSelect. When it is on, Utility.CalcCatcherLead supplies the pitch type and position,
    /// the pitch point and selector show them, and the step becomes CourseSelect. If that
    /// calculation fails, the method returns without changing step or re-centring the stick.
    /// </summary>
    private void OnCatcherLead()
    {
        if (pitchPointUI == null || pitchSelecterUI == null)
        {
            return;
        }

        if (button_CatcherLead != null)
        {
            button_CatcherLead.SetSprite(!isCatcherLead ? "IN_BTN_1_1" : "IN_BTN_1_2");
        }

        if (!isCatcherLead)
        {            
            pitchPointUI.SetCatcherLeadActive(false);
            pitchPointUI.Refresh(Vector3.zero);
            ChangeStep(PitchStep.PitchSelect);
        }
        else
        {
            pitchType = PitchType.Max;
            var result = Vector3.zero;
            if (!Match.Utility.CalcCatcherLead(out pitchType, out result))
            {
                return;
            }
            pitchPointUI.SetCatcherLead(pitchType, result);
            pitchSelecterUI.SetCatcherLead(pitchType);
            ChangeStep(PitchStep.CourseSelect);
        }

        if (joystickUI != null)
        {
            joystickUI.MoveStick(Vector3.zero);
        }
    }

    /// <summary>
    /// The only place steps change. It stores the new step, then runs that step's enter method,
    /// which sets which widgets are visible.
    /// </summary>
    private void ChangeStep(PitchStep curStep)
    {
        pitchStep = curStep;
        switch (pitchStep)
        {
        case PitchStep.PitchSelect:
            EnterPitchSelect();
            break;
        case PitchStep.CourseSelect:
            EnterCourseSelect();
            break;
        case PitchStep.Pitching:
            EnterPitchStart();        
            break;
        }
    }

    /// <summary>
    /// Resets the selector for a new choice and hides the aim, strike zone, gauge and pitch button.
    /// </summary>
    private void EnterPitchSelect()
    {
        if (pitchSelecterUI != null)
        {
            pitchSelecterUI.Reset();
        }
        if (pitchPointUI != null)
        {
            pitchPointUI.SetActive(false);
        }
        if (strikeZoneUI != null)
        {
            strikeZoneUI.SetActive(false);
        }
        if (pitchGaugeUI != null)
        {
            pitchGaugeUI.SetActive(false);
        }
        if (button_Pitch != null)
        {
            button_Pitch.SetActive(false);
        }
    }

    /// <summary>
    /// Locks the selector on the chosen pitch, passes the type to the pitch point, and shows the
    /// aim, zone, gauge and pitch button.
    /// </summary>
    private void EnterCourseSelect()
    {
        if (pitchSelecterUI != null)
        {
            pitchSelecterUI.SetLock();
            pitchSelecterUI.ChangeStep();
        }
        if (pitchPointUI != null)
        {
            pitchPointUI.SetActive(true);
            pitchPointUI.OnSelectedPitchType(pitchType);
        }
        if (strikeZoneUI != null)
        {
            strikeZoneUI.SetActive(true);
        }
        if (pitchGaugeUI != null)
        {
            pitchGaugeUI.SetActive(true);
        }
        if (button_Pitch != null)
        {
            button_Pitch.SetActive(true);
        }
    }

    private void EnterPitchStart()
    {
        if (joystickUI != null)
        {
            joystickUI.SetEnable(false);
        }
        if (pitchGaugeUI != null)
        {
            pitchGaugeUI.OnStart();
        }
        if (pitchPointUI != null)
        {
            pitchPointUI.OnPitch();
        }
    }

    #region IGameStateUI Members

    /// <summary>
    /// After a camera change, the widgets anchored to the screen recompute their positions.
    /// </summary>
    public void OnCamChange(params object[] args)
    {
        if (strikeZoneUI != null)
        {
            strikeZoneUI.Refresh();
        }
        if (pitchSelecterUI != null)
        {
            pitchSelecterUI.Reposition();
        }
        if (pitchGaugeUI != null)
        {
            pitchGaugeUI.Reposition();
        }
        if (pitchPointUI != null)
        {
            pitchPointUI.Reposition();
        }
    }

    /// <summary>
    /// Visibility is decided first. A hidden screen neither resets its step nor forwards the event
    /// to its children. In PitchAndSteal, a saved catcher-lead mode is applied again; otherwise the
    /// flow restarts at PitchSelect with the catcher-lead button enabled.
    /// </summary>
    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (!isActive)
        {
            return;
        }
        
        switch (state)
        {
            case StateType.PitchAndSteal: //투구/도루
            {
                if (isCatcherLead)
                {
                    OnCatcherLead();
                }
                else
                {
                    if (joystickUI != null)
                    {
                        joystickUI.isReleaseReset = true;
                    }
                    ChangeStep(PitchStep.PitchSelect);

                    if (button_CatcherLead != null)
                    {
                        button_CatcherLead.SetEnable(true);
                    }
                }
                break;
            }
        }

        // Children receive the event only after this screen has set its own step.
        if (stateUIs != null)
        {
            stateUIs.OnEnter(state);
        }
    }

    public void OnUpdate(StateType state)
    {
        if (stateUIs != null)
        {
            stateUIs.OnUpdate(state);
        }
    }

    public void OnExit(StateType state)
    {
        if (stateUIs != null)
        {
            stateUIs.OnExit(state);
        }
    }

    /// <summary>
    /// Shown in these pitching states only when the defending team is the player's. Every other
    /// state hides it.
    /// </summary>
    public void SetActive(StateType state)
    {
        bool show = false;
        switch (state)
        {
            case StateType.PlayerStatusView:
            case StateType.PitchAndSteal: //투구/도루
            case StateType.ThrowWait: // 투구대기
            case StateType.ThrowStart: //던지기 시작
            case StateType.Throw: // 던지기
            case StateType.ThrowEnd: // 던지기 끝
                {
                    if (gameMgr.defenseTeam.isMyTeam) show = true;
                    break;
                }
        }
        SetActive(show);
    }

    /// <summary>
    /// With catcher lead off, the pitch button appears only when EnterCourseSelect runs.
    /// </summary>
    private void SetActive_ButtonPitch(MatchControlButtonItem item, StateType state)
    {
        bool active = false;
        switch (state)
        {
            case StateType.PitchAndSteal: //투구/도루
            {
                active = isCatcherLead;
                break;
            }            
        }
        if (item != null)
        {
            item.SetActive(active);
        }
    }

    private void SetActive_ButtonBalls(MatchControlButtonItem item, StateType state)
    {
        bool active = false;
        switch (state)
        {
            case StateType.PitchAndSteal: //투구/도루
            {
                active = true;
                break;
            }            
        }
        if (item != null)
        {
            item.SetActive(active);
        }
    }

    private void SetActive_ButtonCatcherLead(MatchControlButtonItem item, StateType state)
    {
        bool active = false;
        switch (state)
        {
            case StateType.PitchAndSteal: //투구/도루
            {
                active = true;
                break;
            }            
        }
        if (item != null)
        {
            item.SetActive(active);
        }
    }

    #endregion


    /// <summary>
    /// Unlike the private OnPitch, this overload stores the pitch in gameInfo instead of calling
    /// the game interface. The pitch ID comes from the defending pitcher's status for the selected
    /// type, and missing children get the same defaults.
    /// </summary>
    public void OnPitch(params object[] args)
    {
        if (pitchGaugeUI != null)
        {
            pitchGaugeUI.OnStop();
        }
        var pitchingPos = pitchPointUI != null ? (Vector2)pitchPointUI.pitchingPosition : Utility.strikeZoneCenter;
        gameInfo.pitchIndicatorPos = pitchingPos;
        var pitchType = pitchSelecterUI != null ? pitchSelecterUI.selectType : PitchType.Pitch1;
        gameInfo.pitchID = gameMgr.defenseTeam.pitcher.playerStatus.GetPitchID(pitchType);
        gameInfo.pitchRelease = pitchGaugeUI != null ? pitchGaugeUI.pitchRelease : PitchRelease.Fail;
        gameInfo.releaseRate = pitchGaugeUI != null ? pitchGaugeUI.pitchValue : 1f;
        gameInfo.ballSpeedRate = pitchGaugeUI != null ? pitchGaugeUI.curValue : 1f;
    }
}
