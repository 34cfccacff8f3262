/*
 * Loads per-season-level flags saying whether the automatic and manual batting guides are on, and
 * lets callers look up the row for a season level. Initialize fills the list from the TBL table,
 * and Destroy empties it.
 */
using System.Collections.Generic;

public class SeasonBattingGuideData
{
    public int seasonLevel;
    public bool autoBattingGuide;
    public bool manualBattingGuide;
}

public class SeasonBattingGuideTBL : Singleton<SeasonBattingGuideTBL>, ITable
{
    List<SeasonBattingGuideData> lstData;

    public SeasonBattingGuideTBL()
    {
        lstData = new List<SeasonBattingGuideData>();
    }

    public override string ToString()
    {
        return string.Format("SeasonBattingGuideTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonBattingGuideTBL");
    }
    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file) == false)
            return false;

        string[] datas;
        while (tr.ReadLine(out datas))
        {
            SeasonBattingGuideData data = new SeasonBattingGuideData();
            int index = 0;

            data.seasonLevel = int.Parse(datas[index++]);
            int auto = int.Parse(datas[index++]);
            // Only the exact value 1 turns a guide on; 0, 2 or any other number leaves it off.
            data.autoBattingGuide = (auto == 1);
            int manual = int.Parse(datas[index++]);
            data.manualBattingGuide = (manual == 1);

            lstData.Add(data);
        }

        tr.Close();
        return true;
    }

    /// <summary>
    /// Scans the list in file order and returns the first row for the level, so a duplicate level
    /// later in the file is never seen. Returns null when the list is empty or no row matches.
    /// </summary>
    public static SeasonBattingGuideData GetData(int seasonLevel)
    {
        if (Inst.lstData == null || 0 >= Inst.lstData.Count)
            return null;

        foreach (SeasonBattingGuideData data in Inst.lstData)
        {
            if (data.seasonLevel == seasonLevel)
                return data;
        }

        return null;
    }
}
