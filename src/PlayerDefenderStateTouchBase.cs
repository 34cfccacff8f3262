/*
 * Handles the base-touch force-tag animation states, identified by the hashes below. Entering any
 * of them raises the OnBaseStepMotion flag and clears StepCatch. Entering a reach state notifies
 * the manager that the base was reached, chooses whether the end motion plays and asks the AI for
 * its next action. Leaving an end state lowers the flag again; root motion moves the player only
 * during the tag clips, while rotation is always copied.
 */
using UnityEngine;

public class PlayerDefenderStateTouchBase : PlayerStateMachineBase
{
	/// <summary>
	/// Initialised to -1 and overwritten with full-path hashes in the constructor.
	/// </summary>
	int tagDE = -1;
	int tagEnd = -1;
	int tagDE1 = -1;
	int tagEnd1 = -1;

	int tag3AC = -1;
	int tag3DE = -1;

	public PlayerDefenderStateTouchBase()
	{
		m_szHashPath = "DEFENDER.DEFENCER.TOUCH_BASE";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		tagDE1 = Animator.StringToHash(GetHashPath("FORCE_TAG_1_DE"));
		tagEnd1 = Animator.StringToHash(GetHashPath("FORCE_TAG_1_END"));

		tagDE = Animator.StringToHash(GetHashPath("FORCE_TAG_2_DE"));
		tagEnd = Animator.StringToHash(GetHashPath("FORCE_TAG_2_END"));

		tag3AC = Animator.StringToHash(GetHashPath("FORCE_TAG_3_AC"));
		tag3DE = Animator.StringToHash(GetHashPath("FORCE_TAG_3_DE"));
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (m_Player != null && m_Player.aiDefense != null)
        {
            m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnBaseStepMotion, true);
            m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), 0);

			if (tag3AC == stateInfo.fullPathHash)
			{
				m_Player.aiDefense.BodyRotation_180TargetPos();
			}

			// One state per tag variant triggers the base-reach report, the turn-end check and the
			// next-action request.
			if(tagEnd1 == stateInfo.fullPathHash || tagDE == stateInfo.fullPathHash || tag3DE == stateInfo.fullPathHash)
            {
                m_Player.aiDefense.m_Manager.OnBaseReach(m_Player.aiDefense);

                // BaseCatchEndMotion is 1 only when the player manager reports that turn end is
                // enabled, otherwise 0.
                int nPlayAnimation = 0;
                if (m_Player.aiDefense.m_Manager.playerMgr.IsEnableTurnEnd())
                {
                    nPlayAnimation = 1;
                }
                m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.BaseCatchEndMotion.ToString(), nPlayAnimation);
                m_Player.aiDefense.TryNextAction();
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null)
        {
            // The flag raised on every entry is lowered only when one of these end states exits,
            // so it stays up across the earlier clips of a sequence.
            if (tagEnd == stateInfo.fullPathHash || tagEnd1 == stateInfo.fullPathHash || tag3DE == stateInfo.fullPathHash)
            {
                m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnBaseStepMotion, false);
            }
        }
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
            if (tagDE1 == stateInfo.fullPathHash || tagDE == stateInfo.fullPathHash 
                || tagEnd1 == stateInfo.fullPathHash || tagEnd == stateInfo.fullPathHash)
            {
                animator.gameObject.transform.position = animator.rootPosition;
            }
        }
        else
        {
            
            // Position follows root motion only for these tag clips; rotation below is copied for
            // every state in the machine.
            if (tagDE1 == stateInfo.fullPathHash || tagDE == stateInfo.fullPathHash
                || tagEnd1 == stateInfo.fullPathHash || tagEnd == stateInfo.fullPathHash || tag3DE == stateInfo.fullPathHash)
            {
                m_Player.SetPosition(animator.rootPosition, true);
            }

            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        if (m_Player != null && tagEnd == stateInfo.fullPathHash)
        {
            if (m_Player != null && m_Player.playerObject != null)
            {
                 
            }
        }

    }

    /// <summary>
    /// Restarts the timer by toggling Active off and on.
    /// </summary>
    public void ResetTimer()
    {
        m_Timer.Active = false;
        m_Timer.Active = true;
    }
}
