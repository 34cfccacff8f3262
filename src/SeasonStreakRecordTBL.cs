/*
 * Loads streak record rows that give each kind, pitcher or batter, with a streak type, a count and
 * a priority. Rows are kept in file order. There are two lookups: the first row with a given
 * streak type, or the first row with a given priority and pitcher flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SeasonStreakRecordData
{
    public bool isPitcher;
    public StreakRecord.Type type;
    public int streakRecordCount;
    public int priority;
}

public class SeasonStreakRecordTBL : Singleton<SeasonStreakRecordTBL>, ITable
{
    #region [CREATE & DESTROY] ...

    public SeasonStreakRecordTBL()
    {
        lstData = new List<SeasonStreakRecordData>();
    }
    #endregion

    #region [PUBLIC] ...

    public string ToString()
    {
        return string.Format("SeasonStreakRecordTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        if (LoadData("TBL", "SeasonStreakRecordTBL") == false)
            return false;
        return true;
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
            SeasonStreakRecordData data = new SeasonStreakRecordData();

            int index = 0;
            int tempKind = int.Parse(textArray[index++]);
            // Only a kind column of 2 marks a pitcher; every other value is read as a batter.
            data.isPitcher = tempKind == 2 ? true : false;
            var tempType = int.Parse(textArray[index++]);
            // The table numbers types from 1, and the enum from 0, so a column value of 1 becomes
            // enum value 0.
            data.type = (StreakRecord.Type)(tempType - 1);
            data.streakRecordCount = int.Parse(textArray[index++]);
            data.priority = int.Parse(textArray[index++]);

            lstData.Add(data);

        }

        tableReader.Close();
        return true;
    }
    #endregion

    /// <summary>
    /// Matching uses the type alone and ignores isPitcher; when both pitcher and batter rows share
    /// a type, the earlier row in the file wins.
    /// </summary>
    public static SeasonStreakRecordData GetData(StreakRecord.Type type)
    {
        if (Inst.lstData == null || Inst.lstData.Count <= 0)
            return null;

        foreach (var data in Inst.lstData)
        {
            if (data.type == type)
                return data;
        }

        return null;
    }

    /// <summary>
    /// The caller's priority is zero-based: passing 0 matches a row whose stored priority is 1.
    /// Returns null when the table is empty or nothing matches.
    /// </summary>
    public static SeasonStreakRecordData GetData(int priority , bool isPiticher)
    {
        if (Inst.lstData == null || Inst.lstData.Count <= 0)
            return null;

        foreach (var data in Inst.lstData)
        {
            if (data.priority == priority + 1 && data.isPitcher == isPiticher)
                return data;
        }

        return null;
    }

    #region [MEMBER VALIABLE] ...

    List<SeasonStreakRecordData> lstData;

    #endregion
}
