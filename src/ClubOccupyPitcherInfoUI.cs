/*
 * Shows a team's pitcher records as a sortable table inside a versus-history record group. Apply
 * takes the pitcher list from a TeamRecord, writes eight column headers and passes the current
 * sort to the base SortList. RefreshRecordList rebuilds the rows by sorting the list with the
 * comparer for sortType, reversing it when sortLesser is set and adding each record with its
 * 1-based position. As an IState it shows itself and raises onEnterEvent on Enter, and hides on
 * Exit.
 */
using System;
using System.Collections.Generic;

public class ClubOccupyPitcherInfoUI : VersusHistoryRecordGroupUI, IState
{
    #region Event Handler
    public dgOnUIEvent onEnterEvent;
    #endregion

    #region Members
    /// <summary>
    /// Holds the same list object as the last TeamRecord given to Apply, so sorting and reversing
    /// here also reorder that record's list; a later Apply with no pitcher data leaves it
    /// unchanged.
    /// </summary>
    public List<PitcherRecord> records { get; private set; }
    #endregion

    #region Action From State
    public void Enter()
    {
        SetActive(true);

        if (null != onEnterEvent)
            onEnterEvent();
    }

    public void Execute()
    {
    }

    public void Exit()
    {
        SetActive(false);
    }
    #endregion

    #region Action
    public void Apply(TeamRecord teamRecord)
    {
        // The title is set even when there is no data, so an empty table still gets its heading.
        SetTitle(912101);

        // A null record or null list only refreshes the headers; records keeps whatever an earlier
        // Apply stored.
        if (null == teamRecord || null == teamRecord.pitcherRecords)
        {
            RefreshRecordTitle();
            return;
        }

        records = teamRecord.pitcherRecords;
        RefreshRecordTitle();
        RefreshRecordList();
    }

    protected override void RefreshRecordTitle()
    {
        // Slots 0 to 7 each pair a record type with its caption from the string table.
        SetSortTag(0, UnitEnum.PlayerRecord.P_ERA, Manage.Utility.GetString(900143));
        SetSortTag(1, UnitEnum.PlayerRecord.P_Game, Manage.Utility.GetString(900146));
        SetSortTag(2, UnitEnum.PlayerRecord.P_Win, Manage.Utility.GetString(900121));
        SetSortTag(3, UnitEnum.PlayerRecord.P_Lose, Manage.Utility.GetString(900123));
        SetSortTag(4, UnitEnum.PlayerRecord.P_Save, Manage.Utility.GetString(900124));
        SetSortTag(5, UnitEnum.PlayerRecord.P_Inning, Manage.Utility.GetString(900133));
        SetSortTag(6, UnitEnum.PlayerRecord.P_PStrikeOut, Manage.Utility.GetString(900129));
        SetSortTag(7, UnitEnum.PlayerRecord.P_WHIP, Manage.Utility.GetString(900137));

        // With no sort chosen yet, the table defaults to ERA with sortLesser false, which means no
        // reversal in RefreshRecordList.
        if (UnitEnum.PlayerRecord.P_None == sortType)
        {
            sortType = UnitEnum.PlayerRecord.P_ERA;
            sortLesser = false;
        }

        SortList(sortType, sortLesser);
    }

    protected override void RefreshRecordList()
    {
        // Rows are cleared before the null check, so a missing list gives an empty table rather
        // than stale rows.
        ClearRecords();

        if (null == records)
        {
            return;
        }

        SortRecordList();

        // Reversal runs after the comparer sort, so sortLesser flips whatever order the comparer
        // produced.
        if (sortLesser)
        {
            records.Reverse();
        }

        int order = 0;
        // order is incremented before use, so the first row is 1; three records get rows 1, 2 and
        // 3.
        foreach (PitcherRecord record in records)
        {
            ApplyRecord(++order, record, true);
        }

        RefreshUI();
    }

    /// <summary>
    /// Only sort types with a case here reorder the list; any other value, such as P_None, keeps
    /// the current order. List.Sort is not stable, so records that compare equal may swap places
    /// between refreshes.
    /// </summary>
    void SortRecordList()
    {
        switch (sortType)
        {
            case UnitEnum.PlayerRecord.P_Game: records.Sort(PitcherRecord.CompareByGame); break;
            case UnitEnum.PlayerRecord.P_Outs: records.Sort(PitcherRecord.CompareByOuts); break;
            case UnitEnum.PlayerRecord.P_Win: records.Sort(PitcherRecord.CompareByWin); break;
            case UnitEnum.PlayerRecord.P_Lose: records.Sort(PitcherRecord.CompareByLose); break;
            case UnitEnum.PlayerRecord.P_Hold: records.Sort(PitcherRecord.CompareByHold); break;
            case UnitEnum.PlayerRecord.P_Save: records.Sort(PitcherRecord.CompareBySave); break;
            case UnitEnum.PlayerRecord.P_OpponentBat: records.Sort(PitcherRecord.CompareByOpponentBat); break;
            case UnitEnum.PlayerRecord.P_SacrificeHit: records.Sort(PitcherRecord.CompareBySacrificeHit); break;
            case UnitEnum.PlayerRecord.P_PHit: records.Sort(PitcherRecord.CompareByPHit); break;
            case UnitEnum.PlayerRecord.P_PHomerun: records.Sort(PitcherRecord.CompareByPHomerun); break;
            case UnitEnum.PlayerRecord.P_PRuns: records.Sort(PitcherRecord.CompareByPRuns); break;
            case UnitEnum.PlayerRecord.P_PStrikeOut: records.Sort(PitcherRecord.CompareByPStrikeOut); break;
            case UnitEnum.PlayerRecord.P_Balls: records.Sort(PitcherRecord.CompareByBalls); break;
            case UnitEnum.PlayerRecord.P_BallD: records.Sort(PitcherRecord.CompareByBallD); break;
            case UnitEnum.PlayerRecord.P_QS: records.Sort(PitcherRecord.CompareByQS); break;
            case UnitEnum.PlayerRecord.P_CG: records.Sort(PitcherRecord.CompareByCG); break;
            case UnitEnum.PlayerRecord.P_SHO: records.Sort(PitcherRecord.CompareBySHO); break;
            case UnitEnum.PlayerRecord.P_Inning: records.Sort(PitcherRecord.CompareByInning); break;
            case UnitEnum.PlayerRecord.P_BSD: records.Sort(PitcherRecord.CompareByBSD); break;
            case UnitEnum.PlayerRecord.P_ERA: records.Sort(PitcherRecord.CompareByERA); break;
            case UnitEnum.PlayerRecord.P_OBA: records.Sort(PitcherRecord.CompareByOBA); break;
            case UnitEnum.PlayerRecord.P_WHIP: records.Sort(PitcherRecord.CompareByWHIP); break;
        }
    }

    #endregion

    #region Event
    public void OnClickSoundChoice()
    {
    }
    #endregion
}
