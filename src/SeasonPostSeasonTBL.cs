/*
 * Loads two post-season tables into flat lists: match-up rows from one file and game schedule rows
 * from another. Initialize loads both and reports success only if both opened. Lookups filter a
 * list on seriesCase or seriesType and return a new list of the matching rows in file order, or
 * null with a logged error when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 한국시리즈 편성 정보
/// </summary>
public class PostSeasonMatchData
{
	public int seriesCase;
	public int seriesType;
	public int seriesStringID;
	public int seriesMatchNo;
	public int firstSeedNo;
	public int secondSeedNo;
	public int victoryPoint;
	public int bonusPoint;
	public int nextSeriesMatchNo;
	public int nextSeriesSeedNo;
	public string emblemName;
}

/// <summary>
/// 한국시리즈 일정 정보
/// </summary>
public class PostSeasonScheduleData
{
	public int seriesType;
	public int round;		// 게임차수
	public int homeTeam;	// 홈팀
	public int awayTeam;	// 원정팀
}

/// <summary>
/// 한국시리즈 정보
/// </summary>
public class SeasonPostSeasonTBL : Singleton<SeasonPostSeasonTBL>, ITable
{
	List<PostSeasonMatchData> lstMatchData;
	List<PostSeasonScheduleData> lstScheduleData;

	//===========================================================================
	public SeasonPostSeasonTBL()
	{
		lstMatchData = new List<PostSeasonMatchData>();
		lstScheduleData = new List<PostSeasonScheduleData>();
	}

	public string ToString()
	{
		return string.Format("SeasonPostSeasonTBL({0},{1})", lstMatchData.Count, lstScheduleData.Count);
	}

	//===========================================================================
	public bool Initialize()
	{
		bool isSuccess = true;

		// &= evaluates both calls, so the schedule file still loads when the match file fails to
		// open.
		isSuccess &= LoadMatchData("TBL", "SeasonPostSeasonTBL");
		isSuccess &= LoadScheduleData("TBL", "SeasonPostSeasonScheduleTBL");

		return isSuccess;
	}

	public void Destroy()
	{
		lstMatchData.Clear();
		lstScheduleData.Clear();
	}

	// 편성 정보 로드
	private bool LoadMatchData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file, false) == false)
		{
			return false;
		}

		string[] tables;
		while (reader.ReadLine(out tables))
		{
			PostSeasonMatchData data = new PostSeasonMatchData();

			int index = 0;

			// The first column of each match row is skipped unread, so seriesCase comes from the
			// second column.
			index++;

			data.seriesCase = int.Parse(tables[index++]);
			data.seriesType = int.Parse(tables[index++]);
			data.seriesStringID = int.Parse(tables[index++]);
			data.seriesMatchNo = int.Parse(tables[index++]);
			data.firstSeedNo = int.Parse(tables[index++]);
			data.secondSeedNo = int.Parse(tables[index++]);
			data.victoryPoint = int.Parse(tables[index++]);
			data.bonusPoint = int.Parse(tables[index++]);
			data.nextSeriesMatchNo = int.Parse(tables[index++]);
			data.nextSeriesSeedNo = int.Parse(tables[index++]);

			// The twelfth column is kept as a raw string, with no parsing or checking.
			data.emblemName = tables[index++];

			lstMatchData.Add(data);
		}

		reader.Close();

		return true;
	}

	/// <summary>
	/// Builds a fresh list on every call with capacity for every stored row, then keeps the rows
	/// whose seriesCase matches. The bool is false exactly when that list is empty.
	/// </summary>
	private bool TryGetMatchData(int seriesCase, out List<PostSeasonMatchData> outData)
	{
		outData = new List<PostSeasonMatchData>(lstMatchData.Count);
		foreach (PostSeasonMatchData iter in lstMatchData)
		{
			if (iter.seriesCase == seriesCase)
			{
				outData.Add(iter);
			}
		}
		
		return (0 < outData.Count);
	}

	// 일정 정보 로드
	private bool LoadScheduleData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file, false) == false)
		{
			return false;
		}

		string[] tables;
		while (reader.ReadLine(out tables))
		{
			PostSeasonScheduleData data = new PostSeasonScheduleData();

			int index = 0;

			// Schedule rows have four integer columns and no skipped leading column, unlike match
			// rows.
			data.seriesType = int.Parse(tables[index++]);
			data.round = int.Parse(tables[index++]);
			data.homeTeam = int.Parse(tables[index++]);
			data.awayTeam = int.Parse(tables[index++]);

			lstScheduleData.Add(data);
		}

		reader.Close();

		return true;
	}

	/// <summary>
	/// Filters the same way as TryGetMatchData but on seriesType. The schedule rows are never
	/// sorted, so results keep file order, not round order.
	/// </summary>
	private bool TryGetScheduleData(int seriesType, out List<PostSeasonScheduleData> outData)
	{
		outData = new List<PostSeasonScheduleData>(lstScheduleData.Count);
		foreach (PostSeasonScheduleData iter in lstScheduleData)
		{
			if (iter.seriesType == seriesType)
			{
				outData.Add(iter);
			}
		}
		
		return (0 < outData.Count);
	}

	//===========================================================================
	public static List<PostSeasonMatchData> GetMatchDataList(int seriesCase)
	{
		// Changes to the returned list don't affect the table, but changes to the
		// PostSeasonMatchData objects inside it do, since they are the stored ones.
		List<PostSeasonMatchData> data = null;
		if (SeasonPostSeasonTBL.Inst.TryGetMatchData(seriesCase, out data) == false)
		{
			Debug.LogErrorFormat("[TBL] {0} : series.case({1}) is not exists!", SeasonPostSeasonTBL.Inst.ToString(), seriesCase);
			return null;
		}
		
		return data;
	}

	public static List<PostSeasonScheduleData> GetScheduleDataList(int seriesType)
	{
		// Returns null, not an empty list, when no schedule row has this seriesType.
		List<PostSeasonScheduleData> data = null;
		if (SeasonPostSeasonTBL.Inst.TryGetScheduleData(seriesType, out data) == false)
		{
			Debug.LogErrorFormat("[TBL] {0} : series.type({1}) is not exists!", SeasonPostSeasonTBL.Inst.ToString(), seriesType);
			return null;
		}

		return data;
	}
}
