/*
 * Loads mail type rows keyed by index and exposes each type's name, popup flag and log type. Every
 * accessor goes through GetData, which logs an error for an unknown type, and then falls back to a
 * null name or 0.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class CommonMailTypeData
{
    public int nIndex;
    public int nName;
    public int nPopupCheck;
    public int nLogType;
}

public class CommonMailTypeTBL : Singleton<CommonMailTypeTBL>, ITable
{
    Dictionary<int, CommonMailTypeData> dicData;

    public CommonMailTypeTBL()
    {
        dicData = new Dictionary<int, CommonMailTypeData>();
    }

    public override string ToString()
    {
        return string.Format("CommonMailTypeTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "CommonMailTypeTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] row;
        while (reader.ReadLine(out row))
        {
            CommonMailTypeData data = new CommonMailTypeData();

            int col = 0;
            data.nIndex = int.Parse(row[col++]);
            data.nName = int.Parse(row[col++]);
            data.nPopupCheck = int.Parse(row[col++]);
            data.nLogType = int.Parse(row[col++]);

            // Dictionary.Add throws on a duplicate index, which aborts the load.
            dicData.Add(data.nIndex, data);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// Returns null after logging when the type is not in the table.
    /// </summary>
    public static CommonMailTypeData GetData(int type)
    {
        CommonMailTypeData data = null;
        if (!Singleton<CommonMailTypeTBL>.Inst.dicData.TryGetValue(type, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<CommonMailTypeTBL>.Inst.ToString(), type);
        }
        return data;
    }

    public static string GetMailTypeName(int type)
    {
        CommonMailTypeData data = GetData(type);
        // The name column is a string ID resolved through Utility.GetString.
        return data != null ? Utility.GetString(data.nName) : null;
    }

    /// <summary>
    /// Unknown types yield 0, the same value a row can hold in this column.
    /// </summary>
    public static int GetMailPopup(int type)
    {
        CommonMailTypeData data = GetData(type);
        return data != null ? data.nPopupCheck : 0;
    }

	/// <summary>
	/// Unknown types yield 0 here as well.
	/// </summary>
	public static int GetMailLogType(int type)
	{
		CommonMailTypeData data = GetData(type);
		return data != null ? data.nLogType : 0;
	}
}
