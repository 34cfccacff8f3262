/*
 * Loads hit parameter arrays, one PlayerDefineParam per row keyed by its uID, and returns them
 * through GetData.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerDefineParam
{
    public int uID;
    public float[] param;

    public PlayerDefineParam()
    {
        // Every instance gets HitParamType.Max slots, each 0 until filled.
        this.param = new float[(int)HitParamType.Max];
    }

    public float GetParam(HitParamType hitParam)
    {
        // A HitParamType at or above Max throws IndexOutOfRangeException.
        return this.param[(int)hitParam];
    }
}

public class PlayerDefineParamTBL : Singleton<PlayerDefineParamTBL>, ITable
{
    private Dictionary<int, PlayerDefineParam> dicData;

    public PlayerDefineParamTBL()
    {
        this.dicData = new Dictionary<int, PlayerDefineParam>();
    }

    public string ToString()
    {
        return string.Format("PlayerDefineParamTBL({0})", this.dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefineParamTBL");
    }

    public void Destroy()
    {
        this.dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] split;
        while (true == reader.ReadLine(out split))
        {
            PlayerDefineParam data = new PlayerDefineParam();

            int index = 0;
            data.uID = int.Parse(split[index++]);

            // Every column after the ID goes to param in order, so column 1 fills param[0]. A row
            // with more value columns than HitParamType.Max throws, and a row with fewer leaves
            // the rest at 0.
            for (int i = 0; i < split.Length - 1; ++i)
            {
                data.param[i] = float.Parse(split[index++], System.Globalization.CultureInfo.InvariantCulture);
            }

            // A repeated uID throws ArgumentException and ends loading.
            this.dicData.Add(data.uID, data);
        }

        reader.Close();

        return true;
    }

    public static PlayerDefineParam GetData(int paramID)
    {
        PlayerDefineParam retData = null;
        if (false == Singleton<PlayerDefineParamTBL>.Inst.dicData.TryGetValue(paramID, out retData))
        {
            Debug.LogErrorFormat("[TBL] {0} : paramID({1}) is not exists!", Singleton<PlayerDefineParamTBL>.Inst.ToString(), paramID);
        }

        return retData;
    }
}
