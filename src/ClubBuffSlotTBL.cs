using System.Collections.Generic;

/// <summary>
/// One club buff slot and the club level that opens it.
/// </summary>
public class ClubBuffSlotData
{
    public int slotNo;
    public int openLevel;
}

public class ClubBuffSlotTBL : Singleton<ClubBuffSlotTBL>, ITable
{
    List<ClubBuffSlotData> lstData = new List<ClubBuffSlotData>();

    /// <summary>
    /// How many slots a club can have: one per row.
    /// </summary>
    public int maxSlotcount { get { return lstData.Count; } }

    public override string ToString()
    {
        return string.Format("ClubBuffSlotTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return this.LoadData("TBL", "ClubBuffSlotTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false)) return false;

        string[] tokens;
        while (reader.ReadLine(out tokens))
        {
            ClubBuffSlotData data = new ClubBuffSlotData();
            int index = 0;

            data.slotNo     = int.Parse(tokens[index++]);
            data.openLevel  = int.Parse(tokens[index++]);

            lstData.Add(data);
        }
        reader.Close();
        return true;
    }
}
