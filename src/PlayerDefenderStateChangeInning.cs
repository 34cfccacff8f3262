/*
 * Player behaviour for the side-change state machine on a defender's Animator. Every callback it
 * overrides is empty, and it never sets a path or hash. Because OnStateEnter is overridden with an
 * empty body, the base shadow-update check also never runs here.
 */
using UnityEngine;
using Match;

// 공수교대
public class PlayerDefenderStateChangeInning : PlayerStateMachineBase
{

    #region 초기화

    public PlayerDefenderStateChangeInning()
    {

    }
    #endregion

    #region 애니메이션 이벤트

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {

    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {

    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
    #endregion
}
