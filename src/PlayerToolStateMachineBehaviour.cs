/*
 * Two animator state behaviours for the player model; during root motion each copies the
 * animator's root position onto its object. At its end point each puts the object back at the
 * origin and clears the "play" bool: the first when its state machine is exited, the second when
 * the P_return state exits, after which it jumps to one of two wait states chosen by the "throw"
 * integer.
 */
using UnityEngine;

public class PlayerToolStateMachineExit : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{					
	}
	
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{			
	}
	
	override public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.gameObject.transform.position = animator.rootPosition;		
	}
	
	override public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}
	
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}
	
	override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		animator.gameObject.transform.position = Vector3.zero;
		animator.SetBool("play", false);
	}
	
	override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
	}
}


public class PlayerToolStateMachineExitP : StateMachineBehaviour
{
	private int mExit;
	public PlayerToolStateMachineExitP()
		: base()
	{
		// Hash computed once so OnStateExit can compare the exited state's full path as an
		// integer.
		mExit = Animator.StringToHash("Base Layer.process.P_return");
	}
	
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{					
	}
	
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{		
		if(stateInfo.fullPathHash == mExit)
		{
			animator.gameObject.transform.position = Vector3.zero;
			animator.SetBool("play", false);
			
			// A throw value of 0 goes to P_wait_1; any other value goes to P_wait_2.
			if(animator.GetInteger("throw")==0)
			{
				animator.Play("Base Layer.process.P_wait_1");
			}
			else
			{
				animator.Play("Base Layer.process.P_wait_2");
			}	
		}	
	}
	
	override public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.gameObject.transform.position = animator.rootPosition;		
	}
	
	override public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}
	
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}
	
	override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
	}
	
	override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
	}
}
