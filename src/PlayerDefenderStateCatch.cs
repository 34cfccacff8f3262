/*
 * Runs a defender's catch animations inside one Animator sub-state machine. The constructor builds
 * two hash arrays for every catch type, one for its "_AC" action clip and one for its "_DE" delay
 * clip. A state's fullPathHash is mapped back to its catch type by array index. Entering an action
 * clip arms HitCatchDelayTime and turns the body. Entering the delay clip catches the ball,
 * schedules the next hit-catch time, requests a throw scenario and advances the defense AI.
 * OnStateUpdate can catch earlier once CatchTargetTime passes, and bErrorCatch carries an
 * error-throw action from that catch into the delay clip's handling.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class PlayerDefenderStateCatch : PlayerStateMachineBase
{
    /// <summary>
    /// Hash of each catch type's "_AC" clip. Array.IndexOf on a fullPathHash gives that type's
    /// index here, or -1 for any other state.
    /// </summary>
    private int[] CatchActionMotion;
    /// <summary>
    /// Hash of each catch type's "_DE" clip, at the same index as its "_AC" hash and its enum
    /// value.
    /// </summary>
    private int[] CatchDelayMotion;
    /// <summary>
    /// Enum.GetNames and Enum.GetValues both order by the underlying value, so index i names the
    /// same catch type in all three arrays.
    /// </summary>
    private E_DEF_CATCH_TYPE_NEW[] CatchActionEnumValue;

    /// <summary>
    /// Hashes for clips outside the per-type naming pattern. NORMAL_CATCH_FAIL_TURN and the two
    /// diving ones are only compared in OnStateMove, where they let root motion move and turn the
    /// player.
    /// </summary>
    private int NORMAL_CATCH_FAIL, NORMAL_CATCH_FAIL_TURN;
    private int DIVING_DE_OUT, DIVING_DE_SPECIAL;

    /// <summary>
    /// Set when the current action is one of the two error-throw catch actions. It is cleared only
    /// when an action clip is entered.
    /// </summary>
    private bool bErrorCatch = false;
    public PlayerDefenderStateCatch()
    {
        m_szHashPath = "DEFENDER.DEFENCER.CATCH";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        var Names = Enum.GetNames(typeof(E_DEF_CATCH_TYPE_NEW));
        this.CatchActionEnumValue = (E_DEF_CATCH_TYPE_NEW[])Enum.GetValues(typeof(E_DEF_CATCH_TYPE_NEW));
        this.CatchActionMotion = new int[Names.Length];
        this.CatchDelayMotion = new int[Names.Length];
        for (int i = 0; i < Names.Length; ++i)
        {
            // Digits and hyphens are stripped to get the group name, so "DIVING2" becomes
            // "DIVING.DIVING2" and later yields "DIVING.DIVING2_AC" and "DIVING.DIVING2_DE".
            // Underscores are kept, so "SIDE_STEP1" becomes "SIDE_STEP.SIDE_STEP1".
            string targetPath = GetHashPath(Regex.Replace(Names[i], "[0-9\\-]", string.Empty) + "." + Names[i]);
            this.CatchActionMotion[i] = Animator.StringToHash(targetPath + "_AC");
            this.CatchDelayMotion[i] = Animator.StringToHash(targetPath + "_DE");
        }

        NORMAL_CATCH_FAIL = Animator.StringToHash(GetHashPath("NORMAL.NORMAL_CATCH_FAIL"));
        NORMAL_CATCH_FAIL_TURN = Animator.StringToHash(GetHashPath("NORMAL.NORMAL_CATCH_FAIL_TURN"));

        DIVING_DE_OUT = Animator.StringToHash(GetHashPath("DIVING.DIVING_DE_OUT"));
        DIVING_DE_SPECIAL = Animator.StringToHash(GetHashPath("DIVING.DIVING_DE_SPECIAL"));
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null)
            return;

        if (m_Player.aiDefense.m_Manager == null)
            return;

        // The catch-motion flag is raised for every state entered here, fail clips included. It is
        // lowered on exit of a delay clip and on entry to the special catch-end states.
        m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, true);

        int index = Array.IndexOf(this.CatchActionMotion, stateInfo.fullPathHash);

        if (index != -1)
        {
            // float.MaxValue marks the hit-catch time as not yet set. Delay-clip entry tests for
            // it, so the time and the throw scenario are produced once per action clip.
            m_Player.aiDefense.HitCatchDelayTime = float.MaxValue;
            bErrorCatch = false;
            Vector3 pos = m_Player.GetPosition();
            // With y zeroed, Vector3.zero - pos is the flat direction from the player to the world
            // origin. A player at (10,0,30) is turned along (-10,0,-30).
            pos.y = 0;
            E_DEF_CATCH_TYPE_NEW type = this.CatchActionEnumValue[index];

            switch (type)
            {
                case E_DEF_CATCH_TYPE_NEW.DIVING1:
                case E_DEF_CATCH_TYPE_NEW.DIVING2:
                case E_DEF_CATCH_TYPE_NEW.DIVING3:
                    m_Player.aiDefense.BodyRotation_TargetPos();
                    break;
                case E_DEF_CATCH_TYPE_NEW.SIDE_STEP1:
                case E_DEF_CATCH_TYPE_NEW.SIDE_STEP2:
                    m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - pos, 0.2f, -1);
                    break;
                case E_DEF_CATCH_TYPE_NEW.SIDE_STEP3:
                case E_DEF_CATCH_TYPE_NEW.STEP6:
                    m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - pos, 0.4f, -1);
                    break;
                case E_DEF_CATCH_TYPE_NEW.BACK_STEP2:
                    m_Player.aiDefense.BodyRotation_Home();
                    break;
                case E_DEF_CATCH_TYPE_NEW.SIDE_SLIDE1:
                    m_Player.aiDefense.BodyRotation_TargetPos();
                    m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - pos, 0.4f, -1);
                    break;
            }
            // Runs the base per-frame update once as the action clip starts.
            base.OnStateUpdate(animator, stateInfo, layerIndex);
        }

        // The delay-clip lookup is a separate check from the action-clip lookup above.
        index = Array.IndexOf(this.CatchDelayMotion, stateInfo.fullPathHash);

        if (index != -1)
        {
            if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL ||
                        m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL)
            {
                // Once set, bErrorCatch stays true until the next catch action begins and skips
                // catch handling in the delay clip.
                bErrorCatch = true;
            }

            //Catch Mgr Catch
            if (m_Player != null && m_Player.playerObject != null && m_Player.aiDefense != null && !bErrorCatch)
            {
                // 슬라이딩 캐치 시에만 슬라이딩 사운드 재생
                if (this.CatchActionEnumValue[index] == E_DEF_CATCH_TYPE_NEW.SLIDING1)
                {
                    // Both the game manager and its sound object are null-checked, because a
                    // missing one would skip only the sliding sound.
                    if (Match.Instance.gameMgr != null && Match.Instance.gameMgr.gameSound != null)
                       Match.Instance.gameMgr.gameSound.PlaySound(EffectSoundType.DefenderSliding);
                }
                    

                // In time-based simulation, catching and advancing the action are skipped here,
                // and only the rotation switch below runs.
                if (!m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE)
                {
                    // Actions that CheckCatchFailType reports as failures neither catch the ball
                    // nor set the delay time.
                    if (!(m_Player.aiDefense.CheckCatchFailType(m_Player.aiDefense.CurAction)))
                    {
                        // BallCatchDone guards against a second CatchBall when OnStateUpdate has
                        // already caught the ball.
                        if (!(m_Player.aiDefense.m_Manager.BallCatchDone))
                            m_Player.aiDefense.m_Manager.CatchBall();

                        // 공을 잡았다 맞았다 가능성을 다음 타격 가능 시간으로 넘김.
                        if (m_Player.aiDefense.HitCatchDelayTime == float.MaxValue)
                        {
                            // With CurTime 5.0 and a 1.2 s delay clip, the next hit-catch time is
                            // 6.2. Types in neither group below subtract Catch_Delay_Minus_Value
                            // from it. STEP9 and LINEDRIVE1-8 are then reset to CurTime + 0.2,
                            // which is 5.2 here.
                            m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime + stateInfo.length;
                            bool bDoubleStep = false;
                            bool bDiving = false;

                            switch (this.CatchActionEnumValue[index])
                            {
                                case E_DEF_CATCH_TYPE_NEW.STEP1:
                                case E_DEF_CATCH_TYPE_NEW.STEP2:
                                case E_DEF_CATCH_TYPE_NEW.STEP3:
                                case E_DEF_CATCH_TYPE_NEW.STEP4:
                                case E_DEF_CATCH_TYPE_NEW.STEP5:
                                case E_DEF_CATCH_TYPE_NEW.STEP6:
                                case E_DEF_CATCH_TYPE_NEW.STEP7:
                                case E_DEF_CATCH_TYPE_NEW.STEP8:
                                case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP1:
                                case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP2:
                                case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP3:
                                case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP4:
                                case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5:
                                case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6:
                                    bDoubleStep = true;
                                    break;
                                case E_DEF_CATCH_TYPE_NEW.DIVING1:
                                case E_DEF_CATCH_TYPE_NEW.DIVING2:
                                case E_DEF_CATCH_TYPE_NEW.DIVING3:
                                case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP1:
                                case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP2:
                                case E_DEF_CATCH_TYPE_NEW.SLIDING1:
                                case E_DEF_CATCH_TYPE_NEW.JUMP:
                                    bDiving = true;
                                    break;
                            }

                            // Types in neither list, such as SIDE_STEP1 or STEP9, get the
                            // shortened delay.
                            if (bDoubleStep == false && bDiving == false)
                            {
                                m_Player.aiDefense.HitCatchDelayTime -= DefenseConst_No_TBL.Catch_Delay_Minus_Value;
                            }

                            // Runs after the subtraction, so these types end at CurTime + 0.2
                            // whatever the first switch did.
                            switch (this.CatchActionEnumValue[index])
                            {
                                case E_DEF_CATCH_TYPE_NEW.STEP9:
                                    m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime + 0.2f;
                                    break;
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE1:
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE2:
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE3:
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE4:
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE5:
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE6:
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE7:
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE8:
                                    m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime + 0.2f;
                                    break;
                                default:
                                    break;
                            }
                            // The throw scenario is built only on the first pass that finds the
                            // sentinel, once per catch action.
                            m_Player.aiDefense.m_Manager.MakeDefenseSenario_ThrowBall();
                        }
                    }

                    // FAST_COVER and RELAY next actions are not started here; OnStateExit starts
                    // them when the delay clip ends.
                    if ((m_Player.aiDefense.NextAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER)
                        && m_Player.aiDefense.NextAction != DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER
                        && m_Player.aiDefense.NextAction != DEFENSE_ACTION.eDR_RELAY
                        && m_Player.aiDefense.NextAction != DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL
                        && m_Player.aiDefense.NextAction != DEFENSE_ACTION.eDR_PITCHER_BACKUP
                        && (!(m_Player.aiDefense.CheckCatchFailType(m_Player.aiDefense.CurAction))))
                    {
                        m_Player.aiDefense.TryNextAction();
                    }
                }

                // Runs even in simulation mode. BACK_STEP1 turns the player a half turn by looking
                // along its negated forward.
                switch (this.CatchActionEnumValue[index])
                {
                    case E_DEF_CATCH_TYPE_NEW.BACK_STEP1:
                        m_Player.playerObject.transform.rotation = Quaternion.LookRotation(-m_Player.playerObject.transform.forward);
                        break;
                    case E_DEF_CATCH_TYPE_NEW.SIDE_STEP1:
                    case E_DEF_CATCH_TYPE_NEW.SIDE_STEP2:
                        // SIDE_STEP1/2 turn toward the origin again, at 0.4 instead of the 0.2
                        // used on action-clip entry.
                        m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - m_Player.GetPosition(), 0.4f, -1);
                        break;
                }
            }
        }
    }
    
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    
    {
        if (m_Player == null || m_Player.aiDefense == null)
            return;

        int index = Array.IndexOf(this.CatchDelayMotion, stateInfo.fullPathHash);

        if (index != -1 && m_Player != null && m_Player.playerObject != null && m_Player.aiDefense != null)
        {
            {
                // Lowers the catch-motion flag raised on state entry.
                m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, false);
                if (m_Player.aiDefense.NextAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER
                        || m_Player.aiDefense.NextAction == DEFENSE_ACTION.eDR_RELAY)
                {
                    // Starts the two next actions that delay-clip entry deferred.
                    m_Player.aiDefense.TryNextAction();
                }

                Vector3 pos;
                // 경기장 안으로 옮김.
                if (!Match.Utility.IsFloor_NotCheckFromSky(m_Player.GetPosition(), out pos))
                {
                    pos.y = 0;
                    Vector3 setPos = (Vector3.Distance(Vector3.zero, pos) - 0.5f) * Vector3.Normalize(pos);
                    m_Player.SetPosition(setPos);
                }
            }
        }

        index = Array.IndexOf(this.CatchActionMotion, stateInfo.fullPathHash);

        if (index != -1)
        {
            // The miss sound plays on exit of an action clip only when the manager is in a muff or
            // fumble play and the current action is the matching one.
            if (m_Player.aiDefense.m_Manager.MufPlay || m_Player.aiDefense.m_Manager.FumblePlay)
            {
                if ((m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL) ||
                    (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL))
                {
                    Singleton<GameGlobal>.Inst.gameMgr.gameSound.PlaySound(EffectSoundType.CatchMiss);
                }
            }
        }
    }

    /// <summary>
    /// Each frame, outside simulation, catches the ball once CurTime reaches CatchTargetTime,
    /// unless it is already caught or the action is a fail type.
    /// </summary>
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null || m_Player.aiDefense.m_Manager == null)
            return;

        if (!m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE)
        {
            if (!(m_Player.aiDefense.CheckCatchFailType(m_Player.aiDefense.CurAction))
            && !(m_Player.aiDefense.m_Manager.BallCatchDone)
            && m_Player.aiDefense.m_Manager.CurTime >= m_Player.aiDefense.m_Manager.CatchTargetTime)
            {
                // Marking an error-throw action here makes the later delay-clip entry skip its
                // catch handling.
                if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL ||
                            m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL)
                {
                    bErrorCatch = true;
                }
                   
                m_Player.aiDefense.m_Manager.CatchBall();
            }
        }

        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }


    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null)
            return;
    }

    /// <summary>
    /// Root position is applied only when bCatchMotionMove is set: delay clips, the fail-turn and
    /// diving-out clips, fence jumps and the fence-reach action. Any other state here leaves
    /// position and rotation untouched in this callback.
    /// </summary>
    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null || m_Player.aiDefense.m_Manager == null)
            return;
        bool bCatchMotionMove = false;
        bool bMotionRotation = false;

        int index = Array.IndexOf(this.CatchDelayMotion, stateInfo.fullPathHash);

        if (index != -1)
        {
            bCatchMotionMove = true;
        }

        // The fail-turn and diving-out clips also take the animator's root rotation.
        if (stateInfo.fullPathHash == NORMAL_CATCH_FAIL_TURN)
        {
            bCatchMotionMove = true;
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }

        if (stateInfo.fullPathHash == DIVING_DE_OUT || stateInfo.fullPathHash == DIVING_DE_SPECIAL)
        {
            bCatchMotionMove = true;
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }

        index = Array.IndexOf(this.CatchActionMotion, stateInfo.fullPathHash);

        if (index != -1)
        {
            switch (this.CatchActionEnumValue[index])
            {
                // Fence jumps are the only action clips that move the player and copy its rotation
                // by themselves.
                case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP1:
                case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP2:
                    bCatchMotionMove = true;
                    bMotionRotation = true;
                    break;
            }
            //  펜스 한발 내보내기
            if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL)
                bCatchMotionMove = true;
        }

        if (bCatchMotionMove)
        {
            if (m_Player == null)
            {
                animator.gameObject.transform.position = animator.rootPosition;
            }
            else
            {
                // Root position goes through Move_PlayerPos_Check_Outside rather than being set
                // directly on the transform.
                Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);
            }
        }

        // Rotation is copied after the position move, only for fence jumps.
        if (bMotionRotation)
        {
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }
    }

    

}
