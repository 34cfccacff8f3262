/*
 * Runs the in-game tutorial match. Each Play call dequeues the next step code into currentType and
 * carries out that step through Match.Instance.gameMgr's game interface, the pitcher, defender,
 * batter and runner UIs, and the forced-outcome settings in gameForce. Init has to run first,
 * because SetInit caches the TutorialModule and the four match UIs that later steps use. Update
 * runs every frame: it refreshes the joysticks and, during swingReady, advances once the ball
 * reaches the batter point. Callbacks wired to the pitch button, pitch gauge, swing button and
 * pitcher joystick feed player input back into the step flow.
 */
using System;
using Match;

public class TutorialAction_InGame : TutorialAction
{
    /// <summary>
    /// Set from ActionObject in SetInit. The BatterStart, PitchAndSteal2 and PitchAndSteal3 steps
    /// raise its bTime flag.
    /// </summary>
    TutorialModule tutorialmodule = null;

    /// <summary>
    /// Match UI panels taken from the scene UI in SetInit. They stay null until then, which is why
    /// Update checks pitcherUI and batterUI for null.
    /// </summary>
    private MatchPitcherUI pitcherUI;
    private MatchDefenderUI DefenderUI;
    private MatchBatterUI batterUI;
    private MatchRunnerUI RunnerUI;

    /// <summary>
    /// When true, Update force-refreshes the batter joystick each frame. SwingReady sets it; the
    /// swing step, or the ball reaching the batter point, clears it.
    /// </summary>
    bool bUpdateJoystick = false;
    /// <summary>
    /// Catcher-lead value read in SetInit and written to GameSetting at the Base2 step.
    /// </summary>
    bool bCatcherLead;

    /// <summary>
    /// Dequeued ints are cast to this enum and compared with currentType as ints, so reordering
    /// members changes which step runs; steal2 has no case in Play and falls to default.
    /// </summary>
    public enum Type
    {
        Init,
        SelectPitch,
        StartThrow,
        PitchAndSteal,
        stealDefender,
        lead,
        Base2,
        Base1,
        InningChange,
        BatterStart,
        swingReady,
        swing,
        PitchAndSteal2,
        steal1,
        steal2,
        zoneAttack,
        swing2,
        field,
        PitchAndSteal3,
        homerun,
        homerunSwing,

        end
    }

    public TutorialAction_InGame(TutorialInfoTBL.TYPE type, TutorialUI parent) : base(type, parent) { }

    /// <summary>
    /// Some steps end in Pause, some in Stop, and others in neither; currentIndex is the tutorial
    /// item index used by Hide and CompleteAction.
    /// </summary>
    public override void Play(int index)
    {
        currentType = queue.Dequeue();
        currentIndex = index;

        switch ((Type)currentType)
        {
            case Type.Init:
                SetInit();
                Pause();
                break;
            case Type.SelectPitch:
                Pause();
                break;
            case Type.StartThrow:
                StartThrow(0);
                Pause();
                break;
            case Type.PitchAndSteal:
                SetPitchAndSteal();
                Stop();
                break;
            case Type.stealDefender:
                SetStealDefender();
                break;
            case Type.lead:
                Lead();
                Pause();
                break;
            case Type.Base2:
                SetBase(0);
                // Writes back the catcher-lead value captured in SetInit.
                GameSetting.UpdateSetting(SettingType.PlayOptionCatcherLead,bCatcherLead);
                break;
            case Type.Base1:
                SetBase(1);
                break;
            case Type.InningChange:
                parent.Hide(currentIndex);
                break;
            case Type.BatterStart:
                SetPitchAndSteal();
                // Raises the module's bTime flag after returning the game to the PitchAndSteal
                // state.
                tutorialmodule.bTime = true;
                Stop();
                break;
            case Type.swingReady:
                SwingReady();
                break;
            case Type.swing:
                // Time is stopped before the swing is forced with config entry 2.
                Match.Instance.gameMgr.gameInterface.OnTime(false);
                Swing(2);
                parent.Hide(currentIndex);
                bUpdateJoystick = false;
                break;
            case Type.PitchAndSteal2:
                SetPitchAndSteal();
                tutorialmodule.bTime = true;
                Stop();
                break;
            case Type.steal1:
                Match.Instance.gameMgr.gameInterface.OnSteal(E_PLAYER_POSITION.ePP_RUNNER_1B, true);
                Match.Instance.gameMgr.gameInterface.OnTime(false);
                parent.Hide(currentIndex);
                // Turns the first runner's steal toggle on, matching the steal just issued for the
                // runner on first; zoneAttack turns it off again.
                RunnerUI.stealCtrlUI.item_basePlayers[0].toggle_Object.value = true;
                break;
            case Type.zoneAttack:
                SetZonBtn();
                RunnerUI.stealCtrlUI.item_basePlayers[0].toggle_Object.value = false;
                break;
            case Type.swing2:
                Swing(3);
                parent.Hide(currentIndex);
                break;
            case Type.field:
                parent.Hide(currentIndex);
                Match.Instance.gameMgr.gameInterface.OnTime(false);
                // After stopping time, sends all runners through OnRunAll.
                Match.Instance.gameMgr.gameInterface.OnRunAll(true);
                break;

            case Type.PitchAndSteal3:
                SetPitchAndSteal();
                tutorialmodule.bTime = true;
                Pause();
                break;
            case Type.homerun:
                Match.Instance.gameMgr.gameInterface.OnTime(false);
                parent.Hide(currentIndex);
                break;
            case Type.homerunSwing:
                Swing(4);
                parent.Hide(currentIndex);
                break;
            case Type.end:
                // Opens the loading image before stopping.
                LoadingImageUI.Open();
                Stop();
                break;
            // Unhandled codes, such as steal2, only stop.
            default:
                Stop();
                break;
        }


    }

    /// <summary>
    /// Turns on zone batting and moves the swing button under the tutorial UI's transform.
    /// ParentHasChanged lets the NGUI widget pick up its new parent. The button's press is then
    /// routed to OnSwing.
    /// </summary>
    void SetZonBtn()
    {
        batterUI.SetZoneBatting(true);

        batterUI.button_Swing.transform.parent = parent.transform;
        batterUI.button_Swing.GetComponent<UIWidget>().ParentHasChanged();
        batterUI.button_Swing.onPress = OnSwing;
        parent.Hide(currentIndex);

        Match.Instance.gameMgr.gameInterface.OnTime(false);
    }

    public void SetResume()
    {
        Resume();
    }

    /// <summary>
    /// Stops time, pauses the tutorial, and lets Update refresh the batter joystick and watch for
    /// the ball to reach the batter point.
    /// </summary>
    void SwingReady()
    {
        Match.Instance.gameMgr.gameInterface.OnTime(false);
        Pause();
        bUpdateJoystick = true;
    }

    /// <summary>
    /// Press handler for the moved swing button. It ignores presses at two strikes or three balls.
    /// Otherwise it forces hit config 4 on the homerun step and 3 on any other step, then swings.
    /// </summary>
    void OnSwing()
    {

        if(Match.Instance.gameMgr.gameInfo.strikeCount == 2 || Match.Instance.gameMgr.gameInfo.ballCount == 3)
            return;

        if (currentType == (int)TutorialAction_InGame.Type.homerun)
        {
            SetFroceHit(4);
        }
        else
        {
            SetFroceHit(3);
        }

        Match.Instance.gameMgr.gameInterface.OnSwing();

        // On a hit during zoneAttack or homerun, the next queued code is dequeued into currentType
        // without its case running, and the manager's sub-index advances by 2; the swing button is
        // deactivated on any hit.
        if(Match.Instance.gameMgr.gameInfo.isHit)
        {
            if (currentType == (int)TutorialAction_InGame.Type.zoneAttack ||
                currentType == (int)TutorialAction_InGame.Type.homerun)
            {
                currentType = queue.Dequeue();
                Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex += 2;
            }

            batterUI.button_Swing.gameObject.SetActive(false);
        }
    }

    public override void Update()
    {
        // The pitcher joystick is refreshed only while a pitch is being selected or the throw is
        // starting.
        if (currentType == (int)Type.SelectPitch || currentType == (int)Type.StartThrow)
        {
            if(pitcherUI != null)
                pitcherUI.joystickUI.ForceRefresh();
        }

        if(bUpdateJoystick && batterUI != null)
            batterUI.joystickUI.ForceRefresh();

        // Once the game reports it has stopped, compares the ball's spline start point with the
        // batter point converted from NGUI to world space.
        if(currentType == (int)Type.swingReady)
        {
            if (Match.Instance.gameMgr.gameInfo.isGameStop == false)
                return;

            UnityEngine.Vector3 splineball = (UnityEngine.Vector3)Match.Instance.gameMgr.ballMgr.splineZeroPos;
            UnityEngine.Vector3 batterpoint = Match.GameUtil.NGUIWorldToWorld(batterUI.batterPointUI.transform.position);

            // Vector2.Distance uses only x and y, so depth is ignored. Within 0.05 units the
            // parent moves to the next play and joystick refreshing ends.
            if (UnityEngine.Vector2.Distance(splineball, batterpoint) <= 0.05f)
            {
                parent.OnNextPlay();
                bUpdateJoystick = false;
            }
        }
    }

    /// <summary>
    /// Forces a hit from config entry index, then places the hit indicator where the ball will be
    /// on its spline once the swing motion finishes.
    /// </summary>
    void Swing(int index)
    {
        SetFroceHit(index);

        // Motion time divided by ball speed gives the extra spline progress. For example,
        // hitMotionTime 0.3 with ballSpeed 1.5 adds 0.2 to pitchRatio.
        float addTime = (Singleton<GameGlobal>.Inst.hitMotionTime / Match.Instance.gameMgr.gameInfo.ballSpeed);
        UnityEngine.Vector3 pos = Match.Instance.gameMgr.ballMgr.splineBall.FindPosition(Match.Instance.gameMgr.ballMgr.pitchRatio + addTime);
        Match.Instance.gameMgr.gameInfo.hitIndicatorPos = pos;
        Match.Instance.gameMgr.gameInfo.isSwing = false;

        Match.Instance.gameMgr.gameInterface.OnSwing();
        // The joystick stays enabled only if no swing is in progress and auto tracking is off.
        batterUI.joystickUI.SetEnable(!Match.Instance.gameMgr.gameInfo.isSwing && false == Match.Instance.gameMgr.isAutoTracking);
        Match.Instance.gameMgr.gameInterface.OnTime(false);

        batterUI.button_Swing.gameObject.SetActive(false);
    }

    /// <summary>
    /// Every later step dereferences the module and UIs cached here, so this must run before them.
    /// </summary>
    void SetInit()
    {
        // Captured here so the Base2 step can write it back.
        bCatcherLead = Match.Instance.gameMgr.isCatcherLead;

        tutorialmodule = (TutorialModule)ActionObject;
        tutorialmodule.tutorialAction = this;

        GamePlayScene gamescene = UnityEngine.Object.FindObjectOfType<GamePlayScene>();

        // Scene UI slots are taken by fixed index; each cast throws if its slot holds a different
        // UI type.
        pitcherUI = (MatchPitcherUI)gamescene.sceneUI.At(6);
        DefenderUI = (MatchDefenderUI)gamescene.sceneUI.At(7);
        batterUI = (MatchBatterUI)gamescene.sceneUI.At(4);
        RunnerUI = (MatchRunnerUI)gamescene.sceneUI.At(5);

        // Joystick release goes through OnStickReleased so the SelectPitch step can complete.
        pitcherUI.joystickUI.onEndEvent = OnStickReleased;

        pitcherUI.SetCatcherLead(false);
        batterUI.SetZoneBatting(false);

        SetPitchAndSteal();
    }

    void SetPitchAndSteal()
    {
        Match.Instance.gameMgr.SetGameState(StateType.PitchAndSteal);
    }

    /// <summary>
    /// Deactivates the pitch button and holds the runner at first base.
    /// </summary>
    void SetStealDefender()
    {
        pitcherUI.button_Pitch.gameObject.SetActive(false);

        Match.Instance.gameMgr.gameInterface.OnHold(BaseType.Base_1);
        parent.Hide(currentIndex);

    }

    void OnStickReleased(Joystick_N.Result result)
    {
        // Forwards to the pitcher UI's own handler first, so normal pitch selection still takes
        // place.
        pitcherUI.OnReleseStick(result);

        if(currentType == (int)Type.SelectPitch)
        {
            CompleteAction(currentIndex+1);
            Resume();
            // A negative selected index falls back to the PitchType whose value is 0.
            var type = (PitchType)(pitcherUI.pitchSelecterUI.selectedIdx < 0 ? 0 : pitcherUI.pitchSelecterUI.selectedIdx);
            var data = Match.Instance.gameMgr.defenseTeam.pitcher.playerStatus.GetPitch(type);
            var pitchtype = Manage.Utility.GetPitchTypeString(data.pitchID);

            // Writes a formatted string containing the chosen pitch's name into the fifth tutorial
            // item's label.
            UIUtil.SetLabel(parent.ItemList[4].currentLabel, Manage.Utility.GetStringFormat(831003, new object[] { pitchtype }));
        }


    }

    /// <summary>
    /// Sets the pitch button's depth to 10 and moves it under the tutorial UI. Both releasing the
    /// button and finishing the gauge call OnPitch. The forced outcome comes from config entry
    /// index: 0 at StartThrow, 1 after Lead.
    /// </summary>
    void StartThrow(int index)
    {
        pitcherUI.button_Pitch.GetComponent<UIWidget>().depth = 10;
		pitcherUI.button_Pitch.transform.parent = parent.transform;
        pitcherUI.button_Pitch.GetComponent<UIWidget>().ParentHasChanged();		
		pitcherUI.button_Pitch.onRelease = OnPitch;

        pitcherUI.pitchGaugeUI.onFinish = OnPitch;

        SetFroceHit(index);
    }

    /// <summary>
    /// Clicks the catcher-lead button, turns catcher lead on, and prepares the throw with config
    /// entry 1.
    /// </summary>
    void Lead()
    {
        pitcherUI.button_CatcherLead.OnActionClick();

        pitcherUI.SetCatcherLead(true);
        StartThrow(1);
    }

    /// <summary>
    /// Reachable from both the pitch button and the gauge. It hides the next tutorial item, returns
    /// the button to the pitcher UI, releases the pitch, and deactivates the button.
    /// </summary>
    void OnPitch()
    {
		parent.Hide(currentIndex+1);
		pitcherUI.button_Pitch.transform.parent = pitcherUI.transform;
        pitcherUI.button_Pitch.GetComponent<UIWidget>().ParentHasChanged();
        
        pitcherUI.OnReleasePitching();

        pitcherUI.button_Pitch.SetActive(false);
    }

    /// <summary>
    /// The Base2 step passes 0, which calls OnThrow_SB; any other value, as from Base1, calls
    /// OnThrow_FB. Both stop time and hide the current item.
    /// </summary>
    void SetBase(int index)
    {
        if(index == 0)
        {
            DefenderUI.throwCtrlUI.OnThrow_SB();
            Match.Instance.gameMgr.gameInterface.OnTime(false);
        }
        else
        {
            DefenderUI.throwCtrlUI.OnThrow_FB();
            Match.Instance.gameMgr.gameInterface.OnTime(false);
        }

        parent.Hide(currentIndex);
    }

    /// <summary>
    /// Loads the tutorial config entry for index and forces the outcome. The hit gets hitfroce,
    /// LHValue and LRValue; the pitch is a Normal release of Pitch1 arriving at (pitcharriveX,
    /// pitcharriveY); runners get the steal delay. gameForce.Start runs before these fields are
    /// set.
    /// </summary>
    void SetFroceHit(int index)
    {
        TutorialGameConfingData data = TutorialGameConfigTBL.GetData(index);

        Match.Instance.gameMgr.gameForce.Start();
        Match.Instance.gameMgr.gameForce.hitForce.isForceHit = true;
        Match.Instance.gameMgr.gameForce.hitForce.hitForce = data.hitfroce;
        Match.Instance.gameMgr.gameForce.hitForce.LHValue = data.lhvalue;
        Match.Instance.gameMgr.gameForce.hitForce.LRValue = data.lrvalue;

        Match.Instance.gameMgr.gameForce.pitchForce.pitchRelease = PitchRelease.Normal;
        Match.Instance.gameMgr.gameForce.pitchForce.pitchType = PitchType.Pitch1;
        Match.Instance.gameMgr.gameForce.pitchForce.pitchPosition =
            new UnityEngine.Vector3(data.pitcharriveX, data.pitcharriveY, 0.0f);
        Match.Instance.gameMgr.gameForce.pitchForce.isForcePitch = true;
        Match.Instance.gameMgr.gameForce.pitchForce.isForceRelease = true;

        Match.Instance.gameMgr.gameForce.runForce.StealDelayTime = data.StealDelay;
    }
}
