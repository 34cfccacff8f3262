/*
 * Holds one roster's lineup, assembled step by step. The constructor fixes the roster and team
 * number and allocates 15 batter and 11 pitcher slots, the setters fill in name, decks and
 * uniform, and SetPlayer drops each player into its own slot.
 */
using UnityEngine;

public class TeamLineupInfo : ILineupInfo
{
    public TeamLineupInfo(int _roster, int _teamNo)
    {
        roster = _roster;
        teamNo = _teamNo;
        batterLineup = new PlayerBase[15];
        pitcherLineup = new PlayerBase[11];
    }

    public int roster { get; private set; }

    public int teamNo { get; private set; }
    public string teamName { get; private set; }

    public TeamDeck.IDs teamDeckIDs { get; private set; }
    public int teamUniformID { get; private set; }

    public PlayerBase[] batterLineup { get; private set; }

    public PlayerBase[] pitcherLineup { get; private set; }

    public void SetTeamName(string _teamName) { teamName = _teamName; }

    public void SetTeamDecks(TeamDeck.IDs _tDeckIDs) { teamDeckIDs = _tDeckIDs; }

    public void SetTeamUniform(int _tUniformID) { teamUniformID = _tUniformID; }

    public void SetPlayer(PlayerBase player)
    {
        PlayerBase[] targetLineup = ((true == player.IsPitcher()) ? pitcherLineup : batterLineup);
        int index = (true == player.IsPitcher() ? player.pitcherIndex : player.batterIndex);
        // The slot is the player's own pitcherIndex or batterIndex. An index outside the array,
        // such as pitcherIndex 11, is logged and pauses the editor instead, while an in-range
        // index replaces any player already there.
        if (0 <= index && index < targetLineup.Length)
        {
            targetLineup[index] = player;
        }
        else
        {
            Debug.LogErrorFormat("player({0}) lineup({1}) error", player.playerID, index);
            Debug.Break();
        }
    }
}
