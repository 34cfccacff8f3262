using System;
using System.Collections.Generic;

/// <summary>
/// One player of a tutorial match team: batting order and position with DH and without.
/// Positions are PlayerPosition values; orders are 1-based.
/// </summary>
public class TutorialInGameLineupData {
    public int TeamNo;
    public int PlayerUID;
    public int DHBattingOrder;
    public int DHPosition;
    public int BattingOrder;
    public int Position;

    /// <summary>
    /// A player is a pitcher when his position in the chosen lineup is a pitching one (SP, RP,
    /// CP).
    /// </summary>
    public bool IsPitcher(bool isWithDH)
    {
        PlayerPosition pos = (PlayerPosition)(isWithDH ? DHPosition : Position);
        return PlayerPosition.SP <= pos && pos < PlayerPosition.Max;
    }
}

public class TutorialInGameLineupTBL : Singleton<TutorialInGameLineupTBL>, ITable
{
    Dictionary<int, List<TutorialInGameLineupData>> dicData = new Dictionary<int, List<TutorialInGameLineupData>>();

    public override string ToString()
    {
        return string.Format("TutorialInGameLineupTBL({0})", dicData.Count);
    }

    //-----------------------------------------------------
    // Public Functions
    //-----------------------------------------------------
    public bool Initialize()
    {
        return this.LoadData("TBL", "TutorialInGameLineupTBL");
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
            TutorialInGameLineupData data = new TutorialInGameLineupData();
            int index = 0;

            data.TeamNo         = int.Parse(tokens[index++]);
            data.PlayerUID      = int.Parse(tokens[index++]);
            data.DHBattingOrder = int.Parse(tokens[index++]);
            data.DHPosition     = int.Parse(tokens[index++]);
            data.BattingOrder   = int.Parse(tokens[index++]);
            data.Position       = int.Parse(tokens[index++]);

            // Rows are grouped by team number, in file order.
            List<TutorialInGameLineupData> dataL = GetData(data.TeamNo);
            if (dataL == null)
            {
                dataL = new List<TutorialInGameLineupData>();
                dicData.Add(data.TeamNo, dataL);
            }

            dataL.Add(data);
        }
        reader.Close();
        return true;
    }

    //-----------------------------------------------------
    // Static Functions
    //-----------------------------------------------------
    public static List<TutorialInGameLineupData> GetData(int teamNo)
    {
        List<TutorialInGameLineupData> data = null;
        Inst.dicData.TryGetValue(teamNo, out data);
        return data;
    }
}
