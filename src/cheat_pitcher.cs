/*
 * Keeps pitch override settings and forces substitutions on the AI side. ChangePitcher swaps the
 * defending AI's current pitcher for the one at nIndex, then, if the attacking side is AI, swaps
 * in a batter chosen by aiPlayerFunc. Each swap runs the change manager's Start, Change and
 * ChangeComplete in that order. Outside network games it also sends the change and pauses the
 * game.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;

public class cheat_pitcher : cheatBase
{
	public bool pitchReleaseAccept = false;
	public PitchRelease pitchRelease = PitchRelease.Normal;
	public int pitchID = 0;
	public BaseType holdBase = BaseType.Max;
	public float aimPow = 0.5f;

    public void ChangePitcher(int nIndex)
    {
        if (gameMgr.defenseTeam.isAI)
        {
            int nChangeIndex = nIndex;
            // -1 means no change for this side.
            if (nChangeIndex != -1)
            {
                gameMgr.changeMgr.Start(false);
                // Change takes the incoming player's ID first and the outgoing player's ID second.
                gameMgr.changeMgr.Change(gameMgr.defenseTeam.pitchers[nChangeIndex].playerID, gameMgr.defenseTeam.pitcher.playerID);

                List<ChangeData> outList = null;
                // A failed commit returns at once, which also skips the attacking-side check
                // below.
                if (!gameMgr.changeMgr.ChangeComplete(out outList))
                    return;
                if (!gameMgr.isNetworkGame)
                {
                    GameKeeper.OnSend_INGAME_PLAYER_CHANGE(gameMgr.awayTeam == gameMgr.defenseTeam, outList);
                    gameMgr.SetGameState(StateType.Pause, false);
                }
            }
        }

        if (gameMgr.attackTeam.isAI)
        {
            int nChangeIndex = gameMgr.aiPlayerFunc.CheckBatterChange();
            if (nChangeIndex != -1)
            {
                gameMgr.changeMgr.Start(true);
                gameMgr.changeMgr.Change(gameMgr.attackTeam.batters[nChangeIndex].playerID, gameMgr.attackTeam.curBatter.playerID);
                List<ChangeData> outList = null;
                if (!gameMgr.changeMgr.ChangeComplete(out outList))
                    return;
                if (!gameMgr.isNetworkGame)
                {
                    GameKeeper.OnSend_INGAME_PLAYER_CHANGE(gameMgr.awayTeam == gameMgr.attackTeam, outList);
                    gameMgr.SetGameState(StateType.Pause, false);
                }
            }
        }
    }
}
