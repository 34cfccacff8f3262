/*
 * Loads tournament rows of round, index and two player values into one list, sorted by round and
 * then by index, and hands that list out. GetDataList returns the stored list itself, so any
 * change a caller makes to it alters the table for every later caller.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 홈런왕 토너먼트 정보
/// </summary>
public class SeasonHomerunTournament
{
	public int round;
	public int index;
	public int player01;
	public int player02;

	//===========================================================================
	public static int Compare(SeasonHomerunTournament left, SeasonHomerunTournament right)
	{
		if (left.round > right.round)
		{
			return 1;
		}
		else if (left.round < right.round)
		{
			return -1;
		}

		if (left.index > right.index)
		{
			return 1;
		}
		else if (left.index < right.index)
		{
			return -1;
		}

		return 0;
	}
}

/// <summary>
/// 홈런왕 토너먼트 정보
/// </summary>
public class SeasonHomerunTournamentTBL : Singleton<SeasonHomerunTournamentTBL>, ITable
{
	List<SeasonHomerunTournament> lstData;

	//===========================================================================
	public SeasonHomerunTournamentTBL()
	{
		lstData = new List<SeasonHomerunTournament>();
	}

	public string ToString()
	{
		return string.Format("SeasonHomerunTournamentTBL({0})", lstData.Count);
	}

	//===========================================================================
	public bool Initialize()
	{
		return LoadData("TBL", "SeasonHomerunTournamentTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file, false) == false)
		{
			return false;
		}

		string[] tables;
		while (reader.ReadLine(out tables))
		{
			SeasonHomerunTournament data = new SeasonHomerunTournament();

			int index = 0;

			data.round = int.Parse(tables[index++]);
			data.index = int.Parse(tables[index++]);
			data.player01 = int.Parse(tables[index++]);
			data.player02 = int.Parse(tables[index++]);

			lstData.Add(data);
		}

		// Sorting after the loop means row order in the file does not matter. Rows with equal
		// round and index keep no fixed relative order, since List.Sort is unstable.
		lstData.Sort(SeasonHomerunTournament.Compare);

		reader.Close();

		return true;
	}

	public static List<SeasonHomerunTournament> GetDataList()
	{
		return Singleton<SeasonHomerunTournamentTBL>.Inst.lstData;
	}
}
