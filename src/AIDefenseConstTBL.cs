/*
 * Holds a fixed array of 128 float constants indexed by AIDefenseConstantsType, filled from the
 * first row of the TBL table "AIDefenseConst". Column i of that row goes into slot i, so the
 * table's column order must match the enum order. GetData reads a slot by casting the enum to int.
 */
using UnityEngine;

public class AIDefenseConstTBL : Singleton<AIDefenseConstTBL>, ITable
{
    float[] data;

    public AIDefenseConstTBL()
    {
        data = new float[128];
    }

    public string ToString()
    {
        return string.Format("AIDefenseConstTBL({0})", data.Length);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AIDefenseConst");
    }

    public void Destroy()
    {
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] items;
        // Only the first row is read and later rows are ignored; slots with no matching column
        // keep 0, and Destroy leaves the values in place.
        if (reader.ReadLine(out items))
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (!AddData(i, float.Parse(items[i], System.Globalization.CultureInfo.InvariantCulture)))
                {
                    // A row with more than 128 columns logs once per extra column; for example,
                    // 130 columns log for indices 128 and 129 while the first 128 are still
                    // stored.
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (AIDefenseConstantsType)i);
                }
            }
        }

        reader.Close();
        return true;
    }

    bool AddData(int index, float value)
    {
        if (0 <= index && index < data.Length)
        {
            data[index] = value;
            return true;
        }

        return false;
    }

    public static float GetData(AIDefenseConstantsType type)
    {
        // A type at or past the array end logs an error and returns 0 instead of throwing.
        if (Singleton<AIDefenseConstTBL>.Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Singleton<AIDefenseConstTBL>.Inst.ToString(), type);
            return 0.0f;
        }

        return Singleton<AIDefenseConstTBL>.Inst.data[(int)type];
    }
}
