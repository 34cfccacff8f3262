/*
 * Loads the season action-point rows from the TBL table into one list, kept in file order, and
 * hands that list out through GetDataList. Initialize fills the list and Destroy empties it. Each
 * row gives order, position and cost as integers.
 */
using System.Collections.Generic;

public class SeasonActionPointTBL : Singleton<SeasonActionPointTBL>, ITable
{
    List<SeasonActionPointData> lstData;

    public SeasonActionPointTBL()
    {
        lstData = new List<SeasonActionPointData>(maxData);
    }

    /// <summary>
    /// This is only the starting capacity of the list, so more than eight rows still load.
    /// </summary>
    int maxData
    {
        get { return 8; }
    }
    public override string ToString()
    {
        return string.Format("SeasonActionPointTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonActionPointTBL");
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
            int index = 0;

            int order = int.Parse(datas[index++]);
            int position = int.Parse(datas[index++]);
            int cost = int.Parse(datas[index++]);

            lstData.Add(new SeasonActionPointData(order, position, cost));
        }

        tr.Close();
        return true;
    }

    /// <summary>
    /// Returns the table's own list, not a copy, so a caller that edits it changes what every later
    /// caller sees.
    /// </summary>
    public static List<SeasonActionPointData> GetDataList()
    {
        return Inst.lstData;
    }
}
