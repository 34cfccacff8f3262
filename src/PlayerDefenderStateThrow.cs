/*
 * Drives the defender's throw state machine, whose sub-states come in pairs per throw type: an _AC
 * clip and an _END clip, hashed in parallel arrays indexed like the E_DEF_THROW_TYPE_NEW values.
 * Entering an _AC clip re-anchors the foot step and turns the body for some throw types. Entering
 * an _END clip releases the ball outside simulation time base, turns toward the target, flags the
 * throw-catch player and starts the throw delay action. Any other state records a start position,
 * and OnStateMove slides the player forward from it until StartThrow fires.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class PlayerDefenderStateThrow : PlayerStateMachineBase
{
	/// <summary>
	/// Parallel to ThrowEnumValue: index i holds the _AC or _END hash of the i-th enum value, so
	/// Array.IndexOf on a state hash yields the throw type.
	/// </summary>
	int[] ThrowStartMotion;
	int[] ThrowEndMotion;
	E_DEF_THROW_TYPE_NEW[] ThrowEnumValue;

	/// <summary>
	/// Position recorded on entering a state that is neither _AC nor _END; the forward slide in
	/// OnStateMove is measured from it.
	/// </summary>
	Vector3 StartPos = Vector3.zero;
	/// <summary>
	/// Reset on every state entry and true only after entering an _AC state; while true, the
	/// forward slide is suppressed.
	/// </summary>
	bool bActionEntered = false;

	public PlayerDefenderStateThrow()
	{
		m_szHashPath = "DEFENDER.DEFENCER.THROW";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		string[] eThrowString = Enum.GetNames(typeof(E_DEF_THROW_TYPE_NEW));
		ThrowEnumValue = (E_DEF_THROW_TYPE_NEW[])Enum.GetValues(typeof(E_DEF_THROW_TYPE_NEW));

		ThrowStartMotion = new int[eThrowString.Length];
		ThrowEndMotion = new int[eThrowString.Length];
		for(int i = 0;i < eThrowString.Length;i++)
		{
			// Digits and hyphens are stripped to get the sub-machine name, so THROW_TURN3 yields
			// the path suffix THROW_TURN.THROW_TURN3, which is then hashed with _AC and _END
			// appended.
			string szHashPath = GetHashPath(Regex.Replace(eThrowString[i], @"[0-9\-]", string.Empty) + "." + eThrowString[i]);

			ThrowStartMotion[i] = Animator.StringToHash(szHashPath + "_AC");
			ThrowEndMotion[i] = Animator.StringToHash(szHashPath + "_END");
		}
    }

	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
        if (m_Player == null)
        {
            return;
        }
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
        if (m_Player == null)
        {
            return;
        }

		m_Player.aiDefense.AddValueDelegate(DefenseValueType.Throw,false);
    }

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (m_Player == null || m_Player.aiDefense == null)
        {
            return;
        }

		bActionEntered = false;
		int nIndex = Array.IndexOf(ThrowStartMotion, stateInfo.fullPathHash);
		if(nIndex != -1)
		{
			bActionEntered = true;
			base.OnStateUpdate(animator, stateInfo, layerIndex);

			m_Player.RepositionFootStep();

			switch(ThrowEnumValue[nIndex])
			{
				case E_DEF_THROW_TYPE_NEW.THROW_TURN3:
				case E_DEF_THROW_TYPE_NEW.THROW_TURN4:
					m_Player.aiDefense.BodyRotation_180TargetPos();
				break;
				case E_DEF_THROW_TYPE_NEW.THROW_JUGGLE1:
					m_Player.aiDefense.BodyRotation_TargetPos();
				break;
			}
		}

		nIndex = Array.IndexOf(ThrowEndMotion, stateInfo.fullPathHash);
        if (nIndex != -1)
        {
			// In simulation time base the ball is not thrown from here, but the rotation,
			// throw-catch flag and delay action below still run.
			if (m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE == false)
			{
				base.OnStateUpdate(animator, stateInfo, layerIndex);
				DefenseAI dfAi = m_Player.aiDefense;
				dfAi.ThrowBall(0);
			}
			switch (ThrowEnumValue[nIndex])
			{
				case E_DEF_THROW_TYPE_NEW.THROW_TURN1:
				case E_DEF_THROW_TYPE_NEW.THROW_TURN3:
				case E_DEF_THROW_TYPE_NEW.THROW_TURN4:
				case E_DEF_THROW_TYPE_NEW.THROW_STANDUP2:
				case E_DEF_THROW_TYPE_NEW.THROW_SIDESTEP1:
					m_Player.aiDefense.BodyRotation_TargetPos();
					break;
				case E_DEF_THROW_TYPE_NEW.THROW_STANDUP1:
					m_Player.aiDefense.Rotator.SetRotate(m_Player.aiDefense.TargetPosition - m_Player.GetFootStepPos(), 0.2f);
					break;
			}

			Match.Player throwcatchPlayer = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(Singleton<GameGlobal>.Inst.playerMgr.throwCatchPlayer);
			if (throwcatchPlayer != null)
			{
				throwcatchPlayer.isThrowCatch = true;
			}

			m_Player.aiDefense.StartThrowDelayAction();
			base.OnStateUpdate(animator, stateInfo, layerIndex);
		}
		// Only states matched by neither array get their start position saved for the forward
		// slide in OnStateMove.
		nIndex = Array.IndexOf(ThrowStartMotion, stateInfo.fullPathHash);
		int nIndexEnd = Array.IndexOf(ThrowEndMotion, stateInfo.fullPathHash);
		if (nIndex == -1 && nIndexEnd == -1)
		{
			StartPos = m_Player.GetPosition();
		}
	}

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null)
        {
            return;
        }

        // The Catch flag is cleared on leaving any state in this machine.
        m_Player.aiDefense.AddValueDelegate(DefenseValueType.Catch, false);
		int nIndex = Array.IndexOf(ThrowEndMotion, stateInfo.fullPathHash);
		if (nIndex != -1 && ThrowEnumValue[nIndex] == E_DEF_THROW_TYPE_NEW.THROW_STANDUP2)
		{
			m_Player.RepositionFootStep();
		}
	}

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateUpdate(animator, stateInfo, layerIndex);

        if (m_Player == null)
        {
            return;
        }

    }

    public override void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateIK(animator, stateInfo, layerIndex);
    }
	
    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
        }
        else
        {
			int nIndex = Array.IndexOf(ThrowStartMotion, stateInfo.fullPathHash);
			int nIndexEnd = Array.IndexOf(ThrowEndMotion, stateInfo.fullPathHash);
			if (nIndex != -1)
			{
				if(!m_Player.aiDefense.GetValueDelegate(DefenseValueType.OnCatchMotion))
					Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);

				if (ThrowEnumValue[nIndex] == E_DEF_THROW_TYPE_NEW.THROW_STANDUP1 || ThrowEnumValue[nIndex] == E_DEF_THROW_TYPE_NEW.THROW_STANDUP2
					|| ThrowEnumValue[nIndex] == E_DEF_THROW_TYPE_NEW.THROW_SIDESTEP3 || ThrowEnumValue[nIndex] == E_DEF_THROW_TYPE_NEW.THROW_EASY2)
				{
					m_Player.playerObject.transform.rotation = animator.rootRotation;
				}
			}
			else if (nIndexEnd != -1)
			{
				if (!m_Player.aiDefense.GetValueDelegate(DefenseValueType.OnCatchMotion))
					Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);

				if (ThrowEnumValue[nIndexEnd] == E_DEF_THROW_TYPE_NEW.THROW_STANDUP2)
				{
					m_Player.playerObject.transform.rotation = animator.rootRotation;
				}
			}
			else
			{
				if (m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE == false && bActionEntered == false)
				{
					// The player moves along its facing 5 units per full normalized cycle, so at
					// normalizedTime 0.1 it sits 0.5 units ahead of StartPos. Past 0.12, the throw
					// type parameter and the StartThrow trigger are set on every call until the
					// animator leaves this state.
					Vector3 targetPos = StartPos + (m_Player.playerObject.transform.forward * stateInfo.normalizedTime * 5f);
					m_Player.SetPosition(targetPos);

					if (stateInfo.normalizedTime > 0.12f)
					{
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.ThrowType.ToString(), 303);
						m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartThrow.ToString(), true);
					}
				}
			}
		}
    }
}
