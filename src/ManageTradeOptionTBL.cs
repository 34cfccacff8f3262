/*
 * Loads trade option rows from TBL/ManageTradeOptionTBL into a public dictionary keyed by a packed
 * pair of option group and option value, and GetData finds a row by that pair.
 */
using System.Collections.Generic;

public class TradeOptionData
{
    public int uid;
    public byte optionGroup;
    public int optionName;
    public byte optionValue;
    public byte optionUseCheck;
    public byte optionCostMoney;
    public int optionCostCash;
}

public class ManageTradeOptionTBL : Singleton<ManageTradeOptionTBL>, ITable
{
    public Dictionary<int, TradeOptionData> dicData = new Dictionary<int, TradeOptionData>();

    public new string ToString()
    {
        return string.Format("ManageTradeOptionTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageTradeOptionTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
            return false;
        while (tableReader.ReadLine(out string[] field))
        {
            var tradeOptionData = new TradeOptionData();
            var num = 0;
            tradeOptionData.uid = int.Parse(field[num++]);
            // optionGroup, optionValue, optionUseCheck and optionCostMoney are parsed as byte and
            // must lie in 0–255.
            tradeOptionData.optionGroup = byte.Parse(field[num++]);
            tradeOptionData.optionName = int.Parse(field[num++]);
            tradeOptionData.optionValue = byte.Parse(field[num++]);
            tradeOptionData.optionUseCheck = byte.Parse(field[num++]);
            tradeOptionData.optionCostMoney = byte.Parse(field[num++]);
            tradeOptionData.optionCostCash = int.Parse(field[num++]);
            // Add throws ArgumentException when two rows share the same group and value.
            dicData.Add(MakeKey(tradeOptionData.optionGroup, tradeOptionData.optionValue), tradeOptionData);
        }
        tableReader.Close();
        return true;
    }

    public static TradeOptionData GetData(int optionGroup, int optionValue)
    {
        TradeOptionData tradeOptionData;
        // A miss returns null without logging.
        Inst.dicData.TryGetValue(MakeKey(optionGroup, optionValue), out tradeOptionData);
        return tradeOptionData;
    }

    /// <summary>
    /// Packs the group above the low eight bits, so group 3 and value 5 give 3 &lt;&lt; 8 | 5 =
    /// 773. Pairs stay distinct only while optionValue is in 0–255, which holds for loaded rows
    /// because it is parsed as byte.
    /// </summary>
    public static int MakeKey(int optionGroup, int optionValue)
    {
        return optionGroup << 8 | optionValue;
    }
}
