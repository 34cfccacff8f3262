using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One club buff: the item that holds it, the club level it needs, what it acts on and by how
/// much (buffEffType 1 is a percentage, other types a flat amount), how long it lasts, and the
/// scene it links to.
/// </summary>
public class ClubBuffData
{
    public int uID;
    public int itemUID;
    public int needLevel;
    public Club.ClubBuffType buffType;
    public int buffEffType;
    public int buffValue;
    public TimeSpan remainTimer;
    public int scene;
    public int subScene;
}

public class ClubBuffTBL : Singleton<ClubBuffTBL>, ITable
{
    Dictionary<int, ClubBuffData> dicData = new Dictionary<int, ClubBuffData>();

    /// <summary>
    /// The highest level any buff needs.
    /// </summary>
    public int maxLevel { get; private set; }

    public override string ToString()
    {
        return string.Format("ClubBuffTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return this.LoadData("TBL", "ClubBuffTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
        maxLevel = 0;
    }

    /// <summary>
    /// The duration column is in minutes.
    /// </summary>
    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false)) return false;

        string[] tokens;
        while (reader.ReadLine(out tokens))
        {
            ClubBuffData data = new ClubBuffData();
            int index = 0;

            data.uID            = int.Parse(tokens[index++]);
            data.itemUID        = int.Parse(tokens[index++]);
            data.needLevel      = int.Parse(tokens[index++]);
            data.buffType       = (Club.ClubBuffType)int.Parse(tokens[index++]);
            data.buffEffType    = int.Parse(tokens[index++]);
            data.buffValue      = int.Parse(tokens[index++]);
            data.remainTimer    = TimeSpan.FromMinutes(int.Parse(tokens[index++]));
            data.scene          = int.Parse(tokens[index++]);
            data.subScene       = int.Parse(tokens[index++]);

            dicData.Add(data.uID, data);
            maxLevel = Mathf.Max(maxLevel, data.needLevel);
        }
        reader.Close();
        return true;
    }

    public static ClubBuffData GetData(int uID)
    {
        ClubBuffData data = null;
        if (!Inst.dicData.TryGetValue(uID, out data))
            Debug.LogErrorFormat("[TBL] {0} : buff({1}) is not exists!", Inst.ToString(), uID);

        return data;
    }

    /// <summary>
    /// The buffs a club level opens, in file order; null when the level opens none.
    /// </summary>
    public static List<ClubBuffData> GetLevelBuff(int level)
    {
        List<ClubBuffData> list = null;
        foreach (ClubBuffData data in Inst.dicData.Values)
        {
            if (data.needLevel != level)
                continue;

            if (list == null)
                list = new List<ClubBuffData>();
            list.Add(data);
        }

        return list;
    }
}
