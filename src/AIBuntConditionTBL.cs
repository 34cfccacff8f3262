/*
 * Loads AI bunt-condition rows from the TBL table "AIBuntConditionTBL", one AIBuntConditionData
 * per row, and returns the whole list through GetData. The constructor creates an empty list,
 * Initialize fills it through LoadData and Destroy clears it. GetData therefore gives an empty
 * list until Initialize has succeeded.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class AIBuntConditionData
{
    public float contectMax;
    public float contectMin;
    public float power;
    public float speed;
    public float tryMin;
    public float tryMax;
    public int inning;
    public int situationID;
}

public class AIBuntConditionTBL : Singleton<AIBuntConditionTBL>, ITable
{
    private List<AIBuntConditionData> lstData;

    public AIBuntConditionTBL()
    {
        lstData = new List<AIBuntConditionData>();
    }

    public string ToString()
    {
        return string.Format("AIBuntConditionTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AIBuntConditionTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        // Returns false only when the table cannot be opened; a row whose text does not parse
        // throws from float.Parse or int.Parse rather than being skipped.
        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] items;
        // Each row needs eight columns in this order: six floats, then two ints. float.Parse uses
        // the invariant culture's decimal separator.
        while (reader.ReadLine(out items))
        {
            AIBuntConditionData data = new AIBuntConditionData();

            int index = 0;
            data.contectMax = float.Parse(items[index++], CultureInfo.InvariantCulture);
            data.contectMin = float.Parse(items[index++], CultureInfo.InvariantCulture);
            data.power = float.Parse(items[index++], CultureInfo.InvariantCulture);
            data.speed = float.Parse(items[index++], CultureInfo.InvariantCulture);
            data.tryMin = float.Parse(items[index++], CultureInfo.InvariantCulture);
            data.tryMax = float.Parse(items[index++], CultureInfo.InvariantCulture);
            // The two int columns go through int.Parse with the current culture, unlike the float
            // columns above.
            data.inning = int.Parse(items[index++]);
            data.situationID = int.Parse(items[index++]);

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    public static List<AIBuntConditionData> GetData()
    {
        // The list itself is returned, so edits by a caller are seen everywhere, and a second
        // Initialize without Destroy doubles the rows it holds.
        return Singleton<AIBuntConditionTBL>.Inst.lstData;
    }
}
