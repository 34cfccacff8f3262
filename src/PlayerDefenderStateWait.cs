/*
 * Handles the defender's idle WAIT state. It keeps the Ready flag raised while the defender just
 * watches the ball or stands on base, and now and then asks the animator for a rest variant. Each
 * entry resets WaitToRestType to -1 and draws a random interval. The update adds up elapsed time
 * and, when the interval passes, rolls a chance to set a rest type from 0 to 3.
 */
using UnityEngine;

public class PlayerDefenderStateWait : PlayerStateMachineBase
{
	private int WAIT = -1;

	/// <summary>
	/// Elapsed time in WAIT and the randomly drawn interval it is compared with; both are reset on
	/// entry and after each check.
	/// </summary>
	private float WaitToRestCheckTime = 0f;
	private float WaitToRestTargetTime = 0f;
	public PlayerDefenderStateWait()
	{
		m_szHashPath = "DEFENDER.DEFENCER.WAIT";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		WAIT = Animator.StringToHash(GetHashPath("WAIT"));
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (m_Player == null)
        {
            return;
        }

        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.WaitToRestType.ToString(), -1);
        if (m_Player.aiDefense != null)
        {
            if (WAIT == stateInfo.fullPathHash)
            {
                if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_ON_BASE)
                {
                    m_Player.aiDefense.AddValueDelegate(DefenseValueType.Ready, true);
                }

                WaitToRestCheckTime = 0f;
                WaitToRestTargetTime = Random.Range(
                    DefenseConst_No_TBL.Wait_To_Rest_Check_Time_Min,
                    DefenseConst_No_TBL.Wait_To_Rest_Check_Time_Max);
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
            return;
        }

        if (m_Player.aiDefense != null)
        {
            if (WAIT == stateInfo.fullPathHash)
            {
                if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_ON_BASE)
                {
                    // A self-transition back into WAIT keeps Ready raised; only leaving for a
                    // different state clears it.
                    if (animator.GetNextAnimatorStateInfo(layerIndex).fullPathHash != stateInfo.fullPathHash)
                    {
                        m_Player.aiDefense.AddValueDelegate(DefenseValueType.Ready, false);
                    }
                }
            }
        }
	}
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        if (m_Player == null)
        {
            return;
        }

        if (WAIT == stateInfo.fullPathHash)
        {
            WaitToRestCheckTime += Time.deltaTime;
            if (WaitToRestCheckTime > WaitToRestTargetTime)
            {
                WaitToRestCheckTime = 0f;
                WaitToRestTargetTime = Random.Range(
                    DefenseConst_No_TBL.Wait_To_Rest_Check_Time_Min,
                    DefenseConst_No_TBL.Wait_To_Rest_Check_Time_Max);

                // Random.Range with ints excludes the upper bound, so the roll is 0 to 99. A
                // chance of 30 sets a rest type about 30 percent of the time, and the type is 0,
                // 1, 2 or 3.
                if (Random.Range(0, 100) < DefenseConst_No_TBL.Wait_To_Rest_Chance)
                {
                    m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.WaitToRestType.ToString(), Random.Range(0, 4));
                }
            }
        }
    }
	
    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
