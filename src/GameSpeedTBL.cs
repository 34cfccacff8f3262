/*
 * Keeps float speed values indexed by GameSpeedType, read from the first line of the table file,
 * where column i fills entry i.
 */
using System.Globalization;
using UnityEngine;

public class GameSpeedTBL : Singleton<GameSpeedTBL>, ITable
{
    private float[] data;

    public GameSpeedTBL()
    {
        this.data = new float[(int)GameSpeedType.Max];
    }

    public string ToString()
    {
        return string.Format("GameSpeedTBL({0})", this.data.Length);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "GameSpeedTBL");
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
        // A file with no lines leaves every entry at 0 and still reports success.
        if (true == reader.ReadLine(out split))
        {
            for (int i = 0; i < split.Length; i++)
            {
                // The invariant culture makes "0.5" parse the same under every device locale.
                float value = float.Parse(split[i], CultureInfo.InvariantCulture);

                if (false == AddData(i, value))
                {
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", this.ToString(), (GameSpeedType)i);
                }
            }
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// The bounds check makes extra columns get rejected and logged instead of throwing.
    /// </summary>
    private bool AddData(int index, float value)
    {
        if (0 <= index && index < this.data.Length)
        {
            this.data[index] = value;
            return true;
        }

        return false;
    }

    public static float GetData(GameSpeedType type)
    {
        // A type at or past the array length logs an error and returns 0.
        if (Singleton<GameSpeedTBL>.Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Singleton<GameSpeedTBL>.Inst.ToString(), type);
            return 0.0f;
        }

        return Singleton<GameSpeedTBL>.Inst.data[(int)type];
    }
}
