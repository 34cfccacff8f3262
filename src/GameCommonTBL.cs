/*
 * Holds integer game constants indexed by GameCommonData. They come from a single row of the table
 * file, where column i becomes entry i.
 */
using UnityEngine;

public class GameCommonTBL : Singleton<GameCommonTBL>, ITable
{
    private int[] data;

    public GameCommonTBL()
    {
        // The array is sized to GameCommonData.Max, so any column missing from the file leaves its
        // entry at 0.
        this.data = new int[(int)GameCommonData.Max];
    }

    public string ToString()
    {
        return string.Format("GameCommonTBL({0})", this.data.Length);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "GameCommonTBL");
    }

    public void Destroy()
    {
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] split;
        // Only the first line is read; any later lines are ignored.
        if (true == reader.ReadLine(out split))
        {
            for (int i = 0; i < split.Length; i++)
            {
                int value = int.Parse(split[i]);

                // AddData rejects columns at or beyond GameCommonData.Max; each one is logged and
                // skipped, and loading continues.
                if (false == AddData(i, value))
                {
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", this.ToString(), (GameCommonData)i);
                }
            }
        }

        reader.Close();

        return true;
    }

    private bool AddData(int index, int value)
    {
        if (0 <= index && index < this.data.Length)
        {
            this.data[index] = value;
            return true;
        }

        return false;
    }

    public static int GetData(GameCommonData ruleValue)
    {
        // An out-of-range rule logs an error and returns 0, the same value an unfilled entry
        // holds.
        if (Singleton<GameCommonTBL>.Inst.data.Length <= (int)ruleValue)
        {
            Debug.LogErrorFormat("[TBL] {0} : rule({1}) find failed!", Singleton<GameCommonTBL>.Inst.ToString(), ruleValue);
            return 0;
        }

        return Singleton<GameCommonTBL>.Inst.data[(int)ruleValue];
    }
}
