/*
 * Keeps an ordered list of Mission objects and fans each game-level call out to every mission in
 * list order. Update asks each mission to evaluate its terms, Control lets each mission apply its
 * settings, and Doing and Break start or stop all missions together. The missions themselves
 * ignore these calls unless they are in the Doing state, so starting them with Doing comes before
 * any checks take effect. IsAllClear and ClearCount then read the resulting mission states.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
public class GameMission
{
    /// <summary>
    /// Missions are searched by uID with a linear scan, so the first entry with a given uID is the
    /// one found or removed.
    /// </summary>
    public List<Mission> missions { get; private set; }
    public bool isContinue { get; private set; }

    public int missionCount { get { return missions.Count; } }

    /// <summary>
    /// capacity only presizes the list; more missions than this can still be added.
    /// </summary>
    public GameMission(int capacity = 4)
    {
        missions = new List<Mission>(capacity);
        isContinue = false;
    }

    //  찾아서 없으면 null
    public Mission Find(int uID)
    {
        // Returns the first mission whose uID matches, or null when none does.
        for (int i = 0; i < missions.Count; ++i)
        {
            Mission mission = missions[i];

            if (mission.uID == uID)
                return mission;
        }

        return null;
    }

    public void Add(Mission mission)
    {
        if (mission == null)
            return;

        missions.Add(mission);
    }

    //  uID == -1 때는 리스트내 모든 미션 삭제
    public bool Remove(int uID = -1)
    {
        // -1 acts as a wildcard: the whole list is cleared and true is returned, even when the
        // list was already empty.
        if (uID == -1)
        {
            missions.Clear();
            return true;
        }

        // Only the first mission with this uID is removed; false means no mission had it.
        Mission mission = Find(uID);
        if (mission == null)
            return false;

        missions.Remove(mission);
        return true;
    }

    /// <summary>
    /// Each mission evaluates its terms only while it is Doing, so missions that are ready, cleared
    /// or broken are left unchanged.
    /// </summary>
    public void Update(GameManager gMgr)
    {
        for (int i = 0; i < missions.Count; ++i)
        {
            Mission mission = missions[i];
            mission.Checking(gMgr);
        }
    }

    /// <summary>
    /// Each mission runs its controls only if it has controls and is Doing.
    /// </summary>
    public void Control(GameManager gMgr)
    {
        for (int i = 0; i < missions.Count; ++i)
        {
            Mission mission = missions[i];
            mission.Setting(gMgr);
        }
    }

    public void Doing()
    {
        for (int i = 0; i < missions.Count; ++i)
        {
            missions[i].Doing();
        }
    }

    public void Break()
    {
        for (int i = 0; i < missions.Count; ++i)
        {
            missions[i].Breaking();
        }
    }

    public void Continue()
    {
        isContinue = true;
    }

    /// <summary>
    /// Missions still in Ready are skipped, so an empty list or a list of only Ready missions
    /// counts as all clear; a Doing or Break mission makes it false.
    /// </summary>
    public bool IsAllClear()
    {
        for (int i = 0; i < missions.Count; ++i)
        {
            if (missions[i].isReady) continue;

            if (!missions[i].isClear)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Counts only missions in the Clear state; Ready, Doing and Break missions add nothing.
    /// </summary>
    public int ClearCount()
    {
        int clearCount = 0;

        for (int i = 0; i < missions.Count; ++i)
        {
            if (missions[i].isClear)
                ++clearCount;
        }

        return clearCount;
    }
}
}
