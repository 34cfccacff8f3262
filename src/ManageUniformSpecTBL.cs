/*
 * Loads uniform buff rows from TBL/ManageUniformSpecTBL into a dictionary keyed by their UniqueID
 * column, and GetBuffInfo returns a row, logging when the key is missing. Each UniformBuffData
 * links an item to home and away uniform ids with a buff type and value, and resolves its display
 * name through ItemTBL.
 */
using System.Collections.Generic;
using UnityEngine;

public class UniformBuffData
{
    /// <summary>
    /// condition is 1 and stat_all takes the next value, 2.
    /// </summary>
    public enum BuffType
    {
        condition = 1,
        stat_all
    }

    /// <summary>
    /// Flag values: A is 2, B is 4, and All combines them as 6.
    /// </summary>
    public enum SlotType
    {
        None = 0,
        A = 1 << 1,
        B = 1 << 2,
        All = A | B
    }

    public int UniqueID;

    public int ItemID;

    public int HomeUniformID;

    public int AwayUniformID;

    public BuffType Type;

    public int Value;

    public bool isCondition
    {
        get { return Type == BuffType.condition; }
    }

    public string GetName()
    {
        var itemTblData = ItemTBL.GetData(ItemID);

        // Returns an empty string when ItemTBL has no row for ItemID.
        return itemTblData != null ? Manage.Utility.GetString(itemTblData.itemName) : "";
    }
}

public class ManageUniformSpecTBL : Singleton<ManageUniformSpecTBL>, ITable
{
    private Dictionary<int, UniformBuffData> dicData;

    public ManageUniformSpecTBL()
    {
        dicData = new Dictionary<int, UniformBuffData>();
    }

    public new string ToString()
    {
        return string.Format("ManageUniformSpecTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageUniformSpecTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
            return false;
        while (tableReader.ReadLine(out string[] field))
        {
            var uniformBuffData = new UniformBuffData();
            var num = 0;
            uniformBuffData.UniqueID = int.Parse(field[num++]);
            uniformBuffData.ItemID = int.Parse(field[num++]);
            uniformBuffData.HomeUniformID = int.Parse(field[num++]);
            uniformBuffData.AwayUniformID = int.Parse(field[num++]);
            // The integer is cast to BuffType without a check that it names a defined member.
            uniformBuffData.Type = (UniformBuffData.BuffType) int.Parse(field[num++]);
            uniformBuffData.Value = int.Parse(field[num++]);
            dicData.Add(uniformBuffData.UniqueID, uniformBuffData);
        }
        tableReader.Close();
        return true;
    }

    public static UniformBuffData GetBuffInfo(int itemID)
    {
        UniformBuffData uniformBuffData;
        // The argument is matched against the UniqueID key; a miss logs and returns null.
        if (!Inst.dicData.TryGetValue(itemID, out uniformBuffData))
            Debug.LogErrorFormat("[TBL] {0} : ManageUniformSpecTBL :ID ({1}) is not exists!", Inst.ToString(), itemID);
        return uniformBuffData;
    }
}
