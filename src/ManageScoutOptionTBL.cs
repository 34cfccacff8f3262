/*
 * Loads scout option rows from TBL/ManageScoutOptionTBL into one list kept in file order, and
 * every static query scans that list filtering by scoutOptionType. GetScoutOptionData and
 * GetOptionStringIDByType pick a row by its position inside a contiguous run of one type.
 * IsActiveOptionItem instead counts every row of the type across the list, so the same togIndex
 * can select different rows when a type's rows are split by others. Row order in the file
 * therefore matters.
 */
using System.Collections.Generic;

public class ManageScoutOptionData
{
    public int scoutOptionID;
    public byte scoutOptionType;
    public int scoutOptionStringID;
    public int scoutOptionValue;
    public byte scoutOptionUseCheck;
    public int scoutOptionCostGameMoney;
    public int scoutOptionCostCash;
    public int scoutOptionToolTipStringID;
}

public class ManageScoutOptionTBL : Singleton<ManageScoutOptionTBL>, ITable
{
    private List<ManageScoutOptionData> lstData;

    public ManageScoutOptionTBL()
    {
        lstData = new List<ManageScoutOptionData>();
    }

    public new string ToString()
    {
        return string.Format("ManageScoutOptionTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageScoutOptionTBL");
    }

    public void Destroy()
    {
    }

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
            return false;
        while (tableReader.ReadLine(out string[] field))
        {
            var scoutOptionData = new ManageScoutOptionData();
            var num = 0;
            scoutOptionData.scoutOptionID = int.Parse(field[num++]);
            // scoutOptionType and scoutOptionUseCheck are parsed as byte and must lie in 0–255; a
            // use-check of 1 is what the queries below treat as active.
            scoutOptionData.scoutOptionType = byte.Parse(field[num++]);
            scoutOptionData.scoutOptionStringID = int.Parse(field[num++]);
            scoutOptionData.scoutOptionValue = int.Parse(field[num++]);
            scoutOptionData.scoutOptionUseCheck = byte.Parse(field[num++]);
            scoutOptionData.scoutOptionCostGameMoney = int.Parse(field[num++]);
            scoutOptionData.scoutOptionCostCash = int.Parse(field[num++]);
            scoutOptionData.scoutOptionToolTipStringID = int.Parse(field[num++]);
            lstData.Add(scoutOptionData);
        }
        tableReader.Close();
        return true;
    }

    /// <summary>
    /// Returns the live list rather than a copy, so changes made by callers affect every later
    /// query.
    /// </summary>
    public static List<ManageScoutOptionData> GetData()
    {
        return Inst.lstData;
    }

    public static ManageScoutOptionData GetScoutOptionData(SCOUTER_OPTION_TYPE type, byte togIndex)
    {
        if (GetData() == null)
            return null;
        // Numbers the rows of the requested type within a contiguous run and returns the one whose
        // number equals togIndex; any row of another type resets the count. eSotPlayer holds the
        // type the running count belongs to: it starts as eSOT_PLAYER and is set to type after any
        // non-matching row. So for rows [X, T, T] the two T rows get 1 and 2. A matching row met
        // while eSotPlayer differs (for example T at the very start, with T not eSOT_PLAYER) takes
        // 0 and is skipped. togIndex 0 therefore matches nothing, and the method returns null when
        // no row matches.
        var eSotPlayer = SCOUTER_OPTION_TYPE.eSOT_PLAYER;
        var index = 0;
        for (var i = 0; i < GetData().Count; i++)
            if ((int) type == GetData()[i].scoutOptionType)
            {
                if ((int) eSotPlayer == GetData()[i].scoutOptionType)
                {
                    index++;
                }
                else
                {
                    eSotPlayer = (SCOUTER_OPTION_TYPE) GetData()[i].scoutOptionType;
                    index = 0;
                    continue;
                }
                if (index == togIndex)
                    return GetData()[i];
                continue;
            }
            else
            {
                eSotPlayer = type;
                index = 0;
            }
        return null;
    }

    public static bool IsActiveOptionByType(SCOUTER_OPTION_TYPE type)
    {
        if (GetData() == null)
            return false;
        // True when at least one row of the type has use-check 1, wherever it sits in the list.
        for (var i = 0; i < GetData().Count; i++)
            if ((int) type == GetData()[i].scoutOptionType && GetData()[i].scoutOptionUseCheck == 1)
                return true;
        return false;
    }

    public static bool IsActiveOptionItem(SCOUTER_OPTION_TYPE type, byte togIndex)
    {
        if (GetData() == null)
            return false;
        // Gathers every row of the type in list order, ignoring rows of other types in between,
        // then treats togIndex as 1-based. A togIndex of 0 or above the count gives false, and for
        // rows [T, X, T] togIndex 2 is the second T.
        var managementScoutOptionDataList = new List<ManageScoutOptionData>();
        foreach (var managementScoutOptionData in GetData())
            if ((int) type == managementScoutOptionData.scoutOptionType)
                managementScoutOptionDataList.Add(managementScoutOptionData);
        var count = managementScoutOptionDataList.Count;
        if (togIndex > count)
            return false;
        var index = 1;
        foreach (var optionData in managementScoutOptionDataList)
        {
            if (togIndex == index)
                return managementScoutOptionDataList[togIndex - 1].scoutOptionUseCheck == 1;
            ++index;
        }
        return false;
    }

    public static int GetOptionStringIDByType(SCOUTER_OPTION_TYPE type, byte togIndex)
    {
        if (GetData() == null)
            return 0;
        // Uses the same run-based numbering as GetScoutOptionData and returns the chosen row's
        // string id, or 0 when none matches.
        var eSotPlayer = SCOUTER_OPTION_TYPE.eSOT_PLAYER;
        var index = 0;
        for (var i = 0; i < GetData().Count; i++)
            if ((int) type == GetData()[i].scoutOptionType)
            {
                if ((int) eSotPlayer == GetData()[i].scoutOptionType)
                {
                    index++;
                }
                else
                {
                    eSotPlayer = (SCOUTER_OPTION_TYPE) GetData()[i].scoutOptionType;
                    index = 0;
                    continue;
                }
                if (index == togIndex)
                    return GetData()[i].scoutOptionStringID;
                continue;
            }
            else
            {
                eSotPlayer = type;
                index = 0;
            }
        return 0;
    }

    public static int GetOptionCostByType(SCOUTER_OPTION_TYPE type, out int costType)
    {
        if (GetData() == null)
        {
            costType = 0;
            return 0;
        }
        // Takes the first row of the type that has a positive cost. Game money wins over cash on
        // the same row and sets costType 1, and cash sets costType 2. A row with neither is
        // skipped, so a later row can supply the cost; if no row is priced, the result is 0 with
        // costType 0.
        for (var i = 0; i < GetData().Count; i++)
        {
            if ((int) type != GetData()[i].scoutOptionType)
                continue;
            if (GetData()[i].scoutOptionCostGameMoney > 0)
            {
                costType = 1;
                return GetData()[i].scoutOptionCostGameMoney;
            }
            if (GetData()[i].scoutOptionCostCash > 0)
            {
                costType = 2;
                return GetData()[i].scoutOptionCostCash;
            }
        }
        costType = 0;
        return 0;
    }

    public static int GetOptionToolTipStringID(SCOUTER_OPTION_TYPE type, int optionValue)
    {
        if (GetData() == null)
            return 0;
        // Returns the tooltip string id of the first row matching both type and scoutOptionValue,
        // or 0.
        for (var i = 0; i < GetData().Count; i++)
        {
            if ((int) type != GetData()[i].scoutOptionType)
                continue;
            if (optionValue != GetData()[i].scoutOptionValue)
                continue;
            return GetData()[i].scoutOptionToolTipStringID;
        }
        return 0;
    }
}
