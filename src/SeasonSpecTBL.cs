/*
 * Loads season specification rows, each holding a year, a difficulty, a schedule name and up to
 * thirty team IDs. It keeps them in a list sorted by difficulty, highest first. Initialize loads
 * this table and then initializes SeasonScheduleTBL, and Destroy tears both down, so the two
 * tables share one lifetime. GetData finds a row by difficulty, and GetDataList hands out the list
 * itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SeasonSpecData
{
    public enum Value
    {
        /// <summary>
        /// This is the number of team columns read per row and the starting capacity of the teams
        /// list.
        /// </summary>
        MaxTeam = 30,
    }

    public int year;
    public int difficult;
    public string schedule;
    public List<int> teams;

    public SeasonSpecData()
    {
        year = 0;
        difficult = 0;
        schedule = null;

        teams = new List<int>((int)Value.MaxTeam);
    }

    /// <summary>
    /// Orders rows by descending difficult; equal difficulties compare as 0, and their relative
    /// order after List.Sort is not fixed.
    /// </summary>
    public static int Compare(SeasonSpecData left, SeasonSpecData right)
    {
        if (left.difficult < right.difficult)
            return 1;
        else if (left.difficult > right.difficult)
            return -1;

        return 0;
    }
}

public class SeasonSpecTBL : Singleton<SeasonSpecTBL>, ITable
{
    #region [CREATE & DESTROY] ...

    public SeasonSpecTBL()
    {
        lstData = new List<SeasonSpecData>();
    }

    #endregion

    #region [PUBLIC] ...

    public string ToString()
    {
        return string.Format("SeasonSpecTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        if (LoadData("TBL", "SeasonSpecTBL") == false)
            return false;

        // This runs only after this table loads successfully; if loading fails, the schedule table
        // is never initialized.
        if (SeasonScheduleTBL.Inst.Initialize() == false)
            return false;

        return true;
    }

    public void Destroy()
    {
        lstData.Clear();
        SeasonScheduleTBL.Inst.Destroy();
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
            SeasonSpecData data = new SeasonSpecData();

            int index = 0;

            data.year = int.Parse(textArray[index++]);
            data.difficult = int.Parse(textArray[index++]);
            data.schedule = textArray[index++];

            // Always consumes thirty team columns after the three leading fields. The index
            // advances before parsing, so a skipped cell never shifts later cells.
            for (int i = 0; i < (int)SeasonSpecData.Value.MaxTeam; i++)
            {
                // Only FormatException is caught, so an empty or non-numeric team cell is dropped.
                // A team ID of zero or below is also left out, so teams can hold fewer than thirty
                // entries.
                try
                {
                    int teamID = int.Parse(textArray[index++]);
                    if (teamID > 0)
                        data.teams.Add(teamID);
                }
                catch (FormatException)
                {
                }
            }

            lstData.Add(data);
        }

        SortData();

        tableReader.Close();
        return true;
    }

    private void SortData()
    {
        lstData.Sort(SeasonSpecData.Compare);
    }

    bool TryGetData(int difficult, out SeasonSpecData data)
    {
        for (int i = 0; i < lstData.Count; i++)
        {
            if (lstData[i].difficult == difficult)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }

    #endregion

    #region [SVTEAM] ...

    /// <summary>
    /// Returns the stored list, not a copy, so changes made by callers alter the table.
    /// </summary>
    public static List<SeasonSpecData> GetDataList()
    {
        return Inst.lstData;
    }

    /// <summary>
    /// Returns the first row whose difficulty matches, or null with an error log when none exists.
    /// </summary>
    public static SeasonSpecData GetData(int difficult)
    {
        SeasonSpecData data = null;
        if (Inst.TryGetData(difficult, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : season({1}) is not exists!", Inst.ToString(), difficult);
        }
        return data;
    }

    #endregion

    #region [MEMBER VALIABLE] ...

    List<SeasonSpecData> lstData;

    #endregion
}
