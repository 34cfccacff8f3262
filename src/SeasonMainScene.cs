/*
 * Runs the season main screen. On entry it classifies the season's current state into a Mode and
 * returns to the main menu when no mode fits. Otherwise it opens the main UI and points the UI's
 * start button at the handler for that mode, with the UI's other events going to the handlers
 * here. Most handlers open an OK/Cancel box whose callback sends a season request through
 * sceneProtocol or changes scene state. The roster, item and player choices wait in fields between
 * the click and that callback. Execute polls the break-time flag, and Exit undoes the UI and
 * refresh registration that Enter set up.
 */
using App;
using System;
using System.Collections.Generic;
using Manage;
using UnityEngine;

/// <summary>
/// Sub-scene of SeasonScene of type SeasonMain; it reaches the season manager, scene UI, protocol
/// and state machine through the base class.
/// </summary>
public class SeasonMainScene : SeasonSubScene
{
    /// <summary>
    /// Set once per entry by GetCurrentMode; it decides which start handler the main UI's match
    /// button calls and what the info page shows.
    /// </summary>
    public enum Mode : int
    {
        None = -1,
        MatchTime = 0,
        BreakTime,
        HRDerby,
        AllStar,
        Result,
        Max,
    }

    /// <summary>
    /// Values double as indexes into SeasonMainTabUI's toggle array, so MainInfo, Record and
    /// Mission must stay in the same order as the toggles.
    /// </summary>
    public enum Page : int
    {
        None = -1,
        MainInfo = 0,
        Record,
        Mission,
        Max,
    }

    // ..vars
    private SeasonMainSceneUI seasonMainUI = null;
    /// <summary>
    /// Created once in the constructor, applied on Enter only in MatchTime and cleared on every
    /// Exit.
    /// </summary>
    private SeasonMatchStart matchStart = null;

    /// <summary>
    /// Not reset in Exit, so on a later entry it may still hold the last page; Enter forces the
    /// MainInfo page for that reason.
    /// </summary>
    private Page currentPage = Page.None;
    private Mode currentMode = Mode.None;
    /// <summary>
    /// Roster number chosen in OnClickRosterChange, held until the confirmation box calls
    /// OnApplyPlayRoster.
    /// </summary>
    private int selPlayRoster = 0;

    /// <summary>
    /// Makes Execute schedule the break-time message only once per entry; reset in both Enter and
    /// Exit.
    /// </summary>
    private bool isBreakAction = false;

    // 선수 컨디션 회복 아이템 적용에 사용하는 변수
    private int itemUID = 0;
    /// <summary>
    /// Shared by the condition and stamina item flows, so a newer request overwrites an older one;
    /// both are cleared only when the player cancels.
    /// </summary>
    private List<int> uSelIDs = null;
    // ..end

    // ..member functions
    public SeasonMainScene(SeasonScene root)
        : base(root, Type.SeasonMain)
    {
        this.matchStart = new SeasonMatchStart();
    }

    public override void Enter()
    {
        base.Enter();

        this.isBreakAction = false;
        // The mode is resolved before any UI is built, because the None case leaves the scene
        // entirely.
        this.currentMode = this.GetCurrentMode(this.seasonMgr);
        if (this.currentMode == Mode.None)
        {
            // [3-3_02] 예외처리
            seasonMgr.Cleanup();
            // The season manager is cleaned up and its status reset before the main menu loads, so
            // the broken season state is not carried back.
            seasonMgr.OnStatus(SeasonStatus.None);

            MessageUI.Active(911211, 5f, true, true, null);
            AppScene.Load(SceneType.MainMenuScene, true);
            return;
        }

        // [3-3_02] ..start
        if (this.currentMode == Mode.MatchTime)
        {
            // Only MatchTime prepares the match-start helper; OnMatchStart later uses it when the
            // player confirms.
            this.matchStart.Apply(this.scene);
        }
        // [3-3_02] ..end

        seasonMainUI = sceneUI.ActiveSeasonMainUI();
        // If the UI cannot be activated, no handlers or page are set, but the break flag, refresh
        // registration and auto play below still run.
        if (null != seasonMainUI)
        {
            seasonMainUI.ActiveMainTab(this, Page.MainInfo);
            switch (this.currentMode)
            {
                case Mode.MatchTime:
                    {
                        seasonMainUI.onMatchStart = OnStartMatchTime;
                    }
                    break;
                case Mode.BreakTime:
                    {
                        seasonMainUI.onMatchStart = OnStartBreakTime;
                    }
                    break;
                case Mode.HRDerby:
                    {
                        seasonMainUI.onMatchStart = OnStartHRDerby;
                    }
                    break;
                case Mode.AllStar:
                    {
                        seasonMainUI.onMatchStart = OnStartAllStar;
                    }
                    break;
                case Mode.Result:
                    {
                        // [3-3_02)
                        seasonMainUI.onMatchStart = OnStartResult;
                    }
                    break;
            }

            seasonMainUI.onSeasonExit = OnSeasonExit;
            seasonMainUI.onSeasonProgressInfo = OnSeasonProgressInfo;
            seasonMainUI.onRosterChange = OnClickRosterChange;
            seasonMainUI.onRecoveryCondition = this.OnRecoveryCondition;
            seasonMainUI.onRecoveryStamina = this.OnRecoveryStamina;

            // Forced because currentPage may already equal MainInfo from a previous entry, which
            // would otherwise skip building the page.
            this.OnChangePage(Page.MainInfo, true);
        }

        // Any break-time play flag left over is cleared whenever this round is not a break, so it
        // cannot leak into another mode.
        if (this.currentMode != Mode.BreakTime)
        {
            this.seasonMgr.OnPlayBreakTime(false);
        }

        // Keyed by "MainInfoRefresh" so Exit can remove it; it reloads the info header when the
        // lineup view closes.
        RefreshUI.Register("MainInfoRefresh", RefreshType.Season_LineupView_Close, this.RefreshMainInfo);

        // A running auto play goes on by itself through match and break rounds; any other round
        // ends it.
        if (Season.AutoPlayer.Inst.isPlaying)
        {
            // In BreakTime the flag set here is picked up by Execute, which then starts the timed
            // move to MatchFinish.
            if (this.currentMode == Mode.MatchTime)
                Season.AutoPlayer.Inst.Next();
            else if (this.currentMode == Mode.BreakTime)
                this.seasonMgr.OnPlayBreakTime(true);
            else
                Season.AutoPlayer.Inst.Break();
        }
    }

    public override void Execute()
    {
        // Fires on the first frame the break flag is set, either by auto play in Enter or by OK in
        // OnMatchBreakTime. The message stays up for SeasonAutoStartDelay and then calls
        // OnStartBreakTimeEx.
        if (this.currentMode == Mode.BreakTime && this.seasonMgr.isPlayBreakTime && !this.isBreakAction)
        {
            this.isBreakAction = true;
            MessageUI.Active(911209, SystemDefine.SeasonAutoStartDelay, true, false, this.OnStartBreakTimeEx);
        }

        base.Execute();
    }

    public override void Exit()
    {
        this.seasonMainUI = null;
        this.sceneUI.InactiveSeasonMainUI();

        this.isBreakAction = false;
        // Clears the match-start helper so the next entry starts fresh; it is reused, not
        // recreated.
        this.matchStart.Clear();

        RefreshUI.Remove("MainInfoRefresh");
        base.Exit();
    }

    /// <summary>
    /// Back navigation is always refused on this screen.
    /// </summary>
    public override bool OnBack()
    {
        // 뒤로가기 불가
        return false;
    }

    /// <summary>
    /// Tab clicks pass forced false, so clicking the current tab does nothing; Enter passes true to
    /// rebuild regardless.
    /// </summary>
    public void OnChangePage(Page page, bool forced = false)
    {
        if (currentPage == page && !forced)
        {
            return;
        }

        currentPage = page;
        switch (page)
        {
            case Page.MainInfo:
                this.seasonMainUI.ActiveMainInfoPage(this, this.currentMode);
                break;
            case Page.Record:
                this.seasonMainUI.ActiveMainRecordPage(this);
                break;
            case Page.Mission:
                this.seasonMainUI.ActiveMainMissionPage(this);
                break;
        }
    }

    // 포스트시즌 개편
    private Mode GetCurrentMode(SeasonManager sMgr)
    {
        // Checks run in priority order. A PennantResult series gives Result even if the HR derby
        // or all-star flag is also set. A user match present in any series gives MatchTime. Only a
        // Regular series with no pending match gives BreakTime. Anything else logs an error and
        // yields None.
        if (SeasonSeries.PennantResult == sMgr.seriesType)
        {
            return Mode.Result;
        }
        // [3-3] 포스트시즌 HR 더비 체크 추가
        else if (sMgr.isPlayHRDerby)
        {
            return Mode.HRDerby;
        }
        // [3-3] 포스트시즌 올스타전 체크 추가
        else if (this.seasonMgr.isPlayAllStar)
        {
            return Mode.AllStar;
        }
        // [33673] 매치(경기) 진행 조건 체크
        else if (this.seasonMgr.GetUserMatchPlay() != null)
        {
            return Mode.MatchTime;
        }
        else if (SeasonSeries.Regular == sMgr.seriesType)
        {
            return Mode.BreakTime;
        }

        // 에러 처리
        Debug.LogErrorFormat("[SEASON] scene status error : {0}, {1}", sMgr.seriesType, sMgr.status);
        // After the assert the method still returns None, which Enter handles by leaving to the
        // main menu.
        App.Utility.Assert(false);
        return Mode.None;
    }

    // ..[UI] change
    // 경기 시작(진행)
    private void OnStartMatchTime()
    {
        // When the match is not waiting, the player is asked whether to continue it, and OK
        // requests the ongoing game load. Otherwise the play-select box opens with OnMatchStart as
        // its callback.
        App.Utility.Assert(null != seasonMgr.GetUserMatchPlay());

        if (false == seasonMgr.seasonInfo.isMatchWaiting)
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnMatchContinue, NotiType.Question, 911062, 911063);
        }
        else
        {
            SeasonMatchPlaySelectBoxUI.Open(OnMatchStart);
        }
    }

    // [13122] 자동 진행으로 변경됨 
    private void OnStartBreakTime()
    {
        App.Utility.Assert(null == seasonMgr.GetUserMatchPlay());

        // Outside a pennant race the assert fires, but the break still starts as if the player had
        // pressed OK.
        if (seasonMgr.isPennantRace)
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnMatchBreakTime, NotiType.Notification, 911064, 911065);
        }
        else
        {
            App.Utility.Assert(false);
            this.OnMatchBreakTime(MsgID.Ok);
        }
    }

    /// <summary>
    /// Callback of the timed message scheduled in Execute; it moves the state machine to
    /// MatchFinish.
    /// </summary>
    private void OnStartBreakTimeEx()
    {
        sceneMgr.ChangeState(Type.MatchFinish);
    }

    // [3-3] 포스트시즌 홈런 더비 시작
    private void OnStartHRDerby()
    {
        App.Utility.Assert(this.seasonMgr.isPlayHRDerby == true);

        // There are three cases. Without valid derby data the simulation result is requested from
        // the server; an unfinished derby opens the derby; a finished one sets HRDerbyFinish
        // status and switches to that state.
        if (false == this.seasonMgr.isValidHRDerby)
        {
            // 시뮬레이션 결과 수신
            this.sceneProtocol.OnSend_R_SEASON_HRDERBY_INFO();
        }
        // 홈런 더비 미진행 시
        else if (false == this.seasonMgr.hrDerbyMgr.info.isEnding)
        {
            this.scene.OnHRDerbyOpen();
        }
        else
        {
            this.seasonMgr.OnStatus(SeasonStatus.HRDerbyFinish);
            this.sceneMgr.ChangeState(Type.HRDerbyFinish);
        }
    }

    // [3-3] 포스트시즌 올스타전 시작
    private void OnStartAllStar()
    {
        App.Utility.Assert(this.seasonMgr.isPlayAllStar == true);

        // A waiting all-star match builds the all-star teams first; if that fails the scene breaks
        // out of the all-star flow instead of starting the game. A non-waiting match uses the same
        // continue prompt as a normal match.
        if (seasonInfo.isMatchWaiting)
        {
            // 올스타 경기 팀 설정
            if (this.seasonMgr.ApplyAllStarTeams())
            {
                this.sceneMgr.ChangeState(Type.AllStarGame);
            }
            // 올스타 선수 구성이 되지 않은 경우, 중간으로 되돌린다.
            else
            {
                this.scene.OnAllStarBreak();
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnMatchContinue, NotiType.Question, 911062, 911063);
        }
    }

    private void OnStartResult()
    {
        App.Utility.Assert(SeasonSeries.PennantResult == seasonMgr.seriesType);
        // The result round has no local action; it only requests the season reward from the
        // server.
        this.sceneProtocol.OnSend_R_SEASON_REWARD();
    }

    // ..[MSG] box select
    private void OnMatchStart(MsgID id)
    {
        // Only OK continues to the player check of the match-start helper; cancel leaves
        // everything unchanged.
        if (id == MsgID.Ok && matchStart != null)
        {
            matchStart.OnCheckPlayerRecharter();
        }
    }

    /// <summary>
    /// Callback of the continue prompt; OK requests the ongoing game load.
    /// </summary>
    private void OnMatchContinue(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_SEASON_ONGAME_LOAD();
        }
    }

    /// <summary>
    /// Callback of the break prompt; OK sets the flag that Execute turns into the timed MatchFinish
    /// transition.
    /// </summary>
    private void OnMatchBreakTime(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            this.seasonMgr.OnPlayBreakTime(true);
        }
    }

    /// <summary>
    /// This overload asks for confirmation, and the MsgID overload below is its callback. The
    /// progress box also calls it, so exiting from there asks the same question.
    /// </summary>
    private void OnSeasonExit()
    {
        MessageBoxUI.Open(MsgType.OkCancel, OnSeasonExit, NotiType.Alert, 911502, 911626);
    }

    private void OnSeasonExit(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_SEASON_EXIT();
        }
    }

    // 전체 경기 진행 일정
    private void OnSeasonProgressInfo()
    {
        // The round schedule is fetched from the server only in a pennant race with a schedule
        // present that is not valid for the current round. In every other case the schedule box
        // opens straight away.
        bool isPostSeason = (seasonMgr.seriesType == SeasonSeries.PennantResult);
        if (seasonMgr.isPennantRace && seasonMgr.pennantRace.matchSchedule != null && false == seasonMgr.pennantRace.matchSchedule.IsValid(seasonMgr.roundNumber, isPostSeason))
        {
            sceneProtocol.OnSend_R_SEASON_ROUND();
        }
        else
        {
            this.RefreshMatchSchduleUI();
        }
    }

    private void OnClickRosterChange(int roster) // [33673]
    {
        // Picking the roster already in play, or one the roster manager rejects, is ignored
        // without any message.
        if (seasonMgr.matchDataMgr.playRoster == roster)
        {
            // 변경한 로스터가 동일한 경우, 요청 처리불가 
            return;
        }

        // [34221] 유효하지 않은 로스터 요청인 경우
        if (false == rosterMgr.IsValidRoster(roster))
        {
            return;
        }

        // Held here because the confirmation box callback receives only the pressed button.
        selPlayRoster = roster; // 로스터 번호 임시저장
        MessageBoxUI.Open(MsgType.OkCancel, OnApplyPlayRoster, NotiType.Question, 911150, 911151);
    }

    private void OnApplyPlayRoster(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            // The season manager and match data are both set to the new roster before the user
            // team is rebuilt from the match data. The header refreshes last so it shows the
            // rebuilt team.
            this.seasonMgr.ApplyPlayRoster(this.selPlayRoster);
            this.seasonMgr.matchDataMgr.SetPlayRoster(this.selPlayRoster);

            // [33673] MatchData 를 이용한 사용자팀 재구성
            TeamFactory.RebuildSeasonMyTeam(this.seasonMgr.matchDataMgr);

            // [3343] 시즌-상단 정보 UI를 갱신 처리
            RefreshMainInfo();
        }
    }

    // ..[FUNC] main-ui
    private void RefreshMainInfo()
    {
        // Null after Exit or when the UI failed to activate, so a late refresh callback does
        // nothing.
        if (this.seasonMainUI != null)
        {
            this.seasonMainUI.RefreshMainInfo(this.seasonMgr);
        }
    }

    // 시즌 경기 진행 일정 표시
    public bool RefreshMatchSchduleUI()
    {
        // Always returns true; the box's exit button goes through the same exit confirmation as
        // the main UI.
        SeasonProgressBoxUI progBox = SeasonProgressBoxUI.Open();
        progBox.onSeasonExit = OnSeasonExit;
        return true;
    }

    /// <summary>
    /// Re-activating the mission page fills it when mission data is valid, and requests the list
    /// again when it is not.
    /// </summary>
    public void RefreshSeasonMissionUI()
    {
        if (this.seasonMainUI != null)
        {
            this.seasonMainUI.ActiveMainMissionPage(this);
        }
    }

    // [모바일 작업 2차] 선수 상태회복 아이템 사용 (S->C)
    #region ITEM_RECOVERY_CONDITION

    private void OnRecoveryCondition(List<int> uIDs, int itemID)
    {
        // Both values are held until the confirmation box reports the player's choice.
        this.itemUID = itemID;
        this.uSelIDs = uIDs;

        MessageBoxUI.Open(MsgType.OkCancel, this.OnRecoveryCondition, NotiType.Question, 911189, 911190);
    }

    private void OnRecoveryCondition(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            // On OK the selection is checked before sending; a rejected selection only shows a
            // message and keeps the stored ids and item.
            if (false == this.CheckPlayerCondition(this.uSelIDs))
            {
                MessageUI.Active(911193, 2.0f, true, false, null, true);
            }
            else
            {
                this.sceneProtocol.OnSend_R_SEASON_CONDITION(itemUID, this.uSelIDs);
            }
        }
        else
        {
            this.itemUID = 0;
            this.uSelIDs = null;
        }
    }

    /// <summary>
    /// Returns false as soon as any selected player is already in Best condition. For example, ids
    /// for a Normal and a Best player give false; an empty list gives true.
    /// </summary>
    private bool CheckPlayerCondition(List<int> uIDs)
    {
        bool hasValid = true;

        for (int i = 0; i < uIDs.Count; ++i)
        {
            var player = Manage.Utility.FindPlayerCard(uIDs[i]);
            if (player.condition == ConditionState.Best)
            {
                hasValid = false;
                break;
            }
        }

        return hasValid;
    }

    #endregion

    // [모바일 작업 2차] 선수 스테미너 회복 아이템 사용 (S->C)
    #region ITEM_RECOVERY_STAMINA

    private void OnRecoveryStamina(List<int> uIDs, int itemID)
    {
        this.itemUID = itemID;
        this.uSelIDs = uIDs;

        MessageBoxUI.Open(MsgType.OkCancel, this.OnRecoveryStamina, NotiType.Question, 911191, 911192);
    }
    
    /// <summary>
    /// Mirrors the condition flow, with the stamina check and stamina request in its place.
    /// </summary>
    private void OnRecoveryStamina(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            if (false == this.CheckPlayerStamina(this.uSelIDs))
            {
                MessageUI.Active(911194, 2.0f, true, false, null, true);
            }
            else
            {
                this.sceneProtocol.OnSend_R_SEASON_STAMINA(this.itemUID, this.uSelIDs);
            }
        }
        else
        {
            this.itemUID = 0;
            this.uSelIDs = null;
        }
    }

    /// <summary>
    /// A stamina rate above 0.99999 counts as full, so a rate of 1.0 rejects the whole selection
    /// and 0.995 passes. Ids with no player card are skipped, and an empty list gives true.
    /// </summary>
    private bool CheckPlayerStamina(List<int> uIDs)
    {
        for (int i = 0; i < uIDs.Count; ++i)
        {
            var player = Manage.Utility.FindPlayerCard(uIDs[i]);
            if (player != null && 0.99999f < player.staminaRate)
            {
                return false;
            }
        }

        return true;
    }

    #endregion

    // ..end
}
