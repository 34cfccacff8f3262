/*
 * Shows the season's batter rankings as a sortable table with two pages of eight columns each.
 * Apply sets the column tags for the current page, then rebuilds the rows from SeasonManager's
 * player ranking, which is refreshed on every rebuild. The sort column, the sort direction, the
 * page flag and the user-team filter are fields of the base class. When no sort column is set, the
 * page's first column is used, with sortLesser false. IsRequireBats decides which columns send
 * true as the ranking query's second argument.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SeasonMainBatterRecordUI : SeasonPlayerRecordListGroupUI
{
    public SeasonMainBatterRecordUI() { }

    /// <summary>
    /// Reads the singleton on every access, so no manager reference is kept between calls.
    /// </summary>
    protected SeasonManager seasonMgr
    {
        get
        {
            return Singleton<SeasonManager>.Inst;
        }
    }

    protected Season.PlayerRecRanking seasonRecRanking
    {
        get
        {
            return seasonMgr.playerRecRanking;
        }
    }

    public void Apply(TeamRecord teamRecord)
    {
        // The title runs first so that a None sortType gets its page default before
        // RefreshRecordList queries the ranking with it.
        RefreshRecordTitle();
        RefreshRecordList();
        SetTitle(900308);
        SetDescLabel(911085);
    }

    protected override void RefreshRecordTitle()
    {
        if(!isNextRecord)
        {
            SetSortTag(0, UnitEnum.PlayerRecord.B_AVG,          Manage.Utility.GetString(900115));
            SetSortTag(1, UnitEnum.PlayerRecord.B_Game,         Manage.Utility.GetString(900146));
            SetSortTag(2, UnitEnum.PlayerRecord.B_Bat,          Manage.Utility.GetString(900101));
            SetSortTag(3, UnitEnum.PlayerRecord.B_AB,           Manage.Utility.GetString(900113));
            SetSortTag(4, UnitEnum.PlayerRecord.B_HIT,          Manage.Utility.GetString(900114));
            SetSortTag(5, UnitEnum.PlayerRecord.B_Hit2,         Manage.Utility.GetString(900140));
            SetSortTag(6, UnitEnum.PlayerRecord.B_Hit3,         Manage.Utility.GetString(900141));
            SetSortTag(7, UnitEnum.PlayerRecord.B_Homerun,      Manage.Utility.GetString(900106));

            // Only an unset column falls back to batting average; a column set earlier is kept as
            // it is.
            if (sortType == UnitEnum.PlayerRecord.None)
            {
                sortType = UnitEnum.PlayerRecord.B_AVG;
                sortLesser = false;
            }
        }
        else
        {
            SetSortTag(0, UnitEnum.PlayerRecord.B_RBI,          Manage.Utility.GetString(900107));
            SetSortTag(1, UnitEnum.PlayerRecord.B_Runs,         Manage.Utility.GetString(900108));
            SetSortTag(2, UnitEnum.PlayerRecord.B_StealSuccess, Manage.Utility.GetString(900112));
            SetSortTag(3, UnitEnum.PlayerRecord.B_Balls,        Manage.Utility.GetString(900110));
            SetSortTag(4, UnitEnum.PlayerRecord.B_StrikeOut,    Manage.Utility.GetString(900109));
            SetSortTag(5, UnitEnum.PlayerRecord.B_SLG,          Manage.Utility.GetString(900117));
            SetSortTag(6, UnitEnum.PlayerRecord.B_OBP,          Manage.Utility.GetString(900116));
            SetSortTag(7, UnitEnum.PlayerRecord.B_OPS,          Manage.Utility.GetString(900118));

            if (sortType == UnitEnum.PlayerRecord.None)
            {
                sortType = UnitEnum.PlayerRecord.B_RBI;
                sortLesser = false;
            }
        }

        SortList(sortType, sortLesser);
    }
    
    protected override void RefreshRecordList()
    {
        ClearRecords();

        seasonMgr.RefreshPlayerRecRanking();

        // The second argument is true only in the league-wide view (isUserTeam false) and for a
        // rate column. Sorting the league by B_AVG passes true, while the user-team view, or a
        // count column such as B_HIT, passes false.
        List<BatterRecord> orderdRecords = seasonRecRanking.GetBatterRecordRanking(sortType, !isUserTeam && IsRequireBats(sortType), true);

        // sortLesser reverses the list the ranking returned, so the query's own order is the one
        // shown when sortLesser is false.
        if (sortLesser)
            orderdRecords.Reverse();

        // Ranks count only the rows that are shown. With isUserTeam set and records from teams A
        // (user), B, A, the two A rows get ranks 1 and 2, not 1 and 3.
        int rankingCount = 0;
        foreach (BatterRecord record in orderdRecords)
        {
            // self marks the user's own players even in the league-wide view, and it goes to
            // ApplyRecord with each row.
            bool self = seasonMgr.IsUserTeam(record.teamID);
            if (!isUserTeam || self)
            {
                ApplyRecord(++rankingCount, record, false, self);
            }
        }
        RefreshUI();
    }
    
    /// <summary>
    /// Returns true for the four rate columns B_AVG, B_OPS, B_OBP and B_SLG. Every other listed
    /// type returns false, and so does any type not listed, such as B_Game.
    /// </summary>
    bool IsRequireBats(UnitEnum.PlayerRecord type)
    {
        switch(type)
        {
            case UnitEnum.PlayerRecord.B_AVG:       return true;
            case UnitEnum.PlayerRecord.B_HIT:       return false;
            case UnitEnum.PlayerRecord.B_Hit2:      return false;
            case UnitEnum.PlayerRecord.B_Hit3:      return false;
            case UnitEnum.PlayerRecord.B_Homerun:   return false;
            case UnitEnum.PlayerRecord.B_RBI:       return false;
            case UnitEnum.PlayerRecord.B_Runs:      return false;
            case UnitEnum.PlayerRecord.B_StealSuccess:  return false;
            case UnitEnum.PlayerRecord.B_OPS:       return true;
            case UnitEnum.PlayerRecord.B_Balls:     return false;
            case UnitEnum.PlayerRecord.B_BallD:     return false;
            case UnitEnum.PlayerRecord.B_OBP:       return true;
            case UnitEnum.PlayerRecord.B_SLG:       return true;
            case UnitEnum.PlayerRecord.B_Bat:       return false;
            case UnitEnum.PlayerRecord.B_AB:        return false;
            case UnitEnum.PlayerRecord.B_StrikeOut: return false;
        }
        return false;
    }
    
    public void OnClickSoundChoice()
    {
    }
}
