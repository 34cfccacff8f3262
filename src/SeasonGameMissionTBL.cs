/*
 * Loads season game missions keyed by their id. Each mission has a target type, three levels with
 * a goal and reward item, and a text id. GetData looks a mission up by id, and GetLevel picks one
 * of its levels by level number.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonGameMissionData
{
    public enum Value
    {
        Max = 3,
    }

    public struct Level
    {
        public int level;
        public int goals;
        public int itemID;
        public int itemValue;
    }

    public int uID;
    public byte targetType;
    public Level[] levels = new Level[(int)Value.Max];
    public int stringID;

    /// <summary>
    /// Returns the first entry whose level matches. With no match it returns a zeroed Level, so
    /// callers see level, goals and item id as 0.
    /// </summary>
    public Level GetLevel(int level)
    {
        for (int i = 0; i < levels.Length; i++)
        {
            if (level == levels[i].level)
                return levels[i];
        }

        return new Level();
    }
}

public class SeasonGameMissionTBL : Singleton<SeasonGameMissionTBL>, ITable
{
    Dictionary<int, SeasonGameMissionData> dicData;

    public SeasonGameMissionTBL()
    {
        dicData = new Dictionary<int, SeasonGameMissionData>();
    }

    public override string ToString()
    {
        return string.Format("SeasonGameMissionTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonGameMissionTBL");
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
            SeasonGameMissionData data = new SeasonGameMissionData();
            int index = 0;

            data.uID = int.Parse(datas[index++]);
            data.targetType = byte.Parse(datas[index++]);
            // The two columns after the target type are skipped. Each row therefore has 17
            // columns: id, type, two skipped columns, four columns for each of the three levels,
            // and the text id.
            index++; index++;
            for (int i = 0; i < data.levels.Length; i++)
            {
                data.levels[i].level = int.Parse(datas[index++]);
                data.levels[i].goals = int.Parse(datas[index++]);
                data.levels[i].itemID = int.Parse(datas[index++]);
                data.levels[i].itemValue = int.Parse(datas[index++]);
            }
            data.stringID = int.Parse(datas[index++]);

            // A repeated mission id makes Dictionary.Add throw.
            dicData.Add(data.uID, data);
        }

        tr.Close();
        return true;
    }

    public static SeasonGameMissionData GetData(int uID)
    {
        SeasonGameMissionData data = null;
        // A missing id is logged as an error, and null is returned.
        if (Inst.dicData.TryGetValue(uID, out data) == false)
            Debug.LogErrorFormat("[TBL] {0} : mission({1}) is not exists!", Inst.ToString(), uID);

        return data;
    }
}
