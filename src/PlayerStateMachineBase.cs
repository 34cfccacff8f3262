/*
 * Base class for StateMachineBehaviours on a player's Animator. Subclasses set m_szHashPath and
 * m_nStateMachineHash in their constructors, and Initialize attaches the Match.Player. Until then
 * m_Player is null, and callbacks that check it do nothing. AddHash turns state names into
 * full-path hashes and can record them in dicState. On state entry, ShadowUpdateChecker maps the
 * entered hash back to a name and asks AnimationShadowTBL whether that player's shadow should
 * update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Match;

public class PlayerStateMachineBase : StateMachineBehaviour
{
    protected Match.Player m_Player;

    protected CustomTimer m_Timer = new CustomTimer();

    protected string m_szHashPath { get; set; }

    protected int m_nStateMachineHash { get; set; }

    /// <summary>
    /// Maps full-path hashes registered through AddHash back to the short state name, not the full
    /// path.
    /// </summary>
    protected Dictionary<int, string> dicState = new Dictionary<int, string>();

    #region 초기화

    protected string GetHashPath(string szPath)
    {
        return String.Format("{0}.{1}", m_szHashPath, szPath);
    }

    public virtual void Initialize(Match.Player player)
    {
        m_Player = player;
    }

    /// <summary>
    /// Compares the path string itself, not a hash; if m_szHashPath was never set, this call throws
    /// NullReferenceException.
    /// </summary>
    public bool IsEqualHash(string hash)
    {
        return m_szHashPath.Equals(hash);
    }

    #endregion

    #region 애니메이션 이벤트

    /// <summary>
    /// Subclasses that override this without calling base skip the shadow check.
    /// </summary>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ShadowUpdateChecker(stateInfo.fullPathHash);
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

    /// <summary>
    /// With bReg false, the hash is only computed and not recorded; a repeated hash keeps its first
    /// name.
    /// </summary>
    protected int AddHash(string name, bool bReg = true)
    {
        int hash = Animator.StringToHash(GetHashPath(name));

        if ((bReg == true) && (!dicState.ContainsKey(hash)))
        {
            dicState.Add(hash, name);
        }

        return hash;
    }

    /// <summary>
    /// An unregistered hash yields String.Empty, which is still passed on to the shadow table.
    /// </summary>
    protected string FindHash(int stateHash)
    {
        string retVal;
                
        if(dicState.TryGetValue(stateHash, out retVal))
        {
            return retVal;
        }

        return String.Empty;
    }

    public bool CheckShadowUpdateAnimation(AnimationShadowType type, int stateHash)
    {
        return AnimationShadowTBL.IsUseShadowUpdate(type, FindHash(stateHash));
    }

    protected void ShadowUpdateChecker(int stateHash)
    {
        if (m_Player != null)
        {
            AnimationShadowType check = AnimationShadowType.none;
            // Batters and runners, umpires and coaches each get their own shadow type; every other
            // role, including all fielders, falls to defenser.
            switch (m_Player.playerRole)
            {
                case E_PLAYER_POSITION.ePP_BATTER:
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    check = AnimationShadowType.attacker;
                    break;

                case E_PLAYER_POSITION.ePP_JUDGE_H:
                case E_PLAYER_POSITION.ePP_JUDGE_1B:
                case E_PLAYER_POSITION.ePP_JUDGE_2B:
                case E_PLAYER_POSITION.ePP_JUDGE_3B:
                    check = AnimationShadowType.judge;
                    break;

                case E_PLAYER_POSITION.ePP_COACH_1B:
                case E_PLAYER_POSITION.ePP_COACH_3B:
                    check = AnimationShadowType.coach;
                    break;

                default:
                    check = AnimationShadowType.defenser;
                    break;
            }

            m_Player.isUseShadowUpdate = check != AnimationShadowType.none ? CheckShadowUpdateAnimation(check, stateHash) : false;
        }
    }
}
