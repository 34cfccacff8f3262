/*
 * Registers the pitcher's defence state; on entry it re-anchors the foot step with argument true
 * and then runs the base update logic once before the regular per-frame updates.
 */
using UnityEngine;

public class PlayerPitcherStateDefense : PlayerStateMachineBase
{
	public PlayerPitcherStateDefense()
	{
		m_szHashPath = "DEFENDER.PITCHER.P_DEFENCE";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
			return;
		}

		m_Player.RepositionFootStep(true);
		base.OnStateUpdate(animator, stateInfo, layerIndex);
	}

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        if (m_Player == null)
        {
            return;
        }

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
            return;
        }
    }
}
