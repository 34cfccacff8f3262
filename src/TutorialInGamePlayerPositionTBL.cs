using System;
using System.Collections.Generic;

/// <summary>
/// Position stats given to a tutorial match player (-1 leaves a stat as it is).
/// </summary>
public class TutorialInGamePlayerPositionData {
    public int fieldType;
    public int position;
    public int[] stats = new int[TutorialInGamePlayerPositionTBL.StatCount];
}

/// <summary>
/// Rows keyed by field type (1 away, 2 home) and position; each row is the two keys followed by
/// StatCount values.
/// </summary>
public class TutorialInGamePlayerPositionTBL : Singleton<TutorialInGamePlayerPositionTBL>, ITable
{
    public const int StatCount = 13;

    Dictionary<int, TutorialInGamePlayerPositionData> dicData = new Dictionary<int, TutorialInGamePlayerPositionData>();

    public override string ToString()
    {
        return string.Format("TutorialInGamePlayerPositionTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return this.LoadData("TBL", "TutorialInGamePlayerPositionTBL");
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
            TutorialInGamePlayerPositionData data = new TutorialInGamePlayerPositionData();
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
    public static TutorialInGamePlayerPositionData GetData(int fieldType, int position)
    {
        TutorialInGamePlayerPositionData data = null;
        Inst.dicData.TryGetValue(MakeKey(fieldType, position), out data);
        return data;
    }
}
