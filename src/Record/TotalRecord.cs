/// <summary>
/// A player's game and season figures together: the batter and pitcher counts are the sums of the
/// two, and the rates come from the sums. When the season record is a real-world one, the real
/// figures stand in for both.
/// </summary>
public class TotalRecord : IRecord
{
    public int uID { get; private set; }
    public int subID { get; private set; }
    public int teamID { get; private set; }
    public byte enchant { get; private set; }
    public RecordType recordType { get { return RecordType.Total; } }

    /// <summary>
    /// These hold the sums of the game and season counts and are rebuilt by the setters; real,
    /// while set, takes their place in every getter below.
    /// </summary>
    BatterRecord batter;
    PitcherRecord pitcher;
    RealRecord real;

    public TotalRecord(int uID, int pID, int tID)
    {
        this.uID = uID;
        this.subID = pID;
        this.teamID = tID;
        // Both start with every count at zero, since their constructors call Reset.
        batter = new BatterRecord(uID, pID, tID);
        pitcher = new PitcherRecord(uID, pID, tID);
    }

    public void Reset()
    {
        batter.Reset();
        pitcher.Reset();
        // Dropping real makes the getters read the summed counts again.
        real = null;
    }

    public void SetRecord(RealRecord record)
    {
        // Passing null clears the real record but leaves enchant as it was.
        real = record;
        if (record != null)
            enchant = record.enchant;
    }

    /// <summary>
    /// Batting: the game record plus the season record (either may be null).
    /// </summary>
    public void SetReocrd(BatterRecord game, BatterRecord season)
    {
        // The reset keeps repeated calls from piling up sums; the game and season counts are then
        // added slot by slot, so a game with 1 Hit1 and a season with 20 give 21. enchant ends
        // with the season's value when season is given, otherwise the game's.
        batter.Reset();
        foreach (BatterRecord rec in new BatterRecord[] { game, season })
        {
            if (rec == null)
                continue;
            enchant = rec.enchant;
            // Only the first COUNT slots are summed; slots from COUNT up to BatterRecord.Count
            // stay zero.
            for (int i = 0; i < (int)BatterRecord.Type.COUNT; ++i)
                batter.AddRecord((BatterRecord.Type)i, rec[i]);
        }
    }

    public void SetRecord(PitcherRecord game, PitcherRecord season)
    {
        pitcher.Reset();
        foreach (PitcherRecord rec in new PitcherRecord[] { game, season })
        {
            if (rec == null)
                continue;
            enchant = rec.enchant;
            for (int i = 0; i < (int)PitcherRecord.Type.COUNT; ++i)
                pitcher.AddRecord((PitcherRecord.Type)i, rec[i]);
        }
    }

    /// <summary>
    /// The real figure is cast to int, which drops any fraction, so 12.9 becomes 12. real must not
    /// be null here, and every caller checks that first.
    /// </summary>
    int Real(PlayerBaseRecord type) { return (int)real.GetRecord(type); }

    public int GetRecord(BatterRecord.Type type)
    {
        if (real == null)
            return batter.GetRecord(type);

        // Only these five kinds have a real figure; any other, such as Game or Bat, reads 0 while
        // real is set.
        switch (type)
        {
            case BatterRecord.Type.Homerun: return Real(PlayerBaseRecord.HOMERUN);
            case BatterRecord.Type.RBI: return Real(PlayerBaseRecord.RBI);
            case BatterRecord.Type.Runs: return Real(PlayerBaseRecord.Runs);
            case BatterRecord.Type.StealSuccess: return Real(PlayerBaseRecord.SB);
            case BatterRecord.Type.Balls: return Real(PlayerBaseRecord.Balls);
        }
        return 0;
    }

    public int GetRecord(PitcherRecord.Type type)
    {
        if (real == null)
            return pitcher.GetRecord(type);

        // The same rule holds for pitchers: kinds outside these seven give 0 while real is set.
        switch (type)
        {
            case PitcherRecord.Type.Outs: return Real(PlayerBaseRecord.OUT);
            case PitcherRecord.Type.Win: return Real(PlayerBaseRecord.WIN);
            case PitcherRecord.Type.Lose: return Real(PlayerBaseRecord.LOSE);
            case PitcherRecord.Type.Save: return Real(PlayerBaseRecord.SAVE);
            case PitcherRecord.Type.Hold: return Real(PlayerBaseRecord.HOLD);
            case PitcherRecord.Type.PStrikeOut: return Real(PlayerBaseRecord.SO);
            case PitcherRecord.Type.Balls: return Real(PlayerBaseRecord.P_Balls);
        }
        return 0;
    }

    public int AB { get { return real != null ? Real(PlayerBaseRecord.AB) : batter.AB; } }
    public int HIT { get { return real != null ? Real(PlayerBaseRecord.HIT) : batter.HIT; } }
    public float AVG { get { return real != null ? real.GetRecord(PlayerBaseRecord.AVG) : batter.AVG; } }
    public float OBP { get { return real != null ? real.GetRecord(PlayerBaseRecord.OBP) : batter.OBP; } }
    public float SLG { get { return real != null ? real.GetRecord(PlayerBaseRecord.SLG) : batter.SLG; } }
    /// <summary>
    /// Always the sum of the two getters above, so with real set it adds the real OBP and SLG.
    /// </summary>
    public float OPS { get { return OBP + SLG; } }

    public string InningString { get { return real != null ? real.InningString : pitcher.InningString; } }
    public int P_BSD { get { return real != null ? Real(PlayerBaseRecord.P_Balls) : pitcher.BSD; } }
    public float ERA { get { return real != null ? real.GetRecord(PlayerBaseRecord.ERA) : pitcher.ERA; } }
    public float WHIP { get { return real != null ? real.GetRecord(PlayerBaseRecord.WHIP) : pitcher.WHIP; } }
    /// <summary>
    /// No real figure is read for OBA, so it is 0 whenever real is set.
    /// </summary>
    public float OBA { get { return real != null ? 0f : pitcher.OBA; } }
}
