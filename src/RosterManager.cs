/*
 * Singleton front for a RosterList. Lookups by roster number go through FindRoster and are
 * forwarded to the Roster found, returning null when no roster has that number. Initialize and
 * Destroy both clean up the whole list. GetLineupPlayer merges a roster's pitchers and batters
 * into one list.
 */
using System.Collections.Generic;
using UnityEngine;

public class RosterManager : Singleton<RosterManager>
{
    private RosterList rosters = new RosterList(2);

    public int rosterCount
    { get { return rosters.rosterCount; } }
    /// <summary>
    /// Valid only while at least one roster exists.
    /// </summary>
    public bool isValid
    { get { return 0 < rosterCount; } }

    public Roster this[int index]
    { get { return rosters[index]; } }

    public bool Initialize()
    {
        // Clears any rosters left from before, so each Initialize starts empty; it always reports
        // success.
        rosters.Cleanup();
        return true;
    }

    public void Destroy()
    {
        rosters.Cleanup();
    }

    public bool IsValidRoster(int rosterNo)
    {
        return rosters.IsValidRoster(rosterNo);
    }

    public Roster BuildRoster(int rosterNo)
    {
        return rosters.BuildRoster(rosterNo);
    }

    public Roster FindRoster(int rosterNo)
    {
        return rosters.FindRoster(rosterNo);
    }

    /// <summary>
    /// isRotation is passed on unchanged; what happens past the last roster is decided by
    /// RosterList.NextRoster.
    /// </summary>
    public Roster NextRoster(int rosterNo, bool isRotation = true)
    {
        return rosters.NextRoster(rosterNo, isRotation);
    }

    /// <summary>
    /// Lineup find pitcher
    /// </summary>
    public PlayerBase GetLineupPitcher(int rosterNo, int uID)
    {
        Roster roster = FindRoster(rosterNo);
        return roster != null ? roster.GetLineupPitcher(uID) : null;
    }

    /// <summary>
    /// Lineup find batter
    /// </summary>
    public PlayerBase GetLineupBatter(int rosterNo, int uID)
    {
        Roster roster = FindRoster(rosterNo);
        return roster != null ? roster.GetLineupBatter(uID) : null;
    }

    public PlayerBase GetLineupBatter(int rosterNo, int uID, int starter)
    {
        Roster roster = FindRoster(rosterNo);
        return roster != null ? roster.GetLineupBatter(uID, starter) : null;
    }

    /// <summary>
    /// Idex로 Lineup find pitcher
    /// </summary>
    public PlayerBase GetLineupPitcherByIndex(int rosterNo, int index)
    {
        Roster roster = FindRoster(rosterNo);
        return roster != null ? roster.GetLineupPitcherByIndex(index) : null;
    }

    /// <summary>
    /// Idex로 Lineup find batter
    /// </summary>
    public PlayerBase GetLineupBatterByIndex(int rosterNo, int index)
    {
        Roster roster = FindRoster(rosterNo);
        return roster != null ? roster.GetLineupBatterByIndex(index) : null;
    }

    public PlayerBase GetLineupBatterByIndex(int rosterNo, int index, int starter)
    {
        Roster roster = FindRoster(rosterNo);
        return roster != null ? roster.GetLineupBatterByIndex(index, starter) : null;
    }

    /// <summary>
    /// 출전 명단에 선택된 선수 리스트 받아 오기 
    /// </summary>
    public List<PlayerBase> GetLineupPitchers(int rosterNo)
    {
        Roster roster = FindRoster(rosterNo);
        return roster != null ? roster.GetLineupPitchers() : null;
    }

    /// <summary>
    /// 출전 명단에 선택된 야수(batter) list를 가질 알고리즘 
    /// </summary>
    public List<PlayerBase> GetLineupBatters(int rosterNo)
    {
        Roster roster = FindRoster(rosterNo);
        return roster != null ? roster.GetLineupBatters() : null;
    }

    public List<PlayerBase> GetLineupBatters(int rosterNo, int starter)
    {
        Roster roster = FindRoster(rosterNo);
        return roster != null ? roster.GetLineupBatters(starter) : null;
    }

    /// <summary>
    /// Always returns a list, never null: pitchers come first, then batters, and a missing roster
    /// gives an empty list. Pitchers and batters are each fetched through their own FindRoster
    /// call.
    /// </summary>
    public List<PlayerBase> GetLineupPlayer(int rosterNo)
    {
        List<PlayerBase> players = new List<PlayerBase>();
        List<PlayerBase> pitchers = GetLineupPitchers(rosterNo);
        List<PlayerBase> batters = GetLineupBatters(rosterNo);

        // The null check sits in the loop condition, so a null list just skips its loop.
        for (int i = 0; null != pitchers && i < pitchers.Count; ++i)
        {
            players.Add(pitchers[i]);
        }
        for (int i = 0; null != batters && i < batters.Count; ++i)
        {
            players.Add(batters[i]);
        }

        return players;
    }
}
