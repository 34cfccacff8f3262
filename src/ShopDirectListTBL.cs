/*
 * Loads the direct-shop mission steps into a list in file order, one row per package step. While
 * loading, it keeps a running total of clear conditions within each package. GetMissionListByUID
 * collects one package's steps sorted by step. GetMissionListData returns a single step by package
 * and step number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShopDirectListData
{
    public int  packageUID;
    public byte missionStep;
    public int  missionType;
    public byte missionTypeValue;
    public int  missionNameStringID;
    public int  missionClearCondition;
    public int  missionRewardItemID;
    public int  missionRewardItemCount;
    /// <summary>
    /// This holds the sum of missionClearCondition over this row and every earlier row of the same
    /// package.
    /// </summary>
    public int  missionAddClearCondition; //계산을 통해 누적치를 구한다.
}

public class ShopDirectListTBL : Singleton<ShopDirectListTBL>, ITable
{
    #region [CREATE & DESTROY] ...

    public ShopDirectListTBL()
    {
        lstData  = new List<ShopDirectListData>();
    }

    #endregion

    #region [PUBLIC] ...

    public string ToString()
    {
        return string.Format("ShopDirectListTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ShopDirectListTBL");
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

        // These two values carry across rows: the last package UID seen and the running clear
        // condition total for it.
        int keyID   = 0;
        int missionClearConditionCUM = 0;
        string[] textArray;
        while (tableReader.ReadLine(out textArray) == true)
        {
            ShopDirectListData data = new ShopDirectListData();

            int index = 0;

            data.packageUID                 = int.Parse(textArray[index++]);
            data.missionStep                = byte.Parse(textArray[index++]);
            data.missionType                = int.Parse(textArray[index++]);
            data.missionTypeValue           = byte.Parse(textArray[index++]);
            data.missionNameStringID        = int.Parse(textArray[index++]);
            data.missionClearCondition      = int.Parse(textArray[index++]);
            data.missionRewardItemID        = int.Parse(textArray[index++]);
            data.missionRewardItemCount     = int.Parse(textArray[index++]);

            // The total restarts only when packageUID differs from the previous row, so each
            // package's rows must be next to each other. For example, package 5 rows with 3, 4 and
            // 5 get 3, 7 and 12. If a package's rows were split, the sum would restart at the
            // second group.
            if (keyID != data.packageUID)
            {
                keyID = data.packageUID;
                missionClearConditionCUM = 0;
            }

            missionClearConditionCUM += data.missionClearCondition;
            data.missionAddClearCondition = missionClearConditionCUM;

            lstData.Add(data);
        }

        tableReader.Close();
        return true;
    }
    
    /// <summary>
    /// Returns a new list sorted ascending by missionStep; an unknown uid gives an empty list, not
    /// null.
    /// </summary>
    public List<ShopDirectListData> GetMissionListByUID(int uid)
    {
        List<ShopDirectListData> childList = new List<ShopDirectListData>();

        foreach (var data in lstData)
        {
            if(data.packageUID == uid)
            {
                childList.Add(data);
            }
        }
        childList.Sort(CompareStep);
        return childList;
    }

    /// <summary>
    /// Returns the first row matching both package and step, or null.
    /// </summary>
    public ShopDirectListData GetMissionListData(int uid , byte step)
    {
        foreach (var data in lstData)
        {
            if(data.packageUID == uid && data.missionStep == step)
            {
              return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Sorts ascending by step, so step 1 comes before step 2; equal steps compare as 0.
    /// </summary>
    private int CompareStep(ShopDirectListData left, ShopDirectListData right)
    {
        if (left.missionStep < right.missionStep)
            return -1;
        else if (left.missionStep > right.missionStep)
            return 1;

        return 0;
    }
#endregion

    #region [MEMBER VALIABLE] ...

    List<ShopDirectListData> lstData;

    #endregion
}
