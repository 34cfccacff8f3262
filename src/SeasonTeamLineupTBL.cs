/*
 * Loads each team's default season lineup, keyed by team ID, into one of two dictionaries: one for
 * games with a designated hitter and one for games without. GetDicData picks a dictionary from a
 * bool, and LoadData, GetData and GetDataList all go through it. The dictionary for games without
 * a designated hitter is filled only when Config.isWithoutDH is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class SeasonTeamLineupData
{
    public int teamID;
    public int    teamNo;
    public string teamName;
    /// <summary>
    /// The array lengths match the loop counts in LoadData, so each lineup row is read in full.
    /// </summary>
    public int[] startingBatterLineUp = new int[9];
    public int[] startingBatterPosition = new int[9];
    public int[] subBatter = new int[6];
    public int[] startingPitcher = new int[5];
    public int[] subPitcher = new int[6];
}

public class SeasonTeamLineupTBL : Singleton<SeasonTeamLineupTBL>, ITable
{
    #region [CREATE & DESTROY] ...

    public SeasonTeamLineupTBL()
    {
        dicDataDHo = new Dictionary<int, SeasonTeamLineupData>();
        dicDataDHx = new Dictionary<int, SeasonTeamLineupData>();
    }

    #endregion

    #region [PUBLIC] ...

    public string ToString()
    {
        return string.Format("SeasonTeamLineupTBL({0},{1})", dicDataDHo.Count, dicDataDHx.Count);
    }

    public bool Initialize()
    {
        bool result = true;

        // The table with a designated hitter is loaded in both branches. The &= operator evaluates
        // both loads even after a failure, and Initialize returns false if either load fails.
        if (!Config.isWithoutDH)
        {            
            result &= LoadData("TBL", "SeasonTeamLineupTBL", true);
        }
        else
        {
            result &= LoadData("TBL", "SeasonTeamLineupTBL", true);
            result &= LoadData("TBL", "SeasonTeamLineupNoneDhTBL", false);
        }

        return result;
    }

    public void Destroy()
    {
        dicDataDHo.Clear();
        dicDataDHx.Clear();
    }

    #endregion

    #region [FUNC] ...

    Dictionary<int, SeasonTeamLineupData> GetDicData(bool isWithDH)
    {
        return isWithDH ? dicDataDHo : dicDataDHx;
    }

    /// <summary>
    /// Each row has thirty-eight columns: team ID, number and name, then nine batter pairs, six
    /// bench batters, five starters and six relievers.
    /// </summary>
    bool LoadData(string path, string file, bool isWithDH)
    {
        TableReader tableReader = new TableReader();
        if (tableReader.Open(path, file) == false)
            return false;
        var dicData = GetDicData(isWithDH);

        string[] textArray;
        while (tableReader.ReadLine(out textArray))
        {
            SeasonTeamLineupData data = new SeasonTeamLineupData();

            int index = 0;
            data.teamID = int.Parse(textArray[index++]);
            data.teamNo = int.Parse(textArray[index++]);
            data.teamName = textArray[index++];

            // Batter order and field position come in alternating columns, one pair per lineup
            // slot.
            for (int i = 0; i < 9; i++)
            {
                data.startingBatterLineUp[i] = int.Parse(textArray[index++]);
                data.startingBatterPosition[i] = int.Parse(textArray[index++]);
            }
            for (int i = 0; i < 6; i++)
                data.subBatter[i] = int.Parse(textArray[index++]);
            for (int i = 0; i < 5; i++)
                data.startingPitcher[i] = int.Parse(textArray[index++]);
            for (int i = 0; i < 6; i++)
                data.subPitcher[i] = int.Parse(textArray[index++]);

            // Dictionary.Add throws on a repeated teamID, which ends loading of that file.
            dicData.Add(data.teamID, data);
        }

        tableReader.Close();
        return true;
    }
    #endregion

    #region [SVTEAM] ...
    /// <summary>
    /// Defaults to the lineup with a designated hitter. When the other table was never loaded, a
    /// lookup without a designated hitter finds an empty dictionary, logs an error and returns
    /// null.
    /// </summary>
    public static SeasonTeamLineupData GetData(int nTeamUID, bool isWithDH = true)
    {
        SeasonTeamLineupData data = null;
        if (Inst.GetDicData(isWithDH).TryGetValue(nTeamUID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : team({1}) is not exists!", Inst.ToString(), nTeamUID);
        }
        return data;
    }

    /// <summary>
    /// Builds a new list on every call in dictionary enumeration order, so callers may change the
    /// list without touching the table.
    /// </summary>
    public static List<SeasonTeamLineupData> GetDataList(bool isWithDH = true)
    {
        List<SeasonTeamLineupData> lst = new List<SeasonTeamLineupData>();

        foreach (var kv in Inst.GetDicData(isWithDH))
        {
            lst.Add(kv.Value);
        }

        return lst;
    }
    #endregion

    #region [MEMBER VALIABLE] ...

    Dictionary<int, SeasonTeamLineupData> dicDataDHo;
    Dictionary<int, SeasonTeamLineupData> dicDataDHx;
    #endregion
}
