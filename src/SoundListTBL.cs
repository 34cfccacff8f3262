/*
 * Reads one SoundData per table row and stores it under a key that combines group type and play
 * type, so a sound is looked up by that pair. SoundList owns the dictionary, the row parsing and
 * the lookup. SoundListTBL is the singleton wrapper that loads one SoundList from the
 * "SoundListTBL" file and forwards GetSound to it. Its SoundList is built with logging off, so a
 * failed lookup there returns null without logging anything.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundData
{
    public int soundID;
    public SoundGroupType groupType;
    public int playType;
    public string filepath;
    public int adjustVolume;
    public bool loop;

    public SoundData()
    {
    }

    public int soundKey
    {
        get { return SoundData.SoundKey(groupType, playType); }
    }

    /// <summary>
    /// The key is group * 1000 + playType. For example, group 3 with play type 12 gives 3012. Keys
    /// stay distinct only while playType is between 0 and 999; play type 1000 in group 2 would
    /// collide with play type 0 in group 3.
    /// </summary>
    public static int SoundKey(SoundGroupType gType, int pType)
    {
        return ((int)gType * 1000) + pType;
    }
}

public class SoundListTBL : Singleton<SoundListTBL>, ITable
{
    SoundList lstSound = new SoundList("SoundListTBL");

    public SoundListTBL()
    {
    }

    public override string ToString()
    {
        return this.lstSound.ToString();
    }

    public bool Initialize()
    {
        return this.lstSound.Load("TBL", "SoundListTBL", false);
    }

    public void Destroy()
    {
        this.lstSound.Clear();
    }

    public static SoundData GetSound(SoundGroupType groupType, int playType)
    {
        return Singleton<SoundListTBL>.Inst.lstSound.GetSound(groupType, playType);
    }
}

public class SoundList
{
    public SoundList(string name, bool log = false)
    {
        this.tblName = name;
        this.logView = log;
        this.dicData = new Dictionary<int, SoundData>();
    }

    public string tblName { get; private set; }
    public bool logView { get; private set; }
    public Dictionary<int, SoundData> dicData { get; private set; }

    public override string ToString()
    {
        return string.Format("{0}({1})", tblName, dicData.Count);
    }

    /// <summary>
    /// Same as the overload below except that no file name is passed to TableReader.Open. Both
    /// overloads return false only when the file cannot be opened.
    /// </summary>
    public bool Load(string path, bool res)
    {
        TableReader tr = new TableReader();

        if (!tr.Open(path, res))
        {
            return false;
        }

        return LoadData(tr);
    }

    public bool Load(string path, string file, bool res)
    {
        TableReader tr = new TableReader();

        if (!tr.Open(path, file, res))
        {
            return false;
        }

        return LoadData(tr);
    }

    public void Clear()
    {
        this.dicData.Clear();
    }

    bool LoadData(TableReader tr)
    {
        string[] buffer;
        // Each row needs six columns in this order: id, group, play type, path, volume adjust and
        // loop flag.
        while (tr.ReadLine(out buffer))
        {
            SoundData data = new SoundData();
            int index = 0;
            data.soundID = int.Parse(buffer[index++]);
            data.groupType = (SoundGroupType)int.Parse(buffer[index++]);
            data.playType = int.Parse(buffer[index++]);
            data.filepath = buffer[index++];
            data.adjustVolume = int.Parse(buffer[index++]);
            // Loop is on only when the column is exactly 1; any other number turns it off.
            data.loop = int.Parse(buffer[index++]) == 1;

            // A second row with the same group/play-type pair makes Dictionary.Add throw, which
            // stops the load partway through.
            dicData.Add(data.soundKey, data);
        }

        tr.Close();

        return true;
    }

    public SoundData GetSound(SoundGroupType groupType, int playType)
    {
        SoundData result = null;
        if (!this.dicData.TryGetValue(SoundData.SoundKey(groupType, playType), out result))
        {
            // A miss is logged only when the list was built with log set to true. In every case
            // the result is null.
            if (logView)
            {
                Debug.LogErrorFormat("[TBL] {0} : data({1}.{2}) is not exists!", this.ToString(), groupType, playType);
            }
        }
        return result;
    }
}
