/*
 * Loads market price bands per player kind from TBL/MarketCommonPriceTBL into a list, and
 * GetChargePrice returns the charge of the band that holds a given price. MarketCommonPriceData is
 * internal, so the table is reached only through that static method.
 */
using System.Collections.Generic;
using UnityEngine;

internal class MarketCommonPriceData
{
    public int playerKind;
    public long minPrice;
    public long maxPrice;
    public long chargePrice;
}

public class MarketCommonPriceTBL : Singleton<MarketCommonPriceTBL>, ITable
{
    private List<MarketCommonPriceData> lstData;

    public MarketCommonPriceTBL()
    {
        lstData = new List<MarketCommonPriceData>();
    }

    public new string ToString()
    {
        return string.Format("MarketCommonPriceTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MarketCommonPriceTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
            return false;
        while (tableReader.ReadLine(out string[] field))
        {
            var commonPriceData = new MarketCommonPriceData();
            var num = 0;
            commonPriceData.playerKind = int.Parse(field[num++]);
            // Prices are parsed as long, so values beyond int range are accepted.
            commonPriceData.minPrice = long.Parse(field[num++]);
            commonPriceData.maxPrice = long.Parse(field[num++]);
            commonPriceData.chargePrice = long.Parse(field[num++]);
            lstData.Add(commonPriceData);
        }
        tableReader.Close();
        return true;
    }

    private bool TryGetData(int playerKind, long price, out MarketCommonPriceData data)
    {
        // Finds the first row in file order with the same kind and minPrice ≤ price ≤ maxPrice,
        // bounds inclusive. For example, with bands (1, 0–999, 10) and (1, 1000–9999, 50), price
        // 1000 goes to the second band and gives a charge of 50.
        for (var i = 0; i < lstData.Count; i++)
            if (lstData[i].playerKind == playerKind && lstData[i].minPrice <= price && price <= lstData[i].maxPrice)
            {
                data = lstData[i];
                return true;
            }
        data = null;
        return false;
    }

    public static long GetChargePrice(int playerKind, long price)
    {
        MarketCommonPriceData data = null;
        if (!Inst.TryGetData(playerKind, price, out data))
        {
            // A miss logs the kind and price and returns 0 instead of throwing.
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Inst.ToString(), playerKind, price);
            return 0L;
        }
        return data.chargePrice;
    }
}
