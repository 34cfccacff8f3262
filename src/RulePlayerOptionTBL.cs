/*
 * Loads per-uid option records, each with an option type and four byte-valued sale columns.
 * GetData walks the list in file order and returns the first record with the requested uid, or
 * null when none matches.
 */
using System.Collections.Generic;

public class RulePlayerOptionData
{
	public int uid;
	public byte optionType;
	public byte leagueSale;
	public byte divisionSale;
	public byte positionSale;
	public byte overallSale;
}

public class RulePlayerOptionTBL : Singleton<RulePlayerOptionTBL>, ITable
{
	private List<RulePlayerOptionData> lstData;

	public RulePlayerOptionTBL()
	{
		lstData = new List<RulePlayerOptionData>();
	}

	public string ToString()
	{
		return string.Format("RulePlayerOptionTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "RulePlayerOptionTBL");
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
			RulePlayerOptionData data = new RulePlayerOptionData();

			int i = 0;
			data.uid = int.Parse(split[i++]);
			// Skips column two, so the option type comes from column three.
			++i;
			data.optionType = byte.Parse(split[i++]);
			// Each sale column must fit a byte; values outside 0..255 make byte.Parse throw out of
			// LoadData.
			data.leagueSale = byte.Parse(split[i++]);
			data.divisionSale = byte.Parse(split[i++]);
			data.positionSale = byte.Parse(split[i++]);
			data.overallSale = byte.Parse(split[i++]);

			lstData.Add(data);
		}
		table.Close();
		return true;
	}

	public static RulePlayerOptionData GetData(int uid)
	{
		foreach (RulePlayerOptionData data in Singleton<RulePlayerOptionTBL>.Inst.lstData)
		{
			if (data.uid == uid)
				return data;
		}
		return null;
	}
}
