/*
 * Loads the default stat increases for each difficulty and player position, one row per pair, and
 * serves them by that pair. A row holds a level plus one byte for each PlayerAddStat entry, stored
 * in a stats array sized to PlayerAddStat.Max.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonDefaultUpStatData
{
    public Key key;
    public int level;
    public byte[] stats;

    public SeasonDefaultUpStatData(int diff, int pos)
    {
        // The position column is cast to PlayerPosition without a range check, so any integer is
        // accepted.
        key = new Key(diff, (PlayerPosition)pos);
        stats = new byte[(int)PlayerAddStat.Max];
    }

    /// <summary>
    /// This struct is the dictionary key. It has no Equals of its own, so two keys match when both
    /// difficulty and position are equal.
    /// </summary>
    public struct Key
    {
        public int difficult;
        public PlayerPosition position;

        public Key(int diff, PlayerPosition pos)
        {
            difficult = diff;
            position = pos;
        }
    }
}

public class SeasonDefaultUpStatTBL : Singleton<SeasonDefaultUpStatTBL>, ITable
{
    Dictionary<SeasonDefaultUpStatData.Key, SeasonDefaultUpStatData> dicData;

    public SeasonDefaultUpStatTBL()
    {
        dicData = new Dictionary<SeasonDefaultUpStatData.Key, SeasonDefaultUpStatData>();
    }

    public override string ToString()
    {
        return string.Format("SeasonDefaultUpStatTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonDefaultUpStatTBL");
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
        // Each row has difficulty, position and level, followed by exactly PlayerAddStat.Max stat
        // columns. A stat value above 255 makes byte.Parse throw.
        while (tr.ReadLine(out datas))
        {
            int index = 0;

            int diff = int.Parse(datas[index++]);
            int pos = int.Parse(datas[index++]);

            SeasonDefaultUpStatData data = new SeasonDefaultUpStatData(diff, pos);
            data.level = int.Parse(datas[index++]);
            for (int k = 0; k < (int)PlayerAddStat.Max; ++k)
                data.stats[k] = byte.Parse(datas[index++]);

            // A repeated difficulty and position pair makes Dictionary.Add throw.
            dicData.Add(data.key, data);
        }

        tr.Close();
        return true;
    }

    /// <summary>
    /// Returns null when the pair is absent, and nothing is logged.
    /// </summary>
    public static SeasonDefaultUpStatData GetData(int diff, PlayerPosition pos)
    {
        SeasonDefaultUpStatData data = null;

        if (Inst.dicData.TryGetValue(new SeasonDefaultUpStatData.Key(diff, pos), out data) == false)
        {
        }

        return data;
    }
}
