/*
 * Loads the direct-shop package definitions into a list in file order, one row per package. Each
 * row gives name, mission and validity string IDs, image names and two byte settings. GetData
 * returns the first definition with a matching package UID, and tblList exposes the whole list.
 * Unlike most tables here, GetData is an instance method, so callers go through Inst.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShopDirectDefineData
{
    public int  packageUID;
    public int  packageNameStringID;
    public int  missionTextStringID;
    public int  packageValidDay;
    public int  packageValidDayStringID;
    public string packageImageName;
    public string packageEmblemName;
    /// <summary>
    /// This and directRewardsStepCount are parsed with byte.Parse, so a cell outside 0 to 255
    /// throws an OverflowException during loading.
    /// </summary>
    public byte packageRepurchaseState;
    public byte directRewardsStepCount;
}

public class ShopDirectDefineTBL : Singleton<ShopDirectDefineTBL>, ITable
{
    #region [CREATE & DESTROY] ...

    public ShopDirectDefineTBL()
    {
        lstData  = new List<ShopDirectDefineData>();
    }

    #endregion


    #region [PROPERTY] ...
    /// <summary>
    /// Returns the stored list itself, so callers see later loads and clears, and any edits they
    /// make change the table.
    /// </summary>
    public List<ShopDirectDefineData> tblList
    {
        get
        {
            return lstData;
        }
    }
    #endregion


    #region [PUBLIC] ...

    public string ToString()
    {
        return string.Format("ShopDirectDefineTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ShopDirectDefineTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    #endregion

    #region [FUNC] ...

    bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (tableReader.Open(path, file) == false)
            return false;

        string[] textArray;
        while (tableReader.ReadLine(out textArray) == true)
        {
            ShopDirectDefineData data = new ShopDirectDefineData();

            int index = 0;

            // There are nine columns in fixed order; the two image name columns are stored as raw
            // strings without parsing.
            data.packageUID                  = int.Parse(textArray[index++]);
            data.packageNameStringID         = int.Parse(textArray[index++]);
            data.missionTextStringID         = int.Parse(textArray[index++]);
            data.packageValidDay             = int.Parse(textArray[index++]);
            data.packageValidDayStringID     = int.Parse(textArray[index++]);
            data.packageImageName            = textArray[index++];
            data.packageEmblemName           = textArray[index++];
            data.packageRepurchaseState      = byte.Parse(textArray[index++]);
            data.directRewardsStepCount      = byte.Parse(textArray[index++]);

            lstData.Add(data);
        }

        tableReader.Close();
        return true;
    }

    /// <summary>
    /// This is a linear scan that returns the first matching package, or null when the UID is
    /// absent.
    /// </summary>
    public ShopDirectDefineData GetData(int uid)
    {
        if (lstData == null)
        {
            return null;
        }

        foreach (var data in lstData)
        {
            if (data.packageUID == uid)
                return data;
        }

        return null;
    }
    #endregion

    #region [MEMBER VALIABLE] ...

    List<ShopDirectDefineData> lstData;

    #endregion
}
