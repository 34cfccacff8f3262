/*
 * Wraps a Unity Animator so callers can read and write its parameters by name. Setters and trigger
 * resets do nothing unless the animator is active and enabled, but the getters read it either way.
 * Setting a trigger can first clear a group of other triggers, named after enum values.
 */
using UnityEngine;

public class PlayerAnimatorParameterManager
{
	Animator m_Animator;

	public PlayerAnimatorParameterManager(Animator animator) {
		m_Animator = animator;
	}

	public Animator animator
	{
		get { return m_Animator;}
	}
	public int GetParameterINT(string szParameter) {
		return m_Animator.GetInteger(szParameter) ;
	}
	public float GetParameterFLOAT(string szParameter) {
		return m_Animator.GetFloat(szParameter) ;
	}
	public bool GetParameterBOOL(string szParameter) {
		return m_Animator.GetBool(szParameter) ;
	}
	/// <summary>
	/// Only 1 sets true; 0, the default -1 and any other value set false.
	/// </summary>
	public void SetParameterBOOL(string szParameter, int nValue = -1) {
		if (m_Animator.isActiveAndEnabled == true) {
			m_Animator.SetBool(szParameter, (nValue == 1) ? true : false);
		}
	}
	public void SetParameterBOOL(string szParameter, bool bValue) {
		SetParameterBOOL(szParameter, bValue ? 1 : 0);
	}
	public void SetParameterFLOAT(string szParameter, float fValue = -1f) {
		if (m_Animator.isActiveAndEnabled == true) {
			m_Animator.SetFloat(szParameter, fValue);
		}
	}
	public void SetParameterINT(string szParameter, int nValue = -1) {
		if (m_Animator.isActiveAndEnabled == true) {
			m_Animator.SetInteger(szParameter, nValue);
		}
	}
	/// <summary>
	/// nType 0 clears the defender triggers, 1 the runner triggers and 3 both; any other value, 2
	/// included, clears none. Clearing runs before SetTrigger so the new trigger is not reset along
	/// with the rest.
	/// </summary>
	public void SetParameterTRIGGER(string szParameter, bool ResetOtherTrigger = false, int nType = 0) {
		if (ResetOtherTrigger == true)
		{
			switch (nType) {
			case 0:
				DefenderResetAllTRIGGER ( ) ;
				break;
			case 1:
				RunnerResetAllTrigger ( ) ;
				break;
			case 3:
				DefenderResetAllTRIGGER ( ) ;
				RunnerResetAllTrigger ( ) ;
				break;
		}
		}
		if (m_Animator.isActiveAndEnabled == true) {
			m_Animator.SetTrigger (szParameter);
		}
	}
	public void ResetParameterTRIGGER(string szParameter) {
		if (m_Animator.isActiveAndEnabled == true) {
			m_Animator.ResetTrigger (szParameter);
		}
	}
	public void DefenderResetAllTRIGGER( )
	{
		ResetParameterTRIGGER ("tSituationP");
		ResetParameterTRIGGER ("tSituationC");
		ResetParameterTRIGGER ("tSituationD");
		// Walks the enum values from Wait up to, but not including, Max, using each value's name
		// as the trigger name; StartThrow is left set.
		for (E_DEF_ANIMATOR_TRIGGER i = E_DEF_ANIMATOR_TRIGGER.Wait; i < E_DEF_ANIMATOR_TRIGGER.Max; ++i) {
			if (i == E_DEF_ANIMATOR_TRIGGER.StartThrow) {
				continue;
			}
				ResetParameterTRIGGER (i.ToString ());
		}
	}
	public void RunnerResetAllTrigger( )
	{
		// The loop stops at underlying value 25, not at an enum member.
		for (E_PARAMETER_ATTACKER i = E_PARAMETER_ATTACKER.tTurn; (int)i < 25; ++i) {
			ResetParameterTRIGGER (i.ToString ());
		}
	}
}

public class EquipPartsData
{
	public int nPartsUID = 0;
	public PlayerEquipParts eParts;
	public GameObject goParts = null;
}
