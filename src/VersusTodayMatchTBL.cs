/*
 * Loads a daily match schedule from the "VersusTodayMatchTBL" table, grouping rows by season
 * number and the player's team number under one packed key. While loading it tracks the highest
 * season number seen, and lookups wrap any requested season into that range, so the table's
 * seasons repeat in a cycle. GetData then picks the row for one day out of the group.
 */
using UnityEngine;
using System.Collections.Generic;

public class VersusTodayMatchData
{
	public int seasonNumber;
	public int dayNumber;
	public int myTeamNo;
	public int awayTeamNo;
	public int homeTeamNo;

	public int uniqueKey { get { return MakeKey(seasonNumber, myTeamNo); } }

	public static int MakeKey(int noSeason, int teamNo)
	{
		// The season fills the upper bits and the team the lower 16 bits, e.g. season 3 and team 5
		// give 196613; team numbers above 65535 would spill into the season part.
		return noSeason << 16 | teamNo;
	}
}

public class VersusTodayMatchTBL : Singleton<VersusTodayMatchTBL>, ITable
{
	Dictionary<int, List<VersusTodayMatchData>> dicData;
	/// <summary>
	/// Being static, the maximum is shared by every instance and is reset only by Destroy;
	/// GetSeasonUnitNumber divides by it.
	/// </summary>
	static int maxSeasonNumber;

	public VersusTodayMatchTBL()
	{
		dicData = new Dictionary<int, List<VersusTodayMatchData>>();
	}

	public new string ToString()
	{
		return string.Format("VersusTodayMatchTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "VersusTodayMatchTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
		maxSeasonNumber = 0;
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, false))
		{
			return false;
		}

		int lstKey = -1;
		List<VersusTodayMatchData> lstData = null;

		string[] read;
		while (reader.ReadLine(out read))
		{
			//-----------------------------------------------------------------
			// data
			//-----------------------------------------------------------------
			VersusTodayMatchData newDatum = new VersusTodayMatchData();

			int i = 0;

			newDatum.seasonNumber	= int.Parse( read[i++] );
			newDatum.dayNumber	= int.Parse( read[i++] );
			newDatum.myTeamNo		= int.Parse( read[i++] );
			newDatum.awayTeamNo	= int.Parse( read[i++] );
			newDatum.homeTeamNo	= int.Parse( read[i++] );

			//-----------------------------------------------------------------
			// add
			//-----------------------------------------------------------------
			AddData(newDatum, ref lstKey, ref lstData);
		}

		reader.Close();

		return true;
	}

	void AddData(VersusTodayMatchData data, ref int lstKey, ref List<VersusTodayMatchData> lstData)
	{
		if (lstData == null || lstKey != data.uniqueKey)
		{
			lstKey = data.uniqueKey;
			if (false == dicData.TryGetValue(lstKey, out lstData))
			{
				lstData = new List<VersusTodayMatchData>();
				dicData.Add(lstKey, lstData);
			}
		}

		lstData.Add(data);

		// Updated after every row, so once loading ends it holds the largest season in the file.
		SetMaxSeasonNumber(data.seasonNumber);
	}

	/// <summary>
	/// Only ever raises the stored maximum, then returns the current value.
	/// </summary>
	static int SetMaxSeasonNumber(int number)
	{
		if (maxSeasonNumber < number)
		{
			maxSeasonNumber = number;
		}

		return maxSeasonNumber;
	}

	/// <summary>
	/// Wraps a season number into 1..maxSeasonNumber, e.g. with 4 loaded seasons, season 5 maps to
	/// 1 and season 4 maps to 4; throws DivideByZeroException while no rows are loaded.
	/// </summary>
	static int GetSeasonUnitNumber(int number)
	{
		return ((number - 1) % maxSeasonNumber) + 1;
	}

	public static List<VersusTodayMatchData> GetDataList(int seasonNumber, int myTeamNo)
	{
		// Wrapping happens before the key is built, e.g. with 4 seasons loaded season 6 maps to 2;
		// season 0 maps to 0 because the C# remainder keeps the dividend's sign. The error log
		// shows the unwrapped season.
		int key = VersusTodayMatchData.MakeKey( GetSeasonUnitNumber(seasonNumber), myTeamNo );
		List<VersusTodayMatchData> lstData = null;
		if (false == Singleton<VersusTodayMatchTBL>.Inst.dicData.TryGetValue(key, out lstData))
		{
			Debug.LogErrorFormat("[TBL] {0} : data list({1},{2}) is not exists!",
				Singleton<VersusTodayMatchTBL>.Inst.ToString(), seasonNumber, myTeamNo);
		}
		return lstData;
	}

	public static VersusTodayMatchData GetData(int seasonNumber, int dayNumber, int myTeamNo)
	{
		//----------------------------------------------------------
		// data list
		//----------------------------------------------------------
		List<VersusTodayMatchData> lstData = GetDataList(seasonNumber, myTeamNo);
		if (lstData != null)
		{
			//----------------------------------------------------------
			// find
			//----------------------------------------------------------
			foreach (VersusTodayMatchData data in lstData)
			{
				// The first row in file order with the exact day wins; when the group is missing,
				// both GetDataList and this method log an error.
				if (data.dayNumber == dayNumber)
				{
					return data;
				}
			}
		}

		//----------------------------------------------------------
		// error
		//----------------------------------------------------------
		Debug.LogErrorFormat("[TBL] {0} : data({1},{2},{3}) is not exists!",
			Singleton<VersusTodayMatchTBL>.Inst.ToString(), seasonNumber, dayNumber, myTeamNo);
		return null;
	}
}
