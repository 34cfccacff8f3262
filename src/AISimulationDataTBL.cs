/*
 * Stores 54 float constants indexed by AISimulationDataType, loaded from the first row of the TBL
 * table "AutoPlayManager". Each column i fills slot i, and GetData reads a slot by the enum's
 * integer value.
 */
using UnityEngine;

public class AISimulationDataTBL : Singleton<AISimulationDataTBL>, ITable
{
    float[] data;

    public AISimulationDataTBL()
    {
        data = new float[54];
    }

    public string ToString()
    {
        return string.Format("AISimulationDataTBL({0})", data.Length);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AutoPlayManager");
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
        // Only this single row is parsed; if the table has no row, all 54 values stay 0 and
        // LoadData still returns true.
        if (reader.ReadLine(out items))
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (!AddData(i, float.Parse(items[i], System.Globalization.CultureInfo.InvariantCulture)))
                {
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (AISimulationDataType)i);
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

    public static float GetData(AISimulationDataType type)
    {
        // A type value of 54 or more logs an error and yields 0.
        if (Singleton<AISimulationDataTBL>.Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Singleton<AISimulationDataTBL>.Inst.ToString(), type);
            return 0.0f;
        }

        return Singleton<AISimulationDataTBL>.Inst.data[(int)type];
    }
}
