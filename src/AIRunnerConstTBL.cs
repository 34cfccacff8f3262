/*
 * Keeps 47 float constants indexed by AIRunnerConstType, read from the first row of the TBL table
 * "AIRunnerConstTBL", where column i becomes slot i. GetData looks a constant up by casting the
 * enum to an index, so the table's columns and the enum order must line up.
 */
using UnityEngine;

public class AIRunnerConstTBL : Singleton<AIRunnerConstTBL>, ITable
{
    float[] data;

    public AIRunnerConstTBL()
    {
        data = new float[47];
    }

    public string ToString()
    {
        return string.Format("AIRunnerConstTBL({0})", data.Length);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AIRunnerConstTBL");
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
        // Later rows are never read, and a row with fewer than 47 columns leaves the remaining
        // slots at 0.
        if (reader.ReadLine(out items))
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (!AddData(i, float.Parse(items[i], System.Globalization.CultureInfo.InvariantCulture)))
                {
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (AIRunnerConstType)i);
                }
            }
        }

        reader.Close();
        return true;
    }

    bool AddData(int index, float value)
    {
        // Rejects indices outside 0 to 46 so that LoadData can log extra columns instead of
        // throwing.
        if (0 <= index && index < data.Length)
        {
            data[index] = value;
            return true;
        }

        return false;
    }

    public static float GetData(AIRunnerConstType type)
    {
        if (Singleton<AIRunnerConstTBL>.Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Singleton<AIRunnerConstTBL>.Inst.ToString(), type);
            return 0.0f;
        }

        return Singleton<AIRunnerConstTBL>.Inst.data[(int)type];
    }
}
