/*
 * Loads rows of two enchant levels, a basic and a core value, from TBL/TeamCreatePlayerEnchantTBL
 * into a list kept in file order. GetDataList returns that same list with no lookup key, so
 * callers pick entries by position.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamCreatePlayerEnchantData
{
	public int basicEnchant;
	public int coreEnchant;
}

public class TeamCreatePlayerEnchantTBL : Singleton<TeamCreatePlayerEnchantTBL>, ITable
{
	List<TeamCreatePlayerEnchantData> lstData;

	public TeamCreatePlayerEnchantTBL()
	{
		lstData = new List<TeamCreatePlayerEnchantData>();
	}

	public override string ToString()
	{
		return string.Format("TeamCreatePlayerEnchantTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TeamCreatePlayerEnchantTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, false))
			return false;

		string[] szTexts;
		while (reader.ReadLine(out szTexts))
		{
			TeamCreatePlayerEnchantData data = new TeamCreatePlayerEnchantData();

			int iter = 0;
			// Each row needs at least two integer columns; any extra columns are ignored.
			data.basicEnchant = int.Parse(szTexts[iter++]);
			data.coreEnchant = int.Parse(szTexts[iter++]);

			lstData.Add(data);
		}

		reader.Close();

		return true;
	}

	static public List<TeamCreatePlayerEnchantData> GetDataList()
	{
		return Inst.lstData;
	}
}
