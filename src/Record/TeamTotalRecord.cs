/// <summary>
/// A team's totals: all its batters' counts in one batter record and all its pitchers' in one
/// pitcher record, so the team rates come from the same formulas as a player's.
/// </summary>
public class TeamTotalRecord
{
    public BatterRecord batterRecords { get; private set; }
    public PitcherRecord pitcherRecords { get; private set; }

    public TeamTotalRecord(int userID, int teamID)
    {
        batterRecords = new BatterRecord(0, 0, teamID);
        pitcherRecords = new PitcherRecord(0, 0, teamID);
    }

    public void Add(BatterRecord record)
    {
        for (int i = 0; i < BatterRecord.Count; ++i)
            batterRecords.record[i] += record[i];
    }

    public void Add(PitcherRecord record)
    {
        for (int i = 0; i < PitcherRecord.Count; ++i)
            pitcherRecords.record[i] += record[i];
    }

    // A game's team record: each of its batters and pitchers.
    public void Add(TeamRecord record)
    {
        foreach (BatterRecord batter in record.batterRecords)
            Add(batter);
        foreach (PitcherRecord pitcher in record.pitcherRecords)
            Add(pitcher);
    }
}
