/*
 * Stores player entries tagged with two top-type numbers and a rank, and returns every entry that
 * shares a given pair of types. LoadData keeps rows in file order. Each GetData call collects
 * matches into a new list, so results keep file order and no sorting by topRank is done. GetData
 * never returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class RulePlayerMarketListData
{
	public int topType1;
	public int topType2;
	public int playerUID;
	public int topRank;
}

public class RulePlayerMarketListTBL : Singleton<RulePlayerMarketListTBL>, ITable
{
	private List<RulePlayerMarketListData> lstData;

	public RulePlayerMarketListTBL()
	{
		lstData = new List<RulePlayerMarketListData>();
	}

	public string ToString()
	{
		return string.Format("RulePlayerMarketListTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "RulePlayerMarketListTBL");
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
			RulePlayerMarketListData data = new RulePlayerMarketListData();

			int i = 0;
			data.topType1 = int.Parse(split[i++]);        
			data.topType2   = int.Parse(split[i++]);            
			data.playerUID      = int.Parse(split[i++]);
			data.topRank = int.Parse(split[i++]);

			lstData.Add(data);
		}
		table.Close();
		return true;
	}

    private bool TryGetData(int topType1, int topType2,out List<RulePlayerMarketListData> lst )
    {
		List<RulePlayerMarketListData> tempList = new List<RulePlayerMarketListData>();
        for (int i = 0; i < lstData.Count; ++i)
        {
            if (lstData[i].topType1 == topType1 && lstData[i].topType2 == topType2)
            {
                tempList.Add(lstData[i]);
            }
        }

		// A fresh list is handed back even when empty, so false only means "no matches".
		lst = tempList;
		if (lst.Count == 0)
			return false;

		return true;
    }

	public static List<RulePlayerMarketListData> GetData(int topType1, int topType2)
	{
		List<RulePlayerMarketListData> lst = new List<RulePlayerMarketListData>();
		// When nothing matches, the out argument still yields an empty list, so callers can
		// iterate without a null check.
		if (Singleton<RulePlayerMarketListTBL>.Inst.TryGetData(topType1, topType2, out lst) == false)
		{
		}
		return lst;
	}
}
