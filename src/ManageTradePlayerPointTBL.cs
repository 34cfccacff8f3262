/*
 * Loads a mapping from player kind to player point from TBL/ManageTradePlayerPointTBL into a
 * dictionary keyed by playerKind, and GetPlayerPoint reads a kind's points through Inst.
 */
using System.Collections.Generic;

public class ManageTradePlayerPointTBLData
{
    public int playerKind;
    public int PlayerPoint;
}

public class ManageTradePlayerPointTBL : Singleton<ManageTradePlayerPointTBL>, ITable
{
    private Dictionary<int, ManageTradePlayerPointTBLData> dic;

    public ManageTradePlayerPointTBL()
    {
        dic = new Dictionary<int, ManageTradePlayerPointTBLData>();
    }

    public new string ToString()
    {
        return string.Format("ManageTradePlayerPointTBL({0})", dic.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageTradePlayerPointTBL");
    }

    public void Destroy()
    {
        dic.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
            return false;
        while (tableReader.ReadLine(out string[] field))
        {
            var tradePlayerPointTblData = new ManageTradePlayerPointTBLData();
            var num = 0;
            tradePlayerPointTblData.playerKind = int.Parse(field[num++]);
            // Each row needs two int fields: the kind, then the points.
            tradePlayerPointTblData.PlayerPoint = int.Parse(field[num++]);
            // A repeated playerKind makes Add throw ArgumentException.
            dic.Add(tradePlayerPointTblData.playerKind, tradePlayerPointTblData);
        }
        tableReader.Close();
        return true;
    }

    public static int GetPlayerPoint(int playerKind)
    {
        // Walks every pair comparing keys instead of using a keyed lookup; the result is the same,
        // and a missing kind yields 0 with no log.
        foreach (var keyValuePair in Inst.dic)
            if (playerKind == keyValuePair.Key)
                return keyValuePair.Value.PlayerPoint;
        return 0;
    }
}
