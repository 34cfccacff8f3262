/*
 * Puts test runners on base for the attacking team. ActiveRunner clears all three bases and
 * activates the runners for the chosen BaseRunnerState. CheckRunnerSlotIndex picks which
 * batting-order slot each runner comes from, counting back from the current batter.
 */
using UnityEngine;

public class cheat_runner : cheatBase
{
    public void ActiveRunner(BaseRunnerState state)
    {
        // Clearing first makes the bases match the requested state exactly, whatever was there
        // before.
        gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_1B, false, 0);
        gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_2B, false, 0);
        gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_3B, false, 0);

        switch (state)
        {
            case BaseRunnerState.None:
                break;
            case BaseRunnerState.Base1B:
                gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_1B, true, CheckRunnerSlotIndex(-1));
                break;
            case BaseRunnerState.Base2B:
                gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_2B, true, CheckRunnerSlotIndex(-1));
                break;
            case BaseRunnerState.Base3B:
                gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_3B, true, CheckRunnerSlotIndex(-1));
                break;
            case BaseRunnerState.Base1B2B:                
                // The lead runner takes the slot furthest back: with current order 4, the 2B
                // runner gets slot 2 and the 1B runner gets slot 3.
                gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_2B, true, CheckRunnerSlotIndex(-2));
                gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_1B, true, CheckRunnerSlotIndex(-1));
                break;
            case BaseRunnerState.Base2B3B:
                gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_3B, true, CheckRunnerSlotIndex(-2));
                gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_2B, true, CheckRunnerSlotIndex(-1));
                break;
            case BaseRunnerState.Base1B3B:
                gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_3B, true, CheckRunnerSlotIndex(-2));
                gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_1B, true, CheckRunnerSlotIndex(-1));
                break;
            case BaseRunnerState.BaseFull:
                // With current order 1, 3B gets 9+1-3 = 7, 2B gets 8 and 1B gets 0, wrapping
                // around the nine-slot lineup.
                gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_3B, true, CheckRunnerSlotIndex(-3));
                gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_2B, true, CheckRunnerSlotIndex(-2));
                gameMgr.playerMgr.runnerMgr.ActiveRunner(E_PLAYER_POSITION.ePP_RUNNER_1B, true, CheckRunnerSlotIndex(-1));
                break;
        }
    }

    public int CheckRunnerSlotIndex(int nCheck)
    {
        // ActiveRunner passes offsets from -1 to -3, meaning one to three places before the
        // current batter.
        int battingOrderIndex = gameMgr.attackTeam.curBattingOrder;

        // Wrapping below zero adds the nine lineup slots, e.g. order 0 with -1 gives 8.
        if (battingOrderIndex + nCheck < 0)
            return 9 + battingOrderIndex + nCheck;
        else if (battingOrderIndex + nCheck > 8)
            return  nCheck - 1;
        else
            return battingOrderIndex + nCheck;
    }
}
