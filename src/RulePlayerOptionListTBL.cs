/*
 * Groups option filter rows under an option type byte. After the type, each row has a filter type,
 * an option index, two values, a string ID and two 64-bit costs. AddData puts each filter into the
 * group for its type and creates the group the first time that type appears, so a type's filters
 * keep file order. GetData returns the whole group for a type, or null when that type never
 * appeared.
 */
using System;
using System.Collections.Generic;

public class RulePlayerOptionListData
{
    /// <summary>
    /// One table row without its grouping key.
    /// </summary>
    public class OptionFilterInfo
    {
        public int filterType;
		public byte optionIndex;
        public int optionValue1;
        public int optionValue2;
        public int optionStringID;
        public Int64 optionCost;
		public Int64 optionRealCost;
	}

	public byte optionType;
    public List<OptionFilterInfo> filterInfoList;

	public RulePlayerOptionListData()
	{
		optionType = 0;
		filterInfoList = new List<OptionFilterInfo>();
	}
}

public class RulePlayerOptionListTBL : Singleton<RulePlayerOptionListTBL>, ITable
{
	private Dictionary<byte, RulePlayerOptionListData> dicData;

	public RulePlayerOptionListTBL()
	{
		dicData = new Dictionary<byte, RulePlayerOptionListData>();
	}

	public string ToString()
	{
		return string.Format("RulePlayerOptionListTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "RulePlayerOptionListTBL");
	}
	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader table = new TableReader();
		if (table.Open(path, file, false) == false)
			return false;

		string[] split;
		while (table.ReadLine(out split))
		{
			RulePlayerOptionListData.OptionFilterInfo data = new RulePlayerOptionListData.OptionFilterInfo();

			int i = 0;
			// byte.Parse throws OverflowException for values outside 0..255, and the exception
			// leaves LoadData.
			byte optionType = byte.Parse(split[i++]);
			data.filterType = int.Parse(split[i++]);
            data.optionIndex = byte.Parse(split[i++]);
			data.optionValue1 = int.Parse(split[i++]);
			data.optionValue2 = int.Parse(split[i++]);
			data.optionStringID = int.Parse(split[i++]);
			// Int64 parsing lets costs exceed the int range.
			data.optionCost = Int64.Parse(split[i++]);
			data.optionRealCost = Int64.Parse(split[i++]);

			AddData(optionType, data);
		}
		table.Close();
		return true;
	}

    private void AddData( byte type , RulePlayerOptionListData.OptionFilterInfo data )
    {
        if (data == null) return;

        RulePlayerOptionListData listData = null;        
		// The first row of a type creates its group and later rows append. For example, rows with
		// types 2, 5, 2 give two groups, and type 2 holds its two filters in file order.
		if( dicData.TryGetValue(type , out listData) == false )
		{
            listData = new RulePlayerOptionListData();
            listData.filterInfoList.Add(data);
            dicData.Add( type, listData);
        }
		else
		{
            listData.filterInfoList.Add(data);
        }
    }

    public static RulePlayerOptionListData GetData(byte type)
	{
		RulePlayerOptionListData data = null;
		// An unknown type returns null with no log message.
		if (Singleton<RulePlayerOptionListTBL>.Inst.dicData.TryGetValue(type, out data) == false)
		{
		}
		return data;
	}
}
