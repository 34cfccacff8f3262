using System;
using System.Collections.Generic;

/// <summary>
/// Stats forced on a tutorial match player: 0 to 6 pitching, 7 to 13 batting.
/// </summary>
public class TutorialInGamePlayerStatData {
    public int fieldType;
    public int position;
    public int[] stats = new int[TutorialInGamePlayerStatTBL.StatCount];
}

/// <summary>
/// Rows keyed by field type (1 away, 2 home) and position; each row is the two keys followed by
/// StatCount values.
/// </summary>
public class TutorialInGamePlayerStatTBL : Singleton<TutorialInGamePlayerStatTBL>, ITable
{
    public const int StatCount = 14;

    Dictionary<int, TutorialInGamePlayerStatData> dicData = new Dictionary<int, TutorialInGamePlayerStatData>();

    public override string ToString()
    {
        return string.Format("TutorialInGamePlayerStatTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return this.LoadData("TBL", "TutorialInGamePlayerStatTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    static int MakeKey(int fieldType, int position)
    {
        return (fieldType << 16) | (position & 0xFFFF);
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
        {
            return false;
        }

        string[] tokens;
        while (reader.ReadLine(out tokens))
        {
            TutorialInGamePlayerStatData data = new TutorialInGamePlayerStatData();
            int index = 0;

            data.fieldType  = int.Parse(tokens[index++]);
            data.position   = int.Parse(tokens[index++]);
            for (int i = 0; i < StatCount; i++)
                data.stats[i] = int.Parse(tokens[index++]);

            // A repeated field type and position makes Dictionary.Add throw.
            dicData.Add(MakeKey(data.fieldType, data.position), data);
        }
        reader.Close();
        return true;
    }

    /// <summary>
    /// Null when there is no row for the field type and position.
    /// </summary>
    public static TutorialInGamePlayerStatData GetData(int fieldType, int position)
    {
        TutorialInGamePlayerStatData data = null;
        Inst.dicData.TryGetValue(MakeKey(fieldType, position), out data);
        return data;
    }
}
