/*
 * Shows a team's batter statistics as a sortable list on top of the shared record-group base.
 * Apply stores the team's batter list, then RefreshRecordTitle labels the eight sort-tag columns
 * and calls the base SortList. SortList highlights the active tag and calls back into
 * RefreshRecordList here. That rebuild sorts the stored list in place with the comparer for
 * sortType, reverses it when sortLesser is set, and adds one pooled row per record, numbered from
 * 1.
 */
using UnityEngine;
using System.Collections.Generic;


public class VersusHistoryRecordBatterInfoUI : VersusHistoryRecordGroupUI
{
	public List<BatterRecord> records { get; private set; }


	public void Apply( TeamRecord teamRecord)
	{
		// The name column title is set even when there is no data to show.
		SetTitle(912102);

		if(teamRecord == null || teamRecord.batterRecords == null)
		{
			RefreshRecordTitle();
			return;
		}

		// The same list object the TeamRecord holds is stored, so the Sort and Reverse calls below
		// reorder the team's own list in place.
		records = teamRecord.batterRecords;
		RefreshRecordTitle();
		RefreshRecordList();
	}


	protected override void RefreshRecordTitle()
	{
		SetSortTag(0, UnitEnum.PlayerRecord.B_AVG,        Manage.Utility.GetString(900115));
        SetSortTag(1, UnitEnum.PlayerRecord.B_HIT,  Manage.Utility.GetString(900114));
        SetSortTag(2, UnitEnum.PlayerRecord.B_Homerun,  Manage.Utility.GetString(900106));
        SetSortTag(3, UnitEnum.PlayerRecord.B_RBI,  Manage.Utility.GetString(900107));
        SetSortTag(4, UnitEnum.PlayerRecord.B_Runs, Manage.Utility.GetString(900108));
        SetSortTag(5, UnitEnum.PlayerRecord.B_StealSuccess, Manage.Utility.GetString(900112));
        SetSortTag(6, UnitEnum.PlayerRecord.B_SLG,  Manage.Utility.GetString(900117));
        SetSortTag(7, UnitEnum.PlayerRecord.B_OBP,  Manage.Utility.GetString(900116));

		// Before any sort has been picked, sortType holds the enum's default zero value; this
		// falls back to B_AVG with sortLesser false, so the AVG comparer's order is shown
		// unreversed.
		if(sortType == default(UnitEnum.PlayerRecord))
		{
			sortType = UnitEnum.PlayerRecord.B_AVG;
			sortLesser = false;
		}

		SortList(sortType, sortLesser);
	}


	protected override void RefreshRecordList()
	{
		this.ClearRecords();

		if(records == null) return;

		SortRecordList();

		// Reversing after a fresh sort flips the comparer's order; for example, a second click on
		// the HIT tag sets sortLesser and shows the HIT order back to front.
		if(sortLesser) records.Reverse();

		int index = 0;
		// Pre-incrementing makes the first row 1 and the last equal to the record count.
		foreach(BatterRecord record in records) ApplyRecord(++index, record, false);

		RefreshUI();
	}


	private void SortRecordList()
	{
		// Types without a case here leave the list in its current order.
		switch(sortType)
		{
		case UnitEnum.PlayerRecord.B_Game : records.Sort(BatterRecord.CompareByGame                 ); break;
		case UnitEnum.PlayerRecord.B_Bat  : records.Sort(BatterRecord.CompareByBat                  ); break;
		case UnitEnum.PlayerRecord.B_SacrificeHit : records.Sort(BatterRecord.CompareBySacrificeHit ); break;
		case UnitEnum.PlayerRecord.B_Hit1 : records.Sort(BatterRecord.CompareByHit1                 ); break;
		case UnitEnum.PlayerRecord.B_Hit2 : records.Sort(BatterRecord.CompareByHit2                 ); break;
		case UnitEnum.PlayerRecord.B_Hit3 : records.Sort(BatterRecord.CompareByHit3                 ); break;
		case UnitEnum.PlayerRecord.B_Homerun : records.Sort(BatterRecord.CompareByHomerun           ); break;
		case UnitEnum.PlayerRecord.B_RBI  : records.Sort(BatterRecord.CompareByRBI                  ); break;
		case UnitEnum.PlayerRecord.B_Runs : records.Sort(BatterRecord.CompareByRuns                 ); break;
		case UnitEnum.PlayerRecord.B_StrikeOut : records.Sort(BatterRecord.CompareByStrikeOut       ); break;
		case UnitEnum.PlayerRecord.B_Balls     : records.Sort(BatterRecord.CompareByBalls           ); break;
		case UnitEnum.PlayerRecord.B_BallD     : records.Sort(BatterRecord.CompareByBallD           ); break;
		case UnitEnum.PlayerRecord.B_StealTry    : records.Sort(BatterRecord.CompareByStealTry      ); break;
		case UnitEnum.PlayerRecord.B_StealSuccess: records.Sort(BatterRecord.CompareByStealSuccess  ); break;
		case UnitEnum.PlayerRecord.B_AB          : records.Sort(BatterRecord.CompareByAB            ); break;
		case UnitEnum.PlayerRecord.B_HIT         : records.Sort(BatterRecord.CompareByHIT           ); break;
		case UnitEnum.PlayerRecord.B_AVG         : records.Sort(BatterRecord.CompareByAVG           ); break;
		case UnitEnum.PlayerRecord.B_OBP         : records.Sort(BatterRecord.CompareByOBP           ); break;
		case UnitEnum.PlayerRecord.B_SLG         : records.Sort(BatterRecord.CompareBySLG           ); break;
		case UnitEnum.PlayerRecord.B_OPS         : records.Sort(BatterRecord.CompareByOPS           ); break;
		}
	}


	public void OnClickSoundChoice()
	{

	}
}
