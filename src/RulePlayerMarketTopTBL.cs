/*
 * Loads records that map a uid to a pair of top-type values, read from the first, third and fourth
 * columns. GetData scans the list in file order and returns the first record with that uid, or
 * null without logging.
 */
using System.Collections.Generic;

public class RulePlayerMarketTopData
{
	public int uid;
	public int topType1;
	public int topType2;
}

public class RulePlayerMarketTopTBL : Singleton<RulePlayerMarketTopTBL>, ITable
{
	private List<RulePlayerMarketTopData> lstData;

	public RulePlayerMarketTopTBL()
	{
		lstData = new List<RulePlayerMarketTopData>();
	}

	public string ToString()
	{
		return string.Format("RulePlayerMarketTopTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "RulePlayerMarketTopTBL");
	}
	public void Destroy()
	{
		lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader table = new TableReader();
		if (table.Open(path, file, false) == false)
			return false;

		string[] split;
		while (table.ReadLine(out split))
		{
			RulePlayerMarketTopData data = new RulePlayerMarketTopData();

			int i = 0;
			data.uid = int.Parse(split[i++]);
			// The second column is skipped.
			++i;
			data.topType1 = int.Parse(split[i++]);
			data.topType2 = int.Parse(split[i++]);
			lstData.Add(data);
		}
		table.Close();
		return true;
	}

	private bool TryGetData(int uid, out RulePlayerMarketTopData data)
	{
		// Linear search, so if a uid appears twice the earlier row is the one returned.
		for (int i = 0; i < lstData.Count; ++i)
		{
			if (lstData[i].uid == uid)
			{
				data = lstData[i];
				return true;
			}
		}

		data = null;
		return false;
	}

	public static RulePlayerMarketTopData GetData(int uid)
	{
		RulePlayerMarketTopData data = null;
		if (Singleton<RulePlayerMarketTopTBL>.Inst.TryGetData(uid, out data) == false)
		{
		}
		return data;
	}
}
