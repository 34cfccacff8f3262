/*
 * Shows a team's pitcher statistics as a sortable list, mirroring the batter list but with pitcher
 * columns and comparers. Apply keeps the team's pitcher list, and RefreshRecordTitle labels the
 * eight tag columns. It then goes through the base SortList back into RefreshRecordList. That
 * rebuild sorts the list in place, reverses it when sortLesser is set, then adds one pooled row
 * per record, flagged as a pitcher.
 */
using UnityEngine;
using System.Collections.Generic;


public class VersusHistoryRecordPitcherInfoUI : VersusHistoryRecordGroupUI
{
	public List<PitcherRecord> records { get; private set; }


	public void Apply(TeamRecord teamRecord)
	{
        SetTitle(912101);

        // With no team or no pitcher list the tags are still labelled; the rebuild reached through
        // SortList then stops at its records null check, unless an earlier Apply already stored a
        // list.
        if (teamRecord == null || teamRecord.pitcherRecords == null)
        {
            RefreshRecordTitle();
            return;
        }

        // records refers to the TeamRecord's own list, so sorting here reorders that list too.
        records = teamRecord.pitcherRecords;
        RefreshRecordTitle();
		RefreshRecordList();
	}


	protected override void RefreshRecordTitle()
	{
		SetSortTag(0, UnitEnum.PlayerRecord.P_ERA,        Manage.Utility.GetString(900143));
        SetSortTag(1, UnitEnum.PlayerRecord.P_Game,       Manage.Utility.GetString(900146));
        SetSortTag(2, UnitEnum.PlayerRecord.P_Win,        Manage.Utility.GetString(900121));
        SetSortTag(3, UnitEnum.PlayerRecord.P_Lose,        Manage.Utility.GetString(900123));
        SetSortTag(4, UnitEnum.PlayerRecord.P_Save,        Manage.Utility.GetString(900124));
        SetSortTag(5, UnitEnum.PlayerRecord.P_Inning,        Manage.Utility.GetString(900133));
        SetSortTag(6, UnitEnum.PlayerRecord.P_PStrikeOut,  Manage.Utility.GetString(900129));
        SetSortTag(7, UnitEnum.PlayerRecord.P_WHIP, Manage.Utility.GetString(900137));

        // The enum's default zero value means no sort yet, so the list starts on P_ERA unreversed;
        // a later call keeps whatever tag the user last chose.
        if (sortType == default(UnitEnum.PlayerRecord))
		{
			sortType = UnitEnum.PlayerRecord.P_ERA;
			sortLesser = false;
		}

		SortList(sortType, sortLesser);
	}


	protected override void RefreshRecordList()
	{
		this.ClearRecords();

		if(records == null) return;

		SortRecordList();

		// sortLesser comes from OnClickSortTag: clicking P_WHIP once shows the comparer order, and
		// clicking it again shows that order reversed.
		if(sortLesser) records.Reverse();

		int index = 0;
		// Passes true through ApplyRecord to each row's Apply as isPitcher.
		foreach(PitcherRecord record in records) ApplyRecord(++index, record, true);

		RefreshUI();
	}


	private void SortRecordList()
	{
		// All eight tag types set in RefreshRecordTitle have a case here; any other type leaves
		// the list order as it is.
		switch(sortType)
		{
		case UnitEnum.PlayerRecord.P_Game      : records.Sort(PitcherRecord.CompareByGame      ); break;
		case UnitEnum.PlayerRecord.P_Outs      : records.Sort(PitcherRecord.CompareByOuts      ); break;
		case UnitEnum.PlayerRecord.P_Win       : records.Sort(PitcherRecord.CompareByWin       ); break;
		case UnitEnum.PlayerRecord.P_Lose      : records.Sort(PitcherRecord.CompareByLose      ); break;
		case UnitEnum.PlayerRecord.P_Hold      : records.Sort(PitcherRecord.CompareByHold      ); break;
		case UnitEnum.PlayerRecord.P_Save      : records.Sort(PitcherRecord.CompareBySave      ); break;

		case UnitEnum.PlayerRecord.P_OpponentBat : records.Sort(PitcherRecord.CompareByOpponentBat   ); break;
		case UnitEnum.PlayerRecord.P_SacrificeHit : records.Sort(PitcherRecord.CompareBySacrificeHit   ); break;
		case UnitEnum.PlayerRecord.P_PHit      : records.Sort(PitcherRecord.CompareByPHit      ); break;
		case UnitEnum.PlayerRecord.P_PHomerun  : records.Sort(PitcherRecord.CompareByPHomerun  ); break;
		case UnitEnum.PlayerRecord.P_PRuns     : records.Sort(PitcherRecord.CompareByPRuns     ); break;
		case UnitEnum.PlayerRecord.P_PStrikeOut : records.Sort(PitcherRecord.CompareByPStrikeOut); break;
		case UnitEnum.PlayerRecord.P_Balls      : records.Sort(PitcherRecord.CompareByBalls     ); break;
		case UnitEnum.PlayerRecord.P_BallD      : records.Sort(PitcherRecord.CompareByBallD     ); break;
		
		case UnitEnum.PlayerRecord.P_QS        : records.Sort(PitcherRecord.CompareByQS        ); break;
		case UnitEnum.PlayerRecord.P_CG        : records.Sort(PitcherRecord.CompareByCG        ); break;
		case UnitEnum.PlayerRecord.P_SHO       : records.Sort(PitcherRecord.CompareBySHO       ); break;
		case UnitEnum.PlayerRecord.P_Inning    : records.Sort(PitcherRecord.CompareByInning    ); break;
		case UnitEnum.PlayerRecord.P_BSD       : records.Sort(PitcherRecord.CompareByBSD       ); break;

		case UnitEnum.PlayerRecord.P_ERA       : records.Sort(PitcherRecord.CompareByERA       ); break;
		case UnitEnum.PlayerRecord.P_OBA       : records.Sort(PitcherRecord.CompareByOBA       ); break;
		case UnitEnum.PlayerRecord.P_WHIP      : records.Sort(PitcherRecord.CompareByWHIP      ); break;
		}
	}


	public void OnClickSoundChoice()
	{

	}
}
