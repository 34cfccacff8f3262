/*
 * Player behaviour that only records the DEFENDER.PITCHER.P_SITUATION path and its Animator hash.
 */
using UnityEngine;
using Match;

public class PlayerPitcherStateSituation : PlayerStateMachineBase
{
    public PlayerPitcherStateSituation()
    {
        m_szHashPath = "DEFENDER.PITCHER.P_SITUATION";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }
}
