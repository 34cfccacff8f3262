/*
 * Debug helper that holds runner test flags and forwards runner commands to the runner manager
 * reached through Singleton<GameGlobal>.Inst.playerMgr. ActiveRunner chooses one of the three
 * per-base active flags by position. SetDefCatch puts each runner that is present into a
 * steal-ready animation, then passes m_defResult to the hit-runner handler. SetCatchSuccess passes
 * bCatchSuccess together with the defense AI's on-catch judgment. Reset clears only the steal,
 * run-back and halfway flags.
 */
using UnityEngine;

using Match;

public class DevRunner : MonoBehaviour
{
    [HideInInspector]public bool bSteal1to2 = false;
    [HideInInspector]public bool bSteal2to3 = false;
    [HideInInspector]public bool bSteal3toH = false;
    [HideInInspector]public bool bStealAll = false;

    [HideInInspector]public bool bRunBack2to1 = false;
    [HideInInspector]public bool bRunBack3to2 = false;
    [HideInInspector]public bool bRunBackHto3 = false;
    [HideInInspector]public bool bRunBackALL = false;

    [HideInInspector]public bool bHalfway1B = false;
    [HideInInspector]public bool bHalfway2B = false;
    [HideInInspector]public bool bHalfway3B = false;
    [HideInInspector]public bool bHalfwayALL = false;

    [HideInInspector]public bool bActive1B;
    [HideInInspector]public bool bActive2B;
    [HideInInspector]public bool bActive3B;

    [HideInInspector]public bool showUI = false;

    [HideInInspector]public HITBALL_CATCH_TYPE m_defResult;

    [HideInInspector]public bool bCatchSuccess = false;

    [HideInInspector]public int nBaseNum;

    [HideInInspector]public bool bSafe = false;
    [HideInInspector]public int m_nLeadLevel = 0;

    /// <summary>
    /// Clears the per-base steal, run-back and halfway flags and bStealAll; every other field,
    /// including the active flags, lead level and catch settings, keeps its value.
    /// </summary>
    public void Reset()
	{
        bSteal1to2 = false;
        bSteal2to3 = false;
        bSteal3toH = false;
        bStealAll = false;

        bRunBack2to1 = false;
        bRunBack3to2 = false;
        bRunBackHto3 = false;

        bHalfway1B = false;
        bHalfway2B = false;
        bHalfway3B = false;
    }

    private void Update()
    {

    }

    public void SetSteal(int nBase)
    {

    }
    
    public void SetHalfway(int nBase)
    {

    }

    public void SetLeadLevel(bool bIncrease)
    {

    }

    /// <summary>
    /// Forwards the call with its last two arguments fixed to false, so this helper can only issue
    /// that variant of a base run.
    /// </summary>
    public void SetBaseRun(E_PLAYER_POSITION eType, int nTargetBase, bool bStartBack = false)
    {
        Singleton<GameGlobal>.Inst.playerMgr.runnerMgr.SetBaseRun(eType, nTargetBase, bStartBack, false, false);
    }

    /// <summary>
    /// Only the three runner positions read a flag. Any other position keeps bActive false, and
    /// false is passed to the manager for it; the trailing 0 is passed through unchanged.
    /// </summary>
    public void ActiveRunner(E_PLAYER_POSITION ePosition)
    {
        bool bActive = false;

        switch (ePosition)
        {
            case E_PLAYER_POSITION.ePP_RUNNER_1B: bActive = bActive1B; break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B: bActive = bActive2B; break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B: bActive = bActive3B; break;
        }

        Singleton<GameGlobal>.Inst.playerMgr.runnerMgr.ActiveRunner(ePosition, bActive, 0);
    }

    public void SetDefCatch()
    {
        // GetPlayer gives null when no runner occupies that base, so each base is checked on its
        // own and empty bases are skipped.
        var runner1B = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);

        if (runner1B != null)
        {
            runner1B.PlayAnimationState("ATTACKER.RUNNER.R_LEAD.R_steal_ready");
        }

        var runner2B = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);

        if (runner2B != null)
        {
            runner2B.PlayAnimationState("ATTACKER.RUNNER.R_LEAD.R_steal_ready");
        }

        var runner3B = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

        if (runner3B != null)
        {
            runner3B.PlayAnimationState("ATTACKER.RUNNER.R_LEAD.R_steal_ready");
        }

        // This call runs whether or not any runner was found, using whatever result m_defResult
        // holds at that moment.
        Singleton<GameGlobal>.Inst.playerMgr.runnerMgr.OnHitRunnerState(true, false, m_defResult);
    }

    public void SetCatchSuccess()
    {
        // The judgment is computed now, at OnCatch timing with catch type None, and is passed
        // along with the bCatchSuccess flag.
        Singleton<GameGlobal>.Inst.playerMgr.runnerMgr.OnCatchRunnerState(bCatchSuccess, Singleton<GameGlobal>.Inst.defenseAIMgr.RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnCatch, HITBALL_CATCH_TYPE.None));
    }
}
