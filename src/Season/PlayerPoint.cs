/*
 * Scores a player for award ranking: each factory fills point, a qualification flag, a user-team
 * flag and the record, and Compare orders players by those. Season factories take the point and
 * qualification from Utility by role, per-game factories take the point from the game MVP table
 * and always qualify, and the NonPoint factories build unqualified entries with new records and a
 * random negative point. MixGamePlayPoint adds one score into another.
 */
using UnityEngine;

namespace Season {
public class PlayerPoint
{
    public PlayerPoint()
    {
    }

    public int point { get; private set; }
    public bool satisfy { get; private set; }
    public bool userTeam { get; private set; }
    public IRecord record { get; private set; }
    public int teamID { get { return (record != null ? record.teamID : 0); } }

    /// <summary>
    /// Orders qualified players first, then higher point, then user team first, then lower teamID;
    /// two qualified non-user players on 80 from teams 3 and 5 sort team 3 first. Equal on all four
    /// returns 0, and List.Sort may then reorder them.
    /// </summary>
    public static int Compare(PlayerPoint left, PlayerPoint right)
    {
        if (left.satisfy != right.satisfy)
            return (right.satisfy == false ? -1 : 1);

        if (left.point < right.point)
            return 1;
        if (left.point > right.point)
            return -1;

        if (left.userTeam != right.userTeam)
            return (right.userTeam == false ? -1 : 1);

        if( left.teamID > right.teamID )
            return 1;
        if ( left.teamID < right.teamID )
            return -1;

        return 0;
    }

    //=============================================================================================
    // 'static functions'
    //=============================================================================================
    public static PlayerPoint GetFielderPoint(IRecord record, int gameCount, bool userTeam)
    {
        var ptr = new PlayerPoint();
        ptr.point = Utility.GetFielderAwardPoint(record);
        ptr.satisfy = Utility.IsRegulationsBats(record, gameCount);
        ptr.userTeam = userTeam;
        ptr.record = record;
        return ptr;
    }

    public static PlayerPoint GetStarterPoint(IRecord record, int gameCount, bool userTeam)
    {
        var ptr = new PlayerPoint();
        ptr.point = Utility.GetStarterAwardPoint(record);
        ptr.satisfy = Utility.IsRegulationsInning(record, gameCount);
        ptr.userTeam = userTeam;
        ptr.record = record;
        return ptr;
    }

    public static PlayerPoint GetRelieferPoint(IRecord record, int gameCount, bool userTeam)
    {
        var ptr = new PlayerPoint();
        ptr.point = Utility.GetRelieferAwardPoint(record);
        ptr.satisfy = Utility.IsRegulationsInning(record, gameCount);
        ptr.userTeam = userTeam;
        ptr.record = record;
        return ptr;
    }

    public static PlayerPoint GetGamePlayPoint(BatterRecord record, bool userTeam)
    {
        var ptr = new PlayerPoint();
        ptr.point = SeasonGameMvpPointTBL.GetGamePlayPoint(record);
        ptr.satisfy = true;
        ptr.userTeam = userTeam;
        ptr.record = record;
        return ptr;
    }

    public static PlayerPoint GetGamePlayPoint(PitcherRecord record, bool userTeam)
    {
        var ptr = new PlayerPoint();
        ptr.point = SeasonGameMvpPointTBL.GetGamePlayPoint(record);
        ptr.satisfy = true;
        ptr.userTeam = userTeam;
        ptr.record = record;
        return ptr;
    }

    public static PlayerPoint GetBatterNonPoint(int teamID, int playerID, bool userTeam)
    {
        var ptr = new PlayerPoint();
        // Integer Random.Range excludes the upper bound, so the point lies from -100 to -2, below
        // any nonnegative score and varying the order among these entries.
        ptr.point = Random.Range(-100, -1);
        ptr.satisfy = false;
        ptr.userTeam = userTeam;
        // With satisfy false, these entries sort behind every qualified player whatever their
        // point.
        ptr.record = new BatterRecord(playerID, playerID, teamID);
        return ptr;
    }

    public static PlayerPoint GetPitcherNonPoint(int teamID, int playerID, bool userTeam)
    {
        var ptr = new PlayerPoint();
        ptr.point = Random.Range(-100, -1);
        ptr.satisfy = false;
        ptr.userTeam = userTeam;
        ptr.record = new PitcherRecord(playerID, playerID, teamID);
        return ptr;
    }

    public static PlayerPoint MixGamePlayPoint(PlayerPoint ptr1, PlayerPoint ptr2)
    {
        // Changes and returns ptr1 itself; ptr1 keeps its own record and flags, and ptr2 is left
        // unchanged.
        ptr1.point += ptr2.point;
        return ptr1;
    }
}
}
