/*
 * Loads scout-send rows from TBL/ManageScoutSendTBL into a list. Each row has a scout kind, cost
 * kind, send cost, an overall range, an all-emblem flag and up to fifteen emblem names. GetData
 * returns the first row for a scout kind and logs when none exists, and GetDataList exposes the
 * whole list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManageScoutSendData
{
    public int nScoutKind;
    public int nCostsKind;
    public int nSendCosts;
    public int nOverallMin;
    public int nOverallMax;
    public byte btAllEmblem;
    public List<string> lstCardEmblemName;

    /// <summary>
    /// Starts every number at 0 and the emblem list empty, so a row whose emblem columns are all
    /// "-" keeps an empty list.
    /// </summary>
    public ManageScoutSendData()
    {
        nScoutKind = 0;
        nCostsKind = 0;
        nSendCosts = 0;
        nOverallMin = 0;
        nOverallMax = 0;
        btAllEmblem = 0;
        lstCardEmblemName = new List<string>();
    }
}

public class ManageScoutSendTBL : Singleton<ManageScoutSendTBL>, ITable
{
    private List<ManageScoutSendData> lstData;

    public ManageScoutSendTBL()
    {
        lstData = new List<ManageScoutSendData>();
    }

    public new string ToString()
    {
        return string.Format("ManageScoutSendTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageScoutSendTBL");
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
            var managementScoutSendData = new ManageScoutSendData();
            var num1 = 0;
            managementScoutSendData.nScoutKind = int.Parse(field[num1++]);
            managementScoutSendData.nCostsKind = int.Parse(field[num1++]);
            managementScoutSendData.nSendCosts = int.Parse(field[num1++]);
            managementScoutSendData.nOverallMin = int.Parse(field[num1++]);
            managementScoutSendData.nOverallMax = int.Parse(field[num1++]);
            managementScoutSendData.btAllEmblem = byte.Parse(field[num1++]);
            // Each row has six fixed fields followed by exactly fifteen emblem columns, 21 fields
            // in total. A "-" cell marks an empty slot and is dropped, so lstCardEmblemName keeps
            // only the named emblems, in column order, and may hold fewer than fifteen.
            for (var index = 0; index < 15; ++index)
            {
                var str = field[num1++];
                if (str.Equals("-"))
                    continue;
                managementScoutSendData.lstCardEmblemName.Add(str);
            }
            lstData.Add(managementScoutSendData);
        }
        tableReader.Close();
        return true;
    }

    private bool TryGetData(int scoutKind, out ManageScoutSendData data)
    {
        // A linear scan, so if several rows share a scout kind, only the first in file order is
        // ever returned.
        for (var i = 0; i < lstData.Count; i++)
            if (lstData[i].nScoutKind == scoutKind)
            {
                data = lstData[i];
                return true;
            }
        data = null;
        return false;
    }

    public static List<ManageScoutSendData> GetDataList()
    {
        return Inst.lstData;
    }

    public static ManageScoutSendData GetData(int scoutKind)
    {
        ManageScoutSendData data = null;
        // A miss logs the scout kind and returns null.
        if (!Inst.TryGetData(scoutKind, out data))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), scoutKind);
        return data;
    }
}
