/*
 * Keeps float constants per GlobalConstLevel and GlobalConstType. Unlike the config and rule
 * tables, each file row supplies one value for every level directly. GetValue reads the cell for
 * the static level, which Initialize sets to Normal.
 */
using UnityEngine;

public class GlobalConstTBL : Singleton<GlobalConstTBL>, ITable
{
    private float[][] data;
    /// <summary>
    /// Until SetLevel runs, this holds the enum's default, the member numbered 0.
    /// </summary>
    public static GlobalConstLevel level { get; private set; }

    public GlobalConstTBL()
    {
        this.data = new float[(int)GlobalConstLevel.Max][];
        for (int i = 0; i < (int)GlobalConstLevel.Max; i++)
            this.data[i] = new float[(int)GlobalConstType.Max];
    }

    public string ToString()
    {
        return string.Format("GlobalConstTBL({0})", this.data.Length);
    }

    public bool Initialize()
    {
        SetLevel(GlobalConstLevel.Normal);

        return LoadData("TBL", "GlobalConst");
    }

    public void Destroy()
    {
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        int index = 0;
        string[] split;
        while (true == reader.ReadLine(out split))
        {
            // Reads exactly GlobalConstLevel.Max columns per row, with column i going to level i.
            // A shorter row throws, and extra columns are ignored.
            for (int i = 0; i < (int)GlobalConstLevel.Max; i++)
            {
                float value = float.Parse(split[i], System.Globalization.CultureInfo.InvariantCulture);

                if (false == AddData(index, i, value))
                {
                    // AddData runs once per column, so an out-of-range row is reported once for
                    // every level.
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", this.ToString(), (GlobalConstType)index);
                }
            }

            ++index;
        }

        reader.Close();

        return true;
    }
    private bool AddData(int type, int level, float value)
    {
        if (0 <= type && type < (int)GlobalConstType.Max)
        {
            this.data[level][type] = value;
            return true;
        }

        return false;
    }

    public static void SetLevel(GlobalConstLevel lv)
    {
        level = lv;
    }

    public static float GetValue(GlobalConstType type)
    {
        if ((int)GlobalConstType.Max <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : level({1}) config({2}) value is not exists!", Singleton<GlobalConstTBL>.Inst.ToString(), level, type.ToString());
            return 0.0f;
        }

        return Singleton<GlobalConstTBL>.Inst.data[(int)level][(int)type];
    }
}
