using System.Collections.Generic;

/// <summary>
/// The batter, pitcher and streak records of one team. Streak records are kept only for the
/// user's team (isUser); for the others streakRecords stays null.
/// </summary>
public class TeamRecord
{
    public int teamID { get; private set; }

    public List<BatterRecord> batterRecords { get; private set; }
    public List<PitcherRecord> pitcherRecords { get; private set; }
    public List<StreakRecord> streakRecords { get; private set; }

    public TeamRecord(int userID, int teamID, bool isUser = false)
    {
        this.teamID = teamID;
        batterRecords = new List<BatterRecord>();
        pitcherRecords = new List<PitcherRecord>();
        streakRecords = isUser ? new List<StreakRecord>() : null;
    }

    public void Reset()
    {
        batterRecords.Clear();
        pitcherRecords.Clear();
        if (streakRecords != null)
            streakRecords.Clear();
    }

    static bool IsMatch(IRecord rec, int uID, int pID)
    {
        return uID != 0 ? rec.uID == uID : rec.subID == pID;
    }

    /// <summary>
    /// By unique id, or by player id when uID is 0.
    /// </summary>
    public BatterRecord FindBatterRecord(int uID, int pID = 0)
    {
        return batterRecords.Find(r => IsMatch(r, uID, pID));
    }

    public PitcherRecord FindPitcherRecord(int uID, int pID = 0)
    {
        return pitcherRecords.Find(r => IsMatch(r, uID, pID));
    }

    public StreakRecord FindStreakRecord(int uID, int pID = 0)
    {
        return streakRecords != null ? streakRecords.Find(r => IsMatch(r, uID, pID)) : null;
    }

    /// <summary>
    /// Adds the record; with isReplace a record of the same player is taken out first.
    /// </summary>
    public void InsertBatterRecord(BatterRecord record, bool isReplace)
    {
        if (isReplace)
            batterRecords.RemoveAll(r => r.uniqueID == record.uniqueID);
        batterRecords.Add(record);
    }

    public void InsertPitcherRecord(PitcherRecord record, bool isReplace)
    {
        if (isReplace)
            pitcherRecords.RemoveAll(r => r.uniqueID == record.uniqueID);
        pitcherRecords.Add(record);
    }

    public void InsertStreakRecord(StreakRecord record, bool isReplace = true)
    {
        if (streakRecords == null)
            streakRecords = new List<StreakRecord>();
        if (isReplace)
            streakRecords.RemoveAll(r => r.uniqueID == record.uniqueID);
        streakRecords.Add(record);
    }

    /// <summary>
    /// The player's record, made and added when he has none yet.
    /// </summary>
    public BatterRecord MakeBatterRecord(int uID, int pID, int tID)
    {
        BatterRecord rec = FindBatterRecord(uID, pID);
        if (rec == null)
        {
            rec = new BatterRecord(uID, pID, tID);
            batterRecords.Add(rec);
        }
        return rec;
    }

    public PitcherRecord MakePitcherRecord(int uID, int pID, int tID)
    {
        PitcherRecord rec = FindPitcherRecord(uID, pID);
        if (rec == null)
        {
            rec = new PitcherRecord(uID, pID, tID);
            pitcherRecords.Add(rec);
        }
        return rec;
    }

    public StreakRecord MakeStreakRecord(int uID, int pID, int tID)
    {
        StreakRecord rec = FindStreakRecord(uID, pID);
        if (rec == null)
        {
            rec = new StreakRecord(uID, pID, tID, 0);
            InsertStreakRecord(rec, false);
        }
        return rec;
    }

    /// <summary>
    /// Adds a game's figures to the player's record here (a copy is kept if he has none).
    /// </summary>
    public void AddBatterRecord(BatterRecord record)
    {
        BatterRecord rec = FindBatterRecord(record.uniqueID, record.playerUID);
        if (rec == null)
        {
            InsertBatterRecord(record.Clone(), false);
            return;
        }
        for (int i = 0; i < (int)BatterRecord.Type.COUNT; ++i)
            rec.AddRecord((BatterRecord.Type)i, record[i]);
    }

    public void AddPitcherRecord(PitcherRecord record)
    {
        PitcherRecord rec = FindPitcherRecord(record.uniqueID, record.playerUID);
        if (rec == null)
        {
            InsertPitcherRecord(record.Clone(), false);
            return;
        }
        for (int i = 0; i < (int)PitcherRecord.Type.COUNT; ++i)
            rec.AddRecord((PitcherRecord.Type)i, record[i]);
    }

    /// <summary>
    /// Takes over the player's streaks; isInsert keeps a copy when he has no streak record here.
    /// </summary>
    public void CopyStreakRecord(StreakRecord record, bool isInsert)
    {
        StreakRecord rec = FindStreakRecord(record.uniqueID, record.playerUID);
        if (rec == null)
        {
            if (isInsert)
                InsertStreakRecord(record.Clone(false), false);
            return;
        }
        for (int i = 0; i < (int)StreakRecord.Type.COUNT; ++i)
            rec.SetRecord((StreakRecord.Type)i, record[i]);
    }

    /// <summary>
    /// Appends this team's records to list; with isPlayed only those who played.
    /// </summary>
    public void GatherBatterRecord(ref List<BatterRecord> list, bool isPlayed)
    {
        if (list == null)
            list = new List<BatterRecord>();
        foreach (BatterRecord rec in batterRecords)
        {
            if (!isPlayed || rec.isGamePlay)
                list.Add(rec);
        }
    }

    public void GatherPitcherRecord(ref List<PitcherRecord> list, bool isPlayed)
    {
        if (list == null)
            list = new List<PitcherRecord>();
        foreach (PitcherRecord rec in pitcherRecords)
        {
            if (!isPlayed || rec.isGamePlay)
                list.Add(rec);
        }
    }

    /// <summary>
    /// Player ids of the pitchers credited with a hold.
    /// </summary>
    public void GatherHoldPitcherIDs(ref List<int> list)
    {
        if (list == null)
            list = new List<int>();
        foreach (PitcherRecord rec in pitcherRecords)
        {
            if (0 < rec.GetRecord(PitcherRecord.Type.Hold))
                list.Add(rec.playerUID);
        }
    }

    /// <summary>
    /// The team's batting: every batter's counts summed.
    /// </summary>
    public BatterRecord GetTeamBatterRecord()
    {
        BatterRecord team = new BatterRecord(0, 0, teamID);
        foreach (BatterRecord rec in batterRecords)
        {
            for (int i = 0; i < BatterRecord.Count; ++i)
                team.record[i] += rec[i];
        }
        return team;
    }

    public PitcherRecord GetTeamPitcherRecord()
    {
        PitcherRecord team = new PitcherRecord(0, 0, teamID);
        foreach (PitcherRecord rec in pitcherRecords)
        {
            for (int i = 0; i < PitcherRecord.Count; ++i)
                team.record[i] += rec[i];
        }
        return team;
    }
}
