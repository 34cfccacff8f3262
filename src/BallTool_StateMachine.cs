/*
 * Links pitch animations to BallTool: leaving any of the four throw states calls OnThrow(true), so
 * the ball leaves from the throw hand at release. While a state runs, OnStateUpdate keeps the
 * player's position on the animator's root position.
 */
using UnityEngine;

public class BallTool_StateMachine : StateMachineBehaviour
{
    BallTool tool;
    PlayerViewer viewer;

    private int[] throwMotion;
    private int[] endMotion;

    public BallTool_StateMachine()
    {
        // Full-path hashes compared with stateInfo.fullPathHash; each name must match a state in
        // the "BallTool_Pitch" sub-state machine exactly.
        throwMotion = new int[]
        {
            Animator.StringToHash(string.Format("{0}.{1}", "Base Layer.BallTool_Pitch", "P_throw_1")),
            Animator.StringToHash(string.Format("{0}.{1}", "Base Layer.BallTool_Pitch", "P_throw_2")),
            Animator.StringToHash(string.Format("{0}.{1}", "Base Layer.BallTool_Pitch", "P_L_throw_1")),
            Animator.StringToHash(string.Format("{0}.{1}", "Base Layer.BallTool_Pitch", "P_L_throw_2")),
        };

        endMotion = new int[]
        {
            Animator.StringToHash(string.Format("{0}.{1}", "Base Layer.BallTool_Pitch", "P_throw_end")),
            Animator.StringToHash(string.Format("{0}.{1}", "Base Layer.BallTool_Pitch", "P_L_throw_end")),
        };
    }
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Found by object name on every state entry; the viewer is taken from the animator's
        // parent object.
        tool = GameObject.Find("[BallTool]").GetComponent<BallTool>();
        viewer = animator.gameObject.transform.parent.GetComponent<PlayerViewer>();
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (System.Array.IndexOf(throwMotion, stateInfo.fullPathHash) != -1)
        {
            if (null != tool)
            {
                tool.OnThrow(true);
            }
            Debug.Log("Pitcher Throw Timing!!");
        }
        else if (System.Array.IndexOf(endMotion, stateInfo.fullPathHash) != -1)
        {

        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (null != viewer)
        {
            viewer.player.SetPosition(animator.rootPosition, true);
        }
    }

    override public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {

    }

    override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {

    }

    override public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
