/*
 * Loads AI defense-change rows from the TBL table "AIDefenseChangeConst" into a list that GetData
 * hands out. Initialize fills the list through LoadData and Destroy clears it. Rows are appended,
 * so reloading without Destroy duplicates them.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIDefenseChangeData
{
    public int position;            // 수비 포지션
    public int statType;            // 스텟구분
    public bool positionMatching;	// 포지션 보유
    public int inning;              // 이닝
    public int situationID;         // 상황ID
}

public class AIDefenseChangeConstTBL : Singleton<AIDefenseChangeConstTBL>, ITable
{
    private List<AIDefenseChangeData> lstData;

    public AIDefenseChangeConstTBL()
    {
        lstData = new List<AIDefenseChangeData>();
    }

    public string ToString()
    {
        return string.Format("AIDefenseChangeConstTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AIDefenseChangeConst");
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
            // Each row must supply five integer columns in field order; a missing or non-numeric
            // column throws instead of making LoadData return false.
            AIDefenseChangeData data = new AIDefenseChangeData();

            int index = 0;
            data.position = int.Parse(items[index++]);
            data.statType = int.Parse(items[index++]);
            // Only 1 maps to true; every other integer, including 2 or -1, maps to false.
            data.positionMatching = (int.Parse(items[index++]) == 1);
            data.inning = (int.Parse(items[index++]));
            data.situationID = (int.Parse(items[index++]));

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    public static List<AIDefenseChangeData> GetData()
    {
        return Singleton<AIDefenseChangeConstTBL>.Inst.lstData;
    }
}
