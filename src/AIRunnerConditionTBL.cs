/*
 * Loads AI base-running conditions from the TBL table "AIRunnerConditionTBL" and answers lookups
 * by runner base and steal chance, optionally narrowed by situation ID. Initialize fills listData
 * through LoadData and Destroy clears it. Both GetData overloads walk the list in file order and
 * return the first matching row, so row order decides which entry wins when several match.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIRunnerConditionData
{
    public int runnerBase;
    public int runnerSpeedMin;
    public int runnerSpeedMax;
    public int stealChance;
    public float stealTryMin;
    public float stealTryMax;
    public int situationID;
}

public class AIRunnerConditionTBL : Singleton<AIRunnerConditionTBL>, ITable
{
    private List<AIRunnerConditionData> listData;

    public AIRunnerConditionTBL()
    {
        listData = new List<AIRunnerConditionData>();
    }

    public string ToString()
    {
        return string.Format("AIRunnerConditionTBL({0})", listData.Count);
    }


    public bool Initialize()
    {
        return LoadData("TBL", "AIRunnerConditionTBL");
    }

    public void Destroy()
    {
        listData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] items;
        while (reader.ReadLine(out items))
        {
            AIRunnerConditionData data = new AIRunnerConditionData();

            int index = 0;
            data.runnerBase = int.Parse(items[index++]);
            data.runnerSpeedMin = int.Parse(items[index++]);
            data.runnerSpeedMax = int.Parse(items[index++]);
            data.stealChance = int.Parse(items[index++]);
            // The two float columns use the invariant culture, while the int columns use int.Parse
            // with the current culture.
            data.stealTryMin = float.Parse(items[index++], System.Globalization.CultureInfo.InvariantCulture);
            data.stealTryMax = float.Parse(items[index++], System.Globalization.CultureInfo.InvariantCulture);
            data.situationID = int.Parse(items[index++]);

            listData.Add(data);
        }

        reader.Close();

        return true;
    }

    // 주루조건 반환(이닝, 상황은 Any로 처리)
    public static AIRunnerConditionData GetData(int runnerBase, int stealChance)
    {
        // situationID is not compared here: with rows (base 1, chance 2, situation 5) and (base 1,
        // chance 2, situation 7) in that order, a call with base 1 and chance 2 gets the situation
        // 5 row.
        foreach (AIRunnerConditionData data in Singleton<AIRunnerConditionTBL>.Inst.listData)
        {
            if (data.runnerBase == runnerBase)
            {
                if (data.stealChance == stealChance)
                {
                    return data;
                }
            }
        }

        // Null means no row matched, so callers must check before reading fields.
        return null;
    }

    // 주루조건 반환
    public static AIRunnerConditionData GetData(int runnerBase, int stealChance, int situationID)
    {
        foreach (AIRunnerConditionData data in Singleton<AIRunnerConditionTBL>.Inst.listData)
        {
            if (data.runnerBase == runnerBase)
            {
                if (data.stealChance == stealChance)
                {
                    if(data.situationID == situationID)
                    {
                        return data;
                    }
                }
            }
        }

        // All three values must match exactly with no wildcard value, so an unlisted situation ID
        // gets null even when a row matches base and chance.
        return null;
    }
}
