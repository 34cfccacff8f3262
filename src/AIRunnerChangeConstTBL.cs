/*
 * Loads AI runner-change rows from the TBL table "AIRunnerChangeConst" into a list returned by
 * GetData. Initialize fills it through LoadData and Destroy clears it. Because LoadData appends, a
 * reload needs Destroy first or every row is stored twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIRunnerChangeData
{
    public int runnerBase;	        // 주자 베이스
    public int statType;            // 스텟구분
    public bool positionMatching;	// 포지션 보유
    public int inning;              // 이닝
    public int situationID;         // 상황ID
}

public class AIRunnerChangeConstTBL : Singleton<AIRunnerChangeConstTBL>, ITable
{
    private List<AIRunnerChangeData> lstData;

    public AIRunnerChangeConstTBL()
    {
        lstData = new List<AIRunnerChangeData>();
    }

    public string ToString()
    {
        return string.Format("AIRunnerChangeConstTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AIRunnerChangeConst");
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

        string[] items;
        while (reader.ReadLine(out items))
        {
            // Each row is read as five integer columns in field order; a short or non-numeric row
            // throws instead of returning false.
            AIRunnerChangeData data = new AIRunnerChangeData();

            int index = 0;
            data.runnerBase = int.Parse(items[index++]);
            data.statType = int.Parse(items[index++]);
            // Only the value 1 becomes true.
            data.positionMatching = (int.Parse(items[index++]) == 1);
            data.inning = (int.Parse(items[index++]));
            data.situationID = (int.Parse(items[index++]));

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    public static List<AIRunnerChangeData> GetData()
    {
        // Callers receive the table's own list, not a copy.
        return Singleton<AIRunnerChangeConstTBL>.Inst.lstData;
    }
}
