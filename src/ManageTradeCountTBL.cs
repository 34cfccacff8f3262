/*
 * Loads trade-count rows from TBL/ManageTradeCountTBL into a list while tracking the smallest
 * tradeRegCount seen, which GetData uses to return null quietly for counts below the table's
 * range. GetOfferCost and GetReOfferCost instead match on offerCount and return a single money
 * column. Rows must be added through AddData so that minRegCount stays in step with the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManageTradeCountData
{
    public int tradeRegCount;
    public int offerCount;
    public int tradeCostMoney;
    public int tradeCostCash;
    public int reOfferCount;
    public int reOfferMoney;
    public int reOfferCash;
    public int offerUpCostMoney;
    public int offerUPCostCash;
}

public class ManageTradeCountTBL : Singleton<ManageTradeCountTBL>, ITable
{
    private List<ManageTradeCountData> lstData;
    /// <summary>
    /// Starts at int.MaxValue so the first row always lowers it; Destroy resets it so a reload
    /// recomputes the minimum.
    /// </summary>
    private int minRegCount = int.MaxValue;

    public ManageTradeCountTBL()
    {
        lstData = new List<ManageTradeCountData>();
    }

    public new string ToString()
    {
        return string.Format("ManageTradeCountTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageTradeCountTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
        minRegCount = int.MaxValue;
    }

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
            return false;
        while (tableReader.ReadLine(out string[] field))
        {
            var managementTradeCountData = new ManageTradeCountData();
            var num = 0;
            // Nine int columns, read in the order the fields are declared.
            managementTradeCountData.tradeRegCount = int.Parse(field[num++]);
            managementTradeCountData.offerCount = int.Parse(field[num++]);
            managementTradeCountData.tradeCostMoney = int.Parse(field[num++]);
            managementTradeCountData.tradeCostCash = int.Parse(field[num++]);
            managementTradeCountData.reOfferCount = int.Parse(field[num++]);
            managementTradeCountData.reOfferMoney = int.Parse(field[num++]);
            managementTradeCountData.reOfferCash = int.Parse(field[num++]);
            managementTradeCountData.offerUpCostMoney = int.Parse(field[num++]);
            managementTradeCountData.offerUPCostCash = int.Parse(field[num++]);
            AddData(managementTradeCountData);
        }
        tableReader.Close();
        return true;
    }

    private void AddData(ManageTradeCountData data)
    {
        lstData.Add(data);
        SetMinRegCount(data.tradeRegCount);
    }

    private bool TryGetData(int regCount, out ManageTradeCountData data)
    {
        for (var i = 0; i < lstData.Count; i++)
            if (lstData[i].tradeRegCount == regCount)
            {
                data = lstData[i];
                return true;
            }
        data = null;
        return false;
    }

    private int GetMinRegCount()
    {
        return minRegCount;
    }

    private int SetMinRegCount(int count)
    {
        if (count < minRegCount)
            minRegCount = count;
        return minRegCount;
    }

    public static ManageTradeCountData GetData(int regCount)
    {
        // Rows with tradeRegCount 1, 2 and 3 give a minimum of 1. GetData(0) returns null without
        // logging, GetData(5) logs and returns null, and GetData(2) returns its row. With an empty
        // table the minimum stays int.MaxValue, so every smaller count returns null silently.
        if (regCount < Inst.GetMinRegCount())
            return null;
        ManageTradeCountData data = null;
        if (!Inst.TryGetData(regCount, out data))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), regCount);
        return data;
    }

    public static int GetOfferCost(int offerCnt)
    {
        // Returns offerUpCostMoney of the first row whose offerCount equals offerCnt, or 0 when
        // none does; the cash column is not read.
        foreach (var managementTradeCountData in Inst.lstData)
            if (offerCnt == managementTradeCountData.offerCount)
                return managementTradeCountData.offerUpCostMoney;
        return 0;
    }

    public static int GetReOfferCost(int offerCnt)
    {
        // Matches the same way as GetOfferCost but returns reOfferMoney.
        foreach (var managementTradeCountData in Inst.lstData)
            if (offerCnt == managementTradeCountData.offerCount)
                return managementTradeCountData.reOfferMoney;
        return 0;
    }
}
