using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One product sold for real money in one market: the charge id, the market, the kind of
/// product (1 gem, 2 yggdrasil, 3 event product, 4 monthly) and the store's product id.
/// </summary>
public class NewChargeData
{
    public int chargeID;
    public int market;
    public int chargeType;
    public string itemID;

    /// <summary>
    /// The store's product id, the same as itemID.
    /// </summary>
    public string productID { get { return itemID; } }
}

public class ChargeTBL : Singleton<ChargeTBL>, ITable
{
    List<NewChargeData> lstData = new List<NewChargeData>();

    public override string ToString()
    {
        return string.Format("ChargeTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChargeTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        string[] tokens;
        while (reader.ReadLine(out tokens))
        {
            NewChargeData data = new NewChargeData();
            int index = 0;

            data.chargeID   = int.Parse(tokens[index++]);
            data.market     = int.Parse(tokens[index++]);
            data.chargeType = int.Parse(tokens[index++]);
            data.itemID     = tokens[index++];

            lstData.Add(data);
        }
        reader.Close();
        return true;
    }

    public static NewChargeData GetData(int chargeID, int market)
    {
        foreach (NewChargeData data in Inst.lstData)
        {
            if (data.chargeID == chargeID && data.market == market)
                return data;
        }

        Debug.LogErrorFormat("[TBL] {0} : charge({1},{2}) is not exists!", Inst.ToString(), chargeID, market);
        return null;
    }

    /// <summary>
    /// The product with this store product id, in any market; null when there is none.
    /// </summary>
    public static NewChargeData GetData(string productID)
    {
        foreach (NewChargeData data in Inst.lstData)
        {
            if (data.itemID == productID)
                return data;
        }

        return null;
    }
}
