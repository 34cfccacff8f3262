using System.Collections.Generic;

/// <summary>
/// One monthly pass: its id, the string id of its name and its icon.
/// </summary>
public class ChargeMonthData
{
    public int UID;
    public int itemName;
    public string itemIcon;
}

public class ChargeMonthTBL : Singleton<ChargeMonthTBL>, ITable
{
    Dictionary<int, ChargeMonthData> dicData = new Dictionary<int, ChargeMonthData>();

    public override string ToString()
    {
        return string.Format("ChargeMonthTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChargeMonthTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        string[] tokens;
        while (reader.ReadLine(out tokens))
        {
            ChargeMonthData data = new ChargeMonthData();
            int index = 0;

            data.UID        = int.Parse(tokens[index++]);
            data.itemName   = int.Parse(tokens[index++]);
            data.itemIcon   = tokens[index++];

            dicData.Add(data.UID, data);
        }
        reader.Close();
        return true;
    }

    /// <summary>
    /// Null when the pass has no row; callers use that to tell a known pass.
    /// </summary>
    public static ChargeMonthData GetData(int UID)
    {
        ChargeMonthData data = null;
        Inst.dicData.TryGetValue(UID, out data);
        return data;
    }
}
