/*
 * Holds the per-play state of the nine AI fielders and drives their timing: who catches, who
 * throws, to which base and when. SetDefensePlayer fills the nine-slot roster from the defending
 * team, and GetDefensePlayer reads from it; slots that were never filled stay null. Initialize
 * calls Reset, which clears per-play state between plays. Update first accumulates GlobalTime.
 * Only while Play is set does it advance CurTime and fire what is scheduled against it: a
 * throw-target recheck, a deferred throw motion, and in AI modules the time-based catches and
 * throws. ThrowBall launches a thrown ball, computes CatchTargetTime, and tells the other
 * fielders, the receiver and the lead runner how to react.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;

public partial class DefenseAIManager
{
    /// <summary>
    /// Advanced only inside Update while Play is true, and zeroed by Reset. Every scheduled time
    /// below (CatchTargetTime, ThrowActionStartTime, m_fRecheck_ThrowTime and the simulation times)
    /// is compared against this clock.
    /// </summary>
    public float CurTime { get; set; }              // 경기 시간으로부터 추출되는 현재 시간
    /// <summary>
    /// Accumulated every frame by Update_Even_Not_Play_Defense even when Play is false, and never
    /// cleared by Reset, so it keeps counting across plays. In this file it is only read for the
    /// throw log line.
    /// </summary>
    public float GlobalTime { get; set; }           // 개별적으로 누적시키는 현재 시간
    /// <summary>
    /// ThrowBall sets this back to false so the timed catch check in Update can fire for the new
    /// throw; while it is true, Update skips that check.
    /// </summary>
    public bool BallCatchDone { get; set; }         // 공 잡음 재업데이트 방지
    #region 방어 시나리오 관련 데이터
    public DEFENSE_SITUATION Situation;             // 현재 방어 시나리오 셋팅 값
    public BALL_CATCH_TYPE CatchType { get; set; }  // 실제 수비가 오면 수행해야 할 Type
    /// <summary>
    /// ThrowBall sets ThrowBall_Error for High or LeftRight throw errors and ThrowBall otherwise;
    /// Reset leaves this field untouched.
    /// </summary>
    public BALL_CATCH_TYPE m_CatchType_ForJudge;            // 판정에서 참조할 Type
    public E_PLAYER_POSITION CatchPlayerPosition { get; set; }  // 실제 수비가 수행할 아이
    /// <summary>
    /// ThrowBall copies ThrowTargetPlayer here, and GET_CATCH_PLAYER_FOR_JUDGE exposes it; Reset
    /// does not clear it.
    /// </summary>
    public E_PLAYER_POSITION m_CatchPlayer_ForJudge;        // 판정에서 참조할 수비
    public E_PLAYER_POSITION ThrowTargetPlayer { get; set; }    // 송구 대상
    public E_PLAYER_POSITION BaseCoverGiveUpPlayer { get; set; }    // 베이스 커버를 포기할 수비
    public E_PLAYER_POSITION ThrowPlayer { get; set; }          // 송구하는 수비
    public float ThrowStartTime { get; set; }                   // 공을 던진 시점 

    /// <summary>
    /// Absolute time on the CurTime clock; float.MaxValue means no catch is scheduled, because the
    /// `CatchTargetTime &lt;= CurTime` test in Update can then never pass.
    /// </summary>
    public float CatchTargetTime { get; set; }                  // 베이스에서 공을 잡아야 하는 시간
    public float CatchedTime { get; set; }                      // 실제로 공을 잡은 시간

    /// <summary>
    /// Reset puts this back to float.MaxValue and m_baseReachDone back to false.
    /// </summary>
    public float BaseReachTargetTime { get; set; }
    private bool m_baseReachDone = false;
    private DEFENSE_ACTION_BASE Reserved_ThrowTarget { get; set; }  // 던질 대상

    public MOVE_CATCH_TYPE CurMoveCatchType { get; set; }
    public THROW_ERROR_TYPE CurrentThrowError { get; set; }
    /// <summary>
    /// float.MaxValue is the unscheduled value. Update compares it with CurTime only while
    /// m_bSwitchThrowAction is set. ThrowBall adds a throw-motion duration to it to find when a
    /// moving-catch throw should have left the hand.
    /// </summary>
    public float ThrowActionStartTime = float.MaxValue;
    public DEFENSE_ACTION_BASE ErrorJudgeBase { get; set; }                      // 송구 위치에 대한 사망여부 판정에 사용하는 base(홈 or 1)
    public PlayerAIAttack ThrowErrorJudgeTargetPlayer { get; set; }        // 송구 위치에 대한 사망여부 판정에 사용하는 base target runner
    public E_PLAYER_POSITION ErrorJudgeThrowPlayer;                 // 송구 위치에 대한 사망여부 판정에 사용하는 송구수비

    public E_PLAYER_POSITION CatchErrorPlayerPosition { get; set; }
    public DEFENSE_ACTION CatchErrorAction { get; set; }
    public float CatchErrorTargetTime { get; set; }

    public E_PLAYER_POSITION FumblePlayer;
    public DEFENSE_ACTION_BASE ThrowTargetIfNotFumble;

    /// <summary>
    /// Set together with the m_Packet fields below. When ThrowActionStartTime is reached, Update
    /// hands those values to the catching fielder's PushThrowAction and clears this flag, so the
    /// motion is pushed once per stored packet.
    /// </summary>
    private bool m_bSwitchThrowAction = false;
    private DEFENSE_ACTION m_PacketThrowAction;
    /// <summary>
    /// Also reused as the target position of the timed throw at the end of Update.
    /// </summary>
    private Vector3 m_vPacketThrowTargetPos = Vector3.zero;
    private DEFENSE_ACTION_BASE m_PacketThrowTargetBase;
    private float m_fPacketThrowStartTime = float.MaxValue;

    /// <summary>
    /// Launch time of the pending timed throw. It fires only while m_bSimul_SwitchThrow is set, and
    /// any lateness past it is passed on to DefenseAI.ThrowBall.
    /// </summary>
    public float m_fSimul_ThrowTime = float.MaxValue;

    public bool Play { get; set; }
    #endregion
    // 번트 수비
    public bool BuntDefense { get; set; }

    // 인필드 플라이
    public bool IsInfieldFly { get; set; }

    #region 온라인 RND 판정을 시간 베이스로 바꾸는 작업
    /// <summary>
    /// Describes one pending timed throw: Update passes the angle, speed and error to SetupThrow
    /// once m_fSimul_ThrowTime is reached, then clears this flag.
    /// </summary>
    private bool m_bSimul_SwitchThrow = false;
    private float m_fSimul_ThrowAngle = float.MaxValue;
    private float m_fSimul_ThrowSpeed = float.MaxValue;
    private MOVE_CATCH_TYPE m_bSimul_MoveCatch = MOVE_CATCH_TYPE.NONE;
    private THROW_ERROR_TYPE m_Simul_ThrowError = THROW_ERROR_TYPE.NONE;
    /// <summary>
    /// Re-evaluated on every access from the current play module. It is true only for the SingleAI
    /// and NetworkAI modules, which turns on the timed catch and throw resolution at the end of
    /// Update.
    /// </summary>
    public bool SIMULATION_TIME_BASE {
        get {
            if( Singleton<GameGlobal>.Inst.gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.SingleAI ||
                Singleton<GameGlobal>.Inst.gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.NetworkAI ) {
                return true;
            }                
            return false;
       }
    }
    public float m_fSimul_PitcherThrowEndTime = float.MaxValue;
    private bool m_bSimul_OnPitcherThrowCheckTimer = false;
    /// <summary>
    /// Advances only while m_bSimul_OnPitcherThrowCheckTimer is set. It is advanced by
    /// Update_Even_Not_Play_Defense rather than the Play-gated part of Update, so it keeps counting
    /// between plays.
    /// </summary>
    private float m_fSimul_PitcherThrowCheckTimer = float.MaxValue;
    #endregion
    
    #region For Judgement
    public E_PLAYER_POSITION GET_CATCH_PLAYER_FOR_JUDGE { 
        get { return m_CatchPlayer_ForJudge;} 
    }
    #endregion
    
    #region 판정 예약처리
    public bool MufPlay { get; set; }
    public bool FumblePlay { get; set; }
    public bool ThrowErrorPlay { get; set; }
    #endregion

    #region 중간에 송구대상 변경
    /// <summary>
    /// While this is set, Update re-chooses the throw target when either m_fRecheck_ThrowTime
    /// passes or the runner heading to RechekcTargetBase is no longer RecheckTargetRunner; both
    /// paths clear the flag.
    /// </summary>
    public bool Recheck_Throw { get; set; }
    private float m_fRecheck_ThrowTime = float.MaxValue;
    private DEFENSE_ACTION_BASE RechekcTargetBase { get; set; }                      // 송구 위치에 대한 사망여부 판정에 사용하는 base(홈 or 1)
    private PlayerAIAttack RecheckTargetRunner { get; set; }        
    #endregion
    #region 번트 후다닥
    public DefenseAI TagDoPlayer { get; set; }
    public PlayerAIAttack TagTargetPlayer { get; set; }
    public HITBALL_CATCH_TYPE HitBallCatchType { get; set; }
    #endregion

    /// <summary>
    /// Resolved through Match.Instance on every access rather than cached; gameInfo, ballMgr and
    /// playerMgr all chain through it.
    /// </summary>
    public Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    public Match.GameInfo gameInfo
    {
        get { return gameMgr.gameInfo; }
    }

    public BallManager ballMgr
    {
        get { return gameMgr.ballMgr; }
    }

    public PlayerManager playerMgr
    {
        get { return gameMgr.playerMgr; }
    }

    /// <summary>
    /// Slot order is pitcher, catcher, then the seven fielders from first base on, as
    /// SetDefensePlayer fills it. GetDefensePlayer reads slot (int)position - 1, and the loop in
    /// ThrowBall relies on the same index-plus-one mapping.
    /// </summary>
    private DefenseAI[] m_DefensePlayerList = new DefenseAI[9];
    #region Ball Calculator
    /// <summary>
    /// Created once by Initialize with a BallPhysics component; later Initialize calls keep the
    /// existing object.
    /// </summary>
    private GameObject ballCalculator;
    #endregion
    #region 원거리 수비
    /// <summary>
    /// key : 잡을수 있는 이론상 최장 거리, value : 남은 최대 시간. 수비들은 전체 이론상 잡을수 있는 거리에 남은 시간을 곱해서 무조건 잡으려고 할것이다.
    /// 단 수비수가 거리가 멀 경우 남은 시간 내에 아예 베이스를 커버해버릴 수 없는 경우를 방지하기 위해서 날아오는 공과 무관하게
    /// 거리만으로 베이스 커버하러 갈 수 있는지 판단하는 거리 = 최대 거리 / 2 로 정의한다.
    ///
    /// 해당 수비수의 Action 중일 경우 해당 딕셔너리에 등록해서 잡을 확률을 계산하고 잡을 수 있다고 판정되면 키로 설정된 거리로 가게한다.
    /// </summary>
    private Dictionary<E_PLAYER_POSITION, float> FlyCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    /// <summary>
    /// Like FlyCatchDictionary, each of these per-position tables is emptied by ResetDictionary on
    /// every Reset, so no entry carries over from one play to the next.
    /// </summary>
    private Dictionary<E_PLAYER_POSITION, float> DivingFlyCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    private Dictionary<E_PLAYER_POSITION, float> LineDriveFlyCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    private Dictionary<E_PLAYER_POSITION, float> JumpFlyCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();

    private Dictionary<E_PLAYER_POSITION, float> LineDriveBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    private Dictionary<E_PLAYER_POSITION, float> StopAndBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    private Dictionary<E_PLAYER_POSITION, float> RunningBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    private Dictionary<E_PLAYER_POSITION, float> DivingBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    private Dictionary<E_PLAYER_POSITION, float> JumpBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();

    private Dictionary<E_PLAYER_POSITION, float> RunningCatch_Fail_Dictionary = new Dictionary<E_PLAYER_POSITION, float>();
    private Dictionary<E_PLAYER_POSITION, float> DivingCatch_Fail_Dictionary = new Dictionary<E_PLAYER_POSITION, float>();
    private Dictionary<E_PLAYER_POSITION, float> JumpCatch_Fail_Dictionary = new Dictionary<E_PLAYER_POSITION, float>();
    private Dictionary<E_PLAYER_POSITION, float> LineDriveFailDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    #endregion

    #region 역방풍 호밈런 펜스플레이
    /// <summary>
    /// Also emptied by ResetDictionary on every Reset.
    /// </summary>
    private Dictionary<E_PLAYER_POSITION, DefenseFencePlay> FencePlayDictionary = new Dictionary<E_PLAYER_POSITION, DefenseFencePlay>();
    /// <summary>
    /// The six home and away fence counters are zeroed only by Initialize, not by Reset, so they
    /// accumulate across plays.
    /// </summary>
    public int HomeHomerunFenceTryCount { get; set; }
    public int HomeHomerunFenceFailCount { get; set; }
    public int HomeHomerunFenceGiveupCount { get; set; }
    public int AwayHomerunFenceTryCount { get; set; }
    public int AwayHomerunFenceFailCount { get; set; }
    public int AwayHomerunFenceGiveupCount { get; set; }
    #endregion

    public bool DoublePlaySituation { get; set; }

    public void Initialize()
    {
        // Reset runs first. It touches only non-null roster slots, so Initialize may run before
        // SetDefensePlayer has filled the array.
        Reset();
        // The null check stops repeated Initialize calls from creating a second BallCalculator
        // object.
        if (ballCalculator == null) {
            ballCalculator = new GameObject();
            ballCalculator.transform.name = "BallCalculator";
            ballCalculator.AddComponent<BallPhysics>();
        }

        HomeHomerunFenceTryCount = 0;
        HomeHomerunFenceFailCount = 0;
        HomeHomerunFenceGiveupCount = 0;

        AwayHomerunFenceTryCount = 0;
        AwayHomerunFenceFailCount = 0;
        AwayHomerunFenceGiveupCount = 0;
    }

    public void SetDefensePlayer()
    {
        // Slot 0 takes the pitcher and slot 1 the catcher, matching the order GetDefensePlayer
        // expects.
        m_DefensePlayerList[0] = gameMgr.defenseTeam.pitcher.aiDefense;
        m_DefensePlayerList[1] = gameMgr.defenseTeam.catcher.aiDefense;

        // i runs from 0 to 6, looks up PlayerPosition ePP_1B + i, and stores the result in slot i
        // + 2. For example, i = 0 reads the first-base defender into slot 2. A missing defender
        // leaves its slot unchanged.
        for (int i = 0; i < 7; i++)
        {
            if (null != gameMgr.defenseTeam.defender[(PlayerPosition)(i + (int)PlayerPosition.ePP_1B)])
                m_DefensePlayerList[i + 2] = gameMgr.defenseTeam.defender[(PlayerPosition)(i + (int)PlayerPosition.ePP_1B)].aiDefense;
        }

        // In the two home-run modes, every fielder except the pitcher is hidden, because the loop
        // starts at slot 1.
        if (Match.Instance.dataMgr.moduleType == PlayModuleType.HomerunDerby ||
            Match.Instance.dataMgr.moduleType == PlayModuleType.HomerunMode)
        {
            for (int i = 1; i < m_DefensePlayerList.Length; ++i)
            {
                m_DefensePlayerList[i].m_Player.playerObject.SetActive(false);
            }
        }

        // Null slots are skipped, so only filled slots receive this manager reference.
        for (int i = 0; i < m_DefensePlayerList.Length; i++)
        {
            if( null != m_DefensePlayerList[i])
                m_DefensePlayerList[i].SetDefenseManager(this);
        }
    }

    public DefenseAI GetDefensePlayer(E_PLAYER_POSITION position)
    {
        // Converts a position to its roster slot by subtracting one. The nine positions must
        // therefore be numbered consecutively in the order SetDefensePlayer fills the array. Any
        // other value yields null, so callers that chain a member onto the result need a valid
        // position.
        switch (position)
        {
            case E_PLAYER_POSITION.ePP_P: // Pitcher
            case E_PLAYER_POSITION.ePP_C: // Catcher
            case E_PLAYER_POSITION.ePP_1B: // Base Man
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS: // Short Stop
            case E_PLAYER_POSITION.ePP_LF: // Left Fielder
            case E_PLAYER_POSITION.ePP_CF: // Center Fielder
            case E_PLAYER_POSITION.ePP_RF: // Right Fielder
                return m_DefensePlayerList[(int)position - 1];
            default: // 러너이거나 정상적인 playerrole이 아닌경우 null리턴.
                return null;
        }
    }

    private DefenseAI GetDefensePlayer_ByInt(int i)
    {
        // Bounds-checked lookup by raw slot index: any index outside 0 to 8 returns null instead
        // of throwing.
        if (i < 0 || i >= m_DefensePlayerList.Length)
            return null;

        return m_DefensePlayerList[i];
    }

    public void Reset()
    {
        // Returns the manager to its between-plays state. Flags go to false, positions to ePP_NONE
        // and targets to None. Every scheduled time goes to float.MaxValue, which keeps each `time
        // <= CurTime` check in Update from firing. GlobalTime, the fence counters and the ForJudge
        // fields are not touched here.
        BallCatchDone = false;
        // CurTime restarts at zero, so every time scheduled afterwards is measured from this
        // reset.
        CurTime = 0;

        CatchType = BALL_CATCH_TYPE.None;
        CatchPlayerPosition = E_PLAYER_POSITION.ePP_NONE;
        ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;

        CatchTargetTime = float.MaxValue;

        CatchErrorPlayerPosition = E_PLAYER_POSITION.ePP_NONE;
        CatchErrorTargetTime = float.MaxValue;


        ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
        Reserved_ThrowTarget = DEFENSE_ACTION_BASE.None;
        HitBallCatchType = HITBALL_CATCH_TYPE.None;
        Reserved_ThrowTarget = DEFENSE_ACTION_BASE.None;

        m_bSwitchThrowAction = false;
        ThrowActionStartTime = float.MaxValue;

        Recheck_Throw = false;
        RechekcTargetBase = DEFENSE_ACTION_BASE.None;
        RecheckTargetRunner = null;
        m_fRecheck_ThrowTime = float.MaxValue;

        m_baseReachDone = false;
        BaseReachTargetTime = float.MaxValue;

        FumblePlay = false;
        MufPlay = false;

        ThrowTargetIfNotFumble = DEFENSE_ACTION_BASE.None;
        IsInfieldFly = false;
        DoublePlaySituation = false;

        // Empties all catch and fence-play dictionaries, so catch chances are rebuilt for each
        // play.
        ResetDictionary();

        for (int i = 0; i < m_DefensePlayerList.Length; i++)
        {
            if (null != m_DefensePlayerList[i])
            {
                // Each filled slot goes back to eDR_NONE with no scheduled time (-1), the same
                // form ThrowBall uses for the look-at-ball actions. Its per-turn error count is
                // also zeroed.
                m_DefensePlayerList[i].SetAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                m_DefensePlayerList[i].currentTurnErrorCount = 0;
            }
        }
    }

    private void ResetDictionary()
    {
        FlyCatchDictionary.Clear();
        DivingFlyCatchDictionary.Clear();
        LineDriveFlyCatchDictionary.Clear();
        LineDriveBoundCatchDictionary.Clear();
        StopAndBoundCatchDictionary.Clear();
        RunningBoundCatchDictionary.Clear();
        DivingBoundCatchDictionary.Clear();
        RunningCatch_Fail_Dictionary.Clear();
        DivingCatch_Fail_Dictionary.Clear();
        LineDriveFailDictionary.Clear();
        JumpCatch_Fail_Dictionary.Clear();
        JumpFlyCatchDictionary.Clear();
        JumpBoundCatchDictionary.Clear();

        FencePlayDictionary.Clear();
    }

    #region For General Time Update
    public void Update_Even_Not_Play_Defense()
    {
        // Called at the top of Update, before the Play check, so GlobalTime and the pitcher check
        // timer advance even while the defense is idle.
        if (m_bSimul_OnPitcherThrowCheckTimer)
        {
            m_fSimul_PitcherThrowCheckTimer += Time.deltaTime;
        }
        GlobalTime += Time.deltaTime;
    }
    #endregion

#region Check Mask #20160527 #UPDATE
    public void Update()
    {
        // Steps run in a fixed order each frame: timers, then the Play gate, then base tagging.
        // Only with a ball manager and BallPhysics does the CurTime advance follow, with the
        // scheduled events after it. Because CurTime is advanced before the checks, an event due
        // this frame fires in the same call.
        Update_Even_Not_Play_Defense();

        // Nothing below runs while Play is false, including the CurTime advance, so the per-play
        // clock is frozen between plays.
        if (Play == false) return;

        // 타자, 주루플레이 진행중에는 updatebasetag 시도 안함
        UpdateBaseTag();

        // 투구나 타격 Info가 없다면 수비 정보를 업데이트하지 말라.
        if (ballMgr == null)
            return;

        BallPhysics ballPhysics = ballMgr.ballPhysics;
        if (ballPhysics == null)
            return;

        CurTime += Time.deltaTime;

        // 송구 Recheck
        #region check Change Target Base While Catch
        if( Recheck_Throw == true )
        {
            // 그래서 잡으러 가는중에 NONE을 넘겨주면 자동으로 대상 베이스에 가능여부를 체크해서 다시 설정해주도록한다.
            if( m_fRecheck_ThrowTime <= CurTime )
            {
                // Deadline path: passing None asks MakeDefenseSenario_ThrowBall to pick the base
                // again. The recheck is then switched off, with its time back at float.MaxValue,
                // so it fires once.
                MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);
                Recheck_Throw = false;
                m_fRecheck_ThrowTime = float.MaxValue;
            }
            else
            {
                // Otherwise, find the runner now heading for the watched base. For first to third
                // base this is the runner ahead of that base; for home it is the runner whose
                // target base is 4. Any other base value leaves targett null.
                PlayerAIAttack targett = null;
                switch( RechekcTargetBase )
                {
                    case DEFENSE_ACTION_BASE.Base1:
                    case DEFENSE_ACTION_BASE.Base2:
                    case DEFENSE_ACTION_BASE.Base3:
                        { targett = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase((int)RechekcTargetBase)); }
                        break;
                    case DEFENSE_ACTION_BASE.BaseH:
                        { targett = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4); }
                        break;
                }
                // 대상 베이스가 변동이 일어났다면 그래서 잡으러 가는중에 NONE을 넘겨주면 자동으로 대상 베이스에 가능여부를 체크해서 다시 설정해주도록한다.
                if( targett != RecheckTargetRunner )
                {
                    // A different runner than the one recorded when the recheck was armed, or no
                    // runner at all, triggers the same re-selection at once instead of waiting for
                    // the deadline.
                    MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);
                    Recheck_Throw = false;
                    m_fRecheck_ThrowTime = float.MaxValue;
                }
            }
        }
        #endregion
        #region check throw motion start timing
        if (m_bSwitchThrowAction)
        {
            if (ThrowActionStartTime <= CurTime)
            {
                // The flag is cleared before pushing, so this block runs once for each stored
                // packet. The packet goes to the current catcher, not to the thrower recorded in
                // ThrowPlayer.
                m_bSwitchThrowAction = false;
                GetDefensePlayer(CatchPlayerPosition).PushThrowAction(m_PacketThrowAction, m_vPacketThrowTargetPos, m_PacketThrowTargetBase, m_fPacketThrowStartTime);
                // 만약 송구 시작?에 주자 태그 중이거나 베이스 세이프 플레이중이면 
                // 기존 걸로직 유지
                if ( GetDefensePlayer(CatchPlayerPosition).ThrowAction == DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG ||
                     GetDefensePlayer(CatchPlayerPosition).ThrowAction == DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP ||
                     GetDefensePlayer(CatchPlayerPosition).ThrowAction == DEFENSE_ACTION.eDR_BASE_STEP
                    )
                {
                    // When the throw action makes the catcher run to or step on a base, the
                    // fielder who was covering that base is released. Its base assignments are
                    // cleared and it is set to eDR_GIVEUP toward the catcher's action base
                    // position. BaseCoverGiveUpPlayer is then cleared, so this happens once.
                    if (BaseCoverGiveUpPlayer != E_PLAYER_POSITION.ePP_NONE)
                    {
                        Vector3 tempVector3 = Utility.GetBasePos((int)(GetDefensePlayer(CatchPlayerPosition).ActionBase));
                        GetDefensePlayer(BaseCoverGiveUpPlayer).MyBase = DEFENSE_ACTION_BASE.None;
                        GetDefensePlayer(BaseCoverGiveUpPlayer).ActionBase = DEFENSE_ACTION_BASE.None;
                        GetDefensePlayer(BaseCoverGiveUpPlayer).SetAction(DEFENSE_ACTION.eDR_GIVEUP, tempVector3, CurTime, DEFENSE_ACTION.eDR_NONE);
                        BaseCoverGiveUpPlayer = E_PLAYER_POSITION.ePP_NONE;
                    }
                }

                // TryThrowAction runs for every pushed packet, whether or not a cover player was
                // released.
                GetDefensePlayer(CatchPlayerPosition).TryThrowAction();
            }
        }
        #endregion
        // CHECK Simulation Time Base Check
        if ( SIMULATION_TIME_BASE )
        {
            #region 타자공은 잡는시간
            // Time-based resolution: the catch is declared once CatchTargetTime passes, rather
            // than detected from the ball's position. The whole block is skipped once
            // BallCatchDone is true.
            if ( BallCatchDone == false ) {
                if ( CatchType == BALL_CATCH_TYPE.Hitball ||
                    CatchType == BALL_CATCH_TYPE.ThrowBall ||
                    CatchType == BALL_CATCH_TYPE.ThrowBall_Error ) {
                    // 실제 잡은처리 :: 인라인 판정인 경우는 0시간 기준으로 판정한다.
                    if ( CatchTargetTime <= CurTime) {
                        // diff is how far this frame is past the scheduled catch, and subtracting
                        // it anchors the delay to CatchTargetTime. Example: CatchTargetTime 2.00
                        // and this frame at CurTime 2.03 give diff 0.03, so HitCatchDelayTime
                        // becomes 2.00 plus the delay constant, exactly as if the frame had landed
                        // on time.
                        float diff = CurTime - CatchTargetTime;
                        DefenseAI simul = GetDefensePlayer(CatchPlayerPosition);
                        if (simul != null)
                        {
                            // A catch made on the base uses the base-catch delay constant; any
                            // other catch uses the general catch delay.
                            if( simul.OnBaseCatch == true ) {
                                simul.HitCatchDelayTime = CurTime + DefenseConst_No_TBL.Simul_Base_Catch_Delay_Time - diff;
                            }
                            else {
                                simul.HitCatchDelayTime = CurTime + DefenseConst_No_TBL.Simul_Catch_Delay_Time - diff;
                            }
                            // The first argument is true for a hit or thrown ball and false in the
                            // base-step branch below. The second argument is true in both timed
                            // branches.
                            CatchBall ( true, true );
                        }
                    }
                }
                #endregion
                #region 태그시에 베이스에 닿는 시간
                else if ( CatchType == BALL_CATCH_TYPE.BaseStep || CatchType == BALL_CATCH_TYPE.BaseStep_Tag ) {
                    // 실제 잡은처리 :: 인라인 판정인 경우는 0시간 기준으로 판정한다.
                    if (CatchTargetTime <= CurTime) {
                        // Base-step and tag catches apply the same lateness correction but always
                        // use the general catch delay, regardless of OnBaseCatch.
                        float diff = CurTime - CatchTargetTime;
                        DefenseAI simul = GetDefensePlayer(CatchPlayerPosition);
                        if (simul != null)
                        {
                            simul.HitCatchDelayTime = CurTime + DefenseConst_No_TBL.Simul_Catch_Delay_Time - diff;
                            CatchBall(false, true);
                        }
                    }
                }
            }
            #endregion
            #region 송구출발 판정시간
            if (m_bSimul_SwitchThrow && m_fSimul_ThrowTime <= CurTime )
            {
                // diff, the lateness past m_fSimul_ThrowTime, is forwarded to the fielder's
                // ThrowBall. The flag is cleared only when the catching fielder exists, so a null
                // lookup leaves the throw pending for the next frame.
                float diff = CurTime - m_fSimul_ThrowTime;
                DefenseAI simul = GetDefensePlayer(CatchPlayerPosition);
                if (simul != null)
                {
                    simul.SetupThrow(m_fSimul_ThrowAngle, m_fSimul_ThrowSpeed, m_Simul_ThrowError);
                    simul.TargetPosition = m_vPacketThrowTargetPos;
                    simul.ThrowBall(diff);
                    m_bSimul_SwitchThrow = false;
                }
            }
            #endregion
        }
    }
#endregion

    /// <summary>
    /// 실제 공이 던져진 시점에 호출되는 함수
    /// </summary>
    /// <param name="ThrowError"></param>
    /// <param name="throwPlayerRole"></param>
    public void ThrowBall(Vector3 StartPos, Vector3 dir, float LHValue, float speed, THROW_ERROR_TYPE ThrowError, E_PLAYER_POSITION throwPlayerRole, float fForceTimeDiff)
    {
        // fForceTimeDiff is time the ball is treated as already having flown. The physics is
        // advanced by it, and it is taken off the computed flight time. An unknown thrower
        // position returns here before any state changes.
        DefenseAI throwDefender = GetDefensePlayer(throwPlayerRole);
        if (throwDefender == null)
            return;
        // 발사 시점을 받았다. 나머지 외야수는 공을 바라보기만 한다.
        switch (throwPlayerRole)
        {
            case E_PLAYER_POSITION.ePP_LF: // Left Fielder
                GetDefensePlayer(E_PLAYER_POSITION.ePP_CF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                GetDefensePlayer(E_PLAYER_POSITION.ePP_RF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                break;
            case E_PLAYER_POSITION.ePP_CF: // Center Fielder
                GetDefensePlayer(E_PLAYER_POSITION.ePP_LF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                GetDefensePlayer(E_PLAYER_POSITION.ePP_RF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                break;
            case E_PLAYER_POSITION.ePP_RF: // Right Fielder
                GetDefensePlayer(E_PLAYER_POSITION.ePP_LF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                GetDefensePlayer(E_PLAYER_POSITION.ePP_CF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                break;
        }
        Debug.LogWarningFormat("[송구][실제]수비수 실제 송구 출발 시간 : {0}, 투수 투구 시작시점 기준 : {1}", CurTime, GlobalTime);
        // ThrowStartTime is stamped on the CurTime clock. BallCatchDone is cleared so the timed
        // catch check in Update can fire for this throw.
        ThrowStartTime = CurTime;
        BallCatchDone = false;
        // The last argument tells the ball manager whether the throw comes from a moving catch.
        ballMgr.MakeThrowBall( StartPos, dir, LHValue, speed, (CurMoveCatchType != MOVE_CATCH_TYPE.NONE ? true : false) );
         if (CurMoveCatchType != MOVE_CATCH_TYPE.NONE )
        {
            // For a moving-catch throw, the expected release time is ThrowActionStartTime plus the
            // duration of the chosen motion: toss, fast throw or normal. A later actual release
            // adds the gap to fForceTimeDiff, so the ball starts where it would have been.
            // Example: start 4.0 with a motion duration of 0.5 and release at CurTime 4.6 gives
            // timeDiff 0.1.
            float actionTime = ThrowActionStartTime;
            switch (throwDefender.FastThrowMotion)
            {
                case (int)HumanAction.TOSS_001:
                    actionTime += DefenseConst_No_TBL.Toss_Action_Time;
                    break;
                case (int)HumanAction.CATCH001_Return:
                case (int)HumanAction.THROW_008:
                    actionTime += DefenseConst_No_TBL.Fast_Throw_Action_Time;
                    break;
                default:
                    actionTime += DefenseConst_No_TBL.Normal_Throw_Action_Time;
                    break;
            }
            float timeDiff = CurTime - actionTime;
            fForceTimeDiff += timeDiff;
            Debug.LogFormat("이동타켓 송구에 대해서 송구 시작 시간이 {0} 이어야하는데 실제로 {1} 이라서 {2} 만큼 공의 이동시간을 추가해준다.", actionTime, CurTime, timeDiff);
        }
        // The ball's alive time and action time both start at fForceTimeDiff rather than zero, so
        // a late or forced throw begins part-way along its path.
        ballMgr.ballPhysics.SetAliveTime( fForceTimeDiff );

        ballMgr.ballPhysics.SetActionTime( fForceTimeDiff );

        // 공 이자 카메라 타겟 다시 셋팅
        if (gameMgr.GetGameState() == StateType.Control) //#20160623
            gameMgr.gameCamera.CheckDefenderCamera( ( 1 < playerMgr.batter.aiAttack.targetBase ) );
        // 수비수 송구시점에만 셋팅함
        gameMgr.gameCamera.SetTarget(ballMgr.ballObject);

        // 최종 성공즉, catchPosition에 공의 좌표가 위치했을때의 시간
        float throwEndTime = ballMgr.ballPhysics.GetZPosTime(Vector3.Distance(Vector3.zero, dir) - DefenseConst_No_TBL.Base_Catch_Dist) - fForceTimeDiff;
        // throwEndTime is the flight time to a point Base_Catch_Dist short of the target, using
        // the length of dir as the throw distance, minus the time already credited by
        // fForceTimeDiff; adding CurTime makes it absolute. Example: a 30-unit throw with a
        // Base_Catch_Dist of 1 asks for the time to reach 29 units.
        CatchTargetTime = throwEndTime + CurTime;
        // The receiver becomes the catching player, which the timed catch in Update and the
        // deferred throw motion then act on.
        CatchPlayerPosition = ThrowTargetPlayer;

        // Only High and LeftRight count as an error throw for judging; any other value, including
        // NONE, is judged as a normal throw.
        if (ThrowError == THROW_ERROR_TYPE.High || ThrowError == THROW_ERROR_TYPE.LeftRight)
            m_CatchType_ForJudge = BALL_CATCH_TYPE.ThrowBall_Error;
        else
            m_CatchType_ForJudge = BALL_CATCH_TYPE.ThrowBall;
        
        ThrowPlayer = throwPlayerRole;    // 기억해둔다.
        // 한명 송구 결정으로 인해서 혹시 모를 경우에 대해서 판정 값을 세팅해준다.
        m_CatchPlayer_ForJudge = ThrowTargetPlayer;

        // 한명 선택으로 인해서 다른 수비들은 위치를 잡는다.
        for (int i = 0; i < m_DefensePlayerList.Length; i++)
        {
            // 본인인 경우는 송구 잡기위치를 찾아야한다.
            if (i + 1 == (int)m_CatchPlayer_ForJudge )
            {
                // The receiver's slot is the one whose index plus one equals its position. It is
                // skipped because its catch action is set further down; every other fielder gets
                // Event_BallThrow.
                continue;
            }

            // Action에 따라서 모션을 변경한다.
            m_DefensePlayerList[i].Event_BallThrow();
        }

        // Runners are put into judgement wait on the base the receiver is acting on.
        playerMgr.SetJudgementWait((int)GetDefensePlayer(ThrowTargetPlayer).ActionBase);

        gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.DefenderThrow, 0);

        // The rest handles the runner racing the throw and the receiver's catch action. It needs a
        // receiver, so ePP_NONE or an empty slot ends the method here.
        if (ThrowTargetPlayer != E_PLAYER_POSITION.ePP_NONE)
        {
            DefenseAI repair = GetDefensePlayer(ThrowTargetPlayer);
            if (repair == null)
                return;
            switch (repair.ActionBase)
            {
                case DEFENSE_ACTION_BASE.Base1:
                    {
                        // The runner ahead of the target base is told how long the throw has left
                        // (CatchTargetTime - CurTime) and is limited to that base. No reaction
                        // follows when there is no runner, the runner is forced and not returning,
                        // or the runner has already reached the base. Otherwise, unless its
                        // movement is complete, it plays the reach-base motion.
                        E_PLAYER_POSITION roleTemp = playerMgr.runnerMgr.GetRunnerAheadToBase(1);
                        PlayerAIAttack runner = playerMgr.runnerMgr.GetRunner(roleTemp);
                        if (runner != null)
                        {
                            runner.IsCompete(CatchTargetTime - CurTime);
                            playerMgr.runnerMgr.SetLimitBaseRun(runner.m_Player.playerRole, 1);
                        }
                        // At first base, a runner in RunTo1B is also left alone by this first
                        // test.
                        if (runner == null || (runner.isForce == true && runner.m_Player.runState != E_RUN_STATE.Return1B) || runner.m_Player.runState == E_RUN_STATE.RunTo1B)
                        {
                            break;
                        }
                        else if( (runner.m_Player.runState == E_RUN_STATE.RunTo1B ||
                            runner.m_Player.runState == E_RUN_STATE.OnBase1B ||
            runner.m_Player.runState == E_RUN_STATE.Return1B) && runner.GetActionStatus() == AttackStatus.reach)
                        {
                            break;
                        }
                        else
                        {
                            if (false == runner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                            {
                                runner.SetThrowBaseReachMotion();
                            }
                        }
                    }
                    break;
                case DEFENSE_ACTION_BASE.Base2:
                    {
                        // Second base follows the same rules; a forced runner is skipped unless it
                        // is returning to second.
                        E_PLAYER_POSITION roleTemp = playerMgr.runnerMgr.GetRunnerAheadToBase(2);
                        PlayerAIAttack runner = playerMgr.runnerMgr.GetRunner(roleTemp);
                        if (runner != null)
                        {
                            runner.IsCompete(CatchTargetTime - CurTime);
                            playerMgr.runnerMgr.SetLimitBaseRun(runner.m_Player.playerRole, 2);
                        }
                        if (runner == null || (runner.isForce == true && runner.m_Player.runState != E_RUN_STATE.Return2B))
                        {
                            break;
                        }
                        else if( (runner.m_Player.runState == E_RUN_STATE.RunTo2B ||
                                  runner.m_Player.runState == E_RUN_STATE.OnBase2B ||
                                  runner.m_Player.runState == E_RUN_STATE.Return2B) && runner.GetActionStatus() == AttackStatus.reach)
                        {
                            break;
                        }
                        else
                        {
                            if (false == runner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                            {
                                runner.SetThrowBaseReachMotion();
                            }
                        }
                    }
                    break;
                case DEFENSE_ACTION_BASE.Base3:
                    {
                        // Third base follows the same rules. SetLimitBaseRun to third is applied
                        // again right before the reach motion.
                        E_PLAYER_POSITION roleTemp = playerMgr.runnerMgr.GetRunnerAheadToBase(3);
                        PlayerAIAttack runner = playerMgr.runnerMgr.GetRunner(roleTemp);
                        if (runner != null)
                        {
                            runner.IsCompete(CatchTargetTime - CurTime);
                            playerMgr.runnerMgr.SetLimitBaseRun(runner.m_Player.playerRole, 3);
                        }
                        if (runner == null || (runner.isForce == true && runner.m_Player.runState != E_RUN_STATE.Return3B))
                        {
                            break;
                        }
                        else if( (runner.m_Player.runState == E_RUN_STATE.RunTo3B ||
                                  runner.m_Player.runState == E_RUN_STATE.OnBase3B ||
                                  runner.m_Player.runState == E_RUN_STATE.Return3B) && runner.GetActionStatus() == AttackStatus.reach)
                        {
                            break;
                        }
                        else
                        {
                            if (false == runner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                            {
                                playerMgr.runnerMgr.SetLimitBaseRun(runner.m_Player.playerRole, 3);
                                runner.SetThrowBaseReachMotion();
                            }
                        }
                    }
                    break;
                case DEFENSE_ACTION_BASE.BaseH:
                    {
                        // For home, the runner is found by target base 4 instead of the
                        // runner-ahead lookup. Any forced runner is skipped, and a runner counts
                        // as arrived only when running home with reach status.
                        PlayerAIAttack runner = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4);
                        if (runner != null)
                        {
                            runner.IsCompete(CatchTargetTime - CurTime);
                            playerMgr.runnerMgr.SetLimitBaseRun(runner.m_Player.playerRole, 4);
                        }
                        if ( runner == null || runner.isForce == true )
                        {
                            break;
                        }
                        else if (runner.m_Player.runState == E_RUN_STATE.RunToH && runner.GetActionStatus() == AttackStatus.reach)
                        {
                            break;
                        }
                        else
                        {
                            if (false == runner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                            {
                                runner.SetThrowBaseReachMotion();
                            }
                        }
                    }
                    break;
            }

            // On a moving catch, the catch time is recomputed to the full throw distance, without
            // the Base_Catch_Dist reduction, and the receiver's action is left unchanged.
            // Otherwise the receiver's catch action is chosen from the throw error and its current
            // role.
            if (CurMoveCatchType != MOVE_CATCH_TYPE.NONE)
            {
                throwEndTime = ballMgr.ballPhysics.GetZPosTime(Vector3.Distance(Vector3.zero, dir)) - fForceTimeDiff;
                CatchTargetTime = throwEndTime + CurTime;
            }
            // 원거리 송구 에러 발생시
            else if (ThrowError == THROW_ERROR_TYPE.High)
            {
                // A high throw makes the receiver jump for it and a LeftRight throw makes it move
                // sideways, both timed to CatchTargetTime.
                repair.SetAction(DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL, Vector3.zero, CatchTargetTime,DEFENSE_ACTION.eDR_NONE);
            }
            else if (ThrowError == THROW_ERROR_TYPE.LeftRight)
            {
                repair.SetAction(DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL, Vector3.zero, CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
            }
            else if (repair.CurAction == DEFENSE_ACTION.eDR_ON_BASE || repair.ActionBase == DEFENSE_ACTION_BASE.Relay || repair.ActionBase == DEFENSE_ACTION_BASE.CutMan || repair.OnBaseCatch == false)
            {
                // A receiver on base, acting as relay or cutman, or not catching on a base
                // switches to catching the throw at once.
                repair.SetAction(DEFENSE_ACTION.eDR_CATCH_THROW_BALL, Vector3.zero, CatchTargetTime,DEFENSE_ACTION.eDR_NONE);
            }
            else
            {
                // A receiver catching on a base keeps its current action and queues the catch from
                // 0.8 seconds before CatchTargetTime. Example: with the catch due at 6.0, the
                // catch action is queued from 5.2.
                repair.ForceNextAction(DEFENSE_ACTION.eDR_CATCH_THROW_BALL, Vector3.zero, CatchTargetTime - 0.8f, CatchTargetTime, DEFENSE_ACTION_BASE.None);
            }
            #region CutMan 선물받는 로직
            // 중계나 컷맨플레이에 한해서 잡은 수비의 액션이 변경된 경우 잡을 확률이 월등히 떨어지므로 아예 관전하도록 셋팅한다.
            if (ThrowPlayer >= E_PLAYER_POSITION.ePP_LF)
            {
                // Applies only to throws from positions at or after ePP_LF. A relay or home
                // cut-man fielder who is not the receiver is set to watch the ball; the receiver
                // keeps the action set above.
                E_PLAYER_POSITION tempP = FindRelayPlayer(DEFENSE_ACTION.eDR_RELAY);

                // FindRelayPlayer returning ePP_NONE means no fielder holds that role, so nothing
                // is changed.
                if (tempP != (int)E_PLAYER_POSITION.ePP_NONE)
                {
                    if (tempP != ThrowTargetPlayer)
                    {
                        GetDefensePlayer(tempP).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                    }
                }

                tempP = FindRelayPlayer(DEFENSE_ACTION.eDR_HOME_CUT_MAN);

                if (tempP != (int)E_PLAYER_POSITION.ePP_NONE)
                {
                    if (tempP != ThrowTargetPlayer)
                    {
                        GetDefensePlayer(tempP).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                    }
                }
            }
            #endregion
        }
    }
}
