/*
 * Loads a regular-season schedule on demand for one difficulty at a time and keeps only the most
 * recently loaded file in a single cached SeasonSchedule. GetSchedule calls LoadSchedule, which
 * finds the schedule file name through SeasonSpecTBL and reloads only when that file differs from
 * the cached one. GetSchedule then hands out the cached list. Initialize loads nothing, so the
 * first GetSchedule call does the reading.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 정규시즌 일정 정보
/// </summary>
public class SeasonScheduleData
{
	public byte round;
	public byte match;
	public int homeTeamID;
	public int awayTeamID;
	public byte hrDerby;
	public byte allStar;
	public int stadiumID;

	//===========================================================================
	public static int Compare(SeasonScheduleData left, SeasonScheduleData right)
	{
		if (left.round > right.round)
		{
			return 1;
		}
		else if (left.round < right.round)
		{
			return -1;
		}

		if (left.match > right.match)
		{
			return 1;
		}
		else if (left.match < right.match)
		{
			return -1;
		}

		return 0;
	}
}

/// <summary>
/// 정규시즌 일정 정보
/// </summary>
public class SeasonScheduleTBL : Singleton<SeasonScheduleTBL>, ITable
{
	private class SeasonSchedule
	{
		public int diff;
		public string file;
		public List<SeasonScheduleData> lstData;

		//===========================================================================
		public SeasonSchedule()
		{
			diff = 0;
			file = string.Empty;
			lstData = new List<SeasonScheduleData>(2520);
		}

		public void Clear()
		{
			diff = 0;
			file = string.Empty;
			lstData.Clear();
		}

		public string ToString()
		{
			return string.Format("{0},{1},{2}", diff, file, lstData.Count);
		}
	}

	/// <summary>
	/// The one cache shared by all difficulties; diff and file record what its list currently
	/// holds.
	/// </summary>
	private SeasonSchedule schedule = new SeasonSchedule();

	//===========================================================================
	public string ToString()
	{
		return string.Format("SeasonScheduleTBL({0},{1},{2})", schedule.diff, schedule.file, schedule.lstData.Count);
	}

	//===========================================================================
	public bool Initialize()
	{
		return true;
	}

	public void Destroy()
	{
		schedule.Clear();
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
			int index = 0;

			// The first column is parsed and discarded, so a non-numeric value there still throws.
			int.Parse(tables[index++]); // diff
			SeasonScheduleData data = new SeasonScheduleData();

			data.round = byte.Parse(tables[index++]);
			data.match = byte.Parse(tables[index++]);
			data.homeTeamID = int.Parse(tables[index++]);
			data.awayTeamID = int.Parse(tables[index++]);
			data.hrDerby = byte.Parse(tables[index++]);
			data.allStar = byte.Parse(tables[index++]);

			// The stadium column is optional: a row with only seven columns gets stadiumID 0.
			data.stadiumID = (index < tables.Length) ? int.Parse(tables[index++]) : 0;

			schedule.lstData.Add(data);
		}

		schedule.lstData.Sort(SeasonScheduleData.Compare);

		reader.Close();
		
		return true;
	}

	//===========================================================================
	/// <summary>
	/// 지정한 난이도의 경로로 일정을 읽는다.
	/// </summary>
	private bool LoadSchedule(int diff)
	{
		// 같은 일정 파일인지 체크
		if (schedule.diff == diff)
		{
			return true;
		}

		SeasonSpecData spec = SeasonSpecTBL.GetData(diff);
		if (spec == null)
		{
			return false;
		}

		// 같은 일정 경로의 경우는 로드하지 않는다.
		if (schedule.file != spec.schedule)
		{
			// Clear also resets diff and file, so if the new file fails to open, the cache reads
			// as empty and the next call tries again.
			schedule.Clear();

			if (LoadData("TBL", spec.schedule) == false)
			{
				return false;
			}

			schedule.file = spec.schedule;
		}

		// Also reached when two difficulties share a schedule file: only diff changes, and the
		// loaded rows are reused.
		schedule.diff = diff;
		return true;
	}

	//===========================================================================
	public static List<SeasonScheduleData> GetSchedule(int difficult)
	{
		if (SeasonScheduleTBL.Inst.LoadSchedule(difficult) == false)
		{
			Debug.LogErrorFormat("[TBL] {0} : season({1}) schedule load filed!", SeasonScheduleTBL.Inst.ToString(), difficult);
			return null;
		}
		
		// Returns the cached list itself. A later GetSchedule for a difficulty with a different
		// file clears and refills this same list, so the contents behind a caller's reference
		// change.
		return SeasonScheduleTBL.Inst.schedule.lstData;
	}
}
