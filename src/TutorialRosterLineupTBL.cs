/*
 * Groups tutorial roster lineup rows by roster type. Each row is parsed and appended to the list
 * for its RosterType, so every list keeps file order. GetData(RosterType) returns that shared
 * list, or null if no row had the type. LoadData finds existing lists through the static GetData,
 * which reads Inst, but adds new lists to its own dictionary. Loading therefore relies on running
 * on the singleton instance.
 */
using System;
using System.Collections.Generic;

public class TutorialRosterLineupData {
    /// <summary>
    /// The default of 1 only holds for objects built outside the loader; every loaded row
    /// overwrites it from the first column.
    /// </summary>
    public int RosterType = 1;

    public int PlayerUID;
    public int DHBattingOrder;
    public int DHPosition;
    public int BattingOrder;
    public int Position;
}

public class TutorialRosterLineupTBL : Singleton<TutorialRosterLineupTBL>, ITable
{
    Dictionary<int, List<TutorialRosterLineupData>> dicData = new Dictionary<int, List<TutorialRosterLineupData>>();

    public override string ToString()
    {
        return string.Format("TutorialRosterLineupTBL({0})", dicData.Count);
    }

    //-----------------------------------------------------
    // Public Functions
    //-----------------------------------------------------
    public bool Initialize()
    {
        return this.LoadData("TBL", "TutorialRosterLineupTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    //-----------------------------------------------------
    // Private Functions
    //-----------------------------------------------------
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
            TutorialRosterLineupData data = new TutorialRosterLineupData();
            int index = 0;

            data.RosterType		= int.Parse(tokens[index++]);
            data.PlayerUID		= int.Parse(tokens[index++]);
			data.DHBattingOrder	= int.Parse(tokens[index++]);
			data.DHPosition		= int.Parse(tokens[index++]);
			data.BattingOrder	= int.Parse(tokens[index++]);
			data.Position		= int.Parse(tokens[index++]);

            // Example: rows with types 1, 2, 1 give {1: [row1, row3], 2: [row2]}. The first row of
            // a type creates and registers its list, and later rows reuse it.
            List<TutorialRosterLineupData> dataL = GetData(data.RosterType);
            if (dataL == null)
            {
                dataL = new List<TutorialRosterLineupData>();
                dicData.Add(data.RosterType, dataL);
            }

            dataL.Add(data);
        }
        reader.Close();
        return true;
    }

    //-----------------------------------------------------
    // Static Functions
    //-----------------------------------------------------
    public static List<TutorialRosterLineupData> GetData(int RosterType)
    {
        List<TutorialRosterLineupData> data = null;
        // TryGetValue leaves data null on a miss, and nothing is logged.
        Inst.dicData.TryGetValue(RosterType, out data);
        return data;
    }
}
