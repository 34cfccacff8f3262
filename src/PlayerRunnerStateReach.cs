/*
 * Drives a base runner through the attacker reach sub-machine: the constructor turns state names
 * into hash values, and the state callbacks compare stateInfo.fullPathHash against them. Entering
 * a state disables overrun and starts slide sounds and run effects. Exiting re-enables overrun and
 * gives the attack AI a new AttackStatus such as moveDugout, walkTo1B or homebaseEnoughReach; the
 * choice depends on which state ended, whether the runner is out, three outs or an inning change.
 * OnStateMove applies root position or rotation for chosen states, and leaving the whole machine
 * switches the run effect off.
 */
using System;
using UnityEngine;

public class PlayerRunnerStateReach : PlayerStateMachineBase
{
    private int mFinishAC;
    private int mFinishDE;
    private int mLeadStand;
    private int mWait;
    private int mLeadSliding;
    private int[] mReturnDE;      //태그업 후 STAND
    /// <summary>
    /// Exiting any of these states sends the runner to moveDugout, except indices 4 and 6, which go
    /// to homebaseEnoughReach, so the index order here must stay as it is.
    /// </summary>
    private int[] mDugOutMove;
    private int[] mSliding;
    private int[] mBentLeg;       //모아서 처리  //측면 슬라이딩
    private int mFinishSafe; //1B 들어가면서 SAFE
    private int mFinishSafeEnd;
    private int mFinishSafeHB;
    private int mBreakRun;
    private int mHF_DE;
    private int mBL_DE;
    private int mBaseInDE;
    private int[] mReturnCheck;
    
    private int[] compete1B;        //1B Event Check& 선제동작
    
    public PlayerRunnerStateReach()
    {
        m_szHashPath = "ATTACKER.RUNNER.R_REACH";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        mFinishAC = AddHash("1B_HARD", false);
        mFinishDE = AddHash("1B_HARD_END", false);
        mLeadStand = AddHash("LEAD_RETURN_STAND", true);
        mWait = AddHash("IDLE", false);
        mLeadSliding = AddHash("LEAD_RETURN_SLIDING", true);

        mReturnDE = new int[2];
        mReturnDE[0] = AddHash("OVERRUN_RETURN_LONG_END", true);
        mReturnDE[1] = AddHash("STAND_REACH_2B3B_1_END", false);

        mDugOutMove = new int[7];
        mDugOutMove[0] = AddHash("1B_OUT", false);
        mDugOutMove[1] = AddHash("Sliding_Head_First.SLIDING_OUT", true);
        mDugOutMove[2] = AddHash("Sliding_Bent_Leg.SLIDING_OUT", true);
        mDugOutMove[3] = AddHash("Sliding_Base_Touch_HB.SLIDING_SAFE", true);
        mDugOutMove[4] = AddHash("Sliding_Bent_Leg_HB1B.SLIDING_SAFE", true);
        mDugOutMove[5] = AddHash("Sliding_Bent_Leg_HB.SLIDING_SAFE", true);
        mDugOutMove[6] = AddHash("Sliding_Head_First_HB.SLIDING_SAFE", true);

        /* 홈베이스 */
        mSliding = new int[3];
        // Index 2, the home base touch slide, gets its own run-effect offset in OnStateEnter, so
        // that entry must stay at index 2.
        mSliding[0] = AddHash("Sliding_Head_First.SLIDING", true);
        mSliding[1] = AddHash("Sliding_Head_First_HB.SLIDING", true);
        mSliding[2] = AddHash("Sliding_Base_Touch_HB.SLIDING", true);

        // Bent-leg slides play the DefenderSliding sound and share one effect offset, unlike the
        // mSliding states.
        mBentLeg = new int[3];
        mBentLeg[0] = AddHash("Sliding_Bent_Leg.SLIDING", true);
        mBentLeg[1] = AddHash("Sliding_Bent_Leg_HB.SLIDING", true);
        mBentLeg[2] = AddHash("Sliding_Bent_Leg_HB1B.SLIDING", true);

        compete1B = new int[3];
        compete1B[0] = AddHash("1B_Compete_END", false);
        compete1B[1] = AddHash("1B_Compete_Return", false);
        compete1B[2] = AddHash("1B_Compete_Return_End", false);

        mFinishSafe = AddHash("1B_SAFE_SHORT", false);
        mFinishSafeEnd = AddHash("1B_FINISH_END_RETURN", false);
        mFinishSafeHB = AddHash("STAND_REACH_HB", false);

        mBreakRun = AddHash("1B_SAFE_LONG", true);

        mHF_DE = AddHash("Sliding_Head_First.SLIDING_SAFE", true);
        mBL_DE = AddHash("Sliding_Bent_Leg.SLIDING_SAFE", true);
        mBaseInDE = AddHash("STAND_REACH_2B3B_2_END", false);

        mReturnCheck = new int[8];
        mReturnCheck[0] = mReturnDE[1]; //STAND
        mReturnCheck[1] = mBaseInDE;
        mReturnCheck[2] = mHF_DE;
        mReturnCheck[3] = mBL_DE;
        mReturnCheck[4] = mDugOutMove[3];
        mReturnCheck[5] = mDugOutMove[4];
        mReturnCheck[6] = mDugOutMove[5];
        mReturnCheck[7] = mDugOutMove[6];


        AddHash("LEAD_RETURN_SLIDING_SAFE", true);
        AddHash("LEAD_RETURN_SLIDING_OUT", true);

        AddHash("Sliding_Bent_Leg.SLIDING_SAFE", true);
        AddHash("Sliding_Base_Touch_HB.SLIDING_OUT", true);
        AddHash("Sliding_Bent_Leg_HB.SLIDING_OUT", true);
        AddHash("Sliding_Bent_Leg_HB1B.SLIDING_OUT", true);

    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) { return; }

        ShadowUpdateChecker(stateInfo.fullPathHash);

        // Overrun is switched off on every state entry and switched back on in OnStateExit unless
        // isLimitRun is set, so it is off for the duration of each reach state.
        m_Player.aiAttack.isEnableOverRun = false;

        if (mWait == stateInfo.fullPathHash) // Idle
        {
            // Faces the base one below currentBase; for example, currentBase 2 looks toward
            // GetBasePos(1). The early return skips the slide checks.
            m_Player.LookAt(Match.Utility.GetBasePos(m_Player.aiAttack.currentBase - 1));
            return;
        }

        int stateIndex = -1;
        if ((stateIndex = Array.IndexOf(mSliding, stateInfo.fullPathHash)) != -1)
        {  // 슬라이딩 - 1B HB
            Match.Instance.gameMgr.gameSound.PlaySound(EffectSoundType.RunnerSliding);
            // Only index 2 of mSliding uses the wider (1.2, -0.6, 0) offset; indices 0 and 1 share
            // (0, -0.5, 0).
            if (stateIndex != 2)
                Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, true, true, new Vector3(0, -0.5f, 0f));
            else
                Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, true, true, new Vector3(1.2f, -0.6f, 0f));
			return;
        }

        if (stateInfo.fullPathHash == mLeadSliding) // 리드에서 출발
        {
			Match.Instance.gameMgr.gameSound.PlaySound(EffectSoundType.RunnerSliding);
            // Unlike the idle state, the lead slide faces currentBase itself rather than the base
            // below it.
            m_Player.LookAt(Match.Utility.GetBasePos(m_Player.aiAttack.currentBase));
            Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, true, true, new Vector3(0.45f, 0.63f, 0.5f));
            return;
        }

        if (Array.IndexOf(mBentLeg, stateInfo.fullPathHash) != -1)
        {
            Match.Instance.gameMgr.gameSound.PlaySound(EffectSoundType.DefenderSliding);
            Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, true, true, new Vector3(0, -0.5f, 0f));
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) { return; }

        // Pairs with the disable in OnStateEnter; a runner with isLimitRun keeps overrun off after
        // leaving.
        if (!m_Player.aiAttack.isLimitRun)
        {
            m_Player.aiAttack.isEnableOverRun = true;
        }

        // For these three base-in states, an out runner, three outs or a pending inning change
        // sends the runner to the dugout at once. Otherwise control falls through to the checks
        // below.
        if (stateInfo.fullPathHash == mHF_DE || mBL_DE == stateInfo.fullPathHash || mBaseInDE == stateInfo.fullPathHash )
        {
            if (m_Player.aiAttack.isOut || Match.Instance.gameMgr.gameInfo.outCount == 3 || m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bChangeInning.ToString()))
            {
                m_Player.aiAttack.SetActionStatus(AttackStatus.moveDugout);
                return;
            }
        }

        int stateIndex = -1;
        if ((stateIndex = Array.IndexOf(mDugOutMove, stateInfo.fullPathHash)) != -1)
        {
            m_Player.RepositionFootStep(false);
            // Indices 4 and 6 are the bent-leg HB1B and head-first HB safe slides. They start
            // homebaseEnoughReach from the current position after the tSlowMove trigger call.
            // Every other entry goes to moveDugout, including the other two safe slides at indices
            // 3 and 5.
            if (stateIndex == 4 || stateIndex == 6)
            {
                m_Player.aiAttack.overrunDugout.vSrc = m_Player.GetPosition();
                m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tSlowMove.ToString(), false);
                m_Player.aiAttack.SetActionStatus(AttackStatus.homebaseEnoughReach);
            }
            else
            {
                m_Player.RepositionFootStep(false);
                m_Player.aiAttack.SetActionStatus(AttackStatus.moveDugout);
            }
            return;
        }

        if (stateInfo.fullPathHash == mFinishSafeHB)
        {
            if (m_Player.aiAttack.isOut == false)
            {
                // 홈인경우
                m_Player.aiAttack.moveSrc = m_Player.GetPosition();
                // A runner already in runStop goes straight to the dugout without the targetBase
                // checks.
                if (m_Player.aiAttack.GetActionStatus() == AttackStatus.runStop)
                {
                    m_Player.aiAttack.SetActionStatus(AttackStatus.moveDugout);
                    return;
                }

                // The walk to first uses move rotation, a 3-second move time and four times the
                // CalcRunnerSpeed(false) speed. A targetBase other than 1 or 4 leaves the status
                // unchanged after moveSrc is set.
                if (m_Player.aiAttack.targetBase == 1)
                {
                    m_Player.aiAttack.useMoveRot = true;
                    m_Player.aiAttack.moveDst = Match.Utility.GetBasePos(1);
                    m_Player.aiAttack.moveTime = 3f;
                    m_Player.aiAttack.moveSpeed = m_Player.aiAttack.CalcRunnerSpeed(false) * 4.0f;
                    m_Player.aiAttack.SetActionStatus(AttackStatus.walkTo1B);
                }
                else if (m_Player.aiAttack.targetBase == 4)
                {
                    m_Player.aiAttack.overrunDugout.vSrc = m_Player.GetPosition();
                    m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tSlowMove.ToString(), false);
                    m_Player.aiAttack.SetActionStatus(AttackStatus.homebaseEnoughReach);
                }
            }
            else
            {
                m_Player.aiAttack.SetActionStatus(AttackStatus.moveDugout);
            }

            return;
        }
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null) { return; }

        // Leaving the whole reach machine turns off the run effect that the slide states switched
        // on.
        Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, true);
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Without a bound player, the animator's own object takes the root position, so the model
        // still moves.
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
            return;
        }

        int stateIndex = -1;
        // stateIndex is assigned only when the earlier checks fail; for the lead slide or the long safe
        // run it stays -1 and no rotation is applied.
        if (mLeadSliding == stateInfo.fullPathHash || mBreakRun == stateInfo.fullPathHash || (stateIndex = Array.IndexOf(mDugOutMove, stateInfo.fullPathHash)) != -1
            || stateInfo.fullPathHash == mFinishDE || stateInfo.fullPathHash == mFinishSafe || stateInfo.fullPathHash == mFinishSafeHB 
            || Array.IndexOf(compete1B, stateInfo.fullPathHash) != -1 || stateInfo.fullPathHash == mFinishSafeEnd)
        {
            // These states are positioned entirely by root motion; only the short safe finish and
            // the dugout-move states also take root rotation.
            m_Player.SetPosition(animator.rootPosition);

            if (stateInfo.fullPathHash == mFinishSafe || stateIndex != -1)
            {
                m_Player.playerObject.transform.rotation = animator.rootRotation;
            }

            return;
        }

        // The head-first and bent-leg SLIDING_SAFE states keep their position and take only root
        // rotation.
        if (stateInfo.fullPathHash == mHF_DE || stateInfo.fullPathHash == mBL_DE)
        {
            m_Player.playerObject.transform.rotation = animator.rootRotation;
            return;
        }
       
        if (stateInfo.fullPathHash == mWait)
        {
            // Same out, three-out and inning-change test as in OnStateExit, repeated on each move
            // frame while idling, so an idle runner leaves as soon as any of them becomes true.
            if (m_Player.aiAttack.isOut || Match.Instance.gameMgr.gameInfo.outCount == 3 || m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bChangeInning.ToString()))
            {
                m_Player.aiAttack.SetActionStatus(AttackStatus.moveDugout);
            }

            return;
        }
    }
}
