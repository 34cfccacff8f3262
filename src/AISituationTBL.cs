/*
 * Loads game situations from the TBL table "AISituationTBL" and finds them either by ID or by
 * matching counts, runners and score against each row. A value of -1 in a row's runner, count or
 * score-type column acts as a wildcard. Lookups return the first matching row in file order, so
 * specific rows must come before broader ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class AISituationData
{
    public int id;
    public int mode;

    public BaseRunnerState runnerState;

    public int outCount;
    public int strikeCount;
    public int ballCount;

    public AISituationTBL.ScoreType scoreType;
    public int scoreUnitMin;
    public int scoreUnitMax;
}

public class AISituationTBL : Singleton<AISituationTBL>, ITable
{
    public enum ScoreType
    {
        /// <summary>
        /// Any shares the -1 wildcard value used by the other situation columns.
        /// </summary>
        Any = -1,

        Draw = 0,
        Lead = 1,
        Chase = 2
    }

    private List<AISituationData> listData;
    
    public AISituationTBL()
    {
        listData = new List<AISituationData>();
    }

    public string ToString()
    {
        return string.Format("AISituationTBL({0})", listData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AISituationTBL");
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
            AISituationData data = new AISituationData();

            int index = 0;
            data.id = int.Parse(items[index++]);
            data.mode = int.Parse(items[index++]);

            // A -1 in this column is cast straight into BaseRunnerState, and GetData compares
            // against that same cast as its wildcard.
            data.runnerState = (BaseRunnerState)int.Parse(items[index++]);

            data.outCount = int.Parse(items[index++]);
            data.strikeCount = int.Parse(items[index++]);
            data.ballCount = int.Parse(items[index++]);

            data.scoreType = (ScoreType)int.Parse(items[index++]);
            data.scoreUnitMin = int.Parse(items[index++]);
            data.scoreUnitMax = int.Parse(items[index++]);

            listData.Add(data);
        }

        reader.Close();

        return true;
    }

    public static AISituationData GetData(int id)
    {
        foreach(AISituationData data in Singleton<AISituationTBL>.Inst.listData)
        {
            if(data.id == id)
            {
                return data;
            }
        }

        // Returns the first row with that ID, or null when no row has it.
        return null;
    }

    public static AISituationData GetData(BaseRunnerState baseState, int outCount, int ballCount, int strikeCount, int scoreType, int scoreUnit)
    {
        foreach (AISituationData data in Singleton<AISituationTBL>.Inst.listData)
        {
            // The score range is a wildcard only when both bounds are -1. A row with min 1 and max
            // 3 matches scoreUnit 2, while one with min 0 and max -1 matches nothing.
            if ((data.scoreUnitMin == -1 && data.scoreUnitMax == -1) || (data.scoreUnitMin <= scoreUnit && scoreUnit <= data.scoreUnitMax))
            {
                if((data.scoreType == (ScoreType)scoreType) || (data.scoreType == ScoreType.Any))
                {
                    if(data.runnerState == (BaseRunnerState)(-1) || data.runnerState == baseState)
                    {
                        if(data.outCount == -1 || data.outCount == outCount)
                        {
                            if (data.strikeCount == -1 || data.strikeCount == strikeCount)
                            {
                                if (data.ballCount == -1 || data.ballCount == ballCount)
                                {
                                    // mode is not compared, so rows with any mode value can match
                                    // here.
                                    return data;
                                }
                            }
                        }
                    }
                }
            }
        }

        return null;
    }
}
