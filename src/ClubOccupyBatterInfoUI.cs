/*
 * Fills a sortable batter table for one team, and Enter and Exit show or hide the panel as a
 * state. Apply stores the team's batter list, sets the header columns and rebuilds the rows. Row
 * order comes from the inherited sortType and sortLesser: RefreshRecordList sorts with the
 * comparer that matches sortType, reverses the result when sortLesser is set, then writes numbered
 * rows.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

using UnitEnum;


/// <summary>
/// 구단 점령전 방송에서 쓰이는 타자 정보 UI.
/// </summary>
public class ClubOccupyBatterInfoUI : VersusHistoryRecordGroupUI, IState
{
    /// <summary>
    /// Optional callback that Enter runs right after the panel is activated; when it is null,
    /// nothing extra happens.
    /// </summary>
    public dgOnUIEvent onEnterEvent;

    /// <summary>
    /// 타자 기록 리스트
    /// </summary>
    public List<BatterRecord> records { get; private set; }

    
    /// <summary>
    /// 다른 타자 정보로 갱신.
    /// </summary>
    public void Apply( TeamRecord teamRecord )
    {
        SetTitle( 912102 );// 타자 정보

        // With no team or no batter list, only the headers are refreshed and records keeps
        // whatever it held before, so no rows are rebuilt.
        if ( teamRecord == null || teamRecord.batterRecords == null )
        {
            RefreshRecordTitle();
            return;
        }

        // This stores the list reference, not a copy, so later Sort and Reverse calls reorder
        // teamRecord.batterRecords itself.
        records = teamRecord.batterRecords;
        RefreshRecordTitle();
        RefreshRecordList();
    }


    /// <summary>
    /// 타자 기록 표항목 갱신
    /// </summary>
    protected override void RefreshRecordTitle()
    {
        // Slots 0 to 7 pair each header column with a record field and its label text.
        SetSortTag( 0, PlayerRecord.B_AVG, Manage.Utility.GetString( 900115 ) );        // Average
        SetSortTag( 1, PlayerRecord.B_HIT, Manage.Utility.GetString( 900114 ) );        // hit
        SetSortTag( 2, PlayerRecord.B_Homerun, Manage.Utility.GetString( 900106 ) );    // hr
        SetSortTag( 3, PlayerRecord.B_RBI, Manage.Utility.GetString( 900107 ) );        // rbi
        SetSortTag( 4, PlayerRecord.B_Runs, Manage.Utility.GetString( 900108 ) );       // run
        SetSortTag( 5, PlayerRecord.B_StealSuccess, Manage.Utility.GetString( 900112 ) );   // Stolen
        SetSortTag( 6, PlayerRecord.B_SLG, Manage.Utility.GetString( 900117 ) );        // SLG
        SetSortTag( 7, PlayerRecord.B_OBP, Manage.Utility.GetString( 900116 ) );        // OBP

        // Games played has no column among these eight tags, so that sort key is replaced by
        // batting average with sortLesser cleared.
        if ( sortType == PlayerRecord.B_Game )
        {
            sortType = PlayerRecord.B_AVG;
            sortLesser = false;
        }

        SortList( sortType, sortLesser );
    }


    /// <summary>
    /// 접근
    /// </summary>
    public void Enter()
    {
        // The panel is shown before onEnterEvent fires, so the callback sees it active.
        SetActive( true );

        if ( onEnterEvent != null )
            onEnterEvent();
    }


    /// <summary>
    /// 매 프레임 실행
    /// </summary>
    public void Execute()
    {

    }


    /// <summary>
    /// Only visibility changes here, so records and the sort settings are kept for the next Enter.
    /// </summary>
    public void Exit()
    {
        SetActive( false );
    }
    /// <summary>
    /// 타자 기록 항목에 들어갈 문자열 갱신
    /// 실제 슬롯들에 대한 갱신을 수행한다.
    /// </summary>
    protected override void RefreshRecordList()
    {
        // Slots are cleared before the null check, so a missing list leaves an empty table instead
        // of rows from an earlier team.
        ClearRecords();
        if ( records == null )
            return;

        SortRecordList();

        // Reversing the comparer's order gives the opposite direction; it changes the shared list
        // in place, which is why each refresh sorts again first.
        if ( sortLesser )
            records.Reverse();

        // Rows are numbered from 1: with three records, ApplyRecord receives 1, 2 and 3 in sorted
        // order.
        int index = 0;
        foreach ( var record in records )
        {
            ApplyRecord( ++index, record );
        }

        RefreshUI();
    }


    /// <summary>
    /// 기록 정렬
    /// </summary>
    private void SortRecordList()
    {
        // Each batter sort key maps to its matching comparer; any other value falls to default and
        // leaves the current order, which the sortLesser step may still reverse.
        switch ( sortType )
        {
            case UnitEnum.PlayerRecord.B_Game:
                records.Sort( BatterRecord.CompareByGame );
                break;
            case UnitEnum.PlayerRecord.B_Bat:
                records.Sort( BatterRecord.CompareByBat );
                break;
            case UnitEnum.PlayerRecord.B_SacrificeHit:
                records.Sort( BatterRecord.CompareBySacrificeHit );
                break;
            case UnitEnum.PlayerRecord.B_Hit1:
                records.Sort( BatterRecord.CompareByHit1 );
                break;
            case UnitEnum.PlayerRecord.B_Hit2:
                records.Sort( BatterRecord.CompareByHit2 );
                break;
            case UnitEnum.PlayerRecord.B_Hit3:
                records.Sort( BatterRecord.CompareByHit3 );
                break;
            case UnitEnum.PlayerRecord.B_Homerun:
                records.Sort( BatterRecord.CompareByHomerun );
                break;
            case UnitEnum.PlayerRecord.B_RBI:
                records.Sort( BatterRecord.CompareByRBI );
                break;
            case UnitEnum.PlayerRecord.B_Runs:
                records.Sort( BatterRecord.CompareByRuns );
                break;
            case UnitEnum.PlayerRecord.B_StrikeOut:
                records.Sort( BatterRecord.CompareByStrikeOut );
                break;
            case UnitEnum.PlayerRecord.B_Balls:
                records.Sort( BatterRecord.CompareByBalls );
                break;
            case UnitEnum.PlayerRecord.B_BallD:
                records.Sort( BatterRecord.CompareByBallD );
                break;
            case UnitEnum.PlayerRecord.B_StealTry:
                records.Sort( BatterRecord.CompareByStealTry );
                break;
            case UnitEnum.PlayerRecord.B_StealSuccess:
                records.Sort( BatterRecord.CompareByStealSuccess );
                break;
            case UnitEnum.PlayerRecord.B_AB:
                records.Sort( BatterRecord.CompareByAB );
                break;
            case UnitEnum.PlayerRecord.B_HIT:
                records.Sort( BatterRecord.CompareByHIT );
                break;
            case UnitEnum.PlayerRecord.B_AVG:
                records.Sort( BatterRecord.CompareByAVG );
                break;
            case UnitEnum.PlayerRecord.B_OBP:
                records.Sort( BatterRecord.CompareByOBP );
                break;
            case UnitEnum.PlayerRecord.B_SLG:
                records.Sort( BatterRecord.CompareBySLG );
                break;
            case UnitEnum.PlayerRecord.B_OPS:
                records.Sort( BatterRecord.CompareByOPS );
                break;
            default:
                break;
        }
    }
    

    public void OnClickSoundChoice()
    {
    }
}
