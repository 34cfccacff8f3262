/*
 * Stores float settings per difficulty level and per GameConfigType. Row n of the file holds the
 * values for type n. A static level picks the row of data that GetData reads. Initialize resets
 * that level to Normal before loading, so a level set earlier does not carry over.
 */
using System.Globalization;
using UnityEngine;

public class GameConfigTBL : Singleton<GameConfigTBL>, ITable
{
    /// <summary>
    /// Being static, the level is shared by every caller and survives Destroy.
    /// </summary>
    private static GameConfigLevel level = GameConfigLevel.Normal;

    private float[][] data;

    public GameConfigTBL()
    {
        // veryEasy, easy, normal, hard, veryHard
        this.data = new float[(int)GameConfigLevel.Max][];
        for (int i = 0; i < (int)GameConfigLevel.Max; i++)
        {
            this.data[i] = new float[(int)GameConfigType.Max];
        }
    }

    public string ToString()
    {
        return string.Format("GameConfigTBL({0})", this.data.Length);
    }

    public bool Initialize()
    {
        SetLevel(GameConfigLevel.Normal);

        return LoadData("TBL", "GameConfig");
    }

    public void Destroy()
    {
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        // The row's position, not a column, decides its type, so inserting a row shifts every
        // later type by one.
        int index = 0;
        string[] split;
        while (true == reader.ReadLine(out split))
        {
            int sIndex = 0;
            float veValue = float.Parse(split[sIndex++], CultureInfo.InvariantCulture);
            float eValue = float.Parse(split[sIndex++], CultureInfo.InvariantCulture);
            float nValue = float.Parse(split[sIndex++], CultureInfo.InvariantCulture);

            if (false == AddData(index, veValue, eValue, nValue))
            {
                Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", this.ToString(), (GameConfigType)index);
            }
            
            // The index advances even when AddData rejects a row, which keeps the row-to-type
            // mapping positional.
            ++index;
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// Each row has only three values. The first two fill levels 0 and 1, and the third is copied
    /// into levels 2, 3 and 4. For a row of 0.5, 0.8, 1.0, the last three levels all read 1.0. This
    /// needs GameConfigLevel.Max to be at least 5.
    /// </summary>
    private bool AddData(int type, float veValue, float eValue, float nValue)
    {
        if (0 <= type && type < (int)GameConfigType.Max)
        {
            this.data[0][type] = veValue;
            this.data[1][type] = eValue;
            this.data[2][type] = nValue;
            this.data[3][type] = nValue;
            this.data[4][type] = nValue;

            return true;
        }

        return false;
    }

    public static void SetLevel(GameConfigLevel configLevel)
    {
        level = configLevel;
    }

    public static float GetData(GameConfigType configType)
    {
        // Only an index at or above Max is caught here; it is logged and answered with 0.
        if ((int)GameConfigType.Max <= (int)configType)
        {
            Debug.LogErrorFormat("[TBL] {0} : level({1}) config({2}) value is not exists!", Singleton<GameConfigTBL>.Inst.ToString(), level, configType.ToString());
            return 0.0f;
        }

        return Singleton<GameConfigTBL>.Inst.data[(int)level][(int)configType];
    }
}
