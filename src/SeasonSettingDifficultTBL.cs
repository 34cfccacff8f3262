/*
 * Loads the per-difficulty season settings table into a list and serves lookups by difficulty.
 * Initialize opens the table through TableReader, and LoadData parses each row in a fixed column
 * order into a SeasonSettingDifficult. The list is then sorted from highest difficulty to lowest.
 * GetData searches that list through TryGetData and logs an error when no row matches. Destroy
 * clears the list, so lookups find nothing until Initialize runs again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class SeasonSettingDifficultTBL : Singleton<SeasonSettingDifficultTBL>, ITable
{
    #region [CREATE & DESTROY] ...

    public SeasonSettingDifficultTBL()
    {
        lstData = new List<SeasonSettingDifficult>();
    }

    #endregion

    #region [PUBLIC] ...

    public string ToString()
    {
        return string.Format("SeasonSettingDifficultTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonSettingDifficultTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    #endregion

    #region [FUNC] ...

    /// <summary>
    /// Each row has twenty columns in a fixed order: five ints, two stat pairs, six settings, one
    /// skipped column, then four more fields. Any shift in the column order misreads every field
    /// after it.
    /// </summary>
    bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (tableReader.Open(path, file) == false)
            return false;

        string[] textArray;
        while (tableReader.ReadLine(out textArray) == true)
        {
            SeasonSettingDifficult data = new SeasonSettingDifficult();

            int index = 0;

            data.difficult = int.Parse(textArray[index++]);
            data.nameStringID = int.Parse(textArray[index++]);
            data.descStringID = int.Parse(textArray[index++]);
            data.aiSensitive = int.Parse(textArray[index++]);
            data.playerEnchant = int.Parse(textArray[index++]);

            // Reads a type column and a value column for each slot, casting the type to
            // AddStatType, so two slots consume four columns.
            for (int i = 0; i < data.playerAddStat.Length; i++)
            {
                int statType = int.Parse(textArray[index++]);
                int state = int.Parse(textArray[index++]);
                data.playerAddStat[i] = new AddStatData((AddStatType)statType, state);
            }

            data.gameCount = int.Parse(textArray[index++]);
            data.gameCountStringID = int.Parse(textArray[index++]);
            // Invariant culture makes a value such as 1.5 parse the same way whatever the device
            // locale is.
            data.rewardRate = double.Parse(textArray[index++], System.Globalization.CultureInfo.InvariantCulture);
            data.openTerms = int.Parse(textArray[index++]);
            data.openTermsStringID = int.Parse(textArray[index++]);
            data.openTermsValue = int.Parse(textArray[index++]);

            // Skips one column that this loader does not store; removing the skip would shift
            // homerunStadiumID and every later field by one.
            index++;

            data.homerunStadiumID = int.Parse(textArray[index++]);
            data.difficultIconName = textArray[index++];
            // Any value above zero counts as true, so 0 and negative values both mean no post
            // season.
            data.isHasPostSeason = int.Parse(textArray[index++]) > 0;
            data.aiTeamDeck = int.Parse(textArray[index++]);

            lstData.Add(data);
        }

        // Sorting happens once, after all rows are read, so the list is in descending difficulty
        // order before any lookup.
        SortData();

        tableReader.Close();
        return true;
    }

    private void SortData()
    {
        lstData.Sort(SeasonSettingDifficult.Compare);
    }
    /// <summary>
    /// This is a linear scan that returns the first row with a matching difficult; with duplicate
    /// values, sort order decides which row is returned.
    /// </summary>
    bool TryGetData(int difficult, out SeasonSettingDifficult data)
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
    /// Returns null and logs an error when the difficulty is absent, so callers must check for
    /// null.
    /// </summary>
    public static SeasonSettingDifficult GetData(int difficult)
    {
        SeasonSettingDifficult data = null;
        if (Inst.TryGetData(difficult, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : level({1}) is not exists!", Inst.ToString(), difficult);
        }
        return data;
    }

    #endregion

    #region [MEMBER VALIABLE] ...

    List<SeasonSettingDifficult> lstData;

    #endregion
}
