/*
 * Tracks the batting side's four runner slots and decides where each runner goes. Index 0 is the
 * batter and 1 to 3 are the runners on first to third. OnHitRunnerState plans the runs on contact,
 * and OnCatchRunnerState revises them once the catch is resolved. SetHold, SetSteal and
 * OnBaseOnBalls act between pitches, and TurnEnd shifts runners into their new slots. Plans go
 * through SetBaseRun, SetReturnRunner and SetReturnBase, which consult _CheckRunDir and
 * IsEnableRun2TargetBase. The shared arrays let force, tag-up and collision checks read each
 * other's state, so Initialize must run before any other call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 주루 관리자
/// </summary>
public class AttackAIManager
{
    #region private member
    /// <summary>
    /// One slot per runner, indexed through ConvertType2Index: 0 is the batter and 1 to 3 are the
    /// runners on first, second and third. A null slot means nobody is there. SetRunnerRole moves
    /// objects between slots and writes the new role onto the runner, so after a move the slot
    /// index matches the runner's role.
    /// </summary>
    private PlayerAIAttack[] m_PlayerRunner;
    /// <summary>
    /// For each base index 0 to 3, this holds the role standing there, or ePP_NONE. SetOnBaseRunner
    /// writes only into an empty entry. CheckOnBaseRunner refills the table from the filled slots.
    /// </summary>
    private E_PLAYER_POSITION[] m_eOnBaseRunner;    // 베이스 위치(주자)
    /// <summary>
    /// For each base, this holds the runner that has claimed it as its next destination.
    /// SetAheadBase writes the claim, and GetRunnerAheadToBase lets IsEnableRun2TargetBase see who
    /// is already heading there. A steal of home is stored at index 0, because SetSteal wraps base
    /// 4 to 0.
    /// </summary>
    private E_PLAYER_POSITION[] m_eAheadBase;

    /// <summary>
    /// One pooled effect object per runner slot for each foot and for sliding. These stay null when
    /// Initialize runs in simulator mode, which is why Destroy tests the arrays for null.
    /// </summary>
    private GameObject[] effRun_R;
    private GameObject[] effRun_L;
    private GameObject[] effSliding;

    /// <summary>
    /// When true, Initialize creates no effects and every effect method returns at once.
    /// </summary>
    private bool isSimulator = false;
    #endregion

    /// <summary>
    /// Looked up on every access rather than cached, so it always follows whatever Match.Instance
    /// currently holds.
    /// </summary>
    private Match.GameManager gameMgr {
        get { return Match.Instance.gameMgr; }
    }
    private Match.GameInfo gameInfo
    {
        get { return gameMgr.gameInfo; }
    }

    /// <summary>
    /// Reset sets this to None. OnHitRunnerState sets it to the catch type on a hit, and
    /// OnCatchRunnerState does the same after a failed catch.
    /// </summary>
    public HITBALL_CATCH_TYPE hitBallType { get; private set; }             // 수비 타입
    /// <summary>
    /// Snapshot of gameInfo.outCount taken in OnHitRunnerState. The hit and catch branches compare
    /// it with 2 to tell whether a catch would be the third out.
    /// </summary>
    public int currOutCount { get; private set; }                           // 아웃 카운트
    public bool isCatch { get; set; }                                       // 캐치 성공 여부 (잡았으면 true)
    /// <summary>
    /// The setter is private, and TurnEnd is the only place in this class that writes it, always to
    /// false.
    /// </summary>
    public bool bIgnoreRunBackCheck { get; private set; }                   // 주자 되돌려쓰기 체크 중지용 (안타, 파울)
    public bool bStealScene { get; set; }                                   // 도루 플레이 중일 경우. (일반 진행, PV에서 사용)
    public bool bTagupScene { get; set; }                                   // 태그업 중일 경우.
    /// <summary>
    /// Positions registered through SetWorkRunner during a play. Reset and TurnEnd empty the list.
    /// </summary>
    public List<E_PLAYER_POSITION> workRunner { get; private set; }         // 업무 주자 위치

    /// <summary>
    /// True only in a network game where the attacking team has isControl or isAI set. Offline it
    /// is always false.
    /// </summary>
    private bool isAttackControl
    {
        get
        {
            if (!gameMgr.isNetworkGame)
                return false;

            if (!gameMgr.attackTeam.isControl && !gameMgr.attackTeam.isAI)
                return false;

            return true;
        }
    }

    /// <summary>
    /// Same test as isAttackControl, applied to the defending team.
    /// </summary>
    private bool isDefenseControl
    {
        get
        {
            if (!gameMgr.isNetworkGame)
                return false;

            if (!gameMgr.defenseTeam.isControl && !gameMgr.defenseTeam.isAI)
                return false;

            return true;
        }
    }

    #region InitializeMethod
    /// <summary>
    /// Walks the fixed four slots and destroys each pooled effect that exists. The array null tests
    /// cover simulator mode, where Initialize does not allocate the arrays.
    /// </summary>
    public void Destroy()
    {
        for (int i = 0; i < 4; i++)
        {
            if (effRun_R != null && null != effRun_R[i])
                Object.Destroy(effRun_R[i]);

            if (effRun_L != null && null != effRun_L[i])
                Object.Destroy(effRun_L[i]);

            if (effSliding != null && null != effSliding[i])
                Object.Destroy(effSliding[i]);
        }
    }

    /// <summary>
    /// Arrays are allocated only on the first call and reused afterwards, so runners already in
    /// m_PlayerRunner stay in place. Outside simulator mode, each call loads the three effect
    /// prefabs and fills every slot with a new, inactive instance. Reset runs last, so the force
    /// and base tables are rebuilt from the runners currently held.
    /// </summary>
    public void Initialize(bool simulator)
    {
        isSimulator = simulator;

        if (m_PlayerRunner == null)
            m_PlayerRunner = new PlayerAIAttack[4];

        if (m_eOnBaseRunner == null)
            m_eOnBaseRunner = new E_PLAYER_POSITION[4];
            
        if (m_eAheadBase == null)
            m_eAheadBase = new E_PLAYER_POSITION[4];

        if (workRunner == null)
            workRunner = new List<E_PLAYER_POSITION>();

        if (!simulator)
        {
            if (effRun_R == null)
                effRun_R = new GameObject[4];

            if (effRun_L == null)
                effRun_L = new GameObject[4];

            if (effSliding == null)
                effSliding = new GameObject[4];

            // One prefab is loaded per effect kind and cloned once per slot. Each runner therefore
            // gets its own instance that SetRunnerEffect can parent to that runner's bones.
            GameObject eff = Resources.Load(ResourcePathConfig.g_PathPlayerEff_Run_R) as GameObject;
            for (int i = 0; i < effRun_R.Length; ++i)
            {
                effRun_R[i] = GameObject.Instantiate(eff);
                effRun_R[i].SetActive(false);
            }

            eff = Resources.Load(ResourcePathConfig.g_PathPlayerEff_Run_L) as GameObject;
            for (int i = 0; i < effRun_L.Length; ++i)
            {
                effRun_L[i] = GameObject.Instantiate(eff);
                effRun_L[i].SetActive(false);
            }

            eff = Resources.Load(ResourcePathConfig.g_PathPlayerEff_Sliding) as GameObject;
            for (int i = 0; i < effSliding.Length; ++i)
            {
                effSliding[i] = GameObject.Instantiate(eff);
                effSliding[i].SetActive(false);
            }
        }

        Reset();
    }

    /// <summary>
    /// Puts runners into wait status and clears per-play state. The closing order matters.
    /// CheckForcePlayer derives force flags from which slots are filled. CheckOnBaseRunner then
    /// refills m_eOnBaseRunner, which was emptied above, from the filled slots. ResetAheadBase
    /// drops every base claim. OnHitRunnerState calls this first, so each batted ball starts from
    /// this state.
    /// </summary>
    public void Reset(bool bHit = false)
    {
        SetRunnerActionState(E_PLAYER_POSITION.TOTAL, AttackStatus.wait, false, false);  // 제자리걸음으로 세팅하고 주루 상태 초기화

        for (int i = 0; i < m_eOnBaseRunner.Length; i++)                            // 베이스 위치 체크 초기화
            m_eOnBaseRunner[i] = E_PLAYER_POSITION.ePP_NONE;

        isCatch = false;

        // isCheckRun is turned back on for every present runner, including the batter in slot 0.
        // Role parts hidden on a runner are shown again.
        for (int i = 0; i < m_PlayerRunner.Length; i++)                             // 타격 플래그 초기화
            if (m_PlayerRunner[i] != null)                                          // 빈 베이스는 미발동(null)
            {
                m_PlayerRunner[i].isCheckRun = true;
                if (m_PlayerRunner[i].m_Player.parts != null)
                    m_PlayerRunner[i].m_Player.parts.ActivePlayerRoleParts(true);
            }
        if (workRunner == null)
            workRunner = new List<E_PLAYER_POSITION>();

        workRunner.Clear();
        hitBallType = HITBALL_CATCH_TYPE.None;
        CheckForcePlayer();                                             // 포스 체크
        CheckOnBaseRunner();                                            // 베이스 위치 체크
        ResetAheadBase();
    }
    #endregion

    /// <summary>
    /// 주자 수 확인
    /// </summary>
    public int runnerCount
    {
        // Counts slots 1 to 3 only, so the batter in slot 0 never counts; GetBaseRunnerCount gives
        // the same number. Example: a batter plus runners on first and third gives 2.
        get
        {
            int nCnt = 0;

            if (m_PlayerRunner[1] != null) nCnt++;
            if (m_PlayerRunner[2] != null) nCnt++;
            if (m_PlayerRunner[3] != null) nCnt++;

            return nCnt;
        }
    }

    /// <summary>
    /// Reattaches the pooled effects to every present runner, batter included. TurnEnd calls it
    /// after runners change slots, so each effect follows the runner now in that slot.
    /// </summary>
    public void SetRunnerEffect()
    {
        if (isSimulator)
            return;

        for (int i = 0; i < m_PlayerRunner.Length; i++)
            if (m_PlayerRunner[i] != null)
                SetRunnerEffect(m_PlayerRunner[i].m_Player);
    }

    /// <summary>
    /// The effect slot comes from the player's role, so this must run again whenever that role
    /// changes. Nothing is attached on Low graphics quality, or when the role maps to no slot
    /// (ConvertType2Index gives -1 or -2). Each foot effect is parented to the toe bone found in
    /// hashBone and moved to that bone's origin; a missing bone leaves that effect where it was.
    /// The sliding effect goes under playerRootDummy, turned -90 degrees about its local Y axis.
    /// All three are left inactive for SetActiveRunEffect.
    /// </summary>
    public void SetRunnerEffect(Match.Player player)
    {
        if (isSimulator)
            return;

        if (player == null || player.parts == null) return;

        var type = ConvertType2Index(player.playerRole);
        if (GameSetting.gQuality != GameSetting.GrapicQuality.Low && 0 <= type)
        {
            GameObject obj;
            if (effRun_L != null && null != effRun_L[type] && player.parts.hashBone.TryGetValue("Bip001 L Toe0", out obj))
            {
                effRun_L[type].transform.parent = obj.transform;
                effRun_L[type].transform.localScale = Vector3.one;
                effRun_L[type].transform.localPosition = Vector3.zero;
                // The foot effects get an identity world rotation, while the sliding effect below
                // gets a local rotation.
                effRun_L[type].transform.rotation = Quaternion.Euler(Vector3.zero);
                effRun_L[type].SetActive(false);
            }
            if (effRun_R != null && null != effRun_R[type] && player.parts.hashBone.TryGetValue("Bip001 R Toe0", out obj))
            {
                effRun_R[type].transform.parent = obj.transform;
                effRun_R[type].transform.localScale = Vector3.one;
                effRun_R[type].transform.localPosition = Vector3.zero;
                effRun_R[type].transform.rotation = Quaternion.Euler(Vector3.zero);
                effRun_R[type].SetActive(false);
            }
            if (effSliding != null && null != effSliding[type])
            {
                effSliding[type].transform.parent = player.playerRootDummy.transform;
                effSliding[type].transform.localScale = Vector3.one;
                effSliding[type].transform.localPosition = Vector3.zero;
                effSliding[type].transform.localRotation = Quaternion.Euler(new Vector3(0, -90, 0));
                effSliding[type].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Switches both foot effects together, or only the sliding effect when bSliding is true. For
    /// sliding, pos is written as the local position under the runner's root dummy before
    /// activation. Low quality and roles without a slot are ignored, as in SetRunnerEffect.
    /// </summary>
    public void SetActiveRunEffect(E_PLAYER_POSITION role, bool bActive, bool bSliding = false, Vector3 pos = default(Vector3))
    {
        if (isSimulator)
            return;

        var runIdx = ConvertType2Index(role);
        if (GameSetting.gQuality != GameSetting.GrapicQuality.Low && 0 <= runIdx)
        {
            if (!bSliding)
            {
                effRun_L[runIdx].SetActive(bActive);
                effRun_R[runIdx].SetActive(bActive);
            }
            else
            {
                effSliding[runIdx].transform.localPosition = pos;
                effSliding[runIdx].SetActive(bActive);
            }
        }
    }

    /// <summary>
    /// 플레이 중 주루가 필요한 경우
    /// </summary>
    /// <param name="addPosition"></param>
    public void SetWorkRunner(E_PLAYER_POSITION addPosition)
    {
        // Keeps workRunner free of duplicates: a position already in the list is not added again.
        for (int i=0; i<workRunner.Count; ++i)
        {
            if (workRunner[i] == addPosition || addPosition == E_PLAYER_POSITION.ePP_NONE)
                return;
        }

        workRunner.Add(addPosition);
    }

    /// <summary>
    /// 주자 상황 RESULT
    /// </summary>
    public void TurnEnd()
    {
        // 도루, 태그업 플레이 체크값 초기화
        workRunner.Clear();

        // 태그업/도루 플레이 끝 체크값 초기화
        bTagupScene = false;
        bStealScene = false;

        // A foul or bunt out ends here with the tag-up and steal flags cleared. Runners are left
        // in their slots, and the force and on-base tables are not rebuilt. IsEnableTurnEnd
        // likewise treats these two results as finished at once.
        if (gameInfo.hitResult == Match.HitResult.Foul ||
            gameInfo.hitResult == Match.HitResult.BuntOut) return;


        // Walks from third down to the batter, so a runner moved forward by SetRunnerRole lands in
        // a slot that has already been processed and emptied. Example: the runner on third scores
        // (targetBase 4) and the runner from first reaches third. Slot 3 is cleared first, then
        // slot 1 moves into slot 3. Walking upward would copy the first-base runner over slot 3
        // while the old third-base runner was still there, and that runner would never be cleared.
        for (int i = m_PlayerRunner.Length-1; i >= 0; i--)
        {
            if (m_PlayerRunner[i] == null)
                continue;

            // Status is refreshed and both effects are switched off for every runner, even when
            // the inning has ended.
            m_PlayerRunner[i].m_Player.playerStatus.RefreshStatus();

            // 러닝 이펙트 비활성화
            SetActiveRunEffect(m_PlayerRunner[i].m_Player.playerRole, false, true, Vector3.zero);    //슬라이딩
            SetActiveRunEffect(m_PlayerRunner[i].m_Player.playerRole, false, false, Vector3.zero);   //러닝

            // With three or more outs, nobody is moved or destroyed here, and runners keep their
            // slots.
            if (gameInfo.outCount < 3)
            {
                // A runner marked out, or one whose target was home, has its object cleared.
                // SetRunnerRole with ePP_NONE then empties its slot and asks playerMgr to destroy
                // the player.
                if (m_PlayerRunner[i].isOut ||
                    m_PlayerRunner[i].targetBase == 4)  // 타석은 일단 무조건 귀주 호출 한 부분을 무시하고, 아웃이면 파괴, 아니면 진루로 바꾼다.
                {
                    m_PlayerRunner[i].m_Player.ClearObject();
                    SetRunnerRole(m_PlayerRunner[i].m_Player.playerRole, E_PLAYER_POSITION.ePP_NONE, true);   // 정보 삭제
                }
                else			// 귀주
                {
                    // The runner moves into the slot for the base it was heading to. When that
                    // base is its own slot, SetRunnerRole returns at once because source and
                    // destination match, and the slot stays filled.
                    switch (m_PlayerRunner[i].targetBase)
                    {
                        case 1:
                            SetRunnerRole(m_PlayerRunner[i].m_Player.playerRole, E_PLAYER_POSITION.ePP_RUNNER_1B, false);
                            break;
                        case 2:
                            SetRunnerRole(m_PlayerRunner[i].m_Player.playerRole, E_PLAYER_POSITION.ePP_RUNNER_2B, false);
                            break;
                        case 3:
                            SetRunnerRole(m_PlayerRunner[i].m_Player.playerRole, E_PLAYER_POSITION.ePP_RUNNER_3B, false);
                            break;
                        case 4:
                            SetRunnerRole(m_PlayerRunner[i].m_Player.playerRole, E_PLAYER_POSITION.ePP_NONE, false);
                            break;
                    }
                    // Only a runner that stayed in slot i is still found here. A runner moved by
                    // SetRunnerRole has left slot i empty and was already placed by
                    // SetDefaultPositionBase.
                    if (m_PlayerRunner[i] != null && m_PlayerRunner[i].m_Player.parts != null)
                    {
                        m_PlayerRunner[i].m_Player.parts.ActivePlayerRoleParts(true); // 주자는 안 보이던 부분 보이게 하기
                        m_PlayerRunner[i].SetDefaultPosition();
                    }
                }
            }
        }

        // Effects are reattached after the slot shuffle, so each one follows the runner now in its
        // slot.
        SetRunnerEffect();

        // Force and base occupancy are rebuilt from the new slot layout, and all base claims are
        // dropped before the next pitch.
        CheckForcePlayer();                                         // 포스 체크
        CheckOnBaseRunner();                                        // 베이스 위치 체크
        ResetAheadBase();
        bIgnoreRunBackCheck = false;
    }

    /// <summary>
    /// Clears isScore on every slot, so GetScoreRunner and IsWorkOff count nothing until runners
    /// score again.
    /// </summary>
    public void RunEnd()
    {
        for (int i = 0; i < m_PlayerRunner.Length; i++)
        {
            if (m_PlayerRunner[i] != null)
                m_PlayerRunner[i].isScore = false;
        }
    }

    /// <summary>
    /// Sends the runners on first to third, not the batter, into run status, because bIncludeBatter
    /// is false.
    /// </summary>
    public void OnAutoRunStart()
    {
        SetRunnerActionState(E_PLAYER_POSITION.ePP_RUNNER_TOTAL, AttackStatus.run, false, false);
    }

    /// <summary>
    /// nAddBase -1 sends each runner back to its own base, and 0 advances each runner one base. Any
    /// other value sends third home, second to nAddBase + 2 capped at 4, and first to nAddBase + 1.
    /// Example: nAddBase 2 sends second home and first to 3. The advancing cases set third first,
    /// so each lead runner gets its target before the runner behind it. Empty slots are skipped
    /// inside SetBaseRun.
    /// </summary>
    public void SetMoveBase(int nAddBase = 0)
    {
        if(nAddBase == -1)
        {
            SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_1B, 1, false, false, false);
            SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_2B, 2, false, false, false);
            SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_3B, 3, false, false, false);
        }
        else if(nAddBase == 0)
        {
            SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_3B, 4, false, false, false);
            SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_2B, 3, false, false, false);
            SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_1B, 2, false, false, false);
        }
        else
        {
            SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_3B, 4, false, false, false);
            SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_2B, Mathf.Min(4, nAddBase + 2), false, false, false);
            SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_1B, nAddBase + 1, false, false, false);           
        }
    }

    /// <summary>
    /// 타구에 대한 각각의 주자 세팅
    /// </summary>
    /// <param name="bHit"></param>
    /// <param name="eDefType"></param>
    public void OnHitRunnerState(bool bHit, bool bFoul, HITBALL_CATCH_TYPE eDefType)
    {
        // 도루 체크 끄기
        bStealScene = false;

        // 0번(타석) 주자나 주자 AI주자 폭주 방지
        gameMgr.playerMgr.SetJudgementLookat(true);

        // 초기화
        Reset(true);

        // Everything below branches on this snapshot. With two outs, any catch ends the inning, so
        // runners go on contact. With fewer outs, a fly or liner keeps them near their bases for a
        // return or tag-up. A foul returns runners and stops. A hit picks a plan per catch type.
        // No contact sends non-stealing runners back.
        currOutCount = gameInfo.outCount;

        // 도루 체크
        for (int i=0; i<m_PlayerRunner.Length; ++i)
        {
            // isSteal is cleared on every slot. The bSteal animator parameter, which
            // CheckStealStop and the no-contact branch read, is left as SetSteal wrote it.
            if (m_PlayerRunner[i] != null)
                m_PlayerRunner[i].isSteal = false;
        }

        // 미스콜 상황 체크용 변수 초기화
        bTagupScene = false;
        #region NotAttack Zone

        // 태그업 Flag 체크
        if (currOutCount < 2)
        {
            // Catchable flies with fewer than two outs switch on bTagupScene. Every runner on base
            // is then held (isCatchRunHold) and barred from running (isEnableRun false) until
            // OnCatchRunnerState releases them, and its head-look component is enabled. Line
            // drives are not in this list.
            switch (eDefType)
            {
                case HITBALL_CATCH_TYPE.EasyInfieldFly:
                case HITBALL_CATCH_TYPE.HardInfieldFly:
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
                case HITBALL_CATCH_TYPE.HardOutfieldFly:
                    bTagupScene = true;

                    if (m_PlayerRunner[3] != null)
                    {
                        // 태그업 런드백 체크
                        m_PlayerRunner[3].isCatchRunHold = true;
                        // 스팀이 인필드 타구때 파울연출 멈추기
                        m_PlayerRunner[3].isEnableRun = false;
                        // 수비가 글러브토스할때 주자가 내려다보는 연출
                        m_PlayerRunner[3].HeadLookComponent.enabled = true;
                    }

                    if (m_PlayerRunner[2] != null)
                    {
                        // 태그업 런드백 체크
                        m_PlayerRunner[2].isCatchRunHold = true;
                        // 스팀이 인필드 타구때 파울연출 멈추기
                        m_PlayerRunner[2].isEnableRun = false;
                        // 수비가 글러브토스할때 주자가 내려다보는 연출
                        m_PlayerRunner[2].HeadLookComponent.enabled = true;
                    }

                    if (m_PlayerRunner[1] != null)
                    {
                        // 태그업 런드백 체크
                        m_PlayerRunner[1].isCatchRunHold = true;
                        // 스팀이 인필드 타구때 파울연출 멈추기
                        m_PlayerRunner[1].isEnableRun = false;
                        // 수비가 글러브토스할때 주자가 내려다보는 연출
                        m_PlayerRunner[1].HeadLookComponent.enabled = true;
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        // 파울 발생
        if (bFoul)
        {
            // 파울일 때 주자 대기 설정 (타석 onBase)
            switch (eDefType)
            {
                // On a catchable foul, the batter waits for the catch result and runners go back
                // to their starting bases. Other fouls call SetReturnRunner with defaults, so
                // isMustReturnBase ends false. Either way the method returns before the batter is
                // sent toward first.
                case HITBALL_CATCH_TYPE.EasyInfieldFly:
                case HITBALL_CATCH_TYPE.HardInfieldFly:
                case HITBALL_CATCH_TYPE.InfieldLineDrive:
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:   // 파울 외야 뜬공으로 하여 포구대기 연출
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:    // 파울 외야 뜬공으로 하여 포구대기 연출
                case HITBALL_CATCH_TYPE.HardOutfieldFly:
                    m_PlayerRunner[0].isJudgeResultWait = true;
                    SetReturnRunner(true);
                    break;
                default:
                    SetReturnRunner();
                    break;
            }
            return;
        }

        // Set when at least one runner is sent back instead of forward. It later stops the default
        // arrival motions from being applied.
        bool bEscape = false;

        // 히트체크 관련
        if (bHit)
        {
            // 타석 런 체크
            hitBallType = eDefType;

            // The batter always heads for first. With fewer than two outs it also waits for the
            // judgement, which makes IsEnableRun2TargetBase refuse any move for the batter. The
            // cases below overwrite isJudgeResultWait where the catch type needs it.
            m_PlayerRunner[0].m_Player.runState = E_RUN_STATE.RunTo1B;
            if (currOutCount < 2)
                m_PlayerRunner[0].isJudgeResultWait = true;

            // 타구 타입별 러너 플레이백 체크
            switch (eDefType)
            {
                // With two outs, runners leave at once through SetMoveBase. Otherwise they return
                // and wait, with bEscape set. Most cases below also switch off the batter's
                // isEnableOverRun. OnCatchRunnerState turns it back on after failed ground or
                // liner catches, and CheckFlyBallCatchingBatterState does so after failed outfield
                // flies.
                case HITBALL_CATCH_TYPE.EasyInfieldFly:                                 // 쉬운 내야 뜬공
                    if (currOutCount == 2)                                             // 세번째 아웃이면 그냥 빨리 뜀
                    {
                        SetMoveBase();
                        m_PlayerRunner[0].isJudgeResultWait = true;
                    }
                    else
                    {
                        bEscape = true;
                        SetReturnRunner(true);                                         // 원위치 + 대기
                    }
                    m_PlayerRunner[0].isEnableOverRun = false;
                    break;

                case HITBALL_CATCH_TYPE.HardInfieldFly:                                 // 어려운 내야 뜬공
                    if (currOutCount == 2) 
                    {
                        // 3아웃이면 그대로 진행
                        SetMoveBase();
                        m_PlayerRunner[0].isJudgeResultWait = true;  // 자연이 숙이기 이펙트 처리로 인해 주자를 보지 않는 문제로(주자 없을 때) 주자대기 플래그 추가.
                    }
                    else
                    {
                        bEscape = true;
                        // Unlike the easy fly, this passes bTagUp, so isTagUpReady is set on
                        // runners while bTagupScene is on.
                        SetReturnRunner(true, true);                                   // 원위치 + 태그업 + 대기
                    }
                    m_PlayerRunner[0].isEnableOverRun = false;
                    break;

                // With two outs, every runner advances and gets a force-slide arrival motion. With
                // fewer outs, the third- and second-base runners advance when forced, or when
                // IsEnableFowardRun allows it (AI or auto base running only), and otherwise return
                // to their base. A runner whose steal flag for that base is set is left alone. The
                // first-base runner is always marked forced by CheckForcePlayer, so it always
                // advances.
                case HITBALL_CATCH_TYPE.EasyInfieldGround:                              // 쉬운 내야 땅볼 타구
                    m_PlayerRunner[0].isJudgeResultWait = false;
                    if (currOutCount == 2)                                             // 세번째 아웃이면 그대로 진행
                    {
                        SetMoveBase();                                                 // 런해백도 움직임
                        if (m_PlayerRunner[3] != null) m_PlayerRunner[3].SetReachMotion(ReachType.sld_bent_legHB_1B);    // 포스 아웃
                        if (m_PlayerRunner[2] != null) m_PlayerRunner[2].SetReachMotion(ReachType.sld_bent_leg);          // 포스 아웃
                        if (m_PlayerRunner[1] != null) m_PlayerRunner[1].SetReachMotion(ReachType.sld_bent_leg);          // 포스 아웃
                    }
                    else
                    {
                        // 3루주자까지 잡혀선 안됨
                        if (m_PlayerRunner[3] != null && !gameInfo.stealInfo.steal3BtoHome)
                        {
                            if (m_PlayerRunner[3].isForce)
                            {
                                SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_3B, 4, false, false, false);        // 홈까지가
                                m_PlayerRunner[3].SetReachMotion(ReachType.sld_head_firstHB);               // 포스 세이프로 슬라인
                            }
                            else if (IsEnableFowardRun(true, m_PlayerRunner[3]))
                            {
                                SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_3B, 4, false, false, false);          // 홈까지가
                                m_PlayerRunner[3].SetReachMotion(ReachType.sld_head_firstHB);               // 포스 세이프로 슬라인
                            }
                            else
                            {
                                bEscape = true;
                                SetRunnerActionState(E_PLAYER_POSITION.ePP_RUNNER_3B, AttackStatus.returnbase); // 3루로 귀루
                            }
                        }

                        if (m_PlayerRunner[2] != null && !gameInfo.stealInfo.steal2Bto3B)
                        {
                            // 2루 주자 깡총
                            if (m_PlayerRunner[2].isForce)
                            {
                                SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_2B, 3, false, false, false);        // 3루까지가
                                m_PlayerRunner[2].SetReachMotion(ReachType.sld_bent_leg);                   // 포스 세이프로 슬라인
                            }
                            else if (IsEnableFowardRun(true, m_PlayerRunner[2]))
                            {
                                SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_2B, 3, false, false, false);          // 3루까지가
                                m_PlayerRunner[2].SetReachMotion(ReachType.sld_bent_leg);                   // 포스 세이프로 슬라인
                            }
                            else
                            {
                                bEscape = true;
                                SetRunnerActionState(E_PLAYER_POSITION.ePP_RUNNER_2B, AttackStatus.returnbase); // 2루로 귀루
                            }
                        }

                        // 1루 주자 깡총
                        if (m_PlayerRunner[1] != null)
                        {
                            // No force or chance check is made here: with the batter running, the
                            // first-base runner is forced whenever present.
                            SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_1B, 2, false, false, false);            // 2루까지가
                            m_PlayerRunner[1].SetReachMotion(ReachType.sld_bent_leg);                       // 포스 세이프로 슬라인
                        }
                    }
                    m_PlayerRunner[0].isEnableOverRun = false;
                    break;

                // Makes the same decisions as the easy ground ball. Only the arrival motions
                // chosen for the third-base runner differ.
                case HITBALL_CATCH_TYPE.HardInfieldGround:                              // 어려운 내야 땅볼 타구
                    m_PlayerRunner[0].isJudgeResultWait = false;
                    // 타석 주자 깡총
                    if (currOutCount == 2)                                             // 세번째 아웃이면 그대로 진행
                    {
                        SetMoveBase();                                                 // 런해백도 움직임
                        if (m_PlayerRunner[3] != null) m_PlayerRunner[3].SetReachMotion(ReachType.sld_bent_legHB_1B);    // 포스 아웃
                        if (m_PlayerRunner[2] != null) m_PlayerRunner[2].SetReachMotion(ReachType.sld_bent_leg);          // 포스 아웃
                        if (m_PlayerRunner[1] != null) m_PlayerRunner[1].SetReachMotion(ReachType.sld_bent_leg);          // 포스 아웃
                    }
                    else
                    {
                        // 3루주자까지 잡혀선 안됨
                        if (m_PlayerRunner[3] != null && !gameInfo.stealInfo.steal3BtoHome)
                        {
                            if (m_PlayerRunner[3].isForce)
                            {
                                SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_3B, 4, false, false, false);        // 홈까지가
                                m_PlayerRunner[3].SetReachMotion(ReachType.sld_base_touchHB);               // 포스 세이프로 슬라인
                            }
                            else if (IsEnableFowardRun(true, m_PlayerRunner[3]))
                            {
                                SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_3B, 4, false, false, false);          // 홈까지가
                                m_PlayerRunner[3].SetReachMotion(ReachType.sld_bent_legHB_3B);              // 포스 세이프로 슬라인
                            }
                            else
                            {
                                bEscape = true;
                                SetRunnerActionState(E_PLAYER_POSITION.ePP_RUNNER_3B, AttackStatus.returnbase);   // 3루로 귀루
                            }
                        }

                        if (m_PlayerRunner[2] != null && !gameInfo.stealInfo.steal2Bto3B)
                        {
                            // 2루 주자 깡총
                            if (m_PlayerRunner[2].isForce)
                            {
                                SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_2B, 3, false, false, false);        // 3루까지가
                                m_PlayerRunner[2].SetReachMotion(ReachType.sld_bent_leg);                   // 포스 세이프로 슬라인
                            }
                            else if (IsEnableFowardRun(true, m_PlayerRunner[2]))
                            {
                                SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_2B, 3, false, false, false);          // 3루까지가
                                m_PlayerRunner[2].SetReachMotion(ReachType.sld_bent_leg);                   // 포스 세이프로 슬라인
                            }
                            else
                            {
                                bEscape = true;
                                SetRunnerActionState(E_PLAYER_POSITION.ePP_RUNNER_2B, AttackStatus.returnbase);       // 2루로 귀루
                            }
                        }

                        // 1루 주자 깡총
                        if (m_PlayerRunner[1] != null)
                        {
                            SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_1B, 2, false, false, false);            // 2루까지가
                            m_PlayerRunner[1].SetReachMotion(ReachType.sld_bent_leg);                       // 포스 세이프로 슬라인
                        }
                    }
                    m_PlayerRunner[0].isEnableOverRun = false;
                    break;

                // Handled like the hard infield fly, with runners returning and bTagUp passed.
                // Line drives never switch on bTagupScene, so SetReturnRunner leaves isTagUpReady
                // false here.
                case HITBALL_CATCH_TYPE.InfieldLineDrive:                               // 내야 라인 드라이브
                    if (currOutCount == 2)                                             // 세번째 아웃이면 그냥 빨리 뜀
                    {
                        SetMoveBase();
                        m_PlayerRunner[0].isJudgeResultWait = true; // 자연이 숙이기 이펙트 처리로 인해 주자를 보지 않는 문제로(주자 없을 때) 주자대기 플래그 추가.
                    }
                    else
                    {
                        bEscape = true;
                        SetReturnRunner(true, true);                                   // 원위치 + 태그업
                    }
                    m_PlayerRunner[0].isEnableOverRun = false;
                    break;

                // With fewer than two outs, CheckTagUpMove decides for each runner between
                // returning to tag up and going half-way.
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:                          // 포구 우익+1
                    if (currOutCount == 2)                                             // 세번째 아웃이면 그대로 진행
                    {
                        SetMoveBase();
                        m_PlayerRunner[0].isJudgeResultWait = true;   // 자연이 숙이기 이펙트 처리로 인해 주자를 보지 않는 문제로(주자 없을 때) 주자대기 플래그 추가.
                    }
                    else
                    {
                        // 우익까지 + 태그업 체크
                        CheckTagUpMove(eDefType);
                    }
                    m_PlayerRunner[0].isEnableOverRun = false;
                    break;

                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:                           // 포구 우익+2
                    if (currOutCount == 2)                                             // 세번째 아웃이면 그대로 진행
                    {
                        SetMoveBase();
                        m_PlayerRunner[0].isJudgeResultWait = true;  // 자연이 숙이기 이펙트 처리로 인해 주자를 보지 않는 문제로(주자 없을 때) 주자대기 플래그 추가.
                    }
                    else
                    {
                        // 우익까지 + 태그업 체크
                        CheckTagUpMove(eDefType);
                    }

                    // With first base empty, the batter's overrun path is enabled only when
                    // gameInfo.LRValue is below 20. This is a separate flag from isEnableOverRun,
                    // which is switched off just after.
                    if (m_PlayerRunner[1] == null)
                        SetOverrunPathMove(gameInfo.LRValue < 20f, E_PLAYER_POSITION.ePP_BATTER);

                    m_PlayerRunner[0].isEnableOverRun = false;
                    break;

                case HITBALL_CATCH_TYPE.HardOutfieldFly:                                // 어려운 플라이 2루타
                    if (currOutCount == 2)                                             // 세번째 아웃이면 그대로 진행
                    {
                        SetMoveBase();
                        m_PlayerRunner[0].isJudgeResultWait = true;   // 자연이 숙이기 이펙트 처리로 인해 주자를 보지 않는 문제로(주자 없을 때) 주자대기 플래그 추가.
                    }
                    else
                    {
                        // 우익까지 + 태그업 체크
                        CheckTagUpMove(eDefType);
                    }

                    // For the hard fly, the batter's overrun path is always enabled when first
                    // base is empty.
                    if (m_PlayerRunner[1] == null)
                        SetOverrunPathMove(true, E_PLAYER_POSITION.ePP_BATTER);

                    m_PlayerRunner[0].isEnableOverRun = false;
                    break;

                // On a clean ground hit or short outfield hit, runners on base take the overrun
                // route and the batter does not. The batter's run check ends, and everyone moves
                // up one base at once without waiting for a judgement.
                case HITBALL_CATCH_TYPE.InfieldGroundHit:      // 내야 땅볼 안타
                case HITBALL_CATCH_TYPE.OutfieldHit_Short:
                    SetOverrunPathMove(true, E_PLAYER_POSITION.ePP_RUNNER_3B);   // 주자들은 오버런 루트 진행
                    SetOverrunPathMove(true, E_PLAYER_POSITION.ePP_RUNNER_2B);
                    SetOverrunPathMove(true, E_PLAYER_POSITION.ePP_RUNNER_1B);
                    SetOverrunPathMove(false, E_PLAYER_POSITION.ePP_BATTER);     // 타자는 오버런 루트 진행 안함
                    m_PlayerRunner[0].isCheckRun = false;                   // 런체크 END

                    m_PlayerRunner[0].isJudgeResultWait = false;            // 땅볼류는 바로 흐름으로 넘기기
                    SetMoveBase();                                          // 2타점 모션 (1루에서부터 만루가 왔다면 자기 2U 모션)
                    break;

                case HITBALL_CATCH_TYPE.OutfieldHit_Long:      // 외야 플라이 안타
                    // With no target, SetOverrunPathMove walks every slot from the batter up, so
                    // here the batter takes the overrun route too.
                    SetOverrunPathMove(true);                               // 오버런시 1루 루트 진행

                    m_PlayerRunner[0].isCheckRun = false;                   // 런체크 END

                    m_PlayerRunner[0].isJudgeResultWait = false;            // 땅볼류는 바로 흐름으로 넘기기
                    SetMoveBase();                                          // 2타점 모션 (1루에서부터 만루가 왔다면 자기 2U 모션)
                    break;

                case HITBALL_CATCH_TYPE.HomeRun:                        // 홈런
                    if (gameMgr.gameInfo.outCount == 2)
                    { }
                    break;

                case HITBALL_CATCH_TYPE.None:                           // 수비타입 없음
                    break;
            }

            // Default arrival motions are applied only when nobody was sent back and no tag-up is
            // pending. Otherwise the motions chosen above stay.
            if (!bEscape && !bTagupScene)
            {
                if (m_PlayerRunner[1] != null) m_PlayerRunner[1].SetReachMotion(ReachType.baseIn_normal);
                if (m_PlayerRunner[2] != null) m_PlayerRunner[2].SetReachMotion(ReachType.baseIn_normal);
                if (m_PlayerRunner[3] != null) m_PlayerRunner[3].SetReachMotion(ReachType.fullRun_HB);
            }

            // Steal flags are cleared only on contact. The batter's own run is set up after the
            // runners' plans.
            gameInfo.stealInfo.steal1Bto2B = false;
            gameInfo.stealInfo.steal2Bto3B = false;
            gameInfo.stealInfo.steal3BtoHome = false;

            // 타석 주루 활성화
            if (m_PlayerRunner[0] != null)
            {
                // With bReserve true, SetBaseRun sets the batter's direction and target base 1
                // without switching it to run status. SetBaseRun also returns early if base 1 is
                // already the batter's target.
                m_PlayerRunner[0].nextBase = 1;                        // 오버런 위한 다음 베이스 가는 순서
                SetBaseRun(E_PLAYER_POSITION.ePP_BATTER, 1, false, true, false);
            }
        }
        // 타구가 아닌 헛스윙 삼진인 경우 처리
        else
        {
            // On a swing without contact, each runner on base returns, except one whose bSteal
            // parameter is set, which keeps going.
            for (int i = m_PlayerRunner.Length-1; i >= 1; i--)              // 예외없이 귀주(도루 제외)
            {
                if (m_PlayerRunner[i] == null || m_PlayerRunner[i].m_Player == null)
                    continue;

                if (!m_PlayerRunner[i].m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString()))
                    m_PlayerRunner[i].SetActionStatus(AttackStatus.returnbase);
            }
        }
    }

    /// <summary>
    /// 수비의 볼캐치 여부에 따른 주자들의 행동 결정
    /// 캐칭 성공, 타입, 아웃카운트
    /// </summary>
    /// <param name="bSuccessCatch"></param>
    /// <param name="eDefCatchType"></param>
    public void OnCatchRunnerState(bool bSuccessCatch, HITBALL_CATCH_TYPE eDefCatchType)
    {
        // 외야 뜬공 태그업 체크 포스초기화
        if (bTagupScene)
        {
            // Called once the fielder's attempt is resolved. In a tag-up scene, a successful catch
            // clears every base runner's force flag, so returning runners are no longer treated as
            // forced.
            if (bSuccessCatch)
            {
                for (int i = 1; i < m_PlayerRunner.Length; i++)
                {
					if (m_PlayerRunner[i] != null)
						m_PlayerRunner[i].isForce = false;
                }
            }
        }

        // 볼 캐치(hit OR out)
        if (!bSuccessCatch)
        {
            // A missed catch ends the tag-up scene, frees the batter from waiting and records the
            // catch type as the hit type.
            bTagupScene = false;
            m_PlayerRunner[0].isJudgeResultWait = false; // 자연이 숙이기 이펙트 처리로 인해 주자를 보지 않는 문제로(주자 없을 때) 주자대기 플래그 추가.
            hitBallType = eDefCatchType;
        }

        isCatch = bSuccessCatch;

        // 주자 러닝 이펙트 초기화
        if (m_PlayerRunner[3] != null)
        {
            // The holds and run bans set by OnHitRunnerState are released for every runner on
            // base, whatever the result, and head-look is switched off.
            m_PlayerRunner[3].isCatchRunHold = false;                                           // 타이밍 체크 초기화
            m_PlayerRunner[3].isEnableRun = true;
            m_PlayerRunner[3].HeadLookComponent.enabled = false;
        }

        if (m_PlayerRunner[2] != null)
        {
            m_PlayerRunner[2].isCatchRunHold = false;                                           // 타이밍 체크 초기화
            m_PlayerRunner[2].isEnableRun = true;
            m_PlayerRunner[2].HeadLookComponent.enabled = false;
        }

        if (m_PlayerRunner[1] != null)
        {
            m_PlayerRunner[1].isCatchRunHold = false;                                           // 타이밍 체크 초기화
            m_PlayerRunner[1].isEnableRun = true;
            m_PlayerRunner[1].HeadLookComponent.enabled = false;
        }

        
        // Only a live, uncaught ball lets a batter who is not out run its base-arrival check.
        if (!isCatch && !gameInfo.isFoul)
        {
            if (m_PlayerRunner[0] != null && !m_PlayerRunner[0].isOut)
            {
                m_PlayerRunner[0].isJudgeResultWait = false; // 자연이 숙이기 이펙트 처리로 인해 주자를 보지 않는 문제로(주자 없을 때) 주자대기 플래그 추가.
                // 타자 도착시 Ani, Fx 구분
                m_PlayerRunner[0].CheckOnBaseReach();
            }
        }
        
        switch (eDefCatchType)
        {
            // On a dropped easy infield fly with defenseAIMgr.IsInfieldFly false, third and second
            // advance only when IsEnableFowardRun allows it. With bHit false that is a pure
            // run-versus-throw time test with no chance. The first-base runner always goes to
            // second. Otherwise the batter keeps waiting. A caught one sends runners back through
            // SetReturnBase.
            case HITBALL_CATCH_TYPE.EasyInfieldFly:            // 쉬운 뜬공
                if (!bSuccessCatch)
                {
                    // 이펙트 연기 주자가 아닌 주자일 때
                    if (!gameMgr.defenseAIMgr.IsInfieldFly)
                    {
                        if (m_PlayerRunner[3] != null && IsEnableFowardRun(false, m_PlayerRunner[3]))
                        {
							SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_3B, 4, false, false, false);    // 못 잡으면 홈으로
                        }

						if (m_PlayerRunner[2] != null && IsEnableFowardRun(false, m_PlayerRunner[2]))
                        {
							SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_2B, 3, false, false, false);    // 못 잡으면 3루로
                        }

						if (m_PlayerRunner[1] != null)
                        {
							SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_1B, 2, false, false, false);    // 못 잡으면 2루로
                        }
                    }
                    else
                    {
                        // 인필드 스팀이 주자이면
						m_PlayerRunner[0].isJudgeResultWait = true;
		                // 베이스 도달 상태였으면 onBaseRunner 설정
						if (m_PlayerRunner[0].isBaseReach)
						{
							SetOnBaseRunner(m_PlayerRunner[0].startBase, m_PlayerRunner[0].m_Player.playerRole, m_PlayerRunner[0].isJudgeResultWait, false);
						}
                    }
                }
                else
                {
                    SetReturnBase();
                }
                break;

            case HITBALL_CATCH_TYPE.HardInfieldFly:             // 어려운 뜬공
                if (!bSuccessCatch)
                {
                    // A dropped hard infield fly moves every runner up one base.
                    SetMoveBase();            // 다 못 잡으면 한칸씩(홈은 3루가 3아웃이 아니면 홈인)
                }
                break;

            case HITBALL_CATCH_TYPE.EasyInfieldGround:         // 쉬운 내야 땅볼
                if (!bSuccessCatch)
                {
                    // On a dropped ground ball or liner, EnableCatchFail2Run may move third and
                    // second, first is sent to second, and the batter's overrun is re-enabled. A
                    // clean catch changes nothing here.
                    EnableCatchFail2Run();
                    SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_1B, 2, false, false, false);                   // 1루 주자만 2루로
                    m_PlayerRunner[0].isEnableOverRun = true;               // 타석오버런 다시 켜기
                }
                break;

            case HITBALL_CATCH_TYPE.HardInfieldGround:         // 어려운 내야 땅볼
                if (!bSuccessCatch)
                {
                    EnableCatchFail2Run();
                    SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_1B, 2, false, false, false);                   // 1루 주자만 2루로
                    m_PlayerRunner[0].isEnableOverRun = true;               // 타석오버런 다시 켜기
                }
                break;

            case HITBALL_CATCH_TYPE.InfieldLineDrive:          // 내야 라인 드라이브
                if (!bSuccessCatch)
                {
                    EnableCatchFail2Run();                                 // 2루 주자
                    SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_1B, 2, false, false, false);                   // 2루 주자
                    m_PlayerRunner[0].isEnableOverRun = true;               // 타석오버런 다시 켜기
                }
                break;

            // On a caught outfield fly, each runner on base is handled from third down. A half-way
            // runner returns. A runner approved by IsEnableTagUpPlay tags up to startBase + 1 with
            // isMustReturnBase cleared. Otherwise, if IsEnableRun2TargetBase allows the return,
            // SetReturnBase sends back only that runner.
            case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:     // 포구 우익 +1
            case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:      // 포구 우익 +2
                if (bSuccessCatch)                                                  // 포구해도
                {
                    for (int i = (m_PlayerRunner.Length - 1); i >= 1; --i)
                    {
                        if (m_PlayerRunner[i] != null)
                        {
                            if (m_PlayerRunner[i].isHalfWay)
                                m_PlayerRunner[i].SetActionStatus(AttackStatus.returnbase);
                            else if (IsEnableTagUpPlay(m_PlayerRunner[i], eDefCatchType, false, false))
                            {
                                m_PlayerRunner[i].isMustReturnBase = false;                     // 태그업이면 원점 뛸 필요 없음
                                SetBaseRun(m_PlayerRunner[i].m_Player.playerRole, m_PlayerRunner[i].startBase + 1, false, false, false);
                            }
                            else if(IsEnableRun2TargetBase(m_PlayerRunner[i].m_Player.playerRole, m_PlayerRunner[i].startBase, false, false))
                                SetReturnBase(m_PlayerRunner[i].m_Player.playerRole);
                        }
                    }
                }
                else                                                            // 실패할 때
                {
                    // On a drop with fewer than two outs, third and second advance if forced or if
                    // IsEnableFowardRun approves (time test only), and otherwise return. First
                    // always advances. Advancing runners lose their half-way flag. With two outs,
                    // OnHitRunnerState already sent them. Either way,
                    // CheckFlyBallCatchingBatterState then decides whether the batter goes on.
                    if (2 > currOutCount)
                    {
                        if (m_PlayerRunner[3] != null)
                        {
                            if (m_PlayerRunner[3].isForce || IsEnableFowardRun(false, m_PlayerRunner[3]))
                            {
                                SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_3B, 4, false, false, false);
                                m_PlayerRunner[3].isHalfWay = false;
                            }
                            else
                            {
                                SetReturnBase(E_PLAYER_POSITION.ePP_RUNNER_3B);
                            }
                        }

                        if (m_PlayerRunner[2] != null)
                        {
                            if (m_PlayerRunner[2].isForce || IsEnableFowardRun(false, m_PlayerRunner[2]))
                            {
                                SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_2B, 3, false, false, false);
                                m_PlayerRunner[2].isHalfWay = false;
                            }
                            else
                            {
                                SetReturnBase(E_PLAYER_POSITION.ePP_RUNNER_2B);
                            }
                        }

                        if (m_PlayerRunner[1] != null)
                        {
                            SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_1B, 2, false, false, false);
                            m_PlayerRunner[1].isHalfWay = false;
                        }

                    }
                    CheckFlyBallCatchingBatterState();
                }
                break;

            // A caught hard fly follows the same per-runner choice as the easy outfield flies. On
            // a drop with fewer than two outs, every runner moves up one base and half-way flags
            // are cleared.
            case HITBALL_CATCH_TYPE.HardOutfieldFly:         // 하드 포구 우익 +2 (깊숙하다)
                if (bSuccessCatch)                                                  // 포구해도
                {
                    for (int i = (m_PlayerRunner.Length - 1); i >= 1; --i)
                    {
                        if (m_PlayerRunner[i] != null)
                        {
                            if (m_PlayerRunner[i].isHalfWay)
                                m_PlayerRunner[i].SetActionStatus(AttackStatus.returnbase);
                            else if (IsEnableTagUpPlay(m_PlayerRunner[i], eDefCatchType, false, false))
                            {
                                m_PlayerRunner[i].isMustReturnBase = false;                     // 태그업이면 원점 뛸 필요 없음
                                SetBaseRun(m_PlayerRunner[i].m_Player.playerRole, m_PlayerRunner[i].startBase + 1, false, false, false);
                            }
                            else if (IsEnableRun2TargetBase(m_PlayerRunner[i].m_Player.playerRole, m_PlayerRunner[i].startBase, false, false))
                                SetReturnBase(m_PlayerRunner[i].m_Player.playerRole);
                        }
                    }
                }
                else                                                            // 포구실패할 때
                {
                    if (2 > currOutCount)
                    {
                        SetMoveBase();

                        for (int i = 1; i < m_PlayerRunner.Length; ++i)
                            if (m_PlayerRunner[i] != null) m_PlayerRunner[i].isHalfWay = false;
                    }
                    CheckFlyBallCatchingBatterState();
                }
                break;

            case HITBALL_CATCH_TYPE.InfieldGroundHit:       // 내야 땅볼 안타
            case HITBALL_CATCH_TYPE.OutfieldHit_Short:      // 외야 플라이 안타(우익 한줄)
                break;

            case HITBALL_CATCH_TYPE.OutfieldHit_Long:       // 외야 플라이 안타(우익 두줄)
                break;

            case HITBALL_CATCH_TYPE.HomeRun:                // 홈런
                break;
        }

        // 트리거 값 리셋 (태그업 취소)
        for (int i = 1; i < m_PlayerRunner.Length; ++i)
            if (m_PlayerRunner[i] != null) m_PlayerRunner[i].m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bTagupCancel.ToString(), 1);
    }

    /// <summary>
    /// 귀루
    /// </summary>
    public void SetReturnRunner(bool bReturnStartBase = false, bool bTagUp = false)
    {
        // 타석은 귀루 Unity 상에서 뺌
        for (int i=1; i<m_PlayerRunner.Length; ++i)
        {
            // Acts on runners on base only; the batter in slot 0 is never touched. isTagUpReady
            // follows bTagUp only during a tag-up scene and is cleared otherwise. CheckStealStop
            // returns true for a runner that is not stealing, or one still waiting on its steal
            // delay, which it cancels; only then is the runner set to returnbase. A stealing
            // runner is handled inside CheckStealStop instead. Every runner is then held with
            // head-look on until OnCatchRunnerState releases it.
            if (m_PlayerRunner[i] != null)
            {
                // 태그업 플레이 타임 체크
                m_PlayerRunner[i].isTagUpReady = bTagupScene ? bTagUp : false;
                m_PlayerRunner[i].isMustReturnBase = bReturnStartBase;
                //주루에 대한 판정을 주자를 기준으로 한 후 스팀 쪽으로 넘김.
                if (CheckStealStop(m_PlayerRunner[i].m_Player.playerRole, bReturnStartBase))
                    SetRunnerActionState(m_PlayerRunner[i].m_Player.playerRole, AttackStatus.returnbase);

                m_PlayerRunner[i].isCatchRunHold = true;
                m_PlayerRunner[i].HeadLookComponent.enabled = true;
            }
        }
    }

    /// <summary>
    /// 해당 주자 귀루
    /// 인필드 타구 미스콜 후 주자 귀루 연출을 위해 만들었습니다.
    /// </summary>
    public void SetReturnRunner(E_PLAYER_POSITION ePosition, bool bReturnStartBase, bool bTagUp)
    {
        // Same steps as the overload above, for the one runner whose role equals ePosition. The
        // loop stops at the first match.
        for (int i=1; i<m_PlayerRunner.Length; ++i)
        {
            if (m_PlayerRunner[i] != null && m_PlayerRunner[i].m_Player.playerRole == ePosition)
            {
                // 태그업 플레이 타임 체크
                m_PlayerRunner[i].isTagUpReady = bTagupScene ? bTagUp : false;
                m_PlayerRunner[i].isMustReturnBase = bReturnStartBase;
                //주루에 대한 판정을 주자를 기준으로 한 후 스팀 쪽으로 넘김.
                if (CheckStealStop(m_PlayerRunner[i].m_Player.playerRole, bReturnStartBase))
                    SetRunnerActionState(m_PlayerRunner[i].m_Player.playerRole, AttackStatus.returnbase);

                m_PlayerRunner[i].isCatchRunHold = true;
                m_PlayerRunner[i].HeadLookComponent.enabled = true;
                break;
            }
        }
    }

    /// <summary>
    /// 오버런 찾아가기(타이밍 Check는 하지 않도록), bTaget에 셋팅한 곳으로 찾아가는 것이고 타겟이 없으면 주자들 전체로 동작
	/// isSteal 일때는 이동 하지 않도록 수정
    /// </summary>
    public void SetOverrunPathMove(bool bEnable, E_PLAYER_POSITION eTarget = E_PLAYER_POSITION.ePP_NONE)
    {
        // With no target, every slot from the batter up is updated. When enabling, the loop stops
        // at the first stealing runner: that runner gets isCheckRun and the overrun_return2
        // motion, and the slots above it keep their old isOverrunMove. With a target, only that
        // slot changes, under the same stealing rule. Disabling never touches steal state.
        if (eTarget == E_PLAYER_POSITION.ePP_NONE)
        {
            for (int i = 0; i < m_PlayerRunner.Length; i++)
            {
                if (m_PlayerRunner[i] != null)
                {
                    //도루주자가 오버런에 걸리면 close해준다.
                    if (bEnable && m_PlayerRunner[i].isSteal)
                    {
                        m_PlayerRunner[i].isCheckRun = true;
                        m_PlayerRunner[i].SetReachMotion(ReachType.overrun_return2);
                        break;
                    }

                    m_PlayerRunner[i].isOverrunMove = bEnable;
                }
            }
        }
        else
        {
            int nIndex = ConvertType2Index(eTarget);
            //도루주자가 오버런에 걸리면 close해준다.
            if (0 <= nIndex && m_PlayerRunner[nIndex] != null)
            {
                if (bEnable && m_PlayerRunner[nIndex].isSteal)
                {
                    m_PlayerRunner[nIndex].isCheckRun = true;
                    m_PlayerRunner[nIndex].SetReachMotion(ReachType.overrun_return2);
                    return;
                }

                m_PlayerRunner[nIndex].isOverrunMove = bEnable;
            }
                
        }
    }

    /// <summary>
    /// 중간에서 돌아가는 미스콜을 만들어내기 위한 변수
    /// </summary>
    /// <param name="eType"></param>
    public void SetHalfWay(E_PLAYER_POSITION eType)
    {
        // Puts the runner into halfway status. Roles that ConvertType2Index maps to -1 are
        // ignored.
        int nIndex = ConvertType2Index(eType);
        if (nIndex == -1)
            return;

        if (m_PlayerRunner[nIndex] != null)
            m_PlayerRunner[nIndex].SetActionStatus(AttackStatus.halfway);
    }

    /// <summary>
    /// 기본 주엇(Root 이동)
    /// : 디폴트 베이스 포지션으로 가서 주루 상태로 움직인다.
    /// Parameter : 주자위치, 목표베이스
    /// </summary>
    public void SetBaseRun_Network(E_PLAYER_POSITION eType, int nTargetBase)
    {
        // A network variant of SetBaseRun without its checks: there is no early return for an
        // unchanged target and no IsEnableRun2TargetBase test. Only bTurn is taken from
        // _CheckRunDir; the direction is recomputed from currentBase, so a target at or behind it
        // is backward. Example: currentBase 2 with target 2 is backward, and target 3 is forward.
        // A turn claims the base, reports the run state through SetChangeToBase and sets turn
        // status. Otherwise the status becomes run in either direction.
        int nIndex = ConvertType2Index(eType);
        if (nIndex == -1)
            return;

        PlayerAIAttack aiAttack = m_PlayerRunner[nIndex];
        if (aiAttack != null)
        {            
            bool bTurn = false,
                 bFoward = true;

            _CheckRunDir(aiAttack.m_Player, nTargetBase, out bTurn, out bFoward);

            if (aiAttack.currentBase >= nTargetBase) bFoward = false;
            else if (aiAttack.currentBase < nTargetBase) bFoward = true;

            aiAttack.SetRunDirection(bFoward);

            aiAttack.SetTargetBase(nTargetBase, false);
                                
            if (bTurn)
            {
                SetAheadBase(eType, aiAttack.targetBase);
                SetChangeToBase(aiAttack.m_Player.playerRole, bFoward, aiAttack.targetBase);
                aiAttack.SetActionStatus(AttackStatus.turn);
            }
            else
            {
                aiAttack.SetActionStatus(AttackStatus.run);
            }
        }
    }

    //AI에서 가능한지 체크해서 가도록 변경.
    /// <summary>
    /// 기본 주엇(Root 이동)
    /// : 디폴트 베이스 포지션으로 가서 주루 상태로 움직인다.
    /// Parameter : 주자위치, 목표베이스, 시작위치, 오버런
    /// </summary>
    public void SetBaseRun(E_PLAYER_POSITION eType, int nTargetBase, bool bStartBack = false, bool bReserve = false, bool bRecv = false)
    {
        // nTargetBase -1 means back to the runner's own base, the larger of startBase and
        // currentBase. The call does nothing when that target is already set, unless the runner is
        // half-way, so repeated calls with the same target do not restart the run.
        int nIndex = ConvertType2Index(eType);
        if (nIndex == -1)
            return;

        PlayerAIAttack aiAttack = m_PlayerRunner[nIndex];
        if (aiAttack != null)
        {
            if (m_PlayerRunner[nIndex].targetBase == nTargetBase && !m_PlayerRunner[nIndex].isHalfWay) return;

            if(nTargetBase == -1) nTargetBase = Mathf.Max(aiAttack.startBase, aiAttack.currentBase);

            bool bTurn = false, bFoward = true;

            _CheckRunDir(aiAttack.m_Player, nTargetBase, out bTurn, out bFoward);

            // A backward run is checked with IsEnableRun2TargetBase, asked as a return about the
            // runner's currentBase. If that refuses, nothing about the runner changes.
            if (!bFoward && !IsEnableRun2TargetBase(aiAttack.m_Player.playerRole, aiAttack.currentBase, false, false))
                return;

            aiAttack.SetRunDirection(bFoward);

            aiAttack.SetTargetBase(nTargetBase, false);

            // A forward run starts running unless bReserve is set; a backward run resets
            // overrunCnt. A turn then claims the target base, sends the new run state and sets
            // turn status, replacing run.
            if (bFoward)
            {
                if (!bReserve) aiAttack.SetActionStatus(AttackStatus.run);
            }
            else aiAttack.overrunCnt = 0;

            if (bTurn)
            {
                SetAheadBase(eType, aiAttack.targetBase);
                SetChangeToBase(aiAttack.m_Player.playerRole, bFoward, aiAttack.targetBase);
                aiAttack.SetActionStatus(AttackStatus.turn);
            }
        }
    }

    /// <summary>
    /// 주자타입 받아옴
    /// </summary>
    /// <param name="nBase"></param>
    /// <returns></returns>
    public E_PLAYER_POSITION GetOnBaseRunner(int nBase)
    {
        // nBase must be 0 to 3, with 0 being the batter's entry.
        return m_eOnBaseRunner[nBase];
    }

    /// <summary>
    /// 도루 타이밍때문에 만든 함수
    /// 스팀이 runnerAI 함수를 직접 call하던 것을, matchmgr을 중간에 타게 만들어줌.
    /// </summary>
    /// <param name="eType"></param>
    /// <returns></returns>
    public bool CheckStealStop(E_PLAYER_POSITION eType, bool bReturnBase = false)
    {
        // true tells the caller to carry on with its normal return; false means this method has
        // already handled a stealing runner. For first and second, only a runner with bSteal set
        // is handled. Its base claim is dropped, then a pending delay is just cancelled and true
        // returned. A runner already running has its steal cancelled and either stops facing the
        // next base or, with bReturnBase, is sent back to currentBase. For third, the
        // pending-delay test comes before the bSteal test.
        switch (eType)
        {
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
                if (m_PlayerRunner[1] != null
                    && m_PlayerRunner[1].m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString()))
                {
					ResetAheadBase(eType);
                    if (m_PlayerRunner[1].bStealDelay)
                    {
                        m_PlayerRunner[1].bStealDelay = false;
                        return true;
                    }

                    m_PlayerRunner[1].isSteal = false;
                    m_PlayerRunner[1].m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveCast.ToString(), 0);
                    gameInfo.stealInfo.steal1Bto2B = false;

                    if (!bReturnBase)
                    {
                        //2루 주자로 활성화
                        m_PlayerRunner[1].m_Player.LookAt(Match.Utility.GetBasePos(2));
                        m_PlayerRunner[1].SetActionStatus(AttackStatus.moveStop);
                    }
                    else
                        SetBaseRun(eType, m_PlayerRunner[1].currentBase);
                    return false;
                }
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
                if (m_PlayerRunner[2] != null
                    && m_PlayerRunner[2].m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString()))
                {
                    ResetAheadBase(eType);
                    if (m_PlayerRunner[2].bStealDelay)
                    {
                        m_PlayerRunner[2].bStealDelay = false;
                        return true;
                    }

                    m_PlayerRunner[2].isSteal = false;
                    m_PlayerRunner[2].m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveCast.ToString(), 0);
                    gameInfo.stealInfo.steal2Bto3B = false;

                    if (!bReturnBase)
                    {
                        //3루 주자로 활성화
                        m_PlayerRunner[2].m_Player.LookAt(Match.Utility.GetBasePos(3));
                        m_PlayerRunner[2].SetActionStatus(AttackStatus.moveStop);
                    }
                    else
                        SetBaseRun(eType, m_PlayerRunner[2].currentBase);
                    
                    return false;
                }
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                if (m_PlayerRunner[3] != null)
                {
                    if (m_PlayerRunner[3].bStealDelay)
                    {
                        m_PlayerRunner[3].bStealDelay = false;
                        return true;
                    }

                    if (m_PlayerRunner[3].m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString()))
                    {
                        ResetAheadBase(eType);
                        m_PlayerRunner[3].isSteal = false;
                        m_PlayerRunner[3].m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveCast.ToString(), 0);
                        gameInfo.stealInfo.steal3BtoHome = false;

                        if (!bReturnBase)
                        {
                            //홈 주자로 활성화
                            m_PlayerRunner[3].m_Player.LookAt(Match.Utility.GetBasePos(0));
                            m_PlayerRunner[3].SetActionStatus(AttackStatus.moveStop);
                        }
                        else
                            SetBaseRun(eType, m_PlayerRunner[3].currentBase);
                        return false;
                    }
                }
                break;
        }

        return true;
    }

    /// <summary>
    /// 파울이나 아웃 카운트에 따른 귀루
    /// : 수비에 의한 귀루가 아니기 때문에 파괴하지 않는다.
    /// </summary>
    public void SetReturnBase(E_PLAYER_POSITION eType = E_PLAYER_POSITION.ePP_RUNNER_TOTAL)
    {
        // Nothing moves once two are out. Runners are visited from third down. An early return,
        // for a stealing runner handled by CheckStealStop or a half-way runner sent back, ends the
        // walk, so runners behind it are skipped in that call. Only bases selected by eType are
        // sent back to their own base; any other role selects none, though half-way and stealing
        // runners are still handled.
        int nAddBase = gameInfo.outCount;

        // 마지막 아웃카운트가 들어왔으면 움직이면 안되기 때문에 리턴
        if (nAddBase == 2)
            return;

        bool b1 = false, b2 = false, b3 = false;

        switch (eType)
        {
            case E_PLAYER_POSITION.ePP_RUNNER_1B: b1 = true; break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B: b2 = true; break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B: b3 = true; break;
            case E_PLAYER_POSITION.ePP_RUNNER_TOTAL: b1 = b2 = b3 = true; break;
        }

        // 3루
        if (m_PlayerRunner[3] != null)
        {
            if (!CheckStealStop(E_PLAYER_POSITION.ePP_RUNNER_3B, true))
                return;

            if (m_PlayerRunner[3].isHalfWay)
            {
                m_PlayerRunner[3].SetActionStatus(AttackStatus.returnbase);
                return;
            }
            else
            {
                if (b3)
                    SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_3B, 3, false, false, false);
            }
        }

        // 2루
        if (m_PlayerRunner[2] != null)
        {
            if (!CheckStealStop(E_PLAYER_POSITION.ePP_RUNNER_2B, true))
                return;

            if (m_PlayerRunner[2].isHalfWay)
            {
                m_PlayerRunner[2].SetActionStatus(AttackStatus.returnbase);
                return;
            }
            else
            {
                if (b2)
                    SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_2B, 2, false, false, false);
            }
        }

        // 1루
        if (m_PlayerRunner[1] != null)
        {
            if (!CheckStealStop(E_PLAYER_POSITION.ePP_RUNNER_1B, true))
                return;

            if (m_PlayerRunner[1].isHalfWay)
            {
                m_PlayerRunner[1].SetActionStatus(AttackStatus.returnbase);
                return;
            }
            else
            {
                if (b1)
                    SetBaseRun(E_PLAYER_POSITION.ePP_RUNNER_1B, 1, false, false, false);
            }
        }
    }

    /// <summary>
    /// 주자 설정해둔 베이스 위치를 변경
    /// </summary>
    /// <param name="nBase"></param>
    /// <param name="ePosition"></param>
    public void SetOnBaseRunner(int nBase, E_PLAYER_POSITION ePosition, bool bIgnore, bool bReg = true)
    {
        // 도착플래그 설정인 경우
        if (bIgnore) return;

        // With bIgnore true the call does nothing; some callers pass the batter's
        // isJudgeResultWait here. Registering needs nBase in 0 to 3 and an empty entry: the role's
        // old entry is cleared and the role is written to nBase. An occupied base leaves the table
        // unchanged. Example: ePP_RUNNER_1B in entry 1 registered at an empty entry 2 ends with
        // entry 1 empty and entry 2 holding it. With bReg false, the role's entry is cleared
        // wherever it is.
        if (bReg)
        {
            // 해당 베이스에 주자 존재유무
            if (0 > nBase || m_eOnBaseRunner.Length <= nBase)
                return;

            var prevPosIdx = System.Array.IndexOf(m_eOnBaseRunner, ePosition);
            if (m_eOnBaseRunner[nBase] == E_PLAYER_POSITION.ePP_NONE)
            {
                // 이전 베이스 클리어(오버런인 경우 Bit Flag에 불필요한 정보 변경되지 않도록 하기)
                if (prevPosIdx != -1)
                    m_eOnBaseRunner[prevPosIdx] = E_PLAYER_POSITION.ePP_NONE;

                m_eOnBaseRunner[nBase] = ePosition;
            }
        }
        else
        {
            // 해당 베이스 클리어
            var prevPosIdx = System.Array.IndexOf(m_eOnBaseRunner, ePosition);
            if (prevPosIdx != -1)
                m_eOnBaseRunner[prevPosIdx] = E_PLAYER_POSITION.ePP_NONE;
        }
    }

    /// <summary>
    /// 주자 모두 제자리 걸음
    /// 주자 업무 알고리즘2 에 의해서, 필요한 플레이어 한테 호출 하도록 수정
    /// </summary>
    public void SetHold()
    {
        // Between pitches, this toggles steal state through gameMgr and then sends every runner on
        // base back with isHoldreturn, except those whose steal flag is set. AI control means an
        // AI team not under control online, or an AI team or auto base running offline. At 3
        // balls, 2 strikes and 2 outs, an AI side drops the steal flags of forced runners in
        // Base1B, Base1B2B and BaseFull; other layouts keep them.
        Match.Instance.gameMgr.CheckStealToggle();

        //AI이거나 auto이면 run stealInfo 초기화
        {
            var bAi = false;
            if (Match.Instance.gameMgr.isNetworkGame)
            {
                bAi = Match.Instance.gameMgr.attackTeam.isAI && !Match.Instance.gameMgr.attackTeam.isControl;
            }
			else
            {
                bAi = Match.Instance.gameMgr.attackTeam.isAI || Match.Instance.gameMgr.attackTeam.autoBaseRun;
            }

			if (bAi)
            {
                var gInfo = Match.Instance.gameMgr.gameInfo;
                if (gInfo.strikeCount == 2 && gInfo.ballCount == 3 && gInfo.outCount == 2)
                {
                    switch (GetBaseRunnerState())
                    {
                        case BaseRunnerState.Base1B:
                            gameInfo.stealInfo.steal1Bto2B = false;
                            break;
                        case BaseRunnerState.Base1B2B:
                            gameInfo.stealInfo.steal1Bto2B = false;
                            gameInfo.stealInfo.steal2Bto3B = false;
                            break;
                        case BaseRunnerState.BaseFull:
                            gameInfo.stealInfo.steal1Bto2B = false;
                            gameInfo.stealInfo.steal2Bto3B = false;
                            gameInfo.stealInfo.steal3BtoHome = false;
                            break;
                    }
                }
            }
        }

        // 주자 던지기 체크
        for (int i = 1; i < m_PlayerRunner.Length; i++)
        {
            if (m_PlayerRunner[i] != null)
            {
                //도루 중인 주자는 귀루하지 않는다.
                switch (i)
                {
                    case 1:
                        if (gameInfo.stealInfo.steal1Bto2B)
                            continue;
                        break;
                    case 2:
                        if (gameInfo.stealInfo.steal2Bto3B)
                            continue;
                        break;
                    case 3:
                        if (gameInfo.stealInfo.steal3BtoHome)
                            continue;
                        break;
                }
                m_PlayerRunner[i].isHoldreturn = true;
                m_PlayerRunner[i].SetActionStatus(AttackStatus.returnbase);
            }
        }
    }

    /// <summary>
    /// 주자 플래그 설정
    /// </summary>
    /// <param name="ePosition"></param>
    /// <param name="bSteal"></param>
    public void SetSteal(E_PLAYER_POSITION ePosition, bool bSteal, float fDelay)
    {
        // bSteal is always written to the animator parameter. Starting a steal also clears
        // isBaseReach, isForce and mustBase, raises bStealScene and claims the next base, with
        // home wrapped to claim entry 0. Example: a runner with currentBase 3 gives 4, stored as
        // 0. A zero delay starts the steal at once; otherwise bStealDelay stays set with
        // fStealDelayTime. Passing false only clears the parameter, leaving isSteal and the claim
        // as they were.
        int nIndex = ConvertType2Index(ePosition);
        if (nIndex == -1)
            return;

        if (m_PlayerRunner[nIndex] != null)
        {
            m_PlayerRunner[nIndex].m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString(), (bSteal) ? 1 : 0);

            if (bSteal)
            {
                m_PlayerRunner[nIndex].fStealDelayTime = fDelay;
                m_PlayerRunner[nIndex].bStealDelay = true;
                //도루 시 base 도착 유무 및 force 유무 초기화.
                m_PlayerRunner[nIndex].isBaseReach = false;
                m_PlayerRunner[nIndex].isForce = false;
                bStealScene = true;
                m_PlayerRunner[nIndex].isSteal = true;
                m_PlayerRunner[nIndex].mustBase = -1;

                int nnextBase = m_PlayerRunner[nIndex].currentBase + 1;
                if (nnextBase == 4)
                    nnextBase = 0;//현재 베이스 + 1 기준으로 (1루 주자는 2루 선점 판정, 2루 주자는 3루 선점 판정,,,)
                SetAheadBase(ePosition, nnextBase);

                if (fDelay == 0)
                {
                    m_PlayerRunner[nIndex].bStealDelay = false;
                    m_PlayerRunner[nIndex].SetActionStatus(AttackStatus.steal);
                }
            }
        }
    }

    /// <summary>
    /// 현재 베이스 주자가 다른 주자가 선점한 포스상황이 아닐 경우 Stop 시킴
    /// </summary>
    /// <param name="ePosition"></param>
    public bool CheckRunMoveStop(E_PLAYER_POSITION ePosition, int nTargetBase)
    {
        // Looks at the nearest runner behind ePosition. If that runner targets nTargetBase, is not
        // the batter heading for first and is not forced, it is sent back to its currentBase. The
        // same check first repeats for the runner behind it, one base lower. Example: limiting
        // second at 3 while the first-base runner also targets 3 unforced checks the batter at 2,
        // then returns the first-base runner. Returns true only when a send-back was issued.
        int nIndex = ConvertType2Index(ePosition);
        int nTargetIndex = _FindTargetRunner(nIndex, false);

        if (nTargetIndex == -1)
            return false;

        if (m_PlayerRunner[nTargetIndex].targetBase == nTargetBase)
        {
            // 타겟 베이스 타입이 1루 인 경우
            if (m_PlayerRunner[nTargetIndex].m_Player.runState == E_RUN_STATE.RunTo1B ||
                m_PlayerRunner[nTargetIndex].targetBase == 1)
            { return false; }

            // 포스 당하면 안가기에 리턴
            if (m_PlayerRunner[nTargetIndex].isForce)
                return false;

            CheckRunMoveStop(m_PlayerRunner[nTargetIndex].m_Player.playerRole, nTargetBase - 1);               // 앞 베이스 재귀
            SetBaseRun(m_PlayerRunner[nTargetIndex].m_Player.playerRole, m_PlayerRunner[nTargetIndex].currentBase);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 해당 주자만 삭제
    /// </summary>
    /// <param name="ePosition"></param>
    public void DestroyRunner(E_PLAYER_POSITION ePosition)
    {
        // Only empties the slot; the player object and the base tables are left as they are.
        int nIndex = ConvertType2Index(ePosition);
        if (nIndex == -1)
            return;

        if (m_PlayerRunner[nIndex] != null)
        {
            m_PlayerRunner[nIndex] = null;
        }
    }

    /// <summary>
    /// 해당 주자 승격
    /// </summary>
    /// <param name="eSrc"></param>
    /// <param name="eDst"></param>
    public void SetRunnerRole(E_PLAYER_POSITION eSrc, E_PLAYER_POSITION eDst, bool bOut = false)
    {
        // Moves a runner between slots and renames its object to the new role. A destination of
        // ePP_NONE (index -2) removes the runner and has playerMgr destroy the player held as
        // eSrc. A move overwrites the destination slot, so callers must clear or move that slot
        // first, as TurnEnd does by walking down from third. The runner is re-registered under
        // eDst and eSrc is unregistered. A promoted batter has its role parts hidden.
        if (eSrc == eDst)
            return;

        int nIndexSrc = ConvertType2Index(eSrc);
        int nIndexDst = ConvertType2Index(eDst);

        if (nIndexSrc == -1 || nIndexDst == -1)
            return;

        if (nIndexDst == -2) //DST가 NONE일 경우.
        {
            m_PlayerRunner[nIndexSrc] = null;
            gameMgr.playerMgr.DestoyPlayer(eSrc);
            return;
        }

        m_PlayerRunner[nIndexDst] = m_PlayerRunner[nIndexSrc];
        m_PlayerRunner[nIndexSrc] = null;

        if (m_PlayerRunner[nIndexDst] != null)
        {
            m_PlayerRunner[nIndexDst].m_Player.playerRole = eDst;
            if (m_PlayerRunner[nIndexDst].m_Player.playerObject != null)
                m_PlayerRunner[nIndexDst].m_Player.playerObject.name = eDst.ToString();

            m_PlayerRunner[nIndexDst].SetDefaultPositionBase();
        }

        if (m_PlayerRunner[nIndexDst] != null)
		{
			gameMgr.playerMgr.RegistPlayer(true, eDst, m_PlayerRunner[nIndexDst].m_Player);
			gameMgr.playerMgr.RegistPlayer(false, eSrc, null);
		}

        if (eSrc == E_PLAYER_POSITION.ePP_BATTER && m_PlayerRunner[nIndexDst] != null && m_PlayerRunner[nIndexDst].m_Player != null && m_PlayerRunner[nIndexDst].m_Player.parts != null)
            m_PlayerRunner[nIndexDst].m_Player.parts.ActivePlayerRoleParts(false);
    }

    /// <summary>
    /// 베이스에 주자가 존재하는지 체크
    /// </summary>
    /// <param name="ePosition"></param>
    /// <returns></returns>
    public PlayerAIAttack GetRunner(E_PLAYER_POSITION ePosition)
    {
        int nIndex = ConvertType2Index(ePosition);
        if (0 <= nIndex)
            return m_PlayerRunner[nIndex];
        return null;
    }

    public PlayerAIAttack GetRunnerByCurrentTargetBase(int CurBase, bool bJudge = false)
    {
        // For bases 1 to 3, returns the lowest slot whose run state is heading to, returning to or
        // standing on that base. For 4, it scans down from third for a runner not out that is
        // heading home or standing there; without bJudge, a runner already scored is skipped.
        // Failing that, a stealing third-base runner is returned. Any other value gives null.
        switch (CurBase)
        {
            case 1:
                for (int i = 0; i < m_PlayerRunner.Length; ++i)
                {
                    if (m_PlayerRunner[i] != null)
                    {
                        if (m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.RunTo1B ||
                            m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.Return1B ||
                            m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.OnBase1B)
                        {
                            return m_PlayerRunner[i];
                        }
                    }
                }
                break;

            case 2:
                for (int i = 0; i < m_PlayerRunner.Length; ++i)
                {
                    if (m_PlayerRunner[i] != null)
                    {
                        if (m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.RunTo2B ||
                            m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.Return2B ||
                            m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.OnBase2B)
                        {
                            return m_PlayerRunner[i];
                        }
                    }
                }
                break;

            case 3:
                for (int i = 0; i < m_PlayerRunner.Length; ++i)
                {
                    if (m_PlayerRunner[i] != null)
                    {
                        if (m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.RunTo3B ||
                            m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.Return3B ||
                            m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.OnBase3B)
                        {
                            return m_PlayerRunner[i];
                        }
                    }
                }
                break;

            case 4:
                for (int i = m_PlayerRunner.Length - 1; i >= 0; --i)
                {
                    if (bJudge)
                    {
                        if (m_PlayerRunner[i] != null && !m_PlayerRunner[i].isOut)
                        {
                            if (m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.RunToH ||
                                m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.OnBaseH)
                            {
                                return m_PlayerRunner[i];
                            }
                        }
                    }
                    else
                    {
                        if (m_PlayerRunner[i] != null && !m_PlayerRunner[i].isOut && !m_PlayerRunner[i].isScore)
                        {
                            if (m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.RunToH ||
                                m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.OnBaseH)
                            {
                                return m_PlayerRunner[i];
                            }
                        }
                    }
                }

				if (m_PlayerRunner[3] != null && m_PlayerRunner[3].isSteal)
				{
					return m_PlayerRunner[3];
				}
                break;
        }
        return null;
    }

    public void SetRunnerPlayer(Match.Player player)
    {
        if (player == null)
            return;

        // Puts player.aiAttack in the slot for its role and links it back to this manager. The
        // slot index doubles as the base index for SetOnBaseRunner, so a batter is registered at
        // entry 0, and only if that entry is empty. Force flags are recomputed because the layout
        // changed.
        int nType = ConvertType2Index(player.playerRole);
        if (0 <= nType)
        {
            m_PlayerRunner[nType] = player.aiAttack;
            if (m_PlayerRunner[nType] != null)
            {
                m_PlayerRunner[nType].SetAttackerManager(this);
                SetOnBaseRunner(nType, player.playerRole, false);

                // 포스초기화
                CheckForcePlayer();

                // player 러닝 이펙트 설정
                SetRunnerEffect(player);
            }
        }
    }

    /// <summary>
    /// 인덱스에 해당하는 모든 주자의 상태를 설정.
    /// </summary>
    /// <param name="eStatus"></param>
    public void SetRunnerActionState(E_PLAYER_POSITION ePosition, AttackStatus eStatus, bool bRunBack = false, bool bIncludeBatter = false)
    {
        // ePP_RUNNER_TOTAL updates slots from third down to 1, or down to 0 when bIncludeBatter is
        // set; any other value updates a single slot. bRunBack is passed to SetRunDirection
        // unchanged, before the status is set.
        if (ePosition == E_PLAYER_POSITION.ePP_RUNNER_TOTAL)
        {
            int nStartIndex = (bIncludeBatter) ? 0 : 1;

            for (int i = m_PlayerRunner.Length - 1, j = nStartIndex; i >= j; --i)
            {
                if (m_PlayerRunner[i] != null)
                {
                    m_PlayerRunner[i].SetRunDirection(bRunBack);
                    m_PlayerRunner[i].SetActionStatus(eStatus);
                }
            }
        }
        else
        {
            int nIndex = ConvertType2Index(ePosition);
            if (0 <= nIndex && m_PlayerRunner[nIndex] != null)
            {
                m_PlayerRunner[nIndex].SetRunDirection(bRunBack);
                m_PlayerRunner[nIndex].SetActionStatus(eStatus);
            }
        }
    }

    /// <summary>
    /// 안타 등에 의해 포스 타입일 때 주자 득점 초기화
    /// </summary>
    public void CheckScoreRunner(E_PLAYER_POSITION ePosition, bool bForce)
    {
        // 시작할때만 체크
        if (bForce == false)
            return;

        // When bForce is true, isScore is cleared on every slot from third down to the batter.
        for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_RUNNER_3B; i >= E_PLAYER_POSITION.ePP_BATTER; --i)
        {
            var runner = GetRunner(i);
            if (null != runner) runner.isScore = false;
        }
    }

    /// <summary>
    /// 홈에 돌아온 주자 수
    /// </summary>
    /// <returns></returns>
    public int GetScoreRunner()
    {
        // Counts every slot with isScore, batter included. IsWorkOff adds this count to the home
        // score.
        int nScoreRunner = 0;
        for (int i = 0; i < m_PlayerRunner.Length; ++i)
        {
            if (m_PlayerRunner[i] != null && m_PlayerRunner[i].isScore)
            {
                nScoreRunner++;
            }
        }
        return nScoreRunner;
    }

    /// <summary>
    /// 싱글인 경우 말이되지 않은 주루를 해지 시킴.
    /// </summary>
    /// <param name="playerRole"></param>
    /// <param name="nBase"></param>
    public void SetLimitBaseRun(E_PLAYER_POSITION playerRole, int nBase)
    {
        // Skipped in Versus mode. The chosen runner's run ends at nBase, nBase is claimed for it,
        // and runners behind it aiming at the same base are stopped through CheckRunMoveStop.
        // Every other runner gets overrun and running re-enabled.
        int nIndex = ConvertType2Index(playerRole);
        if (Match.Instance.gameMode == Match.GameMode.Versus)
            return;

        for (int i = 0; i < m_PlayerRunner.Length; i++)
        {
            if (m_PlayerRunner[i] != null)
            {
                if (i == nIndex)
                {
                    m_PlayerRunner[i].EndBaseRun(nBase, false);
                    SetAheadBase(playerRole, nBase);
					//진루의 제한
					CheckRunMoveStop(playerRole, nBase);
				}
                else
                {
                    m_PlayerRunner[i].isEnableOverRun = true;
                    m_PlayerRunner[i].isEnableRun = true;
                }
            }
        }
    }

    /// <summary>
    /// 볼넷이나 사구일 때
    /// 도루 상황을 체크해서,
    /// 주자가  조기 진루 상태라면,
    /// 타이밍을 맞추지 않고
    /// 바로 베이스로 가도록 한다.
    /// </summary>
    public void OnBaseOnBalls(bool bHBP = false)
    {
        //이미 호스팀에서 포스 됬을 수 있으니 초기화.
        CheckForcePlayer();
        // On a walk or hit-by-pitch, runners are placed on their next base at once with
        // isBaseReach set, instead of running there. A forced third-base runner scores. If it is
        // not forced but is stealing home, it scores only when first and second are both occupied;
        // otherwise, on a hit-by-pitch, it is targeted back to 3. Second follows the same pattern
        // with first as the condition. First and the batter, when present, always move up one
        // base.
        bool bIgnorePlay = false;

        if (m_PlayerRunner[3] != null)
        {
            if (!m_PlayerRunner[3].isForce)
            {
                if (gameInfo.stealInfo.steal3BtoHome)
                {
                    if (m_PlayerRunner[2] != null && m_PlayerRunner[1] != null)
                    {
                        bIgnorePlay = true;
                    }
                    else
                    {
                        bIgnorePlay = false;
                        if (bHBP) m_PlayerRunner[3].SetTargetBase(3, true);
                    }
                }
            }
            else
            {
                bIgnorePlay = true;
            }

            // 3루 체크가 끝난 후에 방어코드 있을 때
            if (bIgnorePlay)
            {
                m_PlayerRunner[3].isBaseReach = true;
                m_PlayerRunner[3].isScore = true;
                m_PlayerRunner[3].m_Player.runState = E_RUN_STATE.OnBaseH;
                m_PlayerRunner[3].SetTargetBase(4, true);
            }
        }

        // Reset so the third-base result does not carry over to the second-base runner.
        bIgnorePlay = false;

        if (m_PlayerRunner[2] != null)
        {
            // 2루 체크가 끝난 후에 방어코드 있을 때
            if (!m_PlayerRunner[2].isForce)
            {
                if (gameInfo.stealInfo.steal2Bto3B)
                {
                    if (m_PlayerRunner[1] != null)
                    {
                        bIgnorePlay = true;
                    }
                    else
                    {
                        bIgnorePlay = false;
                        if (bHBP) m_PlayerRunner[2].SetTargetBase(2, true);
                    }
                }
            }
            else
            {
                bIgnorePlay = true;
            }

            // 2루 체크가 끝난 후에 방어코드 있을 때
            if (bIgnorePlay)
            {
                m_PlayerRunner[2].isBaseReach = true;
                m_PlayerRunner[2].m_Player.runState = E_RUN_STATE.OnBase3B;
                m_PlayerRunner[2].SetTargetBase(3, true);
            }
        }

        if (m_PlayerRunner[1] != null)
        {
            m_PlayerRunner[1].isBaseReach = true;
            m_PlayerRunner[1].m_Player.runState = E_RUN_STATE.OnBase2B;
            m_PlayerRunner[1].SetTargetBase(2, true);
        }

        if (m_PlayerRunner[0] != null)
        {
            m_PlayerRunner[0].isBaseReach = true;
            m_PlayerRunner[0].m_Player.runState = E_RUN_STATE.OnBase1B;
            m_PlayerRunner[0].SetTargetBase(1, true);
        }

        /*
         * 도루 플래그는 투구 결과 판정(타자 결과 함수) 에서 초기화 해주기 때문에 초기화 값 해주지 않도록 한다
         * 원래 결과 함수 뒷 부분에서 초기화 해줬는데, 그것이 도루 실패시 홈까지 오는 문제 + 귀루 NULL 문제
         * 도루 체크 중 홈 도루 실패시 3루로 귀루를 위한 강제 식 넘어가는 코드가 있으나, 연출 오류로 마련해두었음
         */
        if (!bHBP)
        {
            // On a walk, only forced runners lose their steal flags, and an unforced stealer keeps
            // its flag. A hit-by-pitch clears all three flags. The batter's situation type is 2
            // for a walk and 3 for a hit-by-pitch.
            if (m_PlayerRunner[3] != null && m_PlayerRunner[3].isForce)
            {
                gameInfo.stealInfo.steal3BtoHome = false;
            }
            if (m_PlayerRunner[2] != null && m_PlayerRunner[2].isForce)
            {
                gameInfo.stealInfo.steal2Bto3B = false;
            }
            if (m_PlayerRunner[1] != null && m_PlayerRunner[1].isForce)
            {
                gameInfo.stealInfo.steal1Bto2B = false;
            }
            SetSituation(E_PLAYER_POSITION.ePP_BATTER, 2);
        }
        else
        {
            gameInfo.stealInfo.steal3BtoHome = false;
            gameInfo.stealInfo.steal1Bto2B = false;
            gameInfo.stealInfo.steal2Bto3B = false;
            SetSituation(E_PLAYER_POSITION.ePP_BATTER, 3);
        }
        //세가지 상황에 따른 베이스 히트 모션 변경
        if(m_PlayerRunner[1] != null) m_PlayerRunner[1].SetReachMotion(ReachType.baseIn_normal);
        if(m_PlayerRunner[2] != null) m_PlayerRunner[2].SetReachMotion(ReachType.baseIn_normal);
        if(m_PlayerRunner[3] != null) m_PlayerRunner[3].SetReachMotion(ReachType.fullRun_HB);
    }

    public void OnGroundDouble()
    {
        // 3루
        if (m_PlayerRunner[3] != null)
        {
            // Places everyone two bases on without running: third and second score, first goes to
            // third and the batter to second. Second, first and the batter get isEnableRun false;
            // the third-base runner's flag is left alone.
            m_PlayerRunner[3].isScore = true;
            m_PlayerRunner[3].m_Player.runState = E_RUN_STATE.OnBaseH;
            m_PlayerRunner[3].SetTargetBase(4, true);
        }

        // 2루
        if (m_PlayerRunner[2] != null)
        {
            m_PlayerRunner[2].isEnableRun = false;
            m_PlayerRunner[2].isScore = true;
            m_PlayerRunner[2].m_Player.runState = E_RUN_STATE.OnBaseH;
            m_PlayerRunner[2].SetTargetBase(4, true);
        }

        // 1루
        if (m_PlayerRunner[1] != null)
        {
            m_PlayerRunner[1].isEnableRun = false;

            m_PlayerRunner[1].m_Player.runState = E_RUN_STATE.OnBase3B;
            m_PlayerRunner[1].SetTargetBase(3, true);
        }

        // 타자
        if (m_PlayerRunner[0] != null)
        {
            m_PlayerRunner[0].isEnableRun = false;

            m_PlayerRunner[0].m_Player.runState = E_RUN_STATE.OnBase2B;
            m_PlayerRunner[0].SetTargetBase(2, true);
        }
    }

    public void OnHomerun()
    {
        // Every present runner is marked scored and standing at home. Runners on base are hidden
        // at once. The batter gets target 4 and wait status, and is hidden in an AI game or given
        // situation type 4 otherwise.
        for (int i = m_PlayerRunner.Length - 1; i >= 0; i--)
        {
            if (m_PlayerRunner[i] != null)
            {
                m_PlayerRunner[i].isScore = true;
                m_PlayerRunner[i].m_Player.runState = E_RUN_STATE.OnBaseH;
                if (i == 0)
                {
                    m_PlayerRunner[i].SetTargetBase(4, true);
                    m_PlayerRunner[0].SetActionStatus(AttackStatus.wait);

                    if (gameMgr.isAIGame)
                    {
                        m_PlayerRunner[i].m_Player.playerObject.SetActive(false);
                    }
                    else
                    {
                        SetSituation(m_PlayerRunner[i].m_Player.playerRole, 4);
                    }

                }
                else
                {
                    m_PlayerRunner[i].m_Player.playerObject.SetActive(false);
                    m_PlayerRunner[i].SetTargetBase(4, true);
                }
            }
        }
    }

    /// <summary>
    /// MVP 연출시 귀주하러 가게 만든 함수
    /// </summary>
    public void ChangeInning()
    {
        // Flags every runner for the inning change. A runner in run status gets runStop; any other
        // gets moveDugout. tSlowMove is then reset with false and 0.
        for (int i = 0; i < m_PlayerRunner.Length; ++i)
        {
            if (m_PlayerRunner[i] != null)
            {
                m_PlayerRunner[i].m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bChangeInning.ToString(), 1);

                if (m_PlayerRunner[i].GetActionStatus() == AttackStatus.run)
                {
                    m_PlayerRunner[i].SetActionStatus(AttackStatus.runStop);
                }
                else
                    m_PlayerRunner[i].SetActionStatus(AttackStatus.moveDugout);

                m_PlayerRunner[i].m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tSlowMove.ToString(), false, 0);
            }
        }
    }

    /// <summary>
    /// 현황 분석 화면에서 현재 상황 표시 주자에게 설정해주기
    /// </summary>
    /// <param name="ePosition"></param>
    /// <param name="nType"></param>
    public void SetSituation(E_PLAYER_POSITION ePosition, int nType, int nDetailType = 0, bool bPlay = true)
    {
        // Roles that map to a negative index are ignored; otherwise the slot must hold a runner.
        // Both type values are written on every call, and the tSituation trigger fires only with
        // bPlay.
        int nIndex = ConvertType2Index(ePosition);
        if (0 > nIndex)
            return;

        m_PlayerRunner[nIndex].m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationType.ToString(), nType);
        m_PlayerRunner[nIndex].m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), nDetailType);

        if (bPlay)
            m_PlayerRunner[nIndex].m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tSituation.ToString(), true, 1);
    }

    /// <summary>
    /// 내야 땅볼에 포구 실패했을 때 2/3루 주자 진루
    /// </summary>
    public void EnableCatchFail2Run()
    {
        // Visits third, then second. A forced runner always moves to startBase + 1. An unforced
        // one moves only if IsEnableInFieldGroundBallRun, with bDefError true, finds it reaches
        // the next base before the expected throw, which involves no chance.
        for (int i = 3; i >= 2; --i)
        {
            var mate = m_PlayerRunner[i];
            if (mate != null)
            {
                if (!mate.isForce)
                {
                    //다음 베이스와 현재 지점의 거리가 얼마나 차이나는지 체크.
                    if (IsEnableInFieldGroundBallRun(mate.startBase + 1, mate.m_Player, true))
                    {
                        SetBaseRun((E_PLAYER_POSITION)(10 + i), mate.startBase + 1, false, false, false);            // 2/3 루주자 모두 한칸씩
                    }
                }
                else
                {                    
                    SetBaseRun((E_PLAYER_POSITION)(10 + i), mate.startBase + 1, false, false, false);            // 2/3 루주자 모두 한칸씩
                }
            }
        }
    }

    /// <summary>파라미터로 받은 목표 베이스를 갈 수 있는지 체크; bFoward : 진루 여부, bOverrunCheck : 선두 주자 오버런 체크 여부</summary>
    public bool IsEnableRun2TargetBase(E_PLAYER_POSITION ePosition, int nTargetBase, bool bFoward = true, bool bOverrunCheck = false)
    {
        // nTargetIndex is the nearest runner ahead when moving forward and the nearest runner
        // behind when returning. An invalid role or empty slot skips every check and gives true. A
        // held runner, a runner with a pending steal delay, an unchanged target, or a batter
        // waiting for judgement is refused first.
        int nIndex = ConvertType2Index(ePosition);
        int nTargetIndex = _FindTargetRunner(nIndex, bFoward);

        // 현재 플레이어 Ready.
        if (nIndex != -1 && m_PlayerRunner[nIndex] != null)
        {
            // 태그업 보류 모션 진행 중
            if (bFoward && m_PlayerRunner[nIndex].isCatchRunHold == true)
                return false;

            // 스틸 대쉬 대기 중
            if (bFoward && m_PlayerRunner[nIndex].bStealDelay == true)
                return false;

            // 목표와 현재 베이스가 같으면 X
            if (m_PlayerRunner[nIndex].targetBase == nTargetBase)
                return false;

            // 타자는 판정이끝나기전엔 못간다.
            if (m_PlayerRunner[nIndex].m_Player.playerRole == E_PLAYER_POSITION.ePP_BATTER && m_PlayerRunner[0].isJudgeResultWait == true)
                return false;

            // A return is refused for a forced runner not told it must return, a runner with
            // mustBase set, or a stealing runner. It is also refused for a base claimed by another
            // runner, or claimed by a batter that is not waiting. With nobody behind, or an out
            // runner behind, the return is allowed.
            if (bFoward == false)
            {
                // 포스 체크(귀환시에만)
                if (m_PlayerRunner[nIndex].isForce && !m_PlayerRunner[nIndex].isMustReturnBase)
                    return false;

                if (m_PlayerRunner[nIndex].mustBase != -1)
                    return false;

                if (m_PlayerRunner[nIndex].isSteal)
                    return false;

                // 목표 베이스의 선두 주자가 다른 주자이거나, 판정 대기 중이 아닌 타자면 귀환 불가
                E_PLAYER_POSITION ePos = GetRunnerAheadToBase(nTargetBase);
                if ((ePos != E_PLAYER_POSITION.ePP_BATTER && ePos != E_PLAYER_POSITION.ePP_NONE && ePos != ePosition) ||
                    (ePos == E_PLAYER_POSITION.ePP_BATTER && !m_PlayerRunner[0].isJudgeResultWait))
                    return false;

                // 돌아오는 주자가 없다면 귀환 가능
                if (nTargetIndex == -1)
                    return true;

                if (m_PlayerRunner[nTargetIndex] != null)
                {
                    // 뒤 주자가 죽었으므로 돌아와도 된다
                    if (m_PlayerRunner[nTargetIndex].isOut)
                        return true;

                    // 주자들의 경로가 같을 경우
                    if (m_PlayerRunner[nIndex].m_Player.runState == m_PlayerRunner[nTargetIndex].m_Player.runState)
                        return false;

                    // 현재 베이스의 도착 상태
                    E_RUN_STATE eOnBaseState = E_RUN_STATE.None;
                    // Maps currentBase to the matching OnBase state; any other base leaves it at
                    // None.
                    switch (m_PlayerRunner[nIndex].currentBase)
                    {
                        case 1: eOnBaseState = E_RUN_STATE.OnBase1B; break;
                        case 2: eOnBaseState = E_RUN_STATE.OnBase2B; break;
                        case 3: eOnBaseState = E_RUN_STATE.OnBase3B; break;
                    }

                    // 뒤 주자가 내 베이스로 돌아오고 있거나 내 베이스에서 출발 중이면 귀환 불가
                    if (m_PlayerRunner[nTargetIndex].currentBase >= m_PlayerRunner[nTargetIndex].targetBase)
                    {
                        // A trailing runner heading back whose target is this runner's base blocks
                        // the return. So does a trailing runner still advancing from this runner's
                        // current base. Example: this runner returning with currentBase 2 and a
                        // trailing runner advancing with currentBase 2 is refused.
                        if (m_PlayerRunner[nTargetIndex].targetBase == m_PlayerRunner[nIndex].currentBase)
                            return false;
                    }
                    else if (m_PlayerRunner[nTargetIndex].currentBase == m_PlayerRunner[nIndex].currentBase)
                        return false;

                    // 뒤 주자가 내 베이스에 도착한 상태면 귀환 불가
                    if (eOnBaseState == m_PlayerRunner[nTargetIndex].m_Player.runState)
                        return false;

                    // 귀환 경로로 뒤 주자가 진루 중이면 귀환 불가
                    switch (m_PlayerRunner[nIndex].m_Player.runState)
                    {
                        case E_RUN_STATE.Return2B:
                            if (m_PlayerRunner[nTargetIndex].m_Player.runState == E_RUN_STATE.RunTo2B)
                                return false;
                            break;
                        case E_RUN_STATE.Return3B:
                            if (m_PlayerRunner[nTargetIndex].m_Player.runState == E_RUN_STATE.RunTo3B)
                                return false;
                            break;
                    }
                }
            }
            else // 앞으로 출발하려는 경우
            {
                // 플레이 가능유무
                if (m_PlayerRunner[nIndex].isEnableRun == false)
                    return false;

                // 파울시 출발 금지
                if (gameInfo.isFoul == true)
                    return false;

                // 앞 주자가 없을 때 (체크할 필요 없음)
                if (nTargetIndex == -1)
                {
                    // Leaving with nobody ahead always succeeds and clears isMustReturnBase.
                    m_PlayerRunner[nIndex].isMustReturnBase = false;
                    return true;
                }

                #region 전력질주 플레이어 인지 체크(타겟 베이스의 맨 앞에 있는 사람이 전력질주로 갈 때)
                {
                    // If another runner has claimed nTargetBase and still targets it, this runner
                    // does not go; with bOverrunCheck, that runner's own IsEnableRun(true) decides
                    // instead. A claim by a role whose slot is empty also refuses.
                    PlayerAIAttack lastMate = null;

                    // 선두 주자가 자기 베이스 타겟(도달 후)을 향해 가고 있는지
                    E_PLAYER_POSITION eLastRunner = GetRunnerAheadToBase(nTargetBase);

                    if (E_PLAYER_POSITION.ePP_NONE != eLastRunner && ePosition != eLastRunner)
                    {
                        lastMate = GetRunner(eLastRunner);

                        // 선두 주자가 전력질주로 가는지 체크
                        if (lastMate != null)
                        {
                            if (lastMate.targetBase == nTargetBase)
                            {
                                // 선두 주자가 오버런이면 +1를 체크
                                if (bOverrunCheck)
                                    return lastMate.IsEnableRun(true);
                                // 아니면 출발하지 않음
                                else
                                    return false;
                            }
                        }
                        else return false;
                    }

                    // The nearest runner ahead standing on nTargetBase blocks the move, except for
                    // the batter going to first.
                    if (IsRunnerCurrentBase(nTargetBase, nTargetIndex, bFoward))
                    {
                        if (ePosition == E_PLAYER_POSITION.ePP_BATTER && nTargetBase == 1)
                            return true;

                        return false;
                    }
                }
                #endregion

                // 목표로 하는 주자가 되돌아가는 진행중인 상황일때는, 최대한 진행되지 않게 막는다.
                switch (m_PlayerRunner[nIndex].m_Player.runState)
                {
                    // 1. 2루로 갈 때(2B)
                    case E_RUN_STATE.RunTo2B:
                        // A runner heading for a base that the runner ahead is returning to is
                        // stopped.
                        if (m_PlayerRunner[nTargetIndex].m_Player.runState == E_RUN_STATE.Return2B)
                            return false;
                        break;
                    // 2. 3루로 갈 때(3B) 
                    case E_RUN_STATE.RunTo3B:
                        if (m_PlayerRunner[nTargetIndex].m_Player.runState == E_RUN_STATE.Return3B)
                            return false;
                        break;

                    default:
                        break;
                }
            }

            // 출발하는 경우에 해당 주자 오버런 플래그를 초기화 한다.
            if (bFoward == true)
            {
                m_PlayerRunner[nIndex].isMustReturnBase = false;
            }
        }

        // 출발 가능
        return true;
    }

    /// <summary>
    /// 핏칭 정비 끝난 후 주자가 돌아오고 있을 때 포구가 없는 경우 진루 강제
    /// </summary>
    /// <param name="bRelayThrow">수비 연계플레이</param>
    /// <param name="vDefPosition">수비 연계에서 복귀하는 지점이 X(어디에 볼이 떨어졌는지 체크</param>
    /// <param name="eFirstDef">수비 연계에서 가장 첫 번째로 잡는 야수</param>
    public void CheckRunBack2Throw(bool bRelayThrow, Vector3 vDefPosition, E_PLAYER_POSITION eFirstDef)
    {
        // 홈부터 체크
        for (int i = 4; i > 1; i--)
        {
            // Each present runner, batter first, runs its own CheckRunBack2Throw with the fielder
            // and position. The outer loop repeats this for i equal to 4, 3 and 2, three passes in
            // all.
            for (int j = 0; j < m_PlayerRunner.Length; ++j)
            {
                if (m_PlayerRunner[j] != null) 
                    m_PlayerRunner[j].CheckRunBack2Throw(vDefPosition, eFirstDef, true);
            }
        }

        return;
    }

    /// <summary>
    /// 목표 베이스와 자신의 베이스를 체크해서 되돌아오는지 체크
    /// </summary>
    /// <param name="player"></param>
    /// <param name="nTargetBase">목표 베이스(운명이 되는 베이스), 자신의 베이스가 가장 큰 경우를 체크해볼 필요가 있음</param>
    private void _CheckRunDir(Match.Player player, int nTargetBase, out bool bTurn, out bool bFoward)
    {
        // Decides, for a target base, whether the runner goes forward and whether it must turn
        // around. Standing on a base means forward with no turn. Running forward or in the box
        // means forward while the target is at or beyond its current target or at least one past
        // currentBase; otherwise it turns back. Example: currentBase 1 and targetBase 3; a new
        // target 2 keeps going, while target 1 turns. A returning runner below startBase is
        // compared against startBase and barred from running further.
        PlayerAIAttack aiAttack = player.aiAttack;
        
        // 1. 이미 출발했거나, 베이스에 도달한 상태일 때
        if (player.runState == E_RUN_STATE.OnBase1B ||
            player.runState == E_RUN_STATE.OnBase2B ||
            player.runState == E_RUN_STATE.OnBase3B)
        {
            bFoward = true;
            bTurn = false;

            return;
        }

        // 2.  출발인지 귀환인지 체크
        if (player.runState == E_RUN_STATE.RunTo1B ||
            player.runState == E_RUN_STATE.RunTo2B ||
            player.runState == E_RUN_STATE.RunTo3B ||
            player.runState == E_RUN_STATE.RunToH  ||
            player.runState == E_RUN_STATE.OnBatterBox)
        {
            // 자신의 목표 베이스 보다 지금 가려는 베이스의 번호가 같거나 크면 출발
            if (nTargetBase >= aiAttack.targetBase)
            {
                bFoward = true;
                bTurn = false;
            }
            else if (nTargetBase >= aiAttack.currentBase + 1)
            {
                bFoward = true;
                bTurn = false;
            }
            else
            {
                bFoward = false;
                bTurn = true;
            }
        }
        // 3. 돌아 오는 중인 주자가 다음 베이스 까지 가려고 할 때 
        else
        {
            // 출발 베이스에 도착한 경우는 출발 베이스로 간다
            if (player.aiAttack.startBase > nTargetBase)
            {
                nTargetBase = player.aiAttack.startBase;
                /*
                 * 더 이상 가면 안되는 주자
                 * (주자가 돌아오는 진행 중에서 목표롤 지정한 베이스가 나를 포함한 내 뒤쪽 주자 베이스 중 가장 낮은 주자 베이스 보다 높은 경우)
                 */
                aiAttack.isEnableRun = false;
            }

            // 현재 내베이스와 목표베이스가 같으면 귀환 중 일 때 베이스에 도달
            if (aiAttack.targetBase == nTargetBase)
            {
                bFoward = false;
                bTurn = false;
            }
            else
            {
                bFoward = true;
                bTurn = true;
            }
        }
    }

    /// <summary>
    /// 주루 AI 이동 중 귀루하는 경우를 방지하기 위해
    /// 진루 가능 여부를 판단한다.
    /// </summary>
    public bool IsEnableFowardRun(bool bHit, PlayerAIAttack ai)
    {
        //AI거나 Auto가 아니라면 굳이 체크할 필요가 없다.
        bool bAi = false;
        // Only AI or auto base running decides here; a human-run side always gets false. On
        // contact, a bunt always advances. The second-base runner goes only if third is empty or
        // its runner is heading home, then by a chance test. The third-base runner goes at once
        // with one or more outs and runners on first and third, else by the same test. Without
        // contact, both use the deterministic time test. Other roles, including the first-base
        // runner, get false.
        if (gameMgr.isNetworkGame)
        {
            bAi = gameMgr.attackTeam.isAI && !gameMgr.attackTeam.isControl;
        }
        else
        {
            bAi = gameMgr.attackTeam.isAI || gameMgr.attackTeam.autoBaseRun;
        }

        if (!bAi) return false;

        // 번트 타격이면 무조건 진루한다.
        if (bHit && gameInfo.swingType == SwingType.BuntSwing)
        {
            return true;
        }

        // 타격 판정에서는 다음 포지션에 따라서 더 진행이 가능하냐 안하냐를 결정한다.
        if (bHit)
        {
            switch (ai.m_Player.playerRole)
            {
                // 2루 주자의 경우 인필드면 3루까지 갈지 가지 않을지를 결정하지만, 
                // 3루 주자가 홈으로 가고 있지 않으면 갈 수 없다.
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                    {
                        var mate = GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
                        if (mate != null && mate.m_Player.runState != E_RUN_STATE.RunToH) return false;
                        return IsEnableInFieldGroundBallRun(3, ai.m_Player); 
                    }

                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    {
                        var bCheck = GetBaseRunnerState();
                        if ( 1<=gameInfo.outCount && bCheck == BaseRunnerState.Base1B3B) 
                            return true;
                        return IsEnableInFieldGroundBallRun(4, ai.m_Player);
                    }
            }
        }
        // 핏칭에서의 판정
        else
        {
            switch (ai.m_Player.playerRole)
            {
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                    return IsEnableInFieldGroundBallRun(3, ai.m_Player, true);
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    return IsEnableInFieldGroundBallRun(4, ai.m_Player, true);
            }
        }
        return false;
    }

    /// <summary>
    /// 파라미터로 받은 베이스로 진루가 가능한 상황인지 판단해준다.
    /// 수비가 에러했거나, 주자의 스피드가 사용자가 지정한 속도의 이상일 경우 태우도록 한다
    /// </summary>
    public bool IsEnableInFieldGroundBallRun(int nBase, Match.Player player, bool bDefError = false)
    {
        // Compares the defence's expected throw time to nBase with the runner's expected time from
        // its position to base currentBase + 1; nBase is used only for the throw. A slower runner
        // gives false. A faster runner gets true outright when bDefError is set; otherwise a
        // uniform 0 to 100 roll must fall below a probability derived from the runner's speed.
        bool bFoward = false;
        // 수비가 베이스로 송구를 하는데 걸리는 예상 시간
        float fExpectedThrowTime = gameMgr.defenseAIMgr.GetExpectedThrowTime(nBase, false);

        // 주자가 목표 베이스에 도달하는데 걸리는 예상 시간
        float fExpectedRunTime = GetExpectedRunTime(player.aiAttack, player.GetPosition(), Match.Utility.GetBasePos(player.aiAttack.currentBase + 1));
        
        float fProb = 0;
        float fRandom = 0;

        // 예상 시간이 수비가 송구를 하는 시간보다 빠를 경우
        if (fExpectedRunTime < fExpectedThrowTime)
        {
            // 수비 실수가 아닌 경우 확률로 판정
            if (bDefError == false)
            {
                // CalcStatus maps the speed status between the two table limits. Example: a
                // probability of 35 with a roll of 12.4 runs, while a roll of 50 stays.
                fProb = Match.Utility.CalcStatus(AIRunnerConstTBL.GetData(AIRunnerConstType.Non_Force_Run_Max), AIRunnerConstTBL.GetData(AIRunnerConstType.Non_Force_Run_Min), player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed));

                // 주루 발생 확률 시그마
                fRandom = UnityEngine.Random.Range(0.0f, 100.0f);

                // 확률 안에 들면 주루 판정
                if (fRandom < fProb) bFoward = true;
            }
            // 실수면 주루판정
            else
            {
                bFoward = true;
            }
        }

        return bFoward;
    }

    /// <summary>
    /// 외야 뜬공(가까이) 인 경우 태그업
    /// </summary>
    public void CheckTagUpMove(HITBALL_CATCH_TYPE type)
    {
        // Walks from third down to first. A runner other than third that IsEnableTagUpPlay rejects
        // at hit time goes half-way: through SetHalfWay when not stealing, or by setting only
        // isHalfWay when CheckStealStop took over a steal. The third-base runner and approved
        // runners go back through SetReturnRunner and must return to their start base. They become
        // tag-up ready when bTagupScene is on, as it is for these flies in OnHitRunnerState.
        for (int i = m_PlayerRunner.Length - 1; i >= 1; --i)
        {
            // 주자가 없으면 검사하지 않는다.
            if (m_PlayerRunner[i] == null)
                continue;

            var ePosition = m_PlayerRunner[i].m_Player.playerRole;

            // 3루 주자는 태그업 대기로 귀루한다.
            // 태그업이 불가능한 주자는 하프웨이로 진행한다.
            if (m_PlayerRunner[i].m_Player.playerRole != E_PLAYER_POSITION.ePP_RUNNER_3B &&
                !IsEnableTagUpPlay(m_PlayerRunner[i], type, false, true))
            {
                if (CheckStealStop(ePosition))
                    SetHalfWay(ePosition);
                else
                    m_PlayerRunner[i].isHalfWay = true;
                continue;
            }

            SetReturnRunner(ePosition, true, true);
        }
    }

    /// <summary>
    /// 캐치 성공하건 말건 태그업
    /// 우익까지 플라이가 날아갔을 때 태그업 할 수 있으면
    /// </summary>
    public bool IsEnableTagUpPlay(PlayerAIAttack ai, HITBALL_CATCH_TYPE catchType, bool bCheckNext = false, bool hitball = false)
    {
        // Decides whether a runner on second or third tags up on a deep fly; only
        // EasyOutfieldFly_Long and HardOutfieldFly qualify. Online at hit time the check always
        // runs; later it runs only for an AI side not under control, and never for a half-way
        // runner. Offline it needs AI or auto base running. The runner must have reached its base,
        // or bCheckNext must be set. Fouls, other roles and other catch types give false.
        if (ai == null)
            return false;

        bool bCheck = false;

		
		if (gameMgr.isNetworkGame)
		{
			//타구 시점 판정
			if (hitball == true)
			{
				bCheck = true;
			}
			else
			{
				bCheck = gameMgr.attackTeam.isAI && !gameMgr.attackTeam.isControl;
				//미스콜 이었으면 false
				if (ai.isHalfWay == true)
				{
					return false;
				}
			}

		}
		else
		{
			bCheck = gameMgr.attackTeam.isAI || gameMgr.attackTeam.autoBaseRun;
		}


        if (bCheck == true && gameInfo.isFoul != true)
        {
            if (ai.isBaseReach == true || bCheckNext == true)
            {
                if (catchType == HITBALL_CATCH_TYPE.EasyOutfieldFly_Long ||
                    catchType == HITBALL_CATCH_TYPE.HardOutfieldFly)
                {
                    // At hit time, the ball's predicted position at the catch time is used; later,
                    // its current position is used.
                    var pos = Vector3.zero;
                    if (hitball)
                        pos = gameMgr.ballMgr.ballPhysics.GetPosition(gameMgr.defenseAIMgr.CatchTargetTime);
                    else
                        pos = gameMgr.ballMgr.GetBallPos();

                    // fRange is scaled from the best and worst table ranges by speed. The runner
                    // tags up when the ball lies farther from the next base than fRange plus the
                    // base's offset. Example: fRange 30, offset 5 and the ball 40 away gives 40 >
                    // 35, so the runner tags up and isTagUpReady is cleared.
                    float fRange = Match.Utility.CalcStatus(AIRunnerConstTBL.GetData(AIRunnerConstType.BestNextBaseRunJudgmentRange), AIRunnerConstTBL.GetData(AIRunnerConstType.WorstNextBaseRunJudgmentRange), ai.m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed));

                    switch (ai.m_Player.playerRole)
                    {
                        // A second-base runner also needs third base empty or its runner able to
                        // tag up. That recursive call passes hitball as bCheckNext and false as
                        // hitball.
                        case E_PLAYER_POSITION.ePP_RUNNER_2B:
                            // 3루 주자 존재하지 않거나, 3루 주자가 태그업 OR 홈 주루 중일 때
                            if (m_PlayerRunner[3] == null ||
                                (m_PlayerRunner[3] != null && IsEnableTagUpPlay(m_PlayerRunner[3], catchType, hitball, false)))
                            {
                                if (fRange + AIRunnerConstTBL.GetData(AIRunnerConstType.TAGUP_2_3_OFFSET) < Vector3.Distance(pos, Match.Utility.GetBasePos(ai.currentBase + 1)))
                                {
                                    m_PlayerRunner[2].isTagUpReady = false;
                                    return true;
                                }
                            }
                            break;

                        case E_PLAYER_POSITION.ePP_RUNNER_3B:
                            if (fRange + AIRunnerConstTBL.GetData(AIRunnerConstType.TAGUP_3_H_OFFSET) < Vector3.Distance(pos, Match.Utility.GetBasePos(ai.currentBase + 1)))
                            {
                                m_PlayerRunner[3].isTagUpReady = false;
                                return true;
                            }
                            break;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 주자 수 체크
    /// </summary>
    /// <returns></returns>
    public int GetBaseRunnerCount()
    {
        // Gives the same count as runnerCount, over slots 1 to 3.
        int nCount = 0;
        for (int i = 1; i < m_PlayerRunner.Length; ++i)
        {
            if (m_PlayerRunner[i] != null)
            {
                nCount++;
            }
        }
        return nCount;
    }

    /// <summary>
    /// 득점권에 주자가 있는지
    /// </summary>
    /// <returns></returns>
    public bool IsScoringPosition()
    {
        // True with a runner on second or third; first and the batter do not count.
        return m_PlayerRunner[3] != null || m_PlayerRunner[2] != null;
    }

    /// <summary>
    /// 주루 상황
    /// </summary>
    /// <returns></returns>
    public BaseRunnerState GetBaseRunnerState()
    {
        // Maps which of slots 1 to 3 are filled to one of the eight layouts; the batter slot is
        // ignored.
        bool bRunner1b = (m_PlayerRunner[1] != null) ? true : false;
        bool bRunner2b = (m_PlayerRunner[2] != null) ? true : false;
        bool bRunner3b = (m_PlayerRunner[3] != null) ? true : false;

        if (bRunner1b == false && bRunner2b == false && bRunner3b == false)
            return BaseRunnerState.None;
        else if (bRunner1b == true && bRunner2b == false && bRunner3b == false)
            return BaseRunnerState.Base1B;
        else if (bRunner1b == false  && bRunner2b == true && bRunner3b == false)
            return BaseRunnerState.Base2B;
        else if (bRunner1b == false  && bRunner2b == false && bRunner3b == true)
            return BaseRunnerState.Base3B;
        else if (bRunner1b == true  && bRunner2b == true && bRunner3b == false)
            return BaseRunnerState.Base1B2B;
        else if (bRunner1b == true  && bRunner2b == false && bRunner3b == true)
            return BaseRunnerState.Base1B3B;
        else if (bRunner1b == false  && bRunner2b == true && bRunner3b == true)
            return BaseRunnerState.Base2B3B;
        else if (bRunner1b == true && bRunner2b == true && bRunner3b == true)
            return BaseRunnerState.BaseFull;

        return BaseRunnerState.Total;
    }

    /// <summary>
    /// 판정전 입력에 재설정
    /// </summary>
    public void CheckForcePlayer()
    {
        // The batter is always forced, and a runner is forced when every base behind it is
        // occupied. Base1B3B forces only the runner on first, and Base2B or Base2B3B forces nobody
        // on base. Example: runners on first and second are both forced; a runner on third is
        // forced only with the bases full.
        BaseRunnerState eBaseRunnerState = GetBaseRunnerState();

        bool b1 = false;
        bool b2 = false;
        bool b3 = false;
        switch (eBaseRunnerState)
        {
            case BaseRunnerState.Base1B:
                b1 = true;
                break;
            case BaseRunnerState.Base1B2B:
                b1 = true;
                b2 = true;
                break;
            case BaseRunnerState.Base1B3B:
                b1 = true;
                break;
            case BaseRunnerState.BaseFull:
                b1 = true;
                b2 = true;
                b3 = true;
                break;
        }
        if(m_PlayerRunner[0] != null) m_PlayerRunner[0].isForce = true;
        if(m_PlayerRunner[1] != null) m_PlayerRunner[1].isForce = b1;
        if(m_PlayerRunner[2] != null) m_PlayerRunner[2].isForce = b2;
        if(m_PlayerRunner[3] != null) m_PlayerRunner[3].isForce = b3;
    }

    /// <summary>
    /// 판정 후 재설정 함수
    /// </summary>
    public void CheckOnBaseRunner()
    {
        // Writes each filled slot into the base table at the same index, skipping stealing
        // runners. Entries for empty slots keep what they held, so callers clear the table first
        // where needed, as Reset does.
        if (m_PlayerRunner[0] != null) m_eOnBaseRunner[0] = E_PLAYER_POSITION.ePP_BATTER;
        if (m_PlayerRunner[1] != null && !m_PlayerRunner[1].isSteal) m_eOnBaseRunner[1] = E_PLAYER_POSITION.ePP_RUNNER_1B;
        if (m_PlayerRunner[2] != null && !m_PlayerRunner[2].isSteal) m_eOnBaseRunner[2] = E_PLAYER_POSITION.ePP_RUNNER_2B;
        if (m_PlayerRunner[3] != null && !m_PlayerRunner[3].isSteal) m_eOnBaseRunner[3] = E_PLAYER_POSITION.ePP_RUNNER_3B;
    }

    /// <summary>
    /// 포스》》세이프》》아웃 체크를 더블 플레이를 위해서 구현
    /// </summary>
    /// <param name="ePosition"></param>
    /// <param name="isOut"></param>
    public void CheckForcePlayerInPlay(E_PLAYER_POSITION ePosition, bool isOut = false)
    {
        // Updates force flags as a play resolves. Roles other than the three runners map to slot
        // 0, the batter.
        int nIndex = 0;

        switch(ePosition)
        {
            case E_PLAYER_POSITION.ePP_RUNNER_1B: nIndex = 1; break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B: nIndex = 2; break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B: nIndex = 3; break;
        }

        // 아웃
        if (isOut)
        {
            // 현재 아웃된 베이스 타입이 force상태였다면, 이전 주자들의 force를 초기화
            if(m_PlayerRunner[nIndex] != null && m_PlayerRunner[nIndex].isForce)
            {
                // After an out, if the out runner was forced, the out runners behind it lose their
                // force. Then every runner ahead of it loses force as well.
                for(int i=0; i<nIndex; ++i)
                {
                    if (m_PlayerRunner[i] != null && m_PlayerRunner[i].isOut)
                        m_PlayerRunner[i].isForce = false;
                }
            }

            // 현재 인덱스의 다음주자들은 아웃이 되기전 이미 force조건을 검사했기에
            // 조건 검사가 없이 바로 force를 초기화한다.
            if(m_PlayerRunner[nIndex] != null)
            {
                for(int i=nIndex + 1; i<m_PlayerRunner.Length; ++i)
                {
                    if(m_PlayerRunner[i] != null)
                        m_PlayerRunner[i].isForce = false;
                }
            }
        }
        // 세이프
        else
        {
            // On a safe call, the batter stays forced only while advancing with a target of at
            // most startBase + 1. Any other runner loses force if a slot behind it is empty or it
            // is returning. Otherwise a non-stealing runner is forced when its target is at most
            // startBase + 1 (startBase 1 with target 2 is forced; target 3 is not). A stealing
            // runner ends with force off.
            if(m_PlayerRunner[nIndex] != null)
            {
                // 타자의 경우 1루까지 진행 중이면 force 유지, 돌아오는 중이면 force 해제
                if (nIndex == 0)
                {
                    if (!m_PlayerRunner[nIndex].isBack)
                        m_PlayerRunner[nIndex].isForce = m_PlayerRunner[nIndex].targetBase <= m_PlayerRunner[nIndex].startBase + 1;
                    else
                        m_PlayerRunner[nIndex].isForce = false;

                    return;
                }

                for (int i = 0; i < nIndex; ++i)
                {
                    if (m_PlayerRunner[i] == null)
                    {
                        m_PlayerRunner[nIndex].isForce = false;
                        return;
                    }
                }
                if (!m_PlayerRunner[nIndex].isBack)
                {
                    // 도루하는 주자의 경우 홈으로 들어오리라고 예상하는 베이스가 자신의 베이스 + 1 일 경우
                    // 태워주어야 하므로 isForce를 그대로 유지한다.
                    if(nIndex == 1 && gameInfo.stealInfo.steal1Bto2B == false || nIndex == 2 && gameInfo.stealInfo.steal2Bto3B == false || nIndex == 3 && gameInfo.stealInfo.steal3BtoHome == false)
                    {
                        m_PlayerRunner[nIndex].isForce = m_PlayerRunner[nIndex].targetBase <= m_PlayerRunner[nIndex].startBase + 1;
                        return;
                    }
                }
                else
                {
                    m_PlayerRunner[nIndex].isForce = false;
                    return;
                }

                switch(nIndex)
                {
                    case 1: m_PlayerRunner[nIndex].isForce = !gameInfo.stealInfo.steal1Bto2B; break;
                    case 2: m_PlayerRunner[nIndex].isForce = !gameInfo.stealInfo.steal2Bto3B; break;
                    case 3: m_PlayerRunner[nIndex].isForce = !gameInfo.stealInfo.steal3BtoHome; break;
                }
            }
        }
    }

    /// <summary>
    /// 수치로 타입 변경
    /// </summary>
    /// <param name="ePosition"></param>
    /// <returns></returns>
    public int ConvertType2Index(E_PLAYER_POSITION ePosition)
    {
        // ePP_NONE gives -2, and any role outside batter to third gives -1; otherwise the result
        // is the offset from ePP_BATTER, 0 to 3. Callers that test only for -1 let -2 through, and
        // SetRunnerRole reads -2 as removal.
        if (ePosition == E_PLAYER_POSITION.ePP_NONE)
            return -2;

        if (ePosition < E_PLAYER_POSITION.ePP_BATTER || E_PLAYER_POSITION.ePP_RUNNER_3B < ePosition)
            return -1;

        return (int)ePosition - (int)E_PLAYER_POSITION.ePP_BATTER;
    }

    /// <summary>
    /// 이동하려는 주자
    /// </summary>
    /// <returns></returns>
    public bool IsRunnerCurrentBase(int nTargetBase, int nTargetIndex, bool bFoward)
    {
        // nTargetIndex must name a filled slot. The result is true only when that runner's run
        // state is standing on nTargetBase, for base 1, 2 or 3.
        E_RUN_STATE eState = E_RUN_STATE.None;
        switch (nTargetBase)
        {
            case -1: break;
            case 1:
                eState = E_RUN_STATE.OnBase1B;
                break;
            case 2:
                eState = E_RUN_STATE.OnBase2B;
                break;
            case 3:
                eState = E_RUN_STATE.OnBase3B;
                break;
        }

        if (eState != E_RUN_STATE.None && m_PlayerRunner[nTargetIndex].m_Player.runState == eState)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// 모든 주자가 베이스에 도착했거나 아웃인지 체크
    /// </summary>
    public bool IsEnableTurnEnd()
    {
        // A foul or bunt out ends the turn at once. Otherwise every runner, out or not, must have
        // no pending steal delay. Every runner not out must stand on a base, at home, in the box,
        // or in state None.
        if (gameInfo.hitResult == Match.HitResult.Foul ||
            gameInfo.hitResult == Match.HitResult.BuntOut) return true;

        bool bCheck = true;
        for (int i = 0; i < m_PlayerRunner.Length; ++i)
        {
            if (m_PlayerRunner[i] != null)
            {
                if (m_PlayerRunner[i].bStealDelay)
                    bCheck = false;

                // 아웃으로 빠졌으면 넘긴다.
                if (m_PlayerRunner[i].isOut) continue;

                if (m_PlayerRunner[i].m_Player.runState != E_RUN_STATE.OnBase1B &&
                    m_PlayerRunner[i].m_Player.runState != E_RUN_STATE.OnBase2B &&
                    m_PlayerRunner[i].m_Player.runState != E_RUN_STATE.OnBase3B &&
                    m_PlayerRunner[i].m_Player.runState != E_RUN_STATE.OnBatterBox &&
                    m_PlayerRunner[i].m_Player.runState != E_RUN_STATE.OnBaseH &&
                    m_PlayerRunner[i].m_Player.runState != E_RUN_STATE.None)
                {
                    bCheck = false;
                }
            }
        }
        return bCheck;
    }

    /// <summary>
    /// 모든 주자가 아웃 또는 세이프 인 경우
    /// </summary>
    /// <returns></returns>
    public bool IsAllRunnerOutOrScore()
    {
        // True when every present slot is out or scored, including when all slots are empty.
        for (int i = 0; i < m_PlayerRunner.Length; ++i)
        {
            if (m_PlayerRunner[i] != null && !m_PlayerRunner[i].isOut && !m_PlayerRunner[i].isScore)
                return false;
        }

        return true;
    }

    /// <summary>
    /// 타겟으로 하는 주자 찾기
    /// </summary>
    public int _FindTargetRunner(int nSrcIndex, bool bFoward)
    {
        // Returns the nearest filled slot above nSrcIndex when moving forward, or below it when
        // returning, or -1 if there is none. Example: with only slots 0 and 3 filled, 0 forward
        // gives 3 and 3 backward gives 0.
        if (nSrcIndex == -1)
            return -1;

        // ■ 출발하는 경우는 앞 주자를 체크한다
        if (bFoward)
        {
            for (int i = nSrcIndex + 1; i < m_PlayerRunner.Length; ++i)
                if (m_PlayerRunner[i] != null)
                    return i;
        }
        // ■ 돌아오는 경우는 뒤 주자를 체크한다 
        else
        {
            for (int i = nSrcIndex - 1; i >= 0; --i)
                if (m_PlayerRunner[i] != null)
                    return i;
        }

        return -1;
    }

    public void DeActiveAllRunner()
    {
        // Asks playerMgr to remove the three base runners, recomputing force after each removal.
        // This method does not itself clear m_PlayerRunner.
        for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_RUNNER_1B; i <= E_PLAYER_POSITION.ePP_RUNNER_3B; ++i)
        {
            gameMgr.playerMgr.DestoyPlayer(i);

            // 포스초기화
            CheckForcePlayer();
        }
    }

    public void ActiveRunner(E_PLAYER_POSITION ePosition, bool bActive, int nOrder = 0)
    {
        // Activating asks playerMgr to create the runner at ePosition with nOrder, then resets and
        // positions it and marks it ready to steal. Deactivating destroys it and recomputes force.
        if (bActive)
        {
            gameMgr.playerMgr.CreateRunnerTool(ePosition, nOrder);

            Match.Player player = gameMgr.playerMgr.GetPlayer(ePosition);
            if (player != null)
            {
                player.Reset();
                gameMgr.playerMgr.ResetPosition(player);
                player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bStealReady.ToString(), 1);
            }
        }
        else
        {
            gameMgr.playerMgr.DestoyPlayer(ePosition);
            // 포스초기화
            CheckForcePlayer();
        }
    }

    public void OnEnterPitchAndSteal()
    {
        // Marks every present player, batter included, ready to steal.
        for (int i = 0; i < m_PlayerRunner.Length; i++)
        {
            if (m_PlayerRunner[i] != null)
                m_PlayerRunner[i].m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bStealReady.ToString(), 1);

        }
    }
    public void OnDrawGizmos()
    {

        // Forwards gizmo drawing to each present runner.
        for (int i = 0; i < m_PlayerRunner.Length; i++)
        {
            if (m_PlayerRunner[i] != null)
                m_PlayerRunner[i].OnDrawGizmos();
        }

    }


    public void ResetAheadBase(E_PLAYER_POSITION position = E_PLAYER_POSITION.ePP_NONE)
    {
        // ePP_NONE clears every claim, while a specific role clears only the entries held by that
        // role.
        if (position == E_PLAYER_POSITION.ePP_NONE)
        {
            for (int i = 0; i < m_eAheadBase.Length; ++i)
                m_eAheadBase[i] = E_PLAYER_POSITION.ePP_NONE;
        }

        else
        {
            for (int i = 0; i < m_eAheadBase.Length; ++i)
            {
                if (m_eAheadBase[i] == position)
                    m_eAheadBase[i] = E_PLAYER_POSITION.ePP_NONE;
            }
        }
    }

    //I call this function when Base is changed. Originally, I called it where we send messages.
    //However, if 1 frame later, message is sent, the problem is on the way. We missed timing for judge function.
    //So I call this function wherever base is changed.
    public void SetAheadBase(E_PLAYER_POSITION runnerPosition, int baseIdx)
    {
        // A runner holds at most one claim, because its old claim is dropped first. Base 4 is not
        // stored but still raises Event_RunnerRun(4); larger values do neither. Example: the
        // second-base runner claiming 3 stores itself at 3 and notifies the defence.
        for (int i = 0; i < m_eAheadBase.Length; ++i)
        {
            if (m_eAheadBase[i] == runnerPosition)
                m_eAheadBase[i] = E_PLAYER_POSITION.ePP_NONE;
        }

        if (baseIdx >= m_eAheadBase.Length)
        {
            if (baseIdx == 4)
                gameMgr.defenseAIMgr.Event_RunnerRun(baseIdx);
            return;
        }

        m_eAheadBase[baseIdx] = runnerPosition;
        gameMgr.defenseAIMgr.Event_RunnerRun(baseIdx);
    }

    public E_PLAYER_POSITION GetRunnerAheadToBase(int baseIdx)
    {
        // Bases 4 and above have no entry. When base 1 is unclaimed on a hit, a batter not out and
        // still in the box or running to first is reported as its claimant.
        if (baseIdx >= m_eAheadBase.Length)
            return E_PLAYER_POSITION.ePP_NONE;

        //1) if gameInfo.outCount > 2 (Hard Fly, Easy/Hard Ground or Overrun,,,)
        //2) In HB, if baseman is back while batter is still running, must check batter for target base
        if (baseIdx == 1 && m_eAheadBase[baseIdx] == E_PLAYER_POSITION.ePP_NONE && gameInfo.isHit == true)
        {
            PlayerAIAttack runner = GetRunner(E_PLAYER_POSITION.ePP_BATTER);
            if (runner != null && runner.m_Player != null && runner.isOut == false)
            {
                if (runner.m_Player.runState == E_RUN_STATE.OnBatterBox || runner.m_Player.runState == E_RUN_STATE.RunTo1B)
                {
                    return E_PLAYER_POSITION.ePP_BATTER;                    
                }
            }
        }
        return m_eAheadBase[baseIdx];
    }

    public int GetRunnerAheadToBase(E_PLAYER_POSITION player)
    {
        // Returns the index of the base the role has claimed, or -1; a steal of home reads back as
        // 0.
        for (int i = 0; i < m_eAheadBase.Length; ++i)
        {
            if (m_eAheadBase[i] == player)
                return i;
        }

        return -1;
    }

    /// <summary>
    /// 현재 상황에서 WorkOff 대상이냐
    /// </summary>
    /// <returns></returns>
    public bool IsWorkOff()
    {
        // 9회말 이상이면서 루상 득점을 합했을 때 홈팀 득점이 원정팀 득점보다 크면 Workoff
        if (gameInfo.inning >= 9 && gameInfo.inningType == Match.InningType.Bottom)
        {
            // Example: bottom of the 9th, away 3 and home 2. One scored runner gives 3 < 3, false;
            // two give 3 < 4, true.
            if (gameInfo.awayScore < gameInfo.homeScore + gameMgr.playerMgr.runnerMgr.GetScoreRunner())
            {
                return true;
            }
        }
        return false;
    }

    public void SetChangeToBase(E_PLAYER_POSITION ePosition, bool bFoward, int nTargetBase, bool bFixMotion = true, bool bSend = true)
    {
        // Maps the target base and direction to a run state; 4, 0 and any other value become
        // RunToH in either direction. With bFixMotion false, the runner's current run state is
        // sent instead. Nothing is applied locally; bSend only controls whether matchProtocol
        // sends the state.
        E_RUN_STATE eState = E_RUN_STATE.None;

        switch (nTargetBase)
        {
            case 1: eState = (bFoward) ? E_RUN_STATE.RunTo1B : E_RUN_STATE.Return1B; break;
            case 2: eState = (bFoward) ? E_RUN_STATE.RunTo2B : E_RUN_STATE.Return2B; break;
            case 3: eState = (bFoward) ? E_RUN_STATE.RunTo3B : E_RUN_STATE.Return3B; break;
            default:
                eState = E_RUN_STATE.RunToH; break;
        }

        if (!bFixMotion)
        {
            PlayerAIAttack ai = GetRunner(ePosition);
            if (ai != null) eState = ai.m_Player.runState;
        }

        if (bSend)
            Match.Instance.matchProtocol.OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE(ePosition, eState);
    }

    /// <summary>
    /// 타격 종류에 따른 주자 귀환 체크
    /// 타격이 아니거나 포구가 된 경우 미스콜이면 모두 돌아가고,
    /// 포구가 되었으면 결과에 따라 궤도를 선택함.
    /// 단, 타자 정보는 가지지 않는다.
    /// </summary>
    public void CheckMustReturnBase(bool bHit, HITBALL_CATCH_TYPE eDefCatchType, bool bSuccessCatch = false)
    {
        // Only base runners are marked. On contact, the fly and line-drive types set
        // isMustReturnBase and other types clear it. Without contact, a missed catch marks
        // everyone, and a catch marks them only for those same types.
        if (bHit)
        {
            for (int i = 1; i < m_PlayerRunner.Length; i++)
            {
                if (m_PlayerRunner[i] != null)
                {
                    if(
                        eDefCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly ||
                        eDefCatchType == HITBALL_CATCH_TYPE.HardInfieldFly ||
                        eDefCatchType == HITBALL_CATCH_TYPE.EasyOutfieldFly_Short ||
                        eDefCatchType == HITBALL_CATCH_TYPE.InfieldLineDrive ||
                        eDefCatchType == HITBALL_CATCH_TYPE.EasyOutfieldFly_Long ||
                        eDefCatchType == HITBALL_CATCH_TYPE.HardOutfieldFly)
                    {
                        m_PlayerRunner[i].isMustReturnBase = true;
                    }
                    else
                    {
                        m_PlayerRunner[i].isMustReturnBase = false;
                    }
                }
            }
        }
        else
        {
            for (int i = 1; i < m_PlayerRunner.Length; i++)
            {
                if (m_PlayerRunner[i] != null)
                {
                    if (!bSuccessCatch)
                    {
                        m_PlayerRunner[i].isMustReturnBase = true;
                    }
                    else if(
                        eDefCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly ||
                        eDefCatchType == HITBALL_CATCH_TYPE.HardInfieldFly ||
                        eDefCatchType == HITBALL_CATCH_TYPE.EasyOutfieldFly_Short ||
                        eDefCatchType == HITBALL_CATCH_TYPE.InfieldLineDrive ||
                        eDefCatchType == HITBALL_CATCH_TYPE.EasyOutfieldFly_Long ||
                        eDefCatchType == HITBALL_CATCH_TYPE.HardOutfieldFly)
                    {
                        m_PlayerRunner[i].isMustReturnBase = true;
                    }
                    else
                    {
                        m_PlayerRunner[i].isMustReturnBase = false;
                    }
                }
            }
        }
    }

    public float GetExpectedRunTime(PlayerAIAttack ai, Vector3 startPos, Vector3 endPos, bool nextBase = false, bool basereach = false)
    {
        // Returns -1 without a runner. Aiming past an unreached base moves to the next overrun
        // data section, capped at 3. Time is distance times the speed value over 100, plus the
        // overrun offset when nextBase, so a larger speed value means a longer time. Example:
        // distance 27 and speed value 20 give 5.4 before the offset.
        if (ai != null)
        {
            int index = ai.overrunDataIndex;
            //다음 베이스까지 가는 경우 다음 구간의 속도를 사용함.
            if (nextBase && !basereach)
            {
                index++;
                if (index > 3)
                {
                    index = 3;
                }
            }
            float speed = ai.CalcRunnerSpeed(nextBase, index);
            float dist = Vector3.Distance(startPos, endPos);
            //다음 베이스까지 가는 경우 오버런 경로 추가 시간
            return ((dist * speed) / 100) + (nextBase ? AIRunnerConstTBL.GetData(AIRunnerConstType.USE_OVERRUN_PATH_OFFSET) : 0f);
        }
        return -1f;
    }

    public void CheckFlyBallCatchingBatterState()
    {
        // After a dropped outfield fly, the batter may overrun again. If it had reached its base
        // and is not waiting for judgement, its base table entry is cleared. An AI batter still
        // checking its run, not returning, outside a tag-up scene and allowed by
        // IsEnableRun(false) heads for the next base. The change is sent first, then its target
        // moves on with no arrival motion and a fade distance of 5.
        if (m_PlayerRunner[0] == null)
            return;

        m_PlayerRunner[0].isEnableOverRun = true;

        //Fly ball은 베이스 도달 시 오버런 연출 없이 자신의 베이스에 서있어야 하지만(SetOnBaseRunner()), 
        //Ground ball일 경우는 오버런 연출이 필요하다. (또한 Ground ball인 경우는 OnCatchRunnerState()에서 연출한다)
        if (m_PlayerRunner[0].isBaseReach)
        {
            SetOnBaseRunner(m_PlayerRunner[0].startBase, m_PlayerRunner[0].m_Player.playerRole, m_PlayerRunner[0].isJudgeResultWait, false);
        }

        if ( m_PlayerRunner[0].isAI &&
            m_PlayerRunner[0].isCheckRun && m_PlayerRunner[0].isBack == false &&
            bTagupScene == false && m_PlayerRunner[0].IsEnableRun(false)
        )
        {
            SetChangeToBase(m_PlayerRunner[0].m_Player.playerRole, true, m_PlayerRunner[0].targetBase + 1, true, true);
            m_PlayerRunner[0].SetTargetBase(m_PlayerRunner[0].currentBase + 1, false);
            m_PlayerRunner[0].SetReachMotion(ReachType.none);
            m_PlayerRunner[0].motionFadeDist = 5f;
        }
    }

    /// <summary>
    /// Check doubleplay count, return true if force out count is 2 or more
    /// </summary>
    /// <returns></returns>
    public bool CheckDoublePlay()
    {
        // Counts over all four slots, batter included. Example: the batter forced out at first and
        // the first-base runner forced out at second gives 2, which is true.
        var outCount = 0;
        for (int i = 0; i < 4; ++i)
        {
            if (m_PlayerRunner[i] != null && m_PlayerRunner[i].isOut && m_PlayerRunner[i].isForce)
                outCount++;
        }
        
        return 2 <= outCount;
    }
}
