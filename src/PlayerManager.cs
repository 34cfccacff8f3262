/*
 * Manages the on-field Player and Judge objects for one match and turns each swing or bunt into a
 * simulated batted ball. Initialize must run first. Outside simulator mode it queues Load and
 * LoadJudge with RescLoader: Load reads the shared base model and animator controllers and builds
 * hidden per-player GameObjects for both teams, and LoadJudge builds the four umpires. The Create*
 * methods then bind those pooled objects to the batter, pitcher, catcher, seven fielders and three
 * runners. OnSwing and OnBunt write launch values into the shared gameInfo, have ballMgr simulate
 * the ball, classify the result, and hand off to the runner and defense AI managers. Every game
 * service is read through Match.Instance.gameMgr on each access.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using Match;


/// <summary>
/// Has no base class, so nothing here runs by itself; the owner must call Initialize, Update and
/// UpdateRunner. The player references in the fields below only point at Player objects owned by
/// the teams, and the pooled GameObjects live in the two PlayerHash lists.
/// </summary>
public class PlayerManager{

    #region UnityEngine.Object 프리팹 로딩용 변수

    /// <summary>
    /// 플레이어 베이스 모델
    /// </summary>
    UnityEngine.GameObject m_LoadGameObject_Player;

    /// <summary>
    /// 심판 베이스 모델 - 홈x
    /// </summary>
    UnityEngine.GameObject m_LoadGameObjectJudge_H;

    /// <summary>
    /// 심판 베이스 모델 - 베이스
    /// </summary>
    UnityEngine.GameObject m_LoadGameObjectJudge;

    /// <summary>
    /// 상태 선수 애니메이터 - 우타
    /// </summary>
    UnityEngine.Object m_LoadAnimatorAttackerR;

    /// <summary>
    /// 상태 선수 애니메이터 - 좌타
    /// </summary>
    UnityEngine.Object m_LoadAnimatorAttackerL;

    /// <summary>
    /// 상태 심판 애니메이터(베이스)
    /// </summary>
    UnityEngine.Object m_LoadAnimatorJudge;

    /// <summary>
    /// 상태 심판 애니메이터(홈)
    /// </summary>
    UnityEngine.Object m_LoadAnimatorJudgeCH;

    /// <summary>
    /// 상태 수비수 애니메이터
    /// </summary>
    UnityEngine.Object m_LoadAnimatorDefender;

    #endregion
    
    /// <summary>
    /// 타자
    /// </summary>
    Player m_PlayerBatter;

    /// <summary>
    /// 투수(P)
    /// </summary>
    Player m_PlayerPitcher;

    /// <summary>
    /// 포수(C)
    /// </summary>
    Player m_PlayerCatcher;
    /// <summary>
    /// 수비수(1B, 2B, 3B, SS, LF, CF, RF)
    /// </summary>
    Player[] m_PlayerDefender;
    /// <summary>
    /// 주자(1B, 2B, 3B)
    /// </summary>
    Player[] m_PlayerRunner;

    /// <summary>
    /// 심판
    /// </summary>
    Judge[] m_PlayerJudge;

    /// <summary>
    /// Replaced by a new AttackAIManager on every Initialize call. Destoy tears it down. Runners
    /// are registered with it through SetRunnerPlayer, and GetPlayer resolves runner positions
    /// through it instead of through m_PlayerRunner.
    /// </summary>
    AttackAIManager run_Mgr;
    public AttackAIManager runnerMgr
    {
        get
        {
            return run_Mgr;
        }
        set
        {
            run_Mgr = value;
        }
    }    

    // 공을 잡은 수비수 ePP
    E_PLAYER_POSITION catch_PlayerPosition;
    /// <summary>
    /// Reset to ePP_NONE in HitBall before the runner hit state is computed, so a catch recorded on
    /// an earlier play cannot leak into a new batted ball.
    /// </summary>
    public E_PLAYER_POSITION catchPlayer
    {
        get
        {
            return catch_PlayerPosition;
        }
        set
        {
            catch_PlayerPosition = value;
        }
    }

    // 받으려는 수비수 ePP
    E_PLAYER_POSITION throw_CatchPlayerPosition;
    /// <summary>
    /// Only stored and returned by this class; nothing here reads it.
    /// </summary>
    public E_PLAYER_POSITION throwCatchPlayer
    {
        get
        {
            return throw_CatchPlayerPosition;
        }
        set
        {
            throw_CatchPlayerPosition = value;
        }
    }


    /// <summary>
    /// Each of these wrappers re-reads Match.Instance.gameMgr on every access. Nothing is cached,
    /// so after gameMgr swaps attack and defense teams, defenseTeam and attackTeam here follow at
    /// once.
    /// </summary>
    DefenseAIManager defenseAIMgr
    {
        get { return gameMgr.defenseAIMgr; }
    }
    GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }
    GameInfo gameInfo
    {
        get { return gameMgr.gameInfo; }
    }
    GameSound gameSound
    {
        get { return gameMgr.gameSound; }
    }

    /// <summary>
    /// 현재 수비 팀
    /// </summary>
    Team defenseTeam
    {
        get { return gameMgr.defenseTeam; }
    }
    /// <summary>
    /// 현재 공격 팀
    /// </summary>
    Team attackTeam
    {
        get { return gameMgr.attackTeam; }
    }
    GameCamera gameCamera
    {
        get { return gameMgr.gameCamera; }
    }
    BallManager ballMgr
    {
        get { return gameMgr.ballMgr; }
    }
    /// <summary>
    /// Public because the AI helpers it returns are also used by callers outside this class; here
    /// it supplies contact-box checks, hit angles, penalties and hit power for OnSwing.
    /// </summary>
    public AIPlayerFunction aiPlayerFunc
    {
        get { return gameMgr.aiPlayerFunc; }
    }

    #region 리스트

    /// <summary>
    /// 홈 팀 선수들 오브젝트 생성후 좌/우타 버전 해시테이블
    /// </summary>
    private List<PlayerHash> listHomePlayer = new List<PlayerHash>();

    /// <summary>
    /// 어웨이 팀 선수들 오브젝트 생성후 좌/우타 버전 해시테이블
    /// </summary>
    private List<PlayerHash> listAwayPlayer = new List<PlayerHash>();

    #endregion


    /// <summary>
    /// Returns the m_PlayerPitcher slot filled by CreatePitcher or RegistPlayer, which is not
    /// necessarily the same object as defenseTeam.pitcher.
    /// </summary>
    public Player pitcher
    {
        get { return GetPlayer(E_PLAYER_POSITION.ePP_P); }
    }

    /// <summary>
    /// Returns the m_PlayerBatter slot. OnHit uses it, so CreateBatter or RegistPlayer must have
    /// filled it first.
    /// </summary>
    public Player batter
    { 
        get { return GetPlayer(E_PLAYER_POSITION.ePP_BATTER); }
    }

    /// <summary>
    /// Counts runners on first, second and third whose recorder.opponentPitcher is the same object
    /// as the current defense pitcher's recorder. Example: runners on 1B and 3B, only the 3B runner
    /// reached against the current pitcher, gives 1. It needs m_PlayerRunner allocated by
    /// Initialize and a non-null defenseTeam.pitcher.
    /// </summary>
    public int responsibleRunnerCount
    {
        get
        {
            int nCount = 0;

            if (m_PlayerRunner[0] != null && m_PlayerRunner[0].recorder.opponentPitcher == defenseTeam.pitcher.recorder)
                ++nCount;

            if (m_PlayerRunner[1] != null && m_PlayerRunner[1].recorder.opponentPitcher == defenseTeam.pitcher.recorder)
                ++nCount;

            if (m_PlayerRunner[2] != null && m_PlayerRunner[2].recorder.opponentPitcher == defenseTeam.pitcher.recorder)
                ++nCount;

            return nCount;
        }
    }

    /// <summary>
    /// 초기화 - Simulator의 경우 load 함수로 생성하지 않는다.
    /// </summary>
    public void Initialize(bool simulator)
    {
        // The defender array is rebuilt on every call, but the runner and judge arrays below are
        // kept if they already exist, so a second Initialize keeps earlier runners and umpires.
        // The seven slots map in order to ePP_1B, 2B, 3B, SS, LF, CF, RF.
        m_PlayerDefender = new Player[7];

        run_Mgr = new AttackAIManager();
        // The simulator flag is passed through so the runner manager can be set up the same way.
        run_Mgr.Initialize(simulator);

        if (m_PlayerRunner == null)
        {
            // Slots 0, 1 and 2 are the runners on first, second and third. DestoyPlayer and
            // GetRunnerCount rely on this order.
            m_PlayerRunner = new Player[3];//threeBase playerGroup
        }

        if (m_PlayerJudge == null)
        {
            // The four slots are offsets from ePP_JUDGE_H: home plate, then first, second and
            // third base.
            m_PlayerJudge = new Judge[4];
        }

        // In simulator mode no assets are loaded. m_LoadGameObject_Player stays null, so
        // _CreateCharacter returns null and every _CreatePlayer call fails without building an
        // object.
        if (simulator == false)
        {
            // Both loaders are queued under RescType.Player. When they actually run is up to
            // RescLoader.
            RescLoader.ADD( RescType.Player , new dgRescLoad( Load ) );
            RescLoader.ADD(RescType.Player, new dgRescLoad(LoadJudge));

        }
    }

    /// <summary>
    /// Loads the shared assets, then builds the object pools. It returns true even when an asset
    /// comes back null. In that case pooled objects are null or lack an animator, and _CreatePlayer
    /// later reports failure.
    /// </summary>
    private bool Load()
    {
        m_LoadGameObject_Player = AssetLoader.LoadAsset<UnityEngine.GameObject>(ResourcePathConfig.g_PlayerBaseModelPath);
        m_LoadAnimatorAttackerR = AssetLoader.LoadAsset<UnityEngine.Object>(ResourcePathConfig.g_AniCtrlAttackerR);
        m_LoadAnimatorDefender = AssetLoader.LoadAsset<UnityEngine.Object>(ResourcePathConfig.g_AniCtrlDefender);
        m_LoadAnimatorAttackerL = AssetLoader.LoadAsset<UnityEngine.Object>(ResourcePathConfig.g_AniCtrlAttackerL);

        m_LoadAnimatorJudge = AssetLoader.LoadAsset<UnityEngine.Object>(ResourcePathConfig.g_AniCtrlJudge);
        m_LoadAnimatorJudgeCH = AssetLoader.LoadAsset<UnityEngine.Object>(ResourcePathConfig.g_AniCtrlJudgeCH);

        // Must follow the base model load above: _CreateCharacter returns null while
        // m_LoadGameObject_Player is unset, and no pool entry would get an object.
        MakePlayerObjectHash(Instance.gameMgr.homeTeam, true);
        MakePlayerObjectHash(Instance.gameMgr.awayTeam, false);

        // Ties animator events to this class: the Throw event calls OnPitcherThrow and the Hit
        // event calls HitBall.
        gameMgr.SetOnAnimatorEventFunction(AnimatorEventType.Throw, OnPitcherThrow);
        gameMgr.SetOnAnimatorEventFunction(AnimatorEventType.Hit, HitBall);        

        return true;
    }

    /// <summary>
    /// 심판 생성을 Play state로 이동시켜서 호출한다.
    /// </summary>
    private bool LoadJudge()
    {

        // Cleared first, so a failed load leaves both null and the checks below return false.
        m_LoadGameObjectJudge_H = null;
        m_LoadGameObjectJudge = null;

        // Joins the model path with the suffix from resourceCacheMgr and drops one trailing slash.
        // For example, a base of "Judge/" with an empty suffix becomes "Judge".
        string strPath = string.Format("{0}{1}", ResourcePathConfig.g_JudgeAModelPath, gameMgr.resourceCacheMgr.GetOptionEndofWord());

        if (strPath[strPath.Length - 1] == '/')
            strPath = strPath.Remove(strPath.Length - 1);

        m_LoadGameObjectJudge_H = AssetLoader.LoadAsset<UnityEngine.GameObject>(strPath);

        strPath = string.Format("{0}{1}", ResourcePathConfig.g_JudgeBModelPath, gameMgr.resourceCacheMgr.GetOptionEndofWord());

        if (strPath[strPath.Length - 1] == '/')
            strPath = strPath.Remove(strPath.Length - 1);

        m_LoadGameObjectJudge = AssetLoader.LoadAsset<UnityEngine.GameObject>(strPath);
        

        // If either umpire model is missing, the loader reports failure and no umpires are
        // created. All judge slots then stay null.
        if (m_LoadGameObjectJudge_H == null) return false;
        if (m_LoadGameObjectJudge == null) return false;

        // HomerunDerby and HomerunMode run without umpires. Every judge lookup in this class
        // returns null there, and callers guard for that.
        if (Instance.dataMgr.moduleType != PlayModuleType.HomerunDerby && Instance.dataMgr.moduleType != PlayModuleType.HomerunMode)
        {
            CreateJudge();
        }

        return true;
    }

    /// <summary>
    /// 선수 파괴
    /// </summary>
    public void Destoy()
    {
        // Only the runner manager is torn down here. Player GameObjects and the pooled lists are
        // left as they are.
        run_Mgr.Destroy();
    }

    /// <summary>
    /// 심판 생성(게임모드, 더비모드, HR올스타 상관없이 동일하다)
    /// </summary>
    public void CreateJudge()
    {
        // Relies on ePP_JUDGE_H, 1B, 2B and 3B being consecutive enum values, so nIndex 0 to 3
        // maps straight onto those positions.
        for (int nIndex = 0; nIndex < m_PlayerJudge.Length; ++nIndex)
        {
            Judge player = new Judge();

            UnityEngine.GameObject playerGo = null;

            switch (E_PLAYER_POSITION.ePP_JUDGE_H + nIndex)
            {
                case E_PLAYER_POSITION.ePP_JUDGE_H:
                    playerGo = UnityEngine.GameObject.Instantiate(m_LoadGameObjectJudge_H);
                    break;
                case E_PLAYER_POSITION.ePP_JUDGE_1B:
                case E_PLAYER_POSITION.ePP_JUDGE_2B:
                case E_PLAYER_POSITION.ePP_JUDGE_3B:
                    playerGo = UnityEngine.GameObject.Instantiate(m_LoadGameObjectJudge);
                    break;
            }

            // When no case matched, no object was made and the slot keeps whatever it held before.
            if (playerGo == null)
            {
                continue;
            }

            if (playerGo != null)
            {
                UnityEngine.Transform parent = GetPlayerParents(E_PLAYER_POSITION.ePP_JUDGE_H + nIndex);

                if (parent != null)
                {
                    // Umpires go under the "[JUDGE]" scene object when it exists, otherwise they
                    // stay at the scene root.
                    playerGo.transform.parent = parent;
                }
            }

            // The bLeft argument does not matter for umpire roles: SetAnimator picks the umpire
            // controllers by role alone.
            SetAnimator(playerGo, E_PLAYER_POSITION.ePP_JUDGE_H + nIndex, true);

            player.Initialize(E_PLAYER_POSITION.ePP_JUDGE_H + nIndex, playerGo, false);

            // A new Judge replaces the slot on every call, so calling CreateJudge twice builds a
            // second set of umpire objects.
            this.m_PlayerJudge[nIndex] = player;
        }
    }

    /// <summary>
    /// 타자 생성
    /// </summary>
    public void CreateBatter()
    {

        UnityEngine.GameObject playerGo = null;
        E_PLAYER_POSITION beforeRole = E_PLAYER_POSITION.ePP_BATTER;
        // _CreatePlayer renames the active batter object to "ePP_BATTER". Unity's GameObject.Find
        // only returns active objects, so this hides the previous batter before the new one takes
        // that name.
        playerGo = UnityEngine.GameObject.Find(beforeRole.ToString());
       
        if (playerGo != null)
        {
            playerGo.SetActive(false);
        }

		// The new batter comes from the attack team's current batter, not from a parameter.
		m_PlayerBatter = gameMgr.attackTeam.curBatter;
        if (Instance.gameMgr.defenseTeam.pitcher != null)
        {
            // For the hand values LTBH and RTBH the batter stands on the side opposite the
            // pitcher's throwing hand. For example, a pitcher for whom IsLeftThrowHand(true) is
            // false produces a left-side batter. Other batters use their own batterHand.
            if (m_PlayerBatter.playerBase.batterHand == PlayerHand.LTBH || m_PlayerBatter.playerBase.batterHand == PlayerHand.RTBH)
            {
                // The pitcher check above decides whether the opposing hand can be read at all.
                // Without a pitcher, every batter falls back to its own hand.
                _CreatePlayer(m_PlayerBatter, E_PLAYER_POSITION.ePP_BATTER, !Instance.gameMgr.defenseTeam.pitcher.playerBase.IsLeftThrowHand(true), true);
            }
            else
            {
                _CreatePlayer(m_PlayerBatter, E_PLAYER_POSITION.ePP_BATTER, Utility.IsLeftHand(false, m_PlayerBatter.playerBase.batterHand), true);
            }
        }
        else
        {
            _CreatePlayer(m_PlayerBatter, E_PLAYER_POSITION.ePP_BATTER, Utility.IsLeftHand(false, m_PlayerBatter.playerBase.batterHand), true);
        }
        if (m_PlayerBatter == null)
        {
            return;
        }
        // These steps run only after the object is bound by _CreatePlayer, because they touch
        // parts, shadows and position on the initialized player.
        m_PlayerBatter.parts.CheckSwitchParts();
        m_PlayerBatter.runState = E_RUN_STATE.OnBatterBox;
        ResetPosition(m_PlayerBatter);
        m_PlayerBatter.playerShadowPJ.SetActive(false);
        m_PlayerBatter.playerShadow.SetActive(true);

        // Registers the batter with the runner manager, so it is tracked as a runner once the ball
        // is put in play.
        runnerMgr.SetRunnerPlayer(m_PlayerBatter);

        Judge judge = GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);

        if (judge != null)
        {
            // Tells the home-plate umpire's animator which side the batter stands on: 1 for left,
            // 0 for right.
            judge.parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bLeft.ToString(), m_PlayerBatter.isLeftHand == false ? 0 : 1);
        }
    }

    /// <summary>
    /// 선수 생성 - Play 용, 1,2,3 루 주자 생성
    /// </summary>
    /// <param name="eRole"></param>
    public void CreateRunner(E_PLAYER_POSITION eRole, int nPlayerID)
    {
        // map에 넣을 인덱스
        int nIndex = -1;

        // Only the three runner roles are expected. The slot index is the base number minus one.
        switch (eRole)
        {
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
                nIndex = 0;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
                nIndex = 1;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                nIndex = 2;
                break;
        }

        // Finds the runner among the attack team's batters by playerBase.playerID. The first match
        // is used and the loop stops with break. If no batter matches, nothing is created and the
        // slot is untouched.
        for (int nOrder = 0; nOrder < attackTeam.batters.Length; ++nOrder)
        {
            if (attackTeam.batters[nOrder] != null && attackTeam.batters[nOrder].playerBase.playerID == nPlayerID)
            {
                // The role must be set before _CreatePlayer, because ResetPosition and other code
                // read playerRole.
                attackTeam.batters[nOrder].playerRole = eRole;

                m_PlayerRunner[nIndex] = attackTeam.batters[nOrder];

                // The slot is already filled at this point. If object creation fails, the player
                // stays in the slot without a set-up object, and the search moves on to the
                // remaining batters.
                if (_CreatePlayer(m_PlayerRunner[nIndex], eRole, Utility.IsLeftHand(false, m_PlayerRunner[nIndex].playerBase.batterHand), true) == false)
                {
                    continue;
                }

                // animator parameter set
                m_PlayerRunner[nIndex].parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bRunner.ToString(), 1);
                //role activeParts
                m_PlayerRunner[nIndex].parts.ActivePlayerRoleParts(true);
                m_PlayerRunner[nIndex].playerShadowPJ.SetActive(false);
                m_PlayerRunner[nIndex].playerShadow.SetActive(true);
                switch (eRole)
                {
                    case E_PLAYER_POSITION.ePP_RUNNER_1B:
                        m_PlayerRunner[nIndex].runState = E_RUN_STATE.OnBase1B;
                        break;
                    case E_PLAYER_POSITION.ePP_RUNNER_2B:
                        m_PlayerRunner[nIndex].runState = E_RUN_STATE.OnBase2B;
                        break;
                    case E_PLAYER_POSITION.ePP_RUNNER_3B:
                        m_PlayerRunner[nIndex].runState = E_RUN_STATE.OnBase3B;
                        break;
                }
                // Registration with the runner manager is what lets GetPlayer return this runner,
                // because runner positions resolve through runnerMgr.
                runnerMgr.SetRunnerPlayer(m_PlayerRunner[nIndex]);
                //set init animator key
                m_PlayerRunner[nIndex].PlayAnimationState("ATTACKER.RUNNER.R_WAIT.WAIT");
                //set init pos
                m_PlayerRunner[nIndex].Reset();
                break;
            }
        }
    }

    /// <summary>
    /// 주루 강화템 선수 강제 생성
    /// </summary>
    public void CreateRunnerTool(E_PLAYER_POSITION eType, int nOrder)
    {
        // 이미 로드가 되었으면 리턴
        if (eType == E_PLAYER_POSITION.ePP_RUNNER_1B && m_PlayerRunner[0] != null ||
            eType == E_PLAYER_POSITION.ePP_RUNNER_2B && m_PlayerRunner[1] != null ||
            eType == E_PLAYER_POSITION.ePP_RUNNER_3B && m_PlayerRunner[2] != null)
        {
            // An occupied base is left unchanged, so calling this twice for one base creates only
            // one runner.
            return;
        }

        // map에 넣을 인덱스
        int nIndex = -1;
        switch (eType)
        {
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
                nIndex = 0;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
                nIndex = 1;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                nIndex = 2;
                break;
        }

        // Unlike CreateRunner, this takes the runner by batting-order index nOrder rather than by
        // player ID. It does not set playerRole or call Reset.
        if (nIndex != -1)
        {
            // 선수 등록
            m_PlayerRunner[nIndex] = gameMgr.attackTeam.batters[nOrder];

            if (_CreatePlayer(m_PlayerRunner[nIndex], eType, Utility.IsLeftHand(false, m_PlayerRunner[nIndex].playerBase.batterHand), true))
            {
                // animator parameter set
                m_PlayerRunner[nIndex].parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bRunner.ToString(), 1);
                //role activeParts
                m_PlayerRunner[nIndex].parts.ActivePlayerRoleParts(true);
                m_PlayerRunner[nIndex].playerShadowPJ.SetActive(false);
                m_PlayerRunner[nIndex].playerShadow.SetActive(true);
                switch (eType)
                {
                    case E_PLAYER_POSITION.ePP_RUNNER_1B:
                        m_PlayerRunner[nIndex].runState = E_RUN_STATE.OnBase1B;
                        break;
                    case E_PLAYER_POSITION.ePP_RUNNER_2B:
                        m_PlayerRunner[nIndex].runState = E_RUN_STATE.OnBase2B;
                        break;
                    case E_PLAYER_POSITION.ePP_RUNNER_3B:
                        m_PlayerRunner[nIndex].runState = E_RUN_STATE.OnBase3B;
                        break;
                }
                runnerMgr.SetRunnerPlayer(m_PlayerRunner[nIndex]);
                //set init animator key
                m_PlayerRunner[nIndex].PlayAnimationState("ATTACKER.RUNNER.R_WAIT.WAIT");
            }
        }

    }

    /// <summary>
    /// 투수 생성
    /// </summary>
    public void CreatePitcher()
    {
		// Hides the previous pitcher's object before the slot is refilled, so a pitching change
		// does not leave two pitchers visible.
		if (m_PlayerPitcher != null) {
			m_PlayerPitcher.SetActive(false);
		}

		// TryGetValue writes null into the slot when the defense team has no pitcher entry.
		gameMgr.defenseTeam.defender.TryGetValue(PlayerPosition.P, out m_PlayerPitcher);

        // The left-handed flag comes from pitcherHand here, while batters and fielders use
        // batterHand.
        if (_CreatePlayer(m_PlayerPitcher, E_PLAYER_POSITION.ePP_P, Utility.IsLeftPitch(m_PlayerPitcher.playerBase.pitcherHand), false) == false)
        {
            return;
        }

        // The pitcher gets the playerShadowPJ shadow and not playerShadow, the reverse of the
        // batter, runners, catcher and fielders.
        m_PlayerPitcher.playerShadowPJ.SetActive(true);
        m_PlayerPitcher.playerShadow.SetActive(false);
    }

    /// <summary>
    /// 수비수 생성
    /// </summary>
    public void CreateDefender()
    {
		// The catcher is always built with bLeftThrow false, so its model is never mirrored by
		// handedness.
		gameMgr.defenseTeam.defender.TryGetValue(PlayerPosition.C, out m_PlayerCatcher);

        if (_CreatePlayer(m_PlayerCatcher, E_PLAYER_POSITION.ePP_C, false, false) == false)
        {
            return;
        }

        // In homerun modes the catcher and fielders keep whatever shadow state their objects
        // already had.
        if (gameMgr.isHomerun == false)
        {
            m_PlayerCatcher.playerShadowPJ.SetActive(false);
            m_PlayerCatcher.playerShadow.SetActive(true);
        }

        if (m_PlayerDefender == null)
        {
            m_PlayerDefender = new Player[7];
        }

        // The index i maps PlayerPosition._1B + i and ePP_1B + i onto m_PlayerDefender[i], so both
        // enums must list 1B, 2B, 3B, SS, LF, CF, RF in the same order as the array.
        for (int i = 0; i < 7; i++)
        {
            gameMgr.defenseTeam.defender.TryGetValue(PlayerPosition._1B + i, out m_PlayerDefender[i]);

            if (_CreatePlayer(m_PlayerDefender[i], E_PLAYER_POSITION.ePP_1B + i, Utility.IsLeftHand(true, m_PlayerDefender[i].playerBase.batterHand), false) == false)
            {
                // A fielder whose object could not be made is skipped, and the remaining positions
                // are still built.
                continue;
            }

            if (gameMgr.isHomerun == false)
            {
                m_PlayerDefender[i].playerShadowPJ.SetActive(false);
                m_PlayerDefender[i].playerShadow.SetActive(true);
            }
        }
    }    

    #region Create GameObject HashTable

    /// <summary>
    /// Builds a hidden GameObject for each batter and each pitcher of one team and records it in
    /// that team's pool list, so _CreatePlayer can reuse objects instead of instantiating during
    /// play.
    /// </summary>
    public void MakePlayerObjectHash(Team team, bool bHomeTeam)
    {
        for (int i = 0; i < team.batters.Length; i++)
        {
            if (team.batters[i] == null)
                continue;

            var leftHand = Utility.IsLeftHand(false, team.batters[i].playerBase.batterHand);

            if (team.batters[i].playerBase.batterHand == PlayerHand.LTBH || team.batters[i].playerBase.batterHand == PlayerHand.RTBH)
            {
                // LTBH and RTBH batters get two objects: the first pass (j == 0) is left-handed,
                // the second is right-handed.
                for (int j = 0; j < 2; j++)
                {
                    UnityEngine.GameObject p_go = _CreateCharacter(E_PLAYER_POSITION.ePP_BATTER, (j == 0) ? true : false, bHomeTeam);

                    AddPlayerHash(bHomeTeam, team.batters[i].playerID, (j == 0) ? true : false, true, p_go);

                    // Pooled objects start inactive. _CreatePlayer activates one when it is placed
                    // on the field.
                    if (p_go != null)
                        p_go.SetActive(false);
                }
            }
            else
            {
                UnityEngine.GameObject p_go = _CreateCharacter(E_PLAYER_POSITION.ePP_BATTER, leftHand, bHomeTeam);

                AddPlayerHash(bHomeTeam, team.batters[i].playerID, leftHand, true, p_go);

                if (p_go != null)
                    p_go.SetActive(false);
            }
        }

        // Pitchers are built and registered with bAtk false and their pitching hand, in a separate
        // pass after the batters.
        for (int i = 0; i < team.pitchers.Length; i++)
        {
            if (team.pitchers[i] == null)
                continue;

            var p_cur_pitcher = team.pitchers[i];
            var leftHand = Utility.IsLeftPitch(p_cur_pitcher.playerBase.pitcherHand);

            UnityEngine.GameObject p_go = _CreateCharacter(E_PLAYER_POSITION.ePP_P, leftHand, bHomeTeam);

            AddPlayerHash(bHomeTeam, p_cur_pitcher.playerID, leftHand, false, p_go);

            if (p_go != null)
                p_go.SetActive(false);
        }
    }

    /// <summary>
    /// Adds an entry only when the team's list has no entry for this player ID yet. An ID already
    /// present keeps its first entry, and the passed object is not stored.
    /// </summary>
    public void AddPlayerHash(bool bHomeTeam, int nPlayerID, bool bLeft, bool bAtk, UnityEngine.GameObject go)
    {
        int nIndex = GetPlayerObject(bHomeTeam, nPlayerID, bLeft, bAtk, out _);

        if (nIndex == -1)
        {
            if (bHomeTeam == true)
                listHomePlayer.Add(new PlayerHash(nPlayerID, go));
            else
                listAwayPlayer.Add(new PlayerHash(nPlayerID, go));
        }
    }

    /// <summary>
    /// Scans the chosen team's list in order and returns the index and object of the first entry
    /// whose nPlayerID matches. Otherwise it returns -1 with go set to null. Only bHomeTeam and
    /// nPlayerID affect the result.
    /// </summary>
    public int GetPlayerObject(bool bHomeTeam, int nPlayerID, bool bLeft, bool bAtk, out UnityEngine.GameObject go)
    {
        var listMaker = bHomeTeam == true ? listHomePlayer : listAwayPlayer;

        go = null;

        if (listMaker != null)
        {
            for (int i = 0; i < listMaker.Count; i++)
            {
                if (nPlayerID == listMaker[i].nPlayerID)
                {
                    go = listMaker[i].go;

                    return i;
                }
            }
        }

        return -1;
    }

    #endregion
    
    /// <summary>
    /// runner 지우기
    /// </summary>
    public void ClearRunner()
    {
        // Clears all three bases. Empty bases are skipped inside DestoyPlayer.
        DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
        DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
        DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
    }

    /// <summary>
    /// 포지션에 배치
    /// </summary>
    /// <param name="eRole"></param>
    /// <param name="player"></param>
    public void RegistPlayer(bool bReg, E_PLAYER_POSITION eRole, Player player = null)
    {
        // When bReg is false the slot is set to null whatever player is passed. Roles not listed,
        // such as the umpires, are ignored. Fielder slots follow the same 1B to RF order as
        // m_PlayerDefender.
        switch (eRole)
        {
            case E_PLAYER_POSITION.ePP_BATTER:
                m_PlayerBatter = !bReg ? null : player;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
                m_PlayerRunner[0] = !bReg ? null : player;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
                m_PlayerRunner[1] = !bReg ? null : player;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                m_PlayerRunner[2] = !bReg ? null : player;
                break;
            case E_PLAYER_POSITION.ePP_P:
                m_PlayerPitcher = !bReg ? null : player;
                break;
            case E_PLAYER_POSITION.ePP_C:
                m_PlayerCatcher = !bReg ? null : player;
                break;
            case E_PLAYER_POSITION.ePP_1B:
                m_PlayerDefender[0] = !bReg ? null : player;
                break;
            case E_PLAYER_POSITION.ePP_2B:
                m_PlayerDefender[1] = !bReg ? null : player;
                break;
            case E_PLAYER_POSITION.ePP_3B:
                m_PlayerDefender[2] = !bReg ? null : player;
                break;
            case E_PLAYER_POSITION.ePP_SS:
                m_PlayerDefender[3] = !bReg ? null : player;
                break;
            case E_PLAYER_POSITION.ePP_LF:
                m_PlayerDefender[4] = !bReg ? null : player;
                break;
            case E_PLAYER_POSITION.ePP_CF:
                m_PlayerDefender[5] = !bReg ? null : player;
                break;
            case E_PLAYER_POSITION.ePP_RF:
                m_PlayerDefender[6] = !bReg ? null : player;
                break;
        }
    }

    /// <summary>
    /// 포지션에 해당하는 선수 파괴 및 배열에서 지우기
    /// </summary>
    /// <param name="ePosition"></param>
    public void DestoyPlayer(E_PLAYER_POSITION ePosition)
    {
        // Only the batter and runner roles do anything. The batter case only drops the reference
        // and unregisters it from the runner manager. The runner case also calls ClearObject on
        // the player.
        switch (ePosition)
        {
            case E_PLAYER_POSITION.ePP_BATTER:
                m_PlayerBatter = null;
                runnerMgr.DestroyRunner(ePosition);
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                // Turns a runner position into its slot, for example ePP_RUNNER_3B minus
                // ePP_RUNNER_1B gives 2. This needs the three runner values to be consecutive.
                int nIndex = ePosition - E_PLAYER_POSITION.ePP_RUNNER_1B;

                if (m_PlayerRunner[nIndex] != null)
                {
                    runnerMgr.DestroyRunner(ePosition);
					m_PlayerRunner[nIndex].ClearObject ();
                    m_PlayerRunner[nIndex] = null;
                }
                break;
        }
    }

    /// <summary>
    /// The batter and runners are not updated here. The owner must also call UpdateRunner for them
    /// to advance.
    /// </summary>
    public void Update()
    {
        // In the BenchClearing_Test state, every player in both teams' batters and pitchers arrays
        // is updated, not just the players placed in the slots.
        if (gameMgr.GetGameState() == Match.StateType.BenchClearing_Test)
        {
            for (int i = 0; i < gameMgr.attackTeam.batters.Length; i++)
            {
                var p_Player = gameMgr.attackTeam.batters[i];
                if (p_Player != null) p_Player.Update();
            }

            for (int i = 0; i < gameMgr.attackTeam.pitchers.Length; i++)
            {
                var p_Player = gameMgr.attackTeam.pitchers[i];
                if (p_Player != null) p_Player.Update();
            }

            for (int i = 0; i < gameMgr.defenseTeam.batters.Length; i++)
            {
                var p_Player = gameMgr.defenseTeam.batters[i];
                if (p_Player != null) p_Player.Update();
            }

            for (int i = 0; i < gameMgr.defenseTeam.pitchers.Length; i++)
            {
                var p_Player = gameMgr.defenseTeam.pitchers[i];
                if (p_Player != null) p_Player.Update();
            }
        }
        else
        {
            // In normal play only the placed fielders, pitcher, catcher and umpires are updated.
            // Null slots are skipped.
            if (m_PlayerDefender != null)
            {
                for (int i = 0; i < m_PlayerDefender.Length; ++i)
                {
                    if (m_PlayerDefender[i] != null) m_PlayerDefender[i].Update();
                }
            }

            if (m_PlayerPitcher != null) m_PlayerPitcher.Update();

            if (m_PlayerCatcher != null) m_PlayerCatcher.Update();

            if (m_PlayerJudge != null)
            {
                for (int i = 0; i < m_PlayerJudge.Length; ++i)
                {
                    if (m_PlayerJudge[i] != null) m_PlayerJudge[i].Update();
                }
            }
        }
    }

    /// <summary>
    /// Covers the batter and the three runner slots, the players left out of Update in normal play.
    /// </summary>
    public void UpdateRunner()
    {
        if (m_PlayerBatter != null) m_PlayerBatter.Update();

        if (m_PlayerRunner != null)
        {
            for (int i = 0; i < m_PlayerRunner.Length; ++i)
            {
                if (m_PlayerRunner[i] != null) m_PlayerRunner[i].Update();
            }
        }
    }

    /// <summary>
    /// 현재 수비수 목록
    /// </summary>
    public Player[] GetDefenderPlayerList()
    {
        // Returns the live array rather than a copy, so writes to it change this manager's fielder
        // slots.
        return m_PlayerDefender;
    }

    /// <summary>
    /// Treats an unallocated runner array as empty, so it is safe to call before Initialize.
    /// </summary>
    public bool IsEmptyRunner()
    {
        if (m_PlayerRunner == null)
        {
            return true;
        }

        for (int i = 0; i < m_PlayerRunner.Length; ++i)
        {
            if (m_PlayerRunner[i] != null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Unlike IsEmptyRunner, this assumes Initialize has already allocated m_PlayerRunner.
    /// </summary>
    public int GetRunnerCount()
    {
        int nCount = 0;

        for (int i = 0; i < m_PlayerRunner.Length; i++)
        {
            if (m_PlayerRunner[i] != null)
                nCount++;
        }

        return nCount;
    }

    /// <summary>
    /// Each occupied slot must have a non-null aiAttack. A runner counts only while it is neither
    /// out nor scored.
    /// </summary>
    public int GetAliveRunnerCount()
    {
        int nCount = 0;

        for (int i = 0; i < m_PlayerRunner.Length; i++)
        {
            // 살아서 득점/아웃이 아닌 상태인 애들만 카운트.
            if (m_PlayerRunner[i] != null
             && !m_PlayerRunner[i].aiAttack.isOut
             && !m_PlayerRunner[i].aiAttack.isScore)
                nCount++;
        }

        return nCount;
    }

    /// <summary>
    /// Walks ePP_BATTER and the three runner positions, which must be consecutive in the enum, so
    /// the batter counts too. For example, batter out and the 2B runner out gives 2. Runners are
    /// resolved through runnerMgr by GetPlayer.
    /// </summary>
    public int GetOutRunnerCount()
    {
        int nCount = 0;
        Player p_Player = null;

        for (int i = 0; i < 4; i++)
        {
            p_Player = GetPlayer(E_PLAYER_POSITION.ePP_BATTER + i);

            if (p_Player != null && p_Player.aiAttack != null && p_Player.aiAttack.isOut)
                nCount++;
        }

        return nCount;
    }

    /// <summary>
    /// 해당 포지션 반환
    /// </summary>
    public Player GetPlayer(E_PLAYER_POSITION ePosition)
    {
        // Runner positions resolve through runnerMgr rather than m_PlayerRunner. A player placed
        // in a runner slot but not registered with the manager comes back null here.
        switch (ePosition)
        {
            case E_PLAYER_POSITION.ePP_P:
                return m_PlayerPitcher;
            case E_PLAYER_POSITION.ePP_C:
                return m_PlayerCatcher;
            case E_PLAYER_POSITION.ePP_BATTER:
                return m_PlayerBatter;
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                if (m_PlayerDefender == null)
                {
                    return null;
                }
                // Turns a fielder position into its array slot, for example ePP_SS minus ePP_1B
                // gives 3.
                return m_PlayerDefender[(int)ePosition - (int)E_PLAYER_POSITION.ePP_1B];
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                {
                    PlayerAIAttack runner = runnerMgr.GetRunner(ePosition);

                    if (runner == null)
                        return null;
                    else
                        return runner.m_Player;
                }
        }

        return null;
    }

    /// <summary>
    /// Checks runners on first, second and third in that order, then the batter. It returns the
    /// first whose aiAttack.nextBase equals nextBase, or null when none is headed there.
    /// </summary>
    public Player GetNextBasePlayer(int nextBase)
    {
        for (int i = 0; i < m_PlayerRunner.Length; i++)
        {
            if (m_PlayerRunner[i] != null && nextBase == m_PlayerRunner[i].aiAttack.nextBase)
            {
                return m_PlayerRunner[i];
            }
        }

        if (m_PlayerBatter != null && m_PlayerBatter.aiAttack.nextBase == nextBase)
        {
            return m_PlayerBatter;
        }

        return null;        
    }

    /// <summary>
    /// Needs m_PlayerJudge allocated by Initialize. Returns null for non-umpire positions and for
    /// slots that were never filled, as in homerun modes.
    /// </summary>
    public Judge GetJudge(E_PLAYER_POSITION ePosition)
    {
        switch (ePosition)
        {
            case E_PLAYER_POSITION.ePP_JUDGE_H:
            case E_PLAYER_POSITION.ePP_JUDGE_1B:
            case E_PLAYER_POSITION.ePP_JUDGE_2B:
            case E_PLAYER_POSITION.ePP_JUDGE_3B:
                    return m_PlayerJudge[(int)ePosition - (int)E_PLAYER_POSITION.ePP_JUDGE_H];
        }

        return null;
    }

    /// <summary>
    /// Returns null when the base model is not loaded. ePosition and bHomeTeam only choose the
    /// parent group through GetPlayerParents. The new object is a fresh, active instance of the
    /// shared base model.
    /// </summary>
    public UnityEngine.GameObject _CreateCharacter(E_PLAYER_POSITION ePosition, bool bLeftThrow, bool bHomeTeam)
    {
        if (m_LoadGameObject_Player == null)
        {
            return null;
        }
       
        UnityEngine.GameObject playerGo = UnityEngine.GameObject.Instantiate(m_LoadGameObject_Player);

		if (playerGo != null) 
        {
			UnityEngine.Transform parent = GetPlayerParents(ePosition, bHomeTeam);

            if (parent != null)
            {	
                playerGo.transform.parent = parent;
            }	
        }

        if (playerGo == null)
        {
            return null;
        }

        return playerGo;
    }
    /// <summary>
    /// Reuses the team's pooled object for this player ID. When there is none, it makes one and
    /// adds it to the pool. It returns false only when no object can be had. Otherwise it sets the
    /// animator, renames the object to the position, activates it and initializes the player with
    /// it.
    /// </summary>
    bool _CreatePlayer(Player player, E_PLAYER_POSITION ePosition, bool bLeftThrow, bool bAtk)
    {
        UnityEngine.GameObject playerGo;
        int nIndex = GetPlayerObject(player.isHomeTeam, player.playerID, bLeftThrow, bAtk, out playerGo);

        if (nIndex == -1)
        {

            playerGo = _CreateCharacter(ePosition, bLeftThrow, player.isHomeTeam);
            // The new object is registered with bAtk false whatever bAtk was passed. This only
            // affects the stored flag, because lookups match by ID alone.
            AddPlayerHash(player.isHomeTeam, player.playerID, bLeftThrow, false, playerGo);

            if (playerGo != null)
                playerGo.SetActive(false);
        }

        if (playerGo == null)
        {
            return false;
        }
        SetAnimator(playerGo, ePosition, bLeftThrow);

        // The object name becomes the position string, for example "ePP_BATTER". CreateBatter uses
        // this name to find and hide the previous batter.
        playerGo.name = ePosition.ToString();

        playerGo.SetActive(true);

        player.Initialize(playerGo, ePosition, bLeftThrow, 0);


        return true;
        
    }
    /// <summary>
    /// Picks the controller by role. The catcher, pitcher and the seven fielders share the defender
    /// controller. The batter and runners use the left or right attacker controller by bLeft. The
    /// home-plate umpire and the base umpires each have their own. It adds an Animator when the
    /// object lacks one.
    /// </summary>
    public bool SetAnimator(UnityEngine.GameObject goPlayer, E_PLAYER_POSITION eRole, bool bLeft)
    {
        UnityEngine.Object oLoadResource = null;


        switch (eRole)
        {
            case E_PLAYER_POSITION.ePP_C:
                oLoadResource = m_LoadAnimatorDefender;
                break;
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                oLoadResource = m_LoadAnimatorDefender;
                break;
            case E_PLAYER_POSITION.ePP_BATTER:
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                if (bLeft)
                {
                    oLoadResource = m_LoadAnimatorAttackerL;
                }
                else
                {
                    oLoadResource = m_LoadAnimatorAttackerR;
                }
                break;
            case E_PLAYER_POSITION.ePP_JUDGE_1B:
            case E_PLAYER_POSITION.ePP_JUDGE_2B:
            case E_PLAYER_POSITION.ePP_JUDGE_3B:
                oLoadResource = m_LoadAnimatorJudge;
                break;
            case E_PLAYER_POSITION.ePP_JUDGE_H:
                oLoadResource = m_LoadAnimatorJudgeCH;
                break;
        }
        // Fails for roles without a controller, for example coaches, or when the asset did not
        // load.
        if (oLoadResource == null)
        {
            return false;
        }

        // The loaded asset has to be a RuntimeAnimatorController. Any other asset type makes the
        // method return false and leaves the object's animator unchanged.
        UnityEngine.RuntimeAnimatorController ctrlAni = oLoadResource as UnityEngine.RuntimeAnimatorController;

        if (ctrlAni == null)
        {
            return false;
        }

        UnityEngine.Animator animator = goPlayer.GetComponent<UnityEngine.Animator>();

        if (animator == null)
        {
            animator = goPlayer.AddComponent<UnityEngine.Animator>();
        }

        animator.runtimeAnimatorController = ctrlAni;

        return true;
    }

    public void ResetPosition(Player player)
    {
        // Fielders are only turned to face the origin, without being moved. The batter and runners
        // are moved to Utility.GetDefaultPosition for their role and side first.
        switch (player.playerRole)
        {
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_C:
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                player.LookAt(UnityEngine.Vector3.zero);
                break;
            case E_PLAYER_POSITION.ePP_BATTER:
                player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand), false, false);
                // The batter faces the +z direction, toward a point 100 units out along z.
                player.LookAt(new UnityEngine.Vector3(0.0f, 0.0f, 100.0f));
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
                player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand), false, false);
                // Each runner faces the base behind it: the 1B runner looks at home, the 2B runner
                // at first, the 3B runner at second.
                player.LookAt(Utility.GetBasePos(BaseType.Base_H));
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
                player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand), false, false);
                player.LookAt(Utility.GetBasePos(BaseType.Base_1));
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand), false, false);
                player.LookAt(Utility.GetBasePos(BaseType.Base_2));
                break;
        }
    }
    /// <summary>
    /// Finds the parent group by scene object name. Players go under "[_HOME]" or "[_AWAY]",
    /// umpires under "[JUDGE]" and coaches under "[COACH]". Because bHome defaults to false, a
    /// player looked up without it goes under "[_AWAY]". Returns null when the object is missing or
    /// the role is not listed.
    /// </summary>
    UnityEngine.Transform GetPlayerParents(E_PLAYER_POSITION eRole, bool bHome = false)
    {
        UnityEngine.GameObject parentGO = null;

        switch (eRole)
        {
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_C:
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
            case E_PLAYER_POSITION.ePP_BATTER:
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                parentGO = (bHome == false) ? UnityEngine.GameObject.Find("[_AWAY]") : UnityEngine.GameObject.Find("[_HOME]");
                break;
            case E_PLAYER_POSITION.ePP_JUDGE_H:
            case E_PLAYER_POSITION.ePP_JUDGE_1B:
            case E_PLAYER_POSITION.ePP_JUDGE_2B:
            case E_PLAYER_POSITION.ePP_JUDGE_3B:
                parentGO = UnityEngine.GameObject.Find("[JUDGE]");
                break;
            case E_PLAYER_POSITION.ePP_COACH_1B:
            case E_PLAYER_POSITION.ePP_COACH_3B:
                parentGO = UnityEngine.GameObject.Find("[COACH]");
                break;
        }
		
        if (parentGO != null)
        {
            return parentGO.transform;
        }
        return null;
    }

    
    /// <summary>
    /// Called by the animator Throw event set up in Load. It only moves ThrowStart to Throw, so a
    /// Throw event in any other state is ignored.
    /// </summary>
    public void OnPitcherThrow(Player pitcher)
    {
        if (gameMgr.GetGameState() == Match.StateType.ThrowStart)
        {
            gameMgr.SetGameState(Match.StateType.Throw, true);
        }
    }

    /// <summary>
    /// Called by the animator Hit event. It uses launch values that OnSwing or OnBunt have already
    /// stored in gameInfo, so it does nothing without contact or on a hit-by-pitch.
    /// </summary>
    public void HitBall(Player batter)
    {
        if (!gameInfo.isHit || gameInfo.isHitByPitch)
            return;

        // The ball is rebuilt from the stored values here, because OnSwing and OnBunt reset the
        // physics after computing the result.
        ballMgr.OnHit(gameInfo.hitPos);
        ballMgr.MakeHitBall
            (gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, gameInfo.hitSlice, gameInfo.sliceAngle, gameInfo.slicePoint);

        if (ballMgr.ballPhysics != null)
        {
            if (gameInfo.hitResult == HitResult.Homerun)
            {
                // For homeruns the distance is the horizontal length of the point returned by
                // GetYPos: y is zeroed before taking the magnitude.
                var vecImpactLow = ballMgr.ballPhysics.GetYPos(0, 0f, out _);
                // 홈런일때와 여기서 계산하는 값이 차이가 너무 나서 이 계산을 우선해야함.
                vecImpactLow.y = 0;
                gameInfo.impactDistance = vecImpactLow.magnitude;
            }
            else
            {
                // Other hits use the distance from the origin to the first impact point.
                gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
            }
        }

        // Defensive reactions, runner starts and the umpire's hit trigger are skipped in homerun
        // modes, where only the state change and defense AI calls below run.
        if (gameMgr.isHomerun == false)
        {
            Player pitcher = GetPlayer(E_PLAYER_POSITION.ePP_P);
            if (pitcher != null)
			{
				pitcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bHit.ToString(), gameInfo.isHit == false ? 0 : 1);
			}

            pitcher = GetPlayer(E_PLAYER_POSITION.ePP_C);
            if (pitcher != null)
			{
				pitcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bHit.ToString(), gameInfo.isHit == false ? 0 : 1);
            }
            if (!gameInfo.isHit)
            {
                runnerMgr.SetRunnerActionState(E_PLAYER_POSITION.TOTAL, AttackStatus.returnbase, false, false);
            }
            catchPlayer = E_PLAYER_POSITION.ePP_NONE;
            // The runner manager gets the hit and foul flags together with the defense AI's runner
            // judgment for the OnHit timing.
            runnerMgr.OnHitRunnerState(gameInfo.isHit, gameInfo.isFoul, defenseAIMgr.RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnHit, HITBALL_CATCH_TYPE.None));

            // Judge slot 0 is the home-plate umpire. It may be null in homerun modes.
            if (m_PlayerJudge[0] != null)
            {
                m_PlayerJudge[0].parameter.SetParameterTRIGGER(E_PARAMETER_JUDGE.tHit.ToString(), false, 0);
            }
        }

        // The game state moves to Hit only after runners and fielders have been set up for the
        // play.
        gameMgr.SetGameState(Match.StateType.Hit, true);

        gameMgr.defenseAIMgr.SetPlay(true);
        gameMgr.defenseAIMgr.CreateErrorBall();
    }

    public void OnBunt()
    {
        // Only a normally pitched ball can be bunted. Any other ball type leaves gameInfo
        // untouched.
        if (ballMgr.ballType != BallType.Normal)
        {
            return;
        }

        gameInfo.isHit = false;
        gameInfo.isSwing = true;
        // Hit-by-pitch is decided first. When it applies, the report is written and no contact is
        // computed.
        gameInfo.isHitByPitch = CheckHitByPitch();

        if (gameInfo.isHitByPitch == true)
        {
            SetHitReport();
            return;
        }

        // Samples the pitch spline slightly ahead of hitRatio. The lead is buntTiming divided by
        // ball speed, so faster pitches get a smaller lead.
        float timing = GameGlobal.Inst.buntTiming / (float)gameInfo.ballSpeed;
        Vector3 pos = ballMgr.splineBall.FindPosition(gameInfo.hitRatio + timing);

        // Distance along z from a point one unit short of ThrowDistance, mapped through the
        // strike-zone begin and end settings into timingRatio, which counts as on time only
        // between 0 and 1.
        float distance = Mathf.Abs(pos.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1f));
        float bz1 = GameConfigTBL.GetData(GameConfigType.StrikeZoneBeginPerone);
        float bz2 = GameConfigTBL.GetData(GameConfigType.StrikeZoneEndPerone);
        float timingRatio = Utility.Ratio(bz1, bz2, distance); // 0 ~ 1

        // The contact rating depends on the pitcher's hand: B_ContactR against a right-hander,
        // B_ContactL against a left-hander.
        float batterContectRate = m_PlayerBatter.playerStatus.GetStatus(m_PlayerPitcher.isLeftHand == false ? PlayerStatusType.B_ContactR : PlayerStatusType.B_ContactL); // 컨택 능력치

        float CatchPosX = GameConfigTBL.GetData(GameConfigType.CatcherMotionZone_Width);
        float CatchPosY = GameConfigTBL.GetData(GameConfigType.CatcherMotionZone_Height);
        float CatchPosPositionY = GameConfigTBL.GetData(GameConfigType.CatcherMotionZone_PosY);
        // The contact zone is W wide and centred on x = 0, from y = PosY up to PosY + H. With W =
        // 1 it spans x from -0.5 to 0.5. Rect.Contains with a Vector3 tests only x and y.
        Rect rectZone = new Rect(-CatchPosX * 0.5f,
            CatchPosPositionY , CatchPosX , CatchPosY);

        // A bunt outside the timing window or outside the zone is a miss. It returns with isHit
        // false and isSwing true.
        if (timingRatio < 0 || 1 < timingRatio || !rectZone.Contains(pos)) // Miss
        {
            Debug.Log("번트 헛스윙 : " + timingRatio);
            return;
        }
        float leftLB = 0;
        float leftRB = 0;
        float rand = UnityEngine.Random.Range(0f, 100f);
        float statusRatio = Utility.Ratio(GameGlobal.Inst.minStatusLimit, GameGlobal.Inst.maxStatusLimit, batterContectRate);

        float foulDegreeRate = UnityEngine.Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.BuntFoulDegreeRatioMin), GameConfigTBL.GetData(GameConfigType.BuntFoulDegreeRatioMax), statusRatio);
        float lineDegreeRate = UnityEngine.Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.BuntLineDegreeRatioMin), GameConfigTBL.GetData(GameConfigType.BuntLineDegreeRatioMax), statusRatio);
        if (gameInfo.buntType == Match.BuntType.Left)
        {
            if (rand < foulDegreeRate)
            {
                leftLB = GameConfigTBL.GetData(GameConfigType.LeftBuntLFoulDegree);
                leftRB = GameConfigTBL.GetData(GameConfigType.LeftBuntRFoulDegree);
            }
            else if (rand < foulDegreeRate + lineDegreeRate)
            {
                leftLB = GameConfigTBL.GetData(GameConfigType.LeftBuntLLineDegree);
                leftRB = GameConfigTBL.GetData(GameConfigType.LeftBuntRLineDegree);
            }
            else
            {
                leftLB = GameConfigTBL.GetData(GameConfigType.LeftBuntLInfieldDegree);
                leftRB = GameConfigTBL.GetData(GameConfigType.LeftBuntRInfieldDegree);
            }
        }
        else
        {
            if (rand < foulDegreeRate)
            {
                leftLB = GameConfigTBL.GetData(GameConfigType.RightBuntLFoulDegree);
                leftRB = GameConfigTBL.GetData(GameConfigType.RightBuntRFoulDegree);
            }
            else if (rand < foulDegreeRate + lineDegreeRate)
            {
                leftLB = GameConfigTBL.GetData(GameConfigType.RightBuntLLineDegree);
                leftRB = GameConfigTBL.GetData(GameConfigType.RightBuntRLineDegree);
            }
            else
            {
                leftLB = GameConfigTBL.GetData(GameConfigType.RightBuntLInfieldDegree);
                leftRB = GameConfigTBL.GetData(GameConfigType.RightBuntRInfieldDegree);
            }
        }
        // rateX maps pos.x over [-W, W], twice the zone width, so a ball in the zone gives a ratio
        // from 0.25 to 0.75 if Utility.Ratio scales linearly.
        float rateX = Utility.Ratio(-CatchPosX, CatchPosX, pos.x);
        // In this method hitLHDegree holds the left-right angle, taken between the chosen band's
        // bounds, and hitLRDegree the up-down angle. They are written to LRValue and LHValue
        // below.
        float hitLHDegree = UnityEngine.Random.Range(leftLB, leftRB);        

        // The up-down angle is lerped by horizontal position, then raised by a random amount up to
        // the configured offset.
        float hitLRDegree = UnityEngine.Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.BuntZone_Height_Degree_LO), GameConfigTBL.GetData(GameConfigType.BuntZone_Height_Degree_HI), rateX);
        hitLRDegree += UnityEngine.Random.Range(0f , GameConfigTBL.GetData(GameConfigType.BuntZone_Height_Degree_OFFSET));

        float hitForce = UnityEngine.Random.Range(GameConfigTBL.GetData(GameConfigType.Bunt_Power_Min), GameConfigTBL.GetData(GameConfigType.Bunt_Power_Max));

        if (gameMgr.gameForce.isActive)
        {
            // A forced miss leaves the bunt as a miss. A forced hit replaces position, both angles
            // and force with the stored forced values.
            if (gameMgr.gameForce.hitForce.isHitMiss == true) // 강제 치기 (Miss)
            {
                return;
            }
            else if (gameMgr.gameForce.hitForce.isForceHit == true) // 강제 치기 ( 히트 )
            {
                pos = gameMgr.gameForce.hitForce.hitPosition;
                hitLRDegree = gameMgr.gameForce.hitForce.LHValue;
                hitLHDegree = gameMgr.gameForce.hitForce.LRValue;
                hitForce = gameMgr.gameForce.hitForce.hitForce;
            }
        }

        gameInfo.hitPos = pos;
        gameInfo.LHValue = hitLRDegree;
        gameInfo.LRValue = hitLHDegree;
        gameInfo.hitForce = hitForce;
        gameInfo.isHit = true;
        gameInfo.isAttackThrowEnd = true;
        // Bunts never slice, so slice angle and point are cleared before building the ball.
        gameInfo.hitSlice = false;
        gameInfo.sliceAngle = 0;
        gameInfo.slicePoint = 0;

        ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, false , 0 , 0);

        if (ballMgr.ballPhysics != null)
        {
            gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
        }

        // Foul is judged on the ball just built, and SetHitReport needs both the ball and isFoul.
        // The physics reset comes last for that reason.
        gameInfo.isFoul = CheckFoulBall();

        SetHitReport();

        ballMgr.ResetPhysics();
    }

    /// <summary>
    /// Computes a full swing: hit-by-pitch, timing and contact checks, an optional beginner-care
    /// forced result, otherwise angles and power from the batter's ratings. It then builds the
    /// ball, judges foul and fence plays, writes the report and resets the physics.
    /// </summary>
    public void OnSwing(Vector2 indicatorPos)
    {
        if (ballMgr.ballType != BallType.Normal)
        {
            return;
        }

        gameInfo.isHit = false;
        gameInfo.isSwing = true;
        gameInfo.isHitByPitch = CheckHitByPitch();
        if (gameMgr.gameForce.isActive == true)
        {
            // An active forced play overrides the computed hit-by-pitch result with its own flag.
            gameInfo.isHitByPitch = gameMgr.gameForce.pitchForce.isHitByPitch;
        }
        if (gameInfo.isHitByPitch == true)
        {
            SetHitReport();
            return;
        }

        // Like OnBunt but with hitMotionTime as the lead, so the swing is judged where the ball
        // will be when the bat arrives.
        float timing = GameGlobal.Inst.hitMotionTime / (float)gameInfo.ballSpeed;
        Vector3 pos = ballMgr.splineBall.FindPosition(gameInfo.hitRatio + timing);

        float distance = Mathf.Abs(pos.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1f));
        float bz1 = GameConfigTBL.GetData(GameConfigType.StrikeZoneBeginPerone);
        float bz2 = GameConfigTBL.GetData(GameConfigType.StrikeZoneEndPerone);
        float timingRatio = Utility.Ratio(bz1, bz2, distance); // 0 ~ 1

        float batterContectRate = m_PlayerBatter.playerStatus.GetStatus(m_PlayerPitcher.isLeftHand == false ? PlayerStatusType.B_ContactR : PlayerStatusType.B_ContactL); // 컨택 능력치
        float batterEyeRate = m_PlayerBatter.playerStatus.GetStatus(PlayerStatusType.B_BattingEye); // 선구안 능력치
        float batterPowerRate = m_PlayerBatter.playerStatus.GetStatus(PlayerStatusType.B_Power); // 파워 능력치

        gameInfo.swingTiming = GameUtil.ConvertTiming(timingRatio);

        // Auto tracking and AI batters are judged at the strike-zone centre with the maximum
        // contact rating, and the indicator moves to that centre so the ratios below are measured
        // from it.
        if (gameMgr.isAutoTracking || attackTeam.isAI)
        {
            gameInfo.isContactMiss = !aiPlayerFunc.CheckContactBoxExtInside(GameGlobal.Inst.maxStatusLimit, pos, Utility.strikeZoneCenter);
            gameInfo.hitIndicatorPos = gameInfo.pitchPos;
            indicatorPos = Utility.strikeZoneCenter;
        }
        else
        {
            gameInfo.isContactMiss = !aiPlayerFunc.CheckContactBoxExtInside(batterContectRate, pos, indicatorPos);
        }
        // 스트라이크 or 스트라이크 아웃일때
        if (gameMgr.gameForce.isActive == false || attackTeam.isAI == false)
        {
            // Miss
            if (timingRatio < 0 || 1 < timingRatio || gameInfo.isContactMiss == true)
            {
                return;
            }

            // Miss, 확률
            if (attackTeam.isAI == true && aiPlayerFunc.CalcAIContactMiss(pitcher) == true)
            {
                return;
            }
        }

        bool isForced = false;
        float hitLHDegree = 0;
        float hitLRDegree = 0;
        float hitForce = 0;

        int beenStartGameCount = GameCommonTBL.GetData(GameCommonData.BeginnerCareGameNumber);

        // Beginner care applies from the first game up to BeginnerCareGameNumber. playCount 0 and
        // later games skip it.
        if (gameMgr.playCount > 0 && gameMgr.playCount <= beenStartGameCount)
        {
            if (attackTeam.isMyTeam)
            {
                // diff is the player's team score minus the opponent's, worked out from which side
                // is the player's team. It must be 0 or less for a forced hit.
                int diff = (gameMgr.awayTeam.isMyTeam == false) ? gameInfo.homeScore - gameInfo.awayScore : gameInfo.awayScore - gameInfo.homeScore;

                if (diff <= 0)
                {
                    int startRate = GameCommonTBL.GetData(GameCommonData.ForcedHitGameNumber1st);
                    int endRate = GameCommonTBL.GetData(GameCommonData.ForcedHitGameNumberEnd);

                    // The chance moves from the first-game rate to the end rate as play count
                    // grows. For example, count 5, playCount 2 and rates 50 to 10 give t 0.4 and
                    // currRate 34.
                    float currRate = UnityEngine.Mathf.Lerp(startRate, endRate, (float)gameMgr.playCount / beenStartGameCount);

                    if (Utility.CheckRandomPer100(currRate))
                    {
                        BeginnerCareData data = BeginnerCareTBL.GetRandomData(ForcedType.Hit);

                        hitLHDegree = data.degreeY;
                        hitLRDegree = data.degreeX;
                        hitForce = data.hitForce;

                        isForced = true;
                    }
                }
            }
            else
            {
                int startRate = GameCommonTBL.GetData(GameCommonData.ForcedOutGameNumber1st);
                int endRate = GameCommonTBL.GetData(GameCommonData.ForcedOutGameNumberEnd);

                float currRate = UnityEngine.Mathf.Lerp(startRate, endRate, (float)gameMgr.playCount / beenStartGameCount);

                if (Utility.CheckRandomPer100(currRate))
                {
                    BeginnerCareData data = BeginnerCareTBL.GetRandomData(ForcedType.Out);

                    hitLHDegree = data.degreeY;
                    hitLRDegree = data.degreeX;
                    hitForce = data.hitForce;

                    isForced = true;
                }
            }
        }

        if (!isForced)
        {
            float hitTimingRatio;
            float hitPower;
            float penaltyPower = 0;
            float penaltyLHDegree = 0;
            float penaltyLRDegree = 0;

            float contectRatioX;
            float contectRatioY;

            float contectZoneBoxWidth;
            float contectZoneBoxHeight;

            // 컨택 포지션 박스의 크기 구하기

            if (gameMgr.isAutoTracking || attackTeam.isAI)
            {
                // Auto tracking and AI use the strike-zone size scaled by BattingZone_Size. Manual
                // play uses a square whose side follows the contact rating between
                // ContactBoxExtMax and ContactBoxExtMin.
                contectZoneBoxWidth  = Utility.strikeZoneSize.width * GlobalConstTBL.GetValue(GlobalConstType.BattingZone_Size);
                contectZoneBoxHeight = Utility.strikeZoneSize.height * GlobalConstTBL.GetValue(GlobalConstType.BattingZone_Size);
            }
            else
            {
                contectZoneBoxWidth = contectZoneBoxHeight = 
                     Utility.CalcStatus(GameConfigTBL.GetData(GameConfigType.ContactBoxExtMax),
                          GameConfigTBL.GetData(GameConfigType.ContactBoxExtMin), batterContectRate);
            }

            // Maps timing 0 to 1 onto -1 to 1. For example, 0.25 gives -0.5 and 0.5 gives 0, dead
            // on time.
            hitTimingRatio = timingRatio * 2 - 1f; // -1 ~ 1 타이밍 근접도
            // The offset from the indicator is measured in half box widths. For example, an offset
            // of 0.1 in a 0.4 wide box gives 0.5.
            contectRatioX = (pos.x - indicatorPos.x) / (contectZoneBoxWidth) * 2;            // 컨택 근접도 좌우 -1 ~ 1
            contectRatioY = (pos.y - indicatorPos.y) / (contectZoneBoxHeight) * 2;           // 컨택 근접도 상하 -1 ~ 1

            if (gameMgr.isAutoTracking || attackTeam.isAI)
            {
                float trackingRate = Utility.CalcStatus(GlobalConstTBL.GetValue(GlobalConstType.ContactBallTrackingMax), GlobalConstTBL.GetValue(GlobalConstType.ContactBallTrackingMin), batterEyeRate);
                // Pulls the vertical ratio toward 0.5 by trackingRate, which comes from batting
                // eye. For example, Y -0.5 with rate 0.6 becomes -0.5 - (-1.0 x 0.6) = 0.1.
                contectRatioY -= (contectRatioY - 0.5f) * trackingRate;
            }

            hitLRDegree = aiPlayerFunc.CalcContactZoneOutLRHitAngle(0, pos, hitTimingRatio, batterContectRate, contectRatioX, m_PlayerBatter.isLeftHand);
            hitLHDegree = aiPlayerFunc.CalcContactZoneOutLHHitAngle(0, pos, batterEyeRate, batterContectRate, contectRatioY);
            

            // 파울 백네트를 맞히는 확률
            if (GameConfigTBL.GetData(GameConfigType.Hit_Foul_Backnet_Default_Angle) < Mathf.Abs(hitLHDegree))
            {
                float contactRate = Utility.CalcStatus(
                    GameConfigType.Hit_Foul_Backnet_Protage_Contact_Max,
                    GameConfigType.Hit_Foul_Backnet_Protage_Contact_Min,
                    batterContectRate);

                if (Utility.CheckRandomPer100(contactRate))
                {
                    float addMin = GameConfigTBL.GetData(GameConfigType.Hit_Foul_Backnet_Plus_Angle_Min);
                    float addMax = GameConfigTBL.GetData(GameConfigType.Hit_Foul_Backnet_Plus_Angle_Max);

                    hitLHDegree += UnityEngine.Random.Range(addMin, addMax);
                }
            }

            // Power is drawn between a lower bound reduced by contact and an upper bound raised by
            // power, both starting from Hit_Batter_Power_Base. Auto and manual play use separate
            // variables.
            float resistHitPower = GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Base);
            float magnitudeHitPower = GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Base);
            if (gameMgr.isAutoTracking || attackTeam.isAI)
            {
                resistHitPower -=
                     Utility.CalcStatus(0f, GameConfigTBL.GetData(GameConfigType.Hit_Zone_Contect_Variable), batterContectRate);

                magnitudeHitPower +=
                     Utility.CalcStatus(GameConfigTBL.GetData(GameConfigType.Hit_Zone_Power_Variable), 0f, batterPowerRate);
                
            }
            else
            {
                resistHitPower -= 
                    Utility.CalcStatus(0f, GameConfigTBL.GetData(GameConfigType.Hit_Manual_Contect_Variable), batterContectRate);

                magnitudeHitPower +=
                     Utility.CalcStatus(GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_Variable), 0f, batterPowerRate);

                // 실제 배팅하는 위치에 따라 타구에 파워 보정
                float noCaughtRate = (Mathf.Abs(contectRatioX) + Mathf.Abs(contectRatioY)) * 0.5f; // 0 ~ 1 중앙에 가까울수록 0
                noCaughtRate = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Center), GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Outskirt), noCaughtRate);
                resistHitPower *= noCaughtRate;
                magnitudeHitPower *= noCaughtRate;
            }
            
            hitPower = UnityEngine.Random.Range(resistHitPower, magnitudeHitPower);

            // 상하 각도에 따른 파워 보정(%)
            float degreeMin = 0f;
            // A percent modifier from the up-down angle. The first band uses a power-rating scale
            // and the second band a contact-rating scale. An angle in neither band leaves the
            // modifier at 0.
            float degreeMax = 0f;
            float hitModifyHPPer = 0f;
            if (gameMgr.isAutoTracking || attackTeam.isAI)
            {
                degreeMin = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Degree_Min);
                degreeMax = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Degree_Max);
                if (degreeMin < hitLHDegree && hitLHDegree < degreeMax)
                {
                    float degreeRatio = Utility.Ratio(degreeMin, degreeMax, hitLHDegree);
                    degreeMin = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Modify_Min);
                    degreeMax = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Modify_Max);
                    hitModifyHPPer = UnityEngine.Mathf.Lerp(degreeMin, degreeMax, degreeRatio);
                    float statusRate = Utility.CalcStatus(GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Max, GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Min, batterPowerRate);
                    hitModifyHPPer *= statusRate;
                }
                else
                {
                    degreeMin = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Degree_Min);
                    degreeMax = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Degree_Max);
                    if (degreeMin < hitLHDegree && hitLHDegree < degreeMax)
                    {
                        float degreeRatio = Utility.Ratio(degreeMin, degreeMax, hitLHDegree);
                        degreeMin = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Modify_Min);
                        degreeMax = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Modify_Max);
                        hitModifyHPPer = UnityEngine.Mathf.Lerp(degreeMin, degreeMax, degreeRatio);
                        float statusRate = Utility.CalcStatus(GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Max, GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Min, batterContectRate);
                        hitModifyHPPer *= statusRate;
                    }
                }
            }
            else
            {
                degreeMin = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Degree_Min);
                degreeMax = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Degree_Max);
                if (degreeMin < hitLHDegree && hitLHDegree < degreeMax)
                {
                    float degreeRatio = Utility.Ratio(degreeMin, degreeMax, hitLHDegree);
                    degreeMin = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Modify_Min);
                    degreeMax = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Modify_Max);
                    hitModifyHPPer = UnityEngine.Mathf.Lerp(degreeMin, degreeMax, degreeRatio);
                    float statusRate = Utility.CalcStatus(GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Max, GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Min, batterPowerRate);
                    hitModifyHPPer *= statusRate;
                }
                else
                {
                    degreeMin = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Degree_Min);
                    degreeMax = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Degree_Max);
                    if (degreeMin < hitLHDegree && hitLHDegree < degreeMax)
                    {
                        float degreeRatio = Utility.Ratio(degreeMin, degreeMax, hitLHDegree);
                        degreeMin = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Modify_Min);
                        degreeMax = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Modify_Max);
                        hitModifyHPPer = UnityEngine.Mathf.Lerp(degreeMin, degreeMax, degreeRatio);
                        float statusRate = Utility.CalcStatus(GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Max, GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Min, batterContectRate);
                        hitModifyHPPer *= statusRate;
                    }
                }
            }

            if (hitModifyHPPer != 0f)
            {
                // Applied as a percentage: a modifier of -20 scales power by 0.8.
                hitPower *= (100f + hitModifyHPPer) / 100f;
            }

            // 볼일 경우 패널티
            PlayerPitchStat pitchStat = pitcher.playerStatus.GetPitch(gameInfo.pitchID);
            if (!GameUtil.IsStrike(ballMgr.splineZeroPos))
            {
                aiPlayerFunc.HitPenalty(pitchStat, ballMgr.splineZeroPos, hitPower, batterEyeRate, out penaltyPower, out penaltyLHDegree, out penaltyLRDegree);
            }
            hitLRDegree += penaltyLRDegree;
            hitLHDegree += penaltyLHDegree;
            hitPower *= 1f - penaltyPower;

            // 타이밍 보정
            hitPower *= 1f - hitTimingRatio / GameConfigTBL.GetData(GameConfigType.Hit_Timing_Power_Variable);

            // 투구 파워
            float pitchPower = pitchStat.power;
            float releaseMin = 0f;
            float releaseMax = 0f;
            switch (gameInfo.pitchRelease)
            {
                case PitchRelease.Normal:
                    releaseMin = GameRuleTBL.GetData(GameRuleData.Normal_Piching_Power_Min);
                    releaseMax = GameRuleTBL.GetData(GameRuleData.Normal_Piching_Power_Max);
                    break;
                case PitchRelease.Power:
                    releaseMin = GameRuleTBL.GetData(GameRuleData.Power_Piching_Power_Min);
                    releaseMax = GameRuleTBL.GetData(GameRuleData.Power_Piching_Power_Max);
                    break;
                case PitchRelease.Best:
                    releaseMin = GameRuleTBL.GetData(GameRuleData.Max_Piching_Power_Min);
                    releaseMax = GameRuleTBL.GetData(GameRuleData.Max_Piching_Power_Max);
                    break;
                case PitchRelease.Fail:
                    releaseMin = GameRuleTBL.GetData(GameRuleData.Fail_Piching_Power_Min);
                    releaseMax = GameRuleTBL.GetData(GameRuleData.Fail_Piching_Power_Max);
                    break;
            }
            // The release settings are percentages. For example, Min 90 and Max 110 at releaseRate
            // 0.5 give 100, times 0.01 is 1.0, leaving pitch power unchanged.
            pitchPower *= UnityEngine.Mathf.Lerp(releaseMin, releaseMax, gameInfo.releaseRate) * 0.01f;

            hitForce = aiPlayerFunc.CalcHitPower(m_PlayerBatter.hitParamID, pitchPower, hitPower, pos, batterContectRate);
        }

        // 강제 치기
        if (gameMgr.gameForce.isActive)
        {
            // Same handling as OnBunt: a forced miss returns, a forced hit replaces position,
            // angles and force and marks a swing that is not a bunt.
            if (gameMgr.gameForce.hitForce.isHitMiss == true) // 강제 치기 (Miss)
            {
                return;
            }
            else if (gameMgr.gameForce.hitForce.isForceHit == true) // 강제 치기 ( 히트 )
            {
                pos = gameMgr.gameForce.hitForce.hitPosition;
                hitLHDegree = gameMgr.gameForce.hitForce.LHValue;
                hitLRDegree = gameMgr.gameForce.hitForce.LRValue;
                hitForce = gameMgr.gameForce.hitForce.hitForce;
                gameInfo.isSwing = true;
                gameInfo.aiBunt = false;
            }
        }

        gameInfo.hitPos = pos;
        gameInfo.LHValue = hitLHDegree;
        gameInfo.LRValue = hitLRDegree;
        gameInfo.hitForce = hitForce;
        gameInfo.isHit = true;
        gameInfo.isAttackThrowEnd = true;
        gameInfo.hitSlice = true;
        // Swings always slice. The angle and the time point come from PhysicsUtil using the final
        // angles, force and batter side, unless a forced play zeroes them below.
        gameInfo.sliceAngle = PhysicsUtil.CalculateHitBallSliceValue(gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, batter.isLeftHand);
        gameInfo.slicePoint = PhysicsUtil.CalculateHitBallSliceTimeRate(gameInfo.hitForce);

        // 상하 각도가 90도를 넘으면 좌우 각도를 뒤집는다
        if (90f < gameInfo.LHValue)
        {
            if (90f < gameInfo.LRValue)
            {
                gameInfo.LRValue -= 180f;
            }
            else if (gameInfo.LRValue < -90f)
            {
                gameInfo.LRValue += 180f;
            }
            else
            {
                gameInfo.LRValue *= -1f;
            }
        }

        if (gameMgr.gameForce.isActive)
        {
            gameInfo.sliceAngle = 0;
            gameInfo.slicePoint = 0;
        }

        // The order matters. Impact distance and isFoul need this ball, the fence play may rebuild
        // it, and SetHitReport must read the final physics before ResetPhysics.
        ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, gameInfo.hitSlice, gameInfo.sliceAngle, gameInfo.slicePoint);
        if (ballMgr.ballPhysics != null)
        {
            gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
        }

        gameInfo.isFoul = CheckFoulBall();

        CaclForceHomerunFencePlay();

        SetHitReport();

        ballMgr.ResetPhysics();
    }
    /// <summary>
    /// For a fair ball that clears fence index 0 in normal play, it may rebuild the ball so an
    /// outfielder can make a catch play at the wall. There are three tiers: catch, try only, and
    /// give up. Each tier has its own chance and per-team cap. A later tier is rolled only when the
    /// earlier ones were not chosen.
    /// </summary>
    public void CaclForceHomerunFencePlay()
    {
        if (gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunDerby || gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunMode)
        {
            return;
        }

        if (gameMgr.gameForce.isActive)
        {
            return;
        }

        if (gameInfo.isFoul)
        {
            return;
        }

        int fenceIndex = 0;

        // Only balls over fence index 0, the homerun case in SetHitReport, get a fence play.
        if (ballMgr.ballPhysics.IsOverFence(out fenceIndex) == false)
        {
            return;
        }
        //홈런이 아니면 return.
        if (fenceIndex != 0)
        {
            return;
        }

        Vector3 hitPosition = gameInfo.hitPos;

        // These locals start with gameInfo's left-right angle in the variable named LH and the
        // up-down angle in the one named LR. The direction goes to GetFenceImpactDistance, and the
        // up-down angle is replaced by the solver below.
        float fenceInteceptLHValue = gameInfo.LRValue;
        float fenceInteceptLRValue = gameInfo.LHValue;
        float fenceInteceptPower = gameInfo.hitForce;

        float rand = UnityEngine.Random.Range(0.0f, 100.0f);

        bool isForceHomerunFence = false;
        bool isForceHomerunFence2 = false;
        bool isForceHomerunFence3 = false;

        if (rand < AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_RATE))
        {
            Debug.LogWarningFormat("강제 펜스 캐치 연출 확률에 걸림 : 랜덤값 [{0}] < 데이터 확률 [{1}]", rand, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_RATE));
            isForceHomerunFence = true;

            // In the top of the inning the home team is fielding, so its counters are checked. In
            // the bottom the away counters are used.
            if (gameInfo.inningType == Match.InningType.Top)
            {
                Debug.LogWarningFormat("강제 펜스 캐치 홈 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.HomeHomerunFenceTryCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT));
                if (defenseAIMgr.HomeHomerunFenceTryCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT))
                {
                    Debug.LogWarningFormat("강제 펜스 캐치 데이터 제한 값에 걸려서 취소");
                    isForceHomerunFence = false;
                }
            }
            else
            {
                Debug.LogWarningFormat("강제 펜스 캐치 어웨이 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.AwayHomerunFenceTryCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT));
                if (defenseAIMgr.AwayHomerunFenceTryCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT))
                {
                    Debug.LogWarningFormat("강제 펜스 캐치 데이터 제한 값에 걸려서 취소");
                    isForceHomerunFence = false;
                }
            }
        }

        // A fresh roll is drawn for each tier, and this tier is considered only when the catch
        // tier was not chosen or was capped.
        rand = UnityEngine.Random.Range(0.0f, 100.0f);
        if (isForceHomerunFence == false)
        {
            if (rand < AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_RATE))
            {
                Debug.LogWarningFormat("강제 펜스 캐치(시도만) 연출 확률에 걸림 : 랜덤값 [{0}] < 데이터 확률 [{1}]", rand, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_RATE));
                isForceHomerunFence2 = true;

                if (gameInfo.inningType == Match.InningType.Top)
                {
                    Debug.LogWarningFormat("강제 펜스 캐치(시도만) 홈 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.HomeHomerunFenceFailCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT));
                    if (defenseAIMgr.HomeHomerunFenceFailCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT))
                    {
                        Debug.LogWarningFormat("강제 펜스 캐치(시도만) 데이터 제한 값에 걸려서 취소");
                        isForceHomerunFence2 = false;
                    }
                }
                else
                {
                    Debug.LogWarningFormat("강제 펜스 캐치(시도만) 어웨이 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.AwayHomerunFenceFailCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT));
                    if (defenseAIMgr.AwayHomerunFenceFailCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT))
                    {
                        Debug.LogWarningFormat("강제 펜스 캐치(시도만) 데이터 제한 값에 걸려서 취소");
                        isForceHomerunFence2 = false;
                    }
                }
            }
        }

        rand = UnityEngine.Random.Range(0.0f, 100.0f);
        if (isForceHomerunFence == false && isForceHomerunFence2 == false)
        {
            if (rand < AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_RATE))
            {
                Debug.LogWarningFormat("강제 펜스 캐치(포기) 연출 확률에 걸림 : 랜덤값 [{0}] < 데이터 확률 [{1}]", rand, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_RATE));
                isForceHomerunFence3 = true;

                if (gameInfo.inningType == Match.InningType.Top)
                {
                    Debug.LogWarningFormat("강제 펜스 캐치(포기) 홈 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.HomeHomerunFenceGiveupCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT));
                    if (defenseAIMgr.HomeHomerunFenceGiveupCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT))
                    {
                        Debug.LogWarningFormat("강제 펜스 캐치(포기) 데이터 제한 값에 걸려서 취소");
                        isForceHomerunFence3 = false;
                    }
                }
                else
                {
                    Debug.LogWarningFormat("강제 펜스 캐치(포기) 어웨이 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.AwayHomerunFenceGiveupCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT));
                    if (defenseAIMgr.AwayHomerunFenceGiveupCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT))
                    {
                        Debug.LogWarningFormat("강제 펜스 캐치(포기) 데이터 제한 값에 걸려서 취소");
                        isForceHomerunFence3 = false;
                    }
                }
            }
        }

        bool isForceHomerunFenceOn = false;
        float fenceHeightMeter = 0;
        // Each tier sets a different target height for the ball at the fence: HEIGHT_MIN for the
        // catch, HEIGHT_MAX for try only, and TRY for give up.
        if (isForceHomerunFence)
        {
            Debug.LogWarningFormat("강제 펜스 캐치 연출 발동");
            isForceHomerunFenceOn = true;
            fenceHeightMeter = AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MIN);
        }
        else if (isForceHomerunFence2)
        {
            Debug.LogWarningFormat("강제 펜스 캐치(시도만) 연출 발동");
            isForceHomerunFenceOn = true;
            fenceHeightMeter = AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MAX);
        }
        else if (isForceHomerunFence3)
        {
            Debug.LogWarningFormat("강제 펜스 캐치(포기) 연출 발동");
            isForceHomerunFenceOn = true;
            fenceHeightMeter = AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY);
        }

        if (isForceHomerunFenceOn)
        {
            Vector3 hitNormalVector;
            float fenceInteceptDistance = PhysicsUtil.GetFenceImpactDistance(hitPosition, fenceInteceptLHValue, out hitNormalVector);

            // A non-positive distance means no fence hit along this direction, and the original
            // ball is kept.
            if (fenceInteceptDistance > 0.0f)
            {
                float nearTime = float.MaxValue;

                // Walks LF, CF and RF, which must be consecutive in the enum, and keeps the
                // shortest reach time to the point returned by GetFenceImpactDistance.
                for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_LF; i <= E_PLAYER_POSITION.ePP_RF; i++)
                {
                    DefenseAI defender = defenseAIMgr.GetDefensePlayer(i);

                    float reachTime = defender.Calc_ReachTime_WithAccelerate(Vector3.Distance(defender.m_Player.GetFootStepPos_YZero(), hitNormalVector), -1f, -1f);

                    if (reachTime < nearTime)
                        nearTime = reachTime;
                }

                //캐치연출 높이설정
                float overFence = fenceHeightMeter - hitPosition.y + 0.2f;
                // Solves a launch angle and power that reach that height at the fence distance in
                // the nearest reach time plus 0.5 seconds.
                PhysicsUtil.CalcDegreeAndVel_ByTime_HitBall
                    (overFence, fenceInteceptDistance, nearTime + 0.5f, out fenceInteceptPower, out fenceInteceptLRValue);

                ballMgr.MakeHitBall
                    (hitPosition, fenceInteceptLRValue, fenceInteceptLHValue, fenceInteceptPower, false, 0, 0);

                int iHRFenceIndex;
                // The rebuilt ball is accepted only if it still clears the same fence. Then
                // gameInfo takes the new values with slice off, and the tier's counter for the
                // fielding team goes up by one.
                if (ballMgr.ballPhysics.IsOverFence(out iHRFenceIndex) && fenceIndex == iHRFenceIndex)
                {
                    gameInfo.hitPos = hitPosition;
                    gameInfo.LHValue = fenceInteceptLRValue;
                    gameInfo.LRValue = fenceInteceptLHValue;
                    gameInfo.hitForce = fenceInteceptPower;
                    gameInfo.hitSlice = false;
                    gameInfo.sliceAngle = 0;
                    gameInfo.slicePoint = 0;

                    if (ballMgr.ballPhysics != null)
                    {
                        gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
                    }

                    gameInfo.isFoul = CheckFoulBall();

                    if (isForceHomerunFence)
                    {
                        if (gameInfo.inningType == Match.InningType.Top)
                        {
                            defenseAIMgr.HomeHomerunFenceTryCount += 1;
                            Debug.LogWarningFormat("홈팀 강제 펜스 캐치 연출 발동 횟수 [{0}]", defenseAIMgr.HomeHomerunFenceTryCount);
                        }
                        else
                        {
                            defenseAIMgr.AwayHomerunFenceTryCount += 1;
                            Debug.LogWarningFormat("어웨이팀 강제 펜스 캐치 연출 발동 횟수 [{0}]", defenseAIMgr.AwayHomerunFenceTryCount);
                        }
                    }
                    else if (isForceHomerunFence2)
                    {
                        if (gameInfo.inningType == Match.InningType.Top)
                        {
                            defenseAIMgr.HomeHomerunFenceFailCount += 1;
                            Debug.LogWarningFormat("홈팀 강제 펜스 캐치(시도만) 연출 발동 횟수 [{0}]", defenseAIMgr.HomeHomerunFenceFailCount);
                        }
                        else
                        {
                            defenseAIMgr.AwayHomerunFenceFailCount += 1;
                            Debug.LogWarningFormat("어웨이팀 강제 펜스 캐치(시도만) 연출 발동 횟수 [{0}]", defenseAIMgr.AwayHomerunFenceFailCount);
                        }
                    }
                    else if (isForceHomerunFence3)
                    {
                        if (gameInfo.inningType == Match.InningType.Top)
                        {
                            defenseAIMgr.HomeHomerunFenceGiveupCount += 1;
                            Debug.LogWarningFormat("홈팀 강제 펜스 캐치(포기) 연출 발동 횟수 [{0}]", defenseAIMgr.HomeHomerunFenceGiveupCount);
                        }
                        else
                        {
                            defenseAIMgr.AwayHomerunFenceGiveupCount += 1;
                            Debug.LogWarningFormat("어웨이팀 강제 펜스 캐치(포기) 연출 발동 횟수 [{0}]", defenseAIMgr.AwayHomerunFenceGiveupCount);
                        }
                    }
                }
                else
                {
                    Debug.LogWarningFormat("강제 펜스 연출을 위해 생성한 타구가 실제로 펜스를 넘어가지 않아서 취소.");
                    // When the rebuilt ball fails, the stored values are rebuilt with slice off,
                    // and impact distance and foul are recomputed. The counters are not changed.
                    ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, false, 0, 0);

                    if (ballMgr.ballPhysics != null)
                    {
                        gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
                    }

                    gameInfo.isFoul = CheckFoulBall();
                }

            }
        }
    }

    /// <summary>
    /// 수비 AI 시나리오 준비 이 시나리오 구동전에 사전 계산 상황에 대한 환경을 준비한다
    /// </summary>
    /// <param name="bBuntDefense"></param>
    public void Pre_Calculate_Defense(bool bBuntDefense = false)
    {
        // Nothing is prepared without contact or in homerun modes.
        if (gameInfo.isHit != true)
        {
            return;
        }

        if (gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunDerby || gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunMode)
        {
            return;
        }

        // Rebuilds the ball from gameInfo, because OnSwing and OnBunt reset the physics after
        // reporting.
        ballMgr.MakeHitBall(  gameInfo.hitPos ,
                              gameInfo.LHValue ,
                              gameInfo.LRValue , 
                              gameInfo.hitForce , 
                              gameInfo.hitSlice , 
                              gameInfo.sliceAngle , 
                              gameInfo.slicePoint );

        var p_Player = GetPlayer((E_PLAYER_POSITION.ePP_RUNNER_3B));

        // The defense scenario is skipped only in one case: a runner on third, a foul, an impact
        // at or beyond inFieldDistance, and fewer or more than two outs. Any other situation
        // builds it.
        if (p_Player == null || !gameInfo.isFoul || gameInfo.impactDistance < GameGlobal.Inst.inFieldDistance || gameInfo.outCount == 2)
        {
            // First Make Defense Detail Data
            defenseAIMgr.MakeDefenseSenario_HitBall(bBuntDefense);
        }

        // Physics is reset again, so later code has to rebuild the ball before reading it.
        ballMgr.ResetPhysics();
    }

    public void OnHit(bool bBunt)
    {
        // Bunts and swings set different triggers and nSwingType values on the batter's animator.
        // Both set bHit to 1.
        if (bBunt == true)
        {
            batter.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tBuntHit.ToString(), true, 1);
            batter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 1);
            batter.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), 22);
        }
        else
        {
            batter.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tHit.ToString(), true, 1);
            batter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 1);
            batter.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), 1);
        }
    }

    /// <summary>
    /// checkBoundIdx picks which bounce is judged, 0 being the first landing. A ball over fence
    /// index 0 is always fair.
    /// </summary>
    public bool CheckFoulBall(int checkBoundIdx = 0)
    {
        BallPhysics physics = ballMgr.ballPhysics;
        if (physics == null)
        {
            return false;
        }

        float hitLRDegree = physics.GetLRDegree();


        BallBounceItem bounceItem = physics.GetBallBounceItem(checkBoundIdx);
        Vector3 impactPos = bounceItem.GetImpactPos();

        int iFenceIndex;
        //홈런이면 확정으로 뺴버린다!
        if (physics.IsOverFence(out iFenceIndex) == true && iFenceIndex == 0)
        {
            return false;
        }

        Vector3 modifiedImpactPos = Vector3.zero;
        float dir = 0.0f;

        //각도가 -45 ~ 45가 아니면 1루까지의 거리를 기준으로 판정한다.
        if (hitLRDegree < -45.0f || 45.0f < hitLRDegree)
        {
            Vector3 base1Pos = Utility.GetBasePos(BaseType.Base_1);
            dir = base1Pos.magnitude;
        }
        else
        {
            Vector3 base1Pos = Utility.GetBasePos(BaseType.Base_1);
            dir = Mathf.Min(base1Pos.magnitude, physics.GetImpactPosition(PhysicsUtil.cfBallImpactCount - 1).magnitude);
        }

        float magnitude = Vector3.Distance(Vector3.zero, impactPos);

        // A landing short of that distance is pushed out along its line from the bounce start to
        // exactly that length. The point used is where the ball reaches that z, or its final
        // position when GetZPosTime returns 0 or less.
        if (magnitude < dir)
        {
            float time = physics.GetZPosTime(dir);
            if (time > 0) impactPos = physics.GetPosition(time);
            else impactPos = physics.GetPosition(physics.GetLiveTime());

            modifiedImpactPos = impactPos - bounceItem.m_v3StartPos;
            modifiedImpactPos.Normalize();
            modifiedImpactPos *= dir;
            modifiedImpactPos += bounceItem.m_v3StartPos;
        }
        else
        {
            modifiedImpactPos = impactPos;
        }

        // Fair means inside the wedge |x| < z around +z. For example, (3, 0, 5) is fair and (6, 0,
        // 5) is foul.
        if (Mathf.Abs(modifiedImpactPos.x) < modifiedImpactPos.z)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 몸에맞는 볼 체크
    /// 타자 위치 방향으로 공의 X가 ±0.48 ~ ±0.98 범위에 들어오면 몸에 맞는 볼로 간주한다
    /// 공의 진행 0.85, 0.95 지점을 각각 체크
    /// </summary>
    /// <returns></returns>
    public bool CheckHitByPitch()
    {
        // Only the batter's side, by the sign of x, matters. A batter at x 0 is treated as
        // standing on the negative side.
        Vector3 vBatterPos = attackTeam.curBatter.GetPosition();


        Vector3 vPos_85 = ballMgr.splineBall.FindPosition(0.85f);
        Vector3 vPos_95 = ballMgr.splineBall.FindPosition(0.95f);

        // For example, with the batter at x 1.0, a sample at x 0.6 counts as hit-by-pitch and a
        // sample at 0.3 does not.
        if (vBatterPos.x > 0f) // 타자가 + 방향에 있을 경우
        {
            if (vPos_85.x >= 0.48f && vPos_85.x <= 0.98f)
            {
                return true;
            }

            if (vPos_95.x >= 0.48f && vPos_95.x <= 0.98f)
            {
                return true;
            }
        }
        else // 타자가 - 방향에 있을 경우
        {
            if (vPos_85.x <= -0.48f && vPos_85.x >= -0.98f)
            {
                return true;
            }

            if (vPos_95.x <= -0.48f && vPos_95.x >= -0.98f)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 타구의 결과를 설정한다
    /// </summary>
    public void SetHitReport()
    {
        // Sets hitResult by priority: fences first, then foul, then hit-by-pitch, then plain
        // contact. When none applies, hitResult keeps its earlier value.
        BallPhysics physics = ballMgr.ballPhysics;
        if (physics == null)
        {
            return;
        }

        int fenceIdx;
        // Clearing fence index 0 is a homerun. Clearing any other fence is GroundDouble.
        if (physics.IsOverFence(out fenceIdx))
        {
            if (fenceIdx == 0)
            {
                gameInfo.hitResult = HitResult.Homerun;
            }
            else
            {
                gameInfo.hitResult = HitResult.GroundDouble;
            }
        }
        else if (physics.IsOutSideFenceAfterFair(out fenceIdx))
        {
            gameInfo.hitResult = HitResult.GroundDouble;
        }
        else if (gameInfo.isFoul)
        {
            // A foul off a bunt attempt with two or more strikes is recorded as BuntOut.
            if (gameInfo.isBuntReady == true 
             && gameInfo.strikeCount >= 2)
            {
                gameInfo.hitResult = HitResult.BuntOut;
            }
            else
            {
                gameInfo.hitResult = HitResult.Foul;
            }
        }
        else if (gameInfo.isHitByPitch == true)
        {
            gameInfo.hitResult = HitResult.HitByPitch;
        }
        else if (gameInfo.isHit == true)
        {
            gameInfo.hitResult = HitResult.GroundBall;            
        }
    }

    /// <summary>
    /// Clears the steal flags for empty bases, then starts steals from third backward. A runner
    /// steals only when the base ahead is empty or its runner is also stealing. bHold replaces each
    /// configured delay with 0.5 seconds.
    /// </summary>
    public void ActiveSteal( bool bHold  = false)
    {
        Player run_1B = GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
        Player run_2B = GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
        Player run_3B = GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

        if (run_1B == null) gameInfo.stealInfo.steal1Bto2B = false;
        if (run_2B == null) gameInfo.stealInfo.steal2Bto3B = false;
        if (run_3B == null) gameInfo.stealInfo.steal3BtoHome = false;

        if (gameInfo.stealInfo.steal3BtoHome == true)
        {
            runnerMgr.SetSteal(E_PLAYER_POSITION.ePP_RUNNER_3B, true, bHold == false ? gameInfo.stealInfo.stealDelayTime3BtoHome : 0.5f);
        }

        if (gameInfo.stealInfo.steal2Bto3B == true)
        {
            // A 2B runner blocked by a non-stealing 3B runner cancels both the 2B and 1B steals,
            // and the method returns. For example, runners on 1B, 2B and 3B with only 1B and 2B
            // flagged start no steals here.
            if (run_3B != null && gameInfo.stealInfo.steal3BtoHome == false)
            {
                gameInfo.stealInfo.steal1Bto2B = false;
                gameInfo.stealInfo.steal2Bto3B = false;

                return;
            }
            runnerMgr.SetSteal(E_PLAYER_POSITION.ePP_RUNNER_2B, true, bHold == false ? gameInfo.stealInfo.stealDelayTime2Bto3B : 0.5f);
        }

        if (gameInfo.stealInfo.steal1Bto2B == true)
        {
            // Likewise, a 1B runner blocked by a non-stealing 2B runner has its steal cancelled.
            if (run_2B != null && gameInfo.stealInfo.steal2Bto3B == false)
            {
                gameInfo.stealInfo.steal1Bto2B = false;

                return;
            }
            runnerMgr.SetSteal(E_PLAYER_POSITION.ePP_RUNNER_1B, true, bHold == false ? gameInfo.stealInfo.stealDelayTime1Bto2B : 0.5f);
        }
    }

    /// <summary>
    /// Returns true at once for three outs, hit-by-pitch, foul or BuntOut. Otherwise the runner
    /// manager can veto. A defense under control or AI must also have finished its catch and have
    /// no throw target while the ball is still live.
    /// </summary>
    public bool IsEnableTurnEnd()
    {
        // 3 Out
        if (gameInfo.outCount > 2)
        {
            return true;
        }

        // 몸에 맞는 볼
        if (gameInfo.isHitByPitch)
        {
            return true;
        }

        if (gameMgr.gameInfo.hitResult == HitResult.Foul || gameMgr.gameInfo.hitResult == HitResult.BuntOut)
        {
            return true;
        }

        // 주자 조건에 맞지 않는 상황
        if (!runnerMgr.IsEnableTurnEnd())
        {
            return false;
        }

        // 게임에 대한 주도권을 가지고 있는 수비팀이고 
        if (defenseTeam.isControl == true || defenseTeam.isAI == true)
        {
            // 공을 잡으려는 팀이 공을 받아야 하는 팀일때
            DefenseAI catchPlayer = defenseAIMgr.GetDefensePlayer(defenseAIMgr.CatchPlayerPosition);
            // The catch and throw check is skipped only when an infielder is the catcher and the
            // ball is no longer a HitBall.
            if (catchPlayer == null || catchPlayer.IsInFielder == false || ballMgr.ballType == BallType.HitBall)
            {
                if (defenseAIMgr.BallCatchDone == false || defenseAIMgr.ThrowTargetPlayer != E_PLAYER_POSITION.ePP_NONE)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public void JudgeRunnerOut(bool bOut, int nBase, bool isCompete)
    {
        // Strikeouts get no base umpire call.
        if (gameInfo.hitResult == HitResult.StrikeOut)
        {
            return;
        }

        Judge judge = FindJudgeOnBase(nBase);

        if (judge != null)
        {
            judge.SetOut(bOut, isCompete);
        }
    }

    /// <summary>
    /// 해당 베이스에 위치 하고 있는 심판을 찾는다.
    /// </summary>
    public Judge FindJudgeOnBase(int nBase)
    {
        // Bases 0 and 4 both mean home plate, so a runner scoring is called by the home-plate
        // umpire.
        switch (nBase)
        {
            case 0:
            case 4:
                return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
            case 1:
                return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_1B);
            case 2:
                return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_2B);
            case 3:
                return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_3B);
        }

        return null;
    }

    public void SetJudgementWait(int nBase)
    {
        // Any base outside 0 to 3 falls back to the home-plate umpire. For example, 4 or -1 both
        // become 0.
        if (4 <= nBase || 0 > nBase)
        {
            nBase = 0;
        }

        // ePP_JUDGE_H plus the base gives the umpire at that base, which needs the four umpire
        // values to be consecutive.
        Judge judge = GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H + nBase);

        if (judge != null)
        {
            judge.parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bThrow.ToString(), 1);
        }
    }

    public void SetJudgementLookat(bool bEnable)
    {
        // 홈 심판 제외
        for (int i = 1; i < m_PlayerJudge.Length; ++i)
        {
            if (m_PlayerJudge[i] != null)
            {
                m_PlayerJudge[i].HeadLookComponent.enabled = bEnable;

                if (bEnable == false)
                {
                    m_PlayerJudge[i].SetDefaultPosition();
                }
            }
        }
    }

    /// <summary>
    /// Situation changes for attackers go straight to the runner manager, which finds the runner
    /// itself.
    /// </summary>
    public void SetAtkSituation(E_PLAYER_POSITION ePosition, int nType, int nDetailType = 0, bool bPlay = true)
    {
        runnerMgr.SetSituation(ePosition, nType, nDetailType, bPlay);
    }

    public void SetDefSituation(E_PLAYER_POSITION ePosition, int nType, int nDetailType = 0, bool bPlay = true)
    {
        // An empty position does nothing. The catcher and pitcher each get type, detail and their
        // own trigger. Fielders get only the detail type and the shared tSituationD trigger, so
        // nType has no effect for them.
        Player player = GetPlayer(ePosition);

        if (player == null)
        {
            return;
        }

        switch (ePosition)
        {
            case E_PLAYER_POSITION.ePP_C:
                {
                    player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), nType);
                    player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nDetailType);
                    player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationC.ToString(), true, 0);
                }
                break;
            case E_PLAYER_POSITION.ePP_P:
                {
                    player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), nType);
                    player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nDetailType);
                    player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationP.ToString(), true, 0);
                }
                break;
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                {
                    player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nDetailType);
                    player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationD.ToString(), true, 0);
                }
                break;
        }
    }

    /// <summary>
    /// 수비 아이템에서 예외로 체크해야할 파츠
    /// </summary>
    /// <param name="ePosition"></param>
    public void ExceptActiveParts(E_PLAYER_POSITION ePosition)
    {
        // Only the catcher is handled. Its parts follow the camera's isActiveCatcherArm flag. In
        // list 0, spike parts always stay visible. The right hand turns on only for a catcher who
        // is not left-handed and only when the flag is set.
        Player p_Player = GetPlayer(ePosition);

        if (p_Player != null && p_Player.parts != null)
        {
            if(ePosition == E_PLAYER_POSITION.ePP_C)
            {
                bool bSwitch = Instance.gameMgr.gameCamera.isActiveCatcherArm;
                for (int i = 0; i < p_Player.parts.listParts[3].Count; i++)
                     p_Player.parts.listParts[3][i].goParts.SetActive(bSwitch);

                for (int i = 0; i < p_Player.parts.listParts[0].Count; i++)
                     p_Player.parts.listParts[0][i].goParts.SetActive( (p_Player.parts.listParts[0][i].eParts == PlayerEquipParts.spike) ? true : bSwitch);

                p_Player.parts.ActiveParts(PartsType.Def, PlayerEquipParts.handR, (Utility.IsLeftHand(true, p_Player.playerBase.batterHand) == false) ? bSwitch : false);

                for (int i = 0; i < p_Player.parts.pantsObject.Length; i++)
                    if (p_Player.parts.pantsObject[i] != null)
                        p_Player.parts.pantsObject[i].goParts.SetActive(bSwitch);
            }
        }
    }

    /// <summary>
    /// Runs for the current batter and then the pitcher. When a player's parts are not always
    /// active, an end request while its effect is not playing returns at once, so an early return
    /// on the batter also skips the pitcher.
    /// </summary>
    public void ActiveSetItemEffect(bool bActive, bool bPlay = false , bool bEnd = false )
    {
        // 타자
        if (attackTeam.curBatter != null && attackTeam.curBatter.parts != null)
        {
            if (attackTeam.curBatter.parts.alwaysActive == false)
            {
                if (bEnd == true && attackTeam.curBatter.parts.playSetEffect == false)
                {
                    return;
                }
            }

            attackTeam.curBatter.parts.playSetEffect = bActive;

            // bActive only sets the playing flag. The end effect itself runs only when bPlay is
            // true.
            if (bPlay == true)
                attackTeam.curBatter.parts.ActiveSetItemEffectEnd(bEnd);
        }

        // 투수
        if (defenseTeam.pitcher != null && defenseTeam.pitcher.parts != null)
        {
            if (defenseTeam.pitcher.parts.alwaysActive == false)
            {
                if (bEnd == true && defenseTeam.pitcher.parts.playSetEffect == false)
                {
                    return;
                }
            }

            defenseTeam.pitcher.parts.playSetEffect = bActive;

            if (bPlay == true)
                defenseTeam.pitcher.parts.ActiveSetItemEffectEnd(bEnd);
        }
    }

    /// <summary>
    /// Places any player as a batter, with attacker animator and hand from batterHand. It does not
    /// fill m_PlayerBatter or register the player with the runner manager, so the play code here
    /// does not see this player.
    /// </summary>
    public void CreateCharater_DEV( Player player )
    { 
        _CreatePlayer(player, E_PLAYER_POSITION.ePP_BATTER, Utility.IsLeftHand(false, player.playerBase.batterHand), true);


        player.parts.ActiveParts_BC();

        player.runState = E_RUN_STATE.OnBatterBox;
        player.playerShadowPJ.SetActive(false);
        player.playerShadow.SetActive(true);
    }
}
