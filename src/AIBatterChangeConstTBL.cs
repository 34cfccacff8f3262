/*
 * Loads AI batter-change rows from the TBL table "AIBatterChangeConst" and hands them out through
 * a static accessor on the singleton instance. The constructor only creates an empty list.
 * Initialize fills it through LoadData and Destroy empties it, so GetData returns an empty list
 * until Initialize has run.
 */
using UnityEngine;
using System.Collections.Generic;

// AI 타자교체 테이블
public class AIBatterChangeData
{
    public bool batter;	            // 교체여부
    public int hitCondition;	    // 공격조건
    public int statType;            // 스텟구분
    public bool positionMatching;	// 포지션 보유
    public int inning;              // 이닝
    public int situationID;         // 상황ID
}

public class AIBatterChangeConstTBL : Singleton<AIBatterChangeConstTBL>, ITable
{
    private List<AIBatterChangeData> lstData;

    public AIBatterChangeConstTBL()
    {
        lstData = new List<AIBatterChangeData>();
    }

    public string ToString()
    {
        return string.Format("AIBatterChangeConstTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AIBatterChangeConst");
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
        // Rows are appended to whatever the list already holds, so calling Initialize twice
        // without Destroy in between stores every row twice.
        while (reader.ReadLine(out items))
        {
            AIBatterChangeData data = new AIBatterChangeData();

            int index = 0;
            // Only the value 1 gives true; 0, 2 or any other integer gives false.
            data.batter = (int.Parse(items[index++]) == 1);
            data.hitCondition = (int.Parse(items[index++]));
            data.statType = int.Parse(items[index++]);
            data.positionMatching = (int.Parse(items[index++]) == 1);
            data.inning = (int.Parse(items[index++]));
            data.situationID = (int.Parse(items[index++]));

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    public static List<AIBatterChangeData> GetData()
    {
        // Returns the live list rather than a copy, so a caller that edits it changes the table
        // for every later caller.
        return Singleton<AIBatterChangeConstTBL>.Inst.lstData;
    }
}
