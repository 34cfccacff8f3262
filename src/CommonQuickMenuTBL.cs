/*
 * Loads quick menu rows in file order, finds the first entry with a given link type, or hands out
 * the whole list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonQuickMenuData
{
    public int uID;
    public QuickType type;
    public int stringID;
    public int excHandling;
    public int link_Type;
    public int link_Sub_Type;
    public int move_Type;
    public string sprite_Name;
    /// <summary>
    /// Integer division drops the last two digits: link_Type 1203 gives 12, and 305 gives 3.
    /// </summary>
    public int mainScene
    {
        // 앞 두자리 주요 씬분류
        get { return link_Type / 100; }
    }
}

public class CommonQuickMenuTBL : Singleton<CommonQuickMenuTBL>, ITable
{
    List<CommonQuickMenuData> lstData;

    public CommonQuickMenuTBL()
    {
        lstData = new List<CommonQuickMenuData>();
    }

    public override string ToString()
    {
        return string.Format("CommonQuickMenuTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "CommonQuickMenuTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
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
            CommonQuickMenuData data = new CommonQuickMenuData();

            int col = 0;
            data.uID = int.Parse(row[col++]);
            int type = int.Parse(row[col++]);
            // The int is cast to QuickType without a check, so a number with no named member is
            // stored as is.
            data.type = (QuickType)type;
            data.stringID = int.Parse(row[col++]);
            data.excHandling = int.Parse(row[col++]);
            data.link_Type = int.Parse(row[col++]);
            data.link_Sub_Type = int.Parse(row[col++]);
            data.move_Type = int.Parse(row[col++]);
            data.sprite_Name = row[col++];
            lstData.Add(data);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// Returns null for an empty table or when no row has this link type; otherwise the first match
    /// in file order.
    /// </summary>
    public static CommonQuickMenuData GetData(int link_Type)
    {
        if (Singleton<CommonQuickMenuTBL>.Inst.lstData.Count == 0 || 0 >= Singleton<CommonQuickMenuTBL>.Inst.lstData.Count)
        {
            return null;
        }

        foreach (var data in Singleton<CommonQuickMenuTBL>.Inst.lstData)
        {
            if(data.link_Type == link_Type)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the table's own list, so changes made by a caller are seen by every later lookup.
    /// </summary>
    public static List<CommonQuickMenuData> GetList()
    {
        return Singleton<CommonQuickMenuTBL>.Inst.lstData;
    }

    public static List<CommonQuickMenuData> GetListByMainScene(int mainScene)
    {
        return null;
    }
}
