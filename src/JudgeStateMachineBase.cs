/*
 * Base class for StateMachineBehaviours on an umpire's Animator. It holds the Match.Judge passed
 * to Initialize, a CustomTimer, and a state-machine path and hash for subclasses to fill in. Every
 * animator callback is overridden with an empty body, so subclasses override only the ones they
 * need.
 */
using UnityEngine;
using System;
using Match;

public class JudgeStateMachineBase : StateMachineBehaviour
{
    protected Match.Judge m_Judge;

    protected CustomTimer m_Timer = new CustomTimer();

    protected string m_szHashPath { get; set; }

    protected int m_nStateMachineHash { get; set; }

    #region 초기화

    /// <summary>
    /// Joins the stored path and a state name with a dot, so Animator.StringToHash of the result
    /// matches AnimatorStateInfo.fullPathHash; m_szHashPath must be set before calling.
    /// </summary>
    protected string GetHashPath(string szPath)
    {
        return String.Format("{0}.{1}", m_szHashPath, szPath);
    }

    public virtual void Initialize(Match.Judge judge)
    {
        m_Judge = judge;
    }
    #endregion


    #region 애니메이션 이벤트

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public override void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {

    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {

    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
    #endregion
}
