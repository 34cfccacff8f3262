/*
 * Shows the season's pitcher rankings as a sortable table with two pages of eight columns each.
 * Apply sets the column tags for the current page, then rebuilds the rows from SeasonManager's
 * player ranking, which is refreshed on every rebuild. The base class owns the sort column, the
 * direction, the page flag and the user-team filter. If no column is set yet, ERA is used on the
 * first page and P_PStrikeOut on the second, both with sortLesser false. IsRequireInning chooses
 * the ranking query's second argument.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SeasonMainPitcherRecordUI : SeasonPlayerRecordListGroupUI
{
    public SeasonMainPitcherRecordUI() { }

    /// <summary>
    /// Reads the singleton on every access instead of holding a reference.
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
        // The title comes first because it may replace a None sortType, and the list query below
        // depends on that value.
        RefreshRecordTitle();
        RefreshRecordList();
        SetTitle(900307);
        SetDescLabel(911084);
    }

    protected override void RefreshRecordTitle()
    {
        if(!isNextRecord)
        {
            SetSortTag(0, UnitEnum.PlayerRecord.P_ERA,      Manage.Utility.GetString(900143));
            SetSortTag(1, UnitEnum.PlayerRecord.P_Game,     Manage.Utility.GetString(900146));
            SetSortTag(2, UnitEnum.PlayerRecord.P_Win,      Manage.Utility.GetString(900121));
            SetSortTag(3, UnitEnum.PlayerRecord.P_Lose,     Manage.Utility.GetString(900123));
            SetSortTag(4, UnitEnum.PlayerRecord.P_Save,     Manage.Utility.GetString(900124));
            SetSortTag(5, UnitEnum.PlayerRecord.P_Hold,     Manage.Utility.GetString(900147));
            SetSortTag(6, UnitEnum.PlayerRecord.P_Inning,   Manage.Utility.GetString(900133));
            SetSortTag(7, UnitEnum.PlayerRecord.P_WHIP,     Manage.Utility.GetString(900137));

            // Only an unset column falls back to ERA; a column chosen earlier is kept.
            if (sortType == UnitEnum.PlayerRecord.None)
            {
                sortType = UnitEnum.PlayerRecord.P_ERA;
                sortLesser = false;
            }
        }
        else
        {
            SetSortTag(0, UnitEnum.PlayerRecord.P_PStrikeOut,   Manage.Utility.GetString(900129));
            SetSortTag(1, UnitEnum.PlayerRecord.P_PHit,         Manage.Utility.GetString(900126));
            SetSortTag(2, UnitEnum.PlayerRecord.P_PHomerun,     Manage.Utility.GetString(900127));
            SetSortTag(3, UnitEnum.PlayerRecord.P_PRuns,        Manage.Utility.GetString(900128));
            SetSortTag(4, UnitEnum.PlayerRecord.P_Balls,        Manage.Utility.GetString(900110));
            SetSortTag(5, UnitEnum.PlayerRecord.P_CG,           Manage.Utility.GetString(900131));
            SetSortTag(6, UnitEnum.PlayerRecord.P_SHO,          Manage.Utility.GetString(900132));
            SetSortTag(7, UnitEnum.PlayerRecord.P_QS,           Manage.Utility.GetString(900139));

            // On the second page an unset column falls back to pitcher strikeouts.
            if (sortType == UnitEnum.PlayerRecord.None)
            {
                sortType = UnitEnum.PlayerRecord.P_PStrikeOut;
                sortLesser = false;
            }
        }

        SortList(sortType, sortLesser);
    }

    protected override void RefreshRecordList()
    {
        ClearRecords();

        seasonMgr.RefreshPlayerRecRanking();

        // The second argument is true only for the league-wide view with P_ERA or P_WHIP. Sorting
        // the league by P_ERA passes true; sorting by P_Win, or any sort in the user-team view,
        // passes false.
        List<PitcherRecord> orderPitRecords = seasonRecRanking.GetPitcherRecordRanking(sortType, !isUserTeam && IsRequireInning(sortType), true);

        // sortLesser reverses the order returned by the query, so false keeps the query's order.
        if (sortLesser)
            orderPitRecords.Reverse();

        // Ranks are consecutive over the rows shown. In the user-team view only the user's
        // pitchers are numbered: records from teams A (user), C, A become ranks 1 and 2.
        int rankingCount = 0;
        foreach (PitcherRecord pitcherRecord in orderPitRecords)
        {
            bool self = seasonMgr.IsUserTeam(pitcherRecord.teamID);
            if (!isUserTeam || self)
            {
                // The third argument is true here and false in the batter table.
                ApplyRecord(++rankingCount, pitcherRecord, true, self);
            }
        }

        RefreshUI();
    }

    /// <summary>
    /// Returns true for P_ERA and P_WHIP only. All other listed types return false, as does any
    /// type outside the switch.
    /// </summary>
    bool IsRequireInning(UnitEnum.PlayerRecord type)
    {
        switch(type)
        {
            case UnitEnum.PlayerRecord.P_ERA:       return true;
            case UnitEnum.PlayerRecord.P_PStrikeOut:return false;
            case UnitEnum.PlayerRecord.P_Game:      return false;
            case UnitEnum.PlayerRecord.P_Win:       return false;
            case UnitEnum.PlayerRecord.P_Lose:      return false;
            case UnitEnum.PlayerRecord.P_Hold:      return false;
            case UnitEnum.PlayerRecord.P_Save:      return false;
            case UnitEnum.PlayerRecord.P_Inning:    return false;
            case UnitEnum.PlayerRecord.P_WHIP:      return true;
            case UnitEnum.PlayerRecord.P_PHit:      return false;
            case UnitEnum.PlayerRecord.P_PHomerun:  return false;
            case UnitEnum.PlayerRecord.P_PRuns:     return false;
            case UnitEnum.PlayerRecord.P_Balls:     return false;
            case UnitEnum.PlayerRecord.P_BallD:     return false;
            case UnitEnum.PlayerRecord.P_CG:        return false;
            case UnitEnum.PlayerRecord.P_SHO:       return false;
            case UnitEnum.PlayerRecord.P_QS:        return false;
        }
        return false;
    }
    
    public void OnClickSoundChoice()
    {
    }
}
