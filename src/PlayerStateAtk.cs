/*
 * Animator callbacks for the batter's bunt, hit, hit-cancel and hit-wait sub-state machines. Each
 * class hashes its path under ATTACKER.BATTER and the state names it watches in its constructor.
 * On enter, exit or update it either raises the Hit event on the game manager or sets and clears
 * attacker animator parameters on m_Player. Most callbacks return early when m_Player is null.
 */
using UnityEngine;
using Match;

//=====================================================================================
// 번트
//=====================================================================================
public class PlayerBatterStateBunt : PlayerStateMachineBase
{
    /// <summary>
    /// Full-path hashes of the bunt states, compared against stateInfo.fullPathHash in the
    /// callbacks below.
    /// </summary>
    int READY;
    int SWING;
    int OUT;
    int FOUL;
    int HUT_SWING;
    int HIT;
    
    public PlayerBatterStateBunt()
    {
        m_szHashPath = "ATTACKER.BATTER.B_BUNT";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        SWING       = AddHash("SWING",      true);
        FOUL        = AddHash("FOUL",       true);

        READY       = AddHash("READY",      false);
        OUT         = AddHash("OUT",        false);
        HUT_SWING   = AddHash("HUT_SWING",  false);
        HIT         = AddHash("HIT",        false);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        ShadowUpdateChecker(stateInfo.fullPathHash);

        // Entering either SWING or FOUL raises the Hit event, so the game resolves bunt contact
        // for both outcomes.
        if (SWING == stateInfo.fullPathHash || FOUL == stateInfo.fullPathHash)
        {
            Match.Instance.gameMgr.OnAnimatorEvent(Match.AnimatorEventType.Hit, m_Player);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        // Leaving SWING turns the batter into a runner. It resets the feet, faces first base, sets
        // bRunner, clears the swing flags, hides both bats and switches the attack AI to running.
        if (SWING == stateInfo.fullPathHash)
        {
            m_Player.RepositionFootStep(false);
            m_Player.LookAt(Utility.GetBasePos(BaseType.Base_1));

            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bRunner.ToString(), 1);

            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), 0);

            m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
            m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);

            m_Player.aiAttack.SetActionStatus(AttackStatus.run, false);
        }
        else if (FOUL == stateInfo.fullPathHash || HUT_SWING == stateInfo.fullPathHash || OUT == stateInfo.fullPathHash)
        {
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), 0);
        }
    }
}

//=====================================================================================
// 히팅 
//=====================================================================================
public class PlayerBatterStateHit : PlayerStateMachineBase
{
    private int m_nMotionHit;
    /// <summary>
    /// Guards against sending more than one Hit event per pass through the state.
    /// </summary>
    private bool bHit = false;
    public PlayerBatterStateHit()
    {
        m_szHashPath = "ATTACKER.BATTER.B_HIT";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        m_nMotionHit   = Animator.StringToHash(GetHashPath("HIT"));
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Reset on every entry so each new swing can raise its own event. Unlike the other
        // callbacks, this one has no m_Player check.
        bHit = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Fires the Hit event once normalizedTime passes 0.06, early in the clip.
        if(bHit == false && 0.06f < stateInfo.normalizedTime)
        {
            bHit = true;
            Match.Instance.gameMgr.OnAnimatorEvent(Match.AnimatorEventType.Hit, m_Player);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Fallback for when the state is left before 0.06 is reached, so each entry still produces
        // exactly one Hit event.
        if (bHit == false)
        {
            Match.Instance.gameMgr.OnAnimatorEvent(Match.AnimatorEventType.Hit, m_Player);
        }
    }
}


//=====================================================================================
// 히팅 캔슬
//=====================================================================================
public class PlayerBatterStateHitCancel : PlayerStateMachineBase
{
    public PlayerBatterStateHitCancel()
    {
        m_szHashPath = "ATTACKER.BATTER.B_HIT_CANCEL";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        AddHash("CANCEL_1", true);
        AddHash("CANCEL_2", true);
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null)
            return;

        // Head look is turned off on every sub-machine entry callback, before the hash check.
        m_Player.aiAttack.HeadLookComponent.enabled = false;

        // Only entry into this machine itself sets the cancel type to 1.
        if (m_nStateMachineHash == stateMachinePathHash)
        {
            m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nHitCancelType.ToString(), 1);
        }
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null)
            return;

        if (m_nStateMachineHash == stateMachinePathHash)
        {
            // Clears bReady when this machine is left.
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), 0);
        }
    }    
}

//=====================================================================================
// 히팅 대기
//=====================================================================================
public class PlayerBatterStateHitWait : PlayerStateMachineBase
{
    private int m_nMotionWait;

    public PlayerBatterStateHitWait()
    {
        m_szHashPath = "ATTACKER.BATTER.B_HIT_WAIT";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        m_nMotionWait   = AddHash("HIT_WAIT", true);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        // Called for every state entered in this machine, after the null guard.
        ShadowUpdateChecker(stateInfo.fullPathHash);
    }
}
