/*
 * Builds a map from each SoundGroupType to an integer volume, one table row per group. The static
 * GetData reads it through the singleton instance after Initialize has loaded the file. Destroy
 * empties the map.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundGroupTBL : Singleton<SoundGroupTBL>, ITable
{
    Dictionary<SoundGroupType, int> dicData;

    public SoundGroupTBL()
    {
        this.dicData = new Dictionary<SoundGroupType, int>();
    }

    public override string ToString()
    {
        return string.Format("SoundGroupTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SoundGroupTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (!tr.Open(path, file))
        {
            return false;
        }

        string[] buffer;
        int idx = 0;
        // Each row holds two integer columns: the group type id, then the volume. A repeated group
        // id is rejected by AddData and logged, so the first row for that group wins.
        while (tr.ReadLine(out buffer))
        {
            idx = 0;
            int gType = int.Parse(buffer[idx++]);
            int volume = int.Parse(buffer[idx++]);
            
            if (!this.AddData((SoundGroupType)gType, volume))
            {
                Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", this.ToString(), (SoundGroupType)gType);
            }
        }

        tr.Close();
        return true;
    }

    bool AddData(SoundGroupType type, int value)
    {
        if (this.dicData.ContainsKey(type))
        {
            return false;
        }
        this.dicData.Add(type, value);

        return true;
    }

    public static int GetData(SoundGroupType type)
    {
        // A missing group logs an error and returns 0, because TryGetValue leaves result at its
        // default.
        int result = 0;
        if (!SoundGroupTBL.Inst.dicData.TryGetValue(type, out result))
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1}) is not exists!", SoundGroupTBL.Inst.ToString(), type);
        }

        return result;
    }
}
