/*
 * Builds one MissionInfo per mission table entry and attaches the players from recorded clears.
 * Calls go in order: BuildMissionInfo creates the sorted info list and drops pending clears,
 * NewMissionClear opens a clear list, AddMissionClear fills it, and ApplyMissionInfo sorts the
 * clears, hands each player to its mission and discards the clear list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season {
public class MissionManager
{
    public MissionManager()
    {
        lstInfo = null;
        lstClear = null;
    }

    public List<MissionInfo> lstInfo { get; private set; }
    public List<MissionClear> lstClear { get; private set; }

    public bool isValid { get { return (lstInfo != null); } }

    public void Clear()
    {
        lstInfo = null;
        lstClear = null;
    }

    public void NewMissionClear(int capacity)
    {
        // With a capacity of zero or less no list exists, so AddMissionClear has nothing to add to
        // until a positive capacity is given.
        lstClear = (0 < capacity) ? new List<MissionClear>(capacity) : null;
    }

    public bool AddMissionClear(int uID, PlayerBase player)
    {
        // An unknown uID returns false and adds nothing.
        var raw = SeasonMissionTBL.GetData(uID);
        if (raw == null)
        {
            return false;
        }

        lstClear.Add(new MissionClear(raw, player));
        return true;
    }

    public bool BuildMissionInfo()
    {
        var raws = SeasonMissionTBL.GetDataList();
        // Capacity is at least 1, even for an empty table.
        lstInfo = new List<MissionInfo>(Mathf.Max(1, raws.Count));
        lstClear = null;

        foreach (var raw in raws)
        {
            lstInfo.Add(new MissionInfo(raw.Value));
        }

        if (1 < lstInfo.Count)
        {
            lstInfo.Sort(MissionInfo.Compare);
        }

        return (0 < lstInfo.Count);
    }

    public bool ApplyMissionInfo()
    {
        if (isValid == false)
        {
            return false;
        }

        if (lstClear == null)
        {
            return false;
        }

        if (1 < lstClear.Count)
        {
            lstClear.Sort(MissionClear.Compare);
        }

        var curr = (MissionInfo)null;
        foreach (var clear in lstClear)
        {
            if (clear.player == null)
                continue;

            // Because clears are sorted by uID, a search runs only when the uID changes; three
            // clears of one mission cost one lookup.
            if (curr == null || curr.uID != clear.uID)
            {
                curr = GetMissionInfo(clear.uID);
            }

            // Clears whose uID has no matching MissionInfo are skipped.
            if (curr != null)
                curr.AddPlayer(clear.player);
        }

        // With the list gone, a second call returns false until NewMissionClear runs again.
        lstClear = null;

        return true;
    }

    public MissionInfo GetMissionInfo(int uID)
    {
        for (int index = 0; index < lstInfo.Count; index++)
        {
            if (lstInfo[index].uID == uID)
                return lstInfo[index];
        }

        return null;
    }
}
}
