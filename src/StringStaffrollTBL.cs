/*
 * Loads staff roll lines in file order, each with an ID, text and font size. Callers get the
 * stored list without sorting and without a keyed lookup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StringStaffrollData
{
    public int nID;
    public string szString;
    public int nFontSize;
}

public class StringStaffrollTBL : Singleton<StringStaffrollTBL>, ITable
{
    #region [CREATE & DESTROY] ...

    public StringStaffrollTBL()
    {
        lstData = new List<StringStaffrollData>();
    }

    #endregion

    #region [PUBLIC] ...

    public string ToString()
    {
        return string.Format("StringStaffrollTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "StringStaffrollTBL");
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
        while (tableReader.ReadLine(out textArray))
        {
            StringStaffrollData data = new StringStaffrollData();

            int index = 0;
            // There are three columns per row; the text column is stored as it is read.
            data.nID = int.Parse(textArray[index++]);
            data.szString = textArray[index++];
            data.nFontSize = int.Parse(textArray[index++]);

            lstData.Add(data);
        }

        tableReader.Close();
        return true;
    }
    #endregion

    #region [SVTEAM] ...

    /// <summary>
    /// Returns the stored list itself in file order, so callers share it with the table.
    /// </summary>
    public static List<StringStaffrollData> GetDataList()
    {
        return Inst.lstData;
    }
    #endregion

    #region [MEMBER VALIABLE] ...

    List<StringStaffrollData> lstData;

    #endregion
}
