/*
 * Maps a season level to one reward item loaded from the TBL table, where each row gives level,
 * item id and amount as integers. Initialize fills the dictionary, GetData looks a level up, and
 * Destroy empties it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonAllStarBonusRewardTBL : Singleton<SeasonAllStarBonusRewardTBL>, ITable
{
    Dictionary<int, ItemUnit> dicData;

    public SeasonAllStarBonusRewardTBL()
    {
        dicData = new Dictionary<int, ItemUnit>();
    }

    public override string ToString()
    {
        return string.Format("SeasonAllStarBonusRewardTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonAllStarBonusRewardTBL");
    }
    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file) == false)
            return false;

        string[] datas;
        while (tr.ReadLine(out datas))
        {
            int index = 0;

            int level = int.Parse(datas[index++]);
            int item = int.Parse(datas[index++]);
            int value = int.Parse(datas[index++]);

            // A repeated level in the file makes Dictionary.Add throw, so each level must appear
            // only once.
            dicData.Add(level, new ItemUnit(item, value));
        }

        tr.Close();
        return true;
    }

    public static ItemUnit GetData(int level)
    {
        ItemUnit data;
        // A missing level is logged as an error, and the default ItemUnit value is returned.
        if (Inst.dicData.TryGetValue(level, out data) == false)
            Debug.LogErrorFormat("[TBL] {0} : reward({1}) is not exists!", Inst.ToString(), level);

        return data;
    }
}
