/*
 * Loads a two-column table of integer pairs from TBL/ManageLevelupResetPointTBL into a dictionary
 * keyed by the first column, and the static GetData reads it through Inst. Lookups see an empty
 * table until Initialize has loaded it, and Destroy empties it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManageLevelupResetPointTBL : Singleton<ManageLevelupResetPointTBL>, ITable
{
    private Dictionary<int, int> dicData;

    public ManageLevelupResetPointTBL()
    {
        dicData = new Dictionary<int, int>();
    }

    public new string ToString()
    {
        return string.Format("ManageLevelupResetPointTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageLevelupResetPointTBL");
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
        // Each row needs at least two integer fields, and Add throws on a repeated first-column
        // value, so loading twice without Destroy fails on the first row.
        while (tableReader.ReadLine(out string[] field))
        {
            var num = 0;
            int playerKind = int.Parse(field[num++]);
            int point = int.Parse(field[num++]);
            dicData.Add(playerKind, point);
        }
        tableReader.Close();
        return true;
    }

    public static int GetData(int playerKind)
    {
        int result;
        // On a miss the error is logged and result keeps its default of 0, so callers get 0 rather
        // than an exception.
        if (!Inst.dicData.TryGetValue(playerKind, out result))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), playerKind);
        return result;
    }
}
