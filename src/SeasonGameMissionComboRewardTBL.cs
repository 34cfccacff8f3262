/*
 * Loads reward items for reaching a mission combo count at a given level. Each row is stored
 * twice: in a dictionary keyed by level and combo for GetData, and in a list that keeps file order
 * for GetMissionRewards, which gathers every combo of one level. Initialize fills both stores, and
 * Destroy clears both.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonGameMissionComboRewardData
{
    public enum Value
    {
        /// <summary>
        /// This is the number of reward slots per row; with 1, each row reads exactly one item id
        /// and amount pair.
        /// </summary>
        Max = 1,
    }

    public struct ItemReward
    {
        public int itemID;
        public int itemValue;
    }

    public int level;
    public int missionCombo;
    public ItemReward[] rewardItem = new ItemReward[(int)Value.Max];

    /// <summary>
    /// Both outputs are zeroed first. Returns true only for an in-range index whose item id is
    /// above 0, so an empty slot reports false.
    /// </summary>
    public bool GetRewardItem(int index, out int itemID, out int itemCount)
    {
        itemID = itemCount = 0;

        if (0 <= index && index < (int)Value.Max)
        {
            itemID = rewardItem[index].itemID;
            itemCount = rewardItem[index].itemValue;
            return (0 < itemID) ? true : false;
        }

        return false;
    }
}

public class SeasonGameMissionComboRewardTBL : Singleton<SeasonGameMissionComboRewardTBL>, ITable
{
    Dictionary<int, SeasonGameMissionComboRewardData> dicData;
    List<SeasonGameMissionComboRewardData> lst;

    public SeasonGameMissionComboRewardTBL()
    {
        dicData = new Dictionary<int, SeasonGameMissionComboRewardData>();
        lst = new List<SeasonGameMissionComboRewardData>();
    }

    public override string ToString()
    {
        return string.Format("SeasonGameMissionComboRewardTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonGameMissionComboRewardTBL");
    }
    public void Destroy()
    {
        dicData.Clear();
        lst.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file) == false)
            return false;


        string[] datas;
        while (tr.ReadLine(out datas))
        {
            SeasonGameMissionComboRewardData data = new SeasonGameMissionComboRewardData();
            int index = 0;

            data.level = int.Parse(datas[index++]);
            data.missionCombo = int.Parse(datas[index++]);

            for (int i = 0; i < (int)SeasonGameMissionComboRewardData.Value.Max; ++i)
            {
                data.rewardItem[i].itemID = int.Parse(datas[index++]);
                data.rewardItem[i].itemValue = int.Parse(datas[index++]);
            }

            // Level 3 with combo 5 becomes code 30005. A repeated level and combo makes
            // Dictionary.Add throw.
            dicData.Add(MakeCode(data.level, data.missionCombo), data);
            lst.Add(data);
        }

        tr.Close();
        return true;
    }

    /// <summary>
    /// Codes stay distinct only while combo is below 10000; for example, level 2 with combo 10000
    /// gives the same code as level 3 with combo 0.
    /// </summary>
    static int MakeCode(int level, int combo)
    {
        return level * 10000 + combo;
    }

    public static SeasonGameMissionComboRewardData GetData(int level, int combo)
    {
        SeasonGameMissionComboRewardData data = null;
        if (Inst.dicData.TryGetValue(MakeCode(level, combo), out data) == false)
            Debug.LogErrorFormat("[TBL] {0} : reward({1},{2}) is not exists!", Inst.ToString(), level, combo);

        return data;
    }

    /// <summary>
    /// Returns null only when nothing is loaded. Otherwise it returns a new list, possibly empty,
    /// of that level's entries in file order; the capacity of 5 is just a starting size.
    /// </summary>
    public static List<SeasonGameMissionComboRewardData> GetMissionRewards(int level)
    {
        if (Inst.lst.Count <= 0)
            return null;

        List<SeasonGameMissionComboRewardData> lst = new List<SeasonGameMissionComboRewardData>(5);

        for (int i = 0; i < Inst.lst.Count; i++)
        {
            if(Inst.lst[i].level == level)
            {
                lst.Add(Inst.lst[i]);
            }
        }

        return lst;
    }
}
