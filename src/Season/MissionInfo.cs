/*
 * Pairs mission table data with players: MissionInfo gathers the players credited with one
 * mission, MissionClear records one player clearing one mission, and each type has a comparer for
 * List.Sort. The uID and group properties read 0 when data is null.
 */
using System.Collections.Generic;

namespace Season {
public class MissionInfo
{
    public MissionInfo(SeasonMissionData data)
    {
        this.data = data;
        players = new List<PlayerBase>();
    }

    public SeasonMissionData data { get; private set; }
    public List<PlayerBase> players { get; private set; }

    public int uID { get { return data != null ? data.uID : 0; } }
    public int group { get { return data != null ? data.group : 0; } }

    public void AddPlayer(PlayerBase player)
    {
        if (player != null)
            players.Add(player);
    }

    /// <summary>
    /// Orders by group, then target, then record, then order, each ascending; equal on all four
    /// returns 0, and List.Sort does not keep the order of such ties.
    /// </summary>
    public static int Compare(MissionInfo left, MissionInfo right)
    {
        var x = left.data;
        var y = right.data;
        if (x.group != y.group)
            return (x.group <= y.group ? -1 : 1);
        if (x.target != y.target)
            return (x.target <= y.target ? -1 : 1);
        if (x.record != y.record)
            return (x.record <= y.record ? -1 : 1);
        if (x.order != y.order)
            return (x.order <= y.order ? -1 : 1);

        return 0;
    }
}

public class MissionClear
{
    public MissionClear(SeasonMissionData data, PlayerBase player)
    {
        this.data = data;
        this.player = player;
    }

    public SeasonMissionData data { get; private set; }
    public PlayerBase player { get; private set; }

    public int uID { get { return data != null ? data.uID : 0; } }
    public int group { get { return data != null ? data.group : 0; } }

    /// <summary>
    /// Sorts by descending uID, so clears of the same mission end up next to each other, which
    /// ApplyMissionInfo relies on.
    /// </summary>
    public static int Compare(MissionClear left, MissionClear right)
    {
        if (left.uID < right.uID)
            return 1;
        if (left.uID > right.uID)
            return -1;

        return 0;
    }
}
}
