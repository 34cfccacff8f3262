/*
 * Keeps float game rules per difficulty level, with row n of the file giving the values for
 * GameRuleData n. GetData returns the value for the current static level, which Initialize sets to
 * Normal before loading.
 */
using System.Globalization;
using UnityEngine;

public class GameRuleTBL : Singleton<GameRuleTBL>, ITable
{
    /// <summary>
    /// The field is public and static, so any code can change the level without calling SetLevel.
    /// The change applies to every later GetData call.
    /// </summary>
    public static GameRuleLevel level = GameRuleLevel.Normal;

    private float[][] data;

    public GameRuleTBL()
    {
        // veryEasy, easy, normal, hard, veryHard
        this.data = new float[(int)GameRuleLevel.Max][];
        for (int i = 0; i < (int)GameRuleLevel.Max; i++)
            this.data[i] = new float[(int)GameRuleData.Max];
    }

    public string ToString()
    {
        return string.Format("GameRuleTBL({0})", this.data.Length);
    }

    public bool Initialize()
    {
        SetLevel(GameRuleLevel.Normal);

        return LoadData("TBL", "GameRule");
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
        // A row with fewer than three columns throws and stops loading; extra columns are ignored.
        while (true == reader.ReadLine(out split))
        {
            int sIndex = 0;
            float veValue = float.Parse(split[sIndex++], CultureInfo.InvariantCulture);
            float eValue = float.Parse(split[sIndex++], CultureInfo.InvariantCulture);
            float nValue = float.Parse(split[sIndex++], CultureInfo.InvariantCulture);

            if (false == AddData(index, veValue, eValue, nValue))
            {
                Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", this.ToString(), (GameRuleData)index);
            }
            
            ++index;
        }

        reader.Close();

        return true;
    }
    /// <summary>
    /// The third value goes into levels 2, 3 and 4, so levels 3 and 4 read the same numbers as
    /// level 2. Index 4 must exist in GameRuleLevel.
    /// </summary>
    private bool AddData(int type, float veValue, float eValue, float nValue)
    {
        if (0 <= type && type < (int)GameRuleData.Max)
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

    public static void SetLevel(GameRuleLevel ruleLevel)
    {
        level = ruleLevel;
    }

    public static float GetData(GameRuleData ruleValue)
    {
        // Any index at or past GameRuleData.Max is logged and answered with 0.
        if ((int)GameRuleData.Max <= (int)ruleValue)
        {
            Debug.LogErrorFormat("[TBL] {0} : level({1}) rule({2}) value is not exists!", Singleton<GameRuleTBL>.Inst.ToString(), level, ruleValue.ToString());
            return 0.0f;
        }

        return Singleton<GameRuleTBL>.Inst.data[(int)level][(int)ruleValue];
    }
}
