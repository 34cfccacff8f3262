/*
 * Stores a batter's counts in an int array indexed by the Type enum and combines them into hits,
 * at bats and the rate figures. Descending comparers let lists of records be ranked by any one
 * figure. Reset zeroes the counts and marks the record as not played, and SetGamePlay later
 * records the lineup slot and order that CompareByLineupNo sorts by. Clone gives an independent
 * copy of every field and every slot.
 */
using System;

/// <summary>
/// One batter's counted figures for a game or a season. The counts sit in record[] by Type; the
/// rates (AVG, OBP, SLG, OPS) are worked out from them. Bat counts every plate appearance,
/// walks, hit-by-pitch and sacrifices included (see Match.PlayerRecorder).
/// </summary>
public class BatterRecord : IRecord
{
    /// <summary>
    /// Values run from Game = 0 to BError = 14, so COUNT is 15, and each value indexes record[]
    /// directly through GetRecord, SetRecord and AddRecord.
    /// </summary>
    public enum Type
    {
        Game = 0,
        Bat,
        SacrificeHit,
        Hit1,
        Hit2,
        Hit3,
        Homerun,
        RBI,
        Runs,
        StrikeOut,
        Balls,
        BallD,
        StealTry,
        StealSuccess,
        BError,
        COUNT,
    }

    /// <summary>
    /// Short names of the slots of record[].
    /// </summary>
    public enum RecordKind
    {
        /// <summary>
        /// HR is 6 and SB is 13, the same slots as Homerun and StealSuccess.
        /// </summary>
        HR = Type.Homerun,
        SB = Type.StealSuccess,
    }

    /// <summary>
    /// Slots per record, as the server sends them; the slots past Type.COUNT are carried unread.
    /// </summary>
    public const int Count = 18;

    /// <summary>
    /// Set only by the constructor; uID and subID below return these.
    /// </summary>
    public int uniqueID { get; private set; }
    public int playerUID { get; private set; }
    public int teamID { get; private set; }
    public byte enchant { get; private set; }
    public int position { get; private set; }

    public bool isGamePlay { get; private set; }
    public int lineup { get; private set; }
    public int order { get; private set; }

    public int[] record { get; private set; }

    public int uID { get { return uniqueID; } }
    public int subID { get { return playerUID; } }
    public RecordType recordType { get { return RecordType.Batter; } }

    public BatterRecord(int uniqueID, int playerUID, int teamID)
    {
        this.uniqueID = uniqueID;
        this.playerUID = playerUID;
        this.teamID = teamID;
        // Sized by Count, not COUNT, so all slots exist before Reset clears them.
        this.record = new int[Count];
        Reset();
    }

    /// <summary>
    /// Takes a raw slot number from 0 to Count - 1; anything outside throws
    /// IndexOutOfRangeException.
    /// </summary>
    public int this[int index]
    {
        get { return record[index]; }
        set { record[index] = value; }
    }

    public void SetBaseInfo(int enchant, int position)
    {
        // The cast keeps only the low byte, so 300 is stored as 44.
        this.enchant = (byte)enchant;
        this.position = position;
    }

    public void SetGamePlay(int lineup, int order)
    {
        // The only place isGamePlay becomes true; Reset sets it back to false.
        this.isGamePlay = true;
        this.lineup = lineup;
        this.order = order;
    }

    public void Reset()
    {
        Array.Clear(record, 0, record.Length);
        isGamePlay = false;
        // -1 marks no lineup slot, so in CompareByLineupNo records that did not play sort ahead of
        // every slot from 0 up.
        lineup = -1;
        order = 0;
    }

    public int GetRecord(Type type) { return record[(int)type]; }
    public void SetRecord(Type type, int value) { record[(int)type] = value; }
    public void AddRecord(Type type, int value) { record[(int)type] += value; }

    /// <summary>
    /// The constructor already runs Reset, then every field and all Count slots are copied, so
    /// changing the clone leaves this record alone.
    /// </summary>
    public BatterRecord Clone()
    {
        BatterRecord rec = new BatterRecord(uniqueID, playerUID, teamID);
        rec.enchant = enchant;
        rec.position = position;
        rec.isGamePlay = isGamePlay;
        rec.lineup = lineup;
        rec.order = order;
        Array.Copy(record, rec.record, record.Length);
        return rec;
    }

    /// <summary>
    /// Hits of every kind.
    /// </summary>
    public int HIT { get { return GetRecord(Type.Hit1) + GetRecord(Type.Hit2) + GetRecord(Type.Hit3) + GetRecord(Type.Homerun); } }

    /// <summary>
    /// Walks and hit-by-pitch.
    /// </summary>
    public int BSD { get { return GetRecord(Type.Balls) + GetRecord(Type.BallD); } }

    /// <summary>
    /// At bats: plate appearances less walks, hit-by-pitch and sacrifices.
    /// </summary>
    public int AB { get { return GetRecord(Type.Bat) - BSD - GetRecord(Type.SacrificeHit); } }

    /// <summary>
    /// Worked: one single, one double and one homerun give 1 + 2 + 4 = 7 total bases.
    /// </summary>
    int TotalBases { get { return GetRecord(Type.Hit1) + 2 * GetRecord(Type.Hit2) + 3 * GetRecord(Type.Hit3) + 4 * GetRecord(Type.Homerun); } }

    /// <summary>
    /// Example: Bat 10, Balls 2, BallD 1 and SacrificeHit 1 make AB 10 - 3 - 1 = 6. With 3 hits AVG
    /// is 3 / 6 = 0.5, and with the 7 total bases above SLG is 7 / 6, about 1.167.
    /// </summary>
    public float AVG { get { return Rate(HIT, AB); } }
    /// <summary>
    /// OBP divides by every plate appearance, sacrifices included; for the same figures it is (3 +
    /// 3) / 10 = 0.6, so OPS is about 1.767.
    /// </summary>
    public float OBP { get { return Rate(HIT + BSD, GetRecord(Type.Bat)); } }
    public float SLG { get { return Rate(TotalBases, AB); } }
    public float OPS { get { return OBP + SLG; } }

    /// <summary>
    /// A denominator of zero or less gives 0 rather than a division. That covers no plate
    /// appearances, and also an AB below zero when Bat is smaller than walks plus sacrifices.
    /// </summary>
    static float Rate(int count, int of)
    {
        return of > 0 ? (float)count / of : 0f;
    }

    #region compare (ranking order: more first)
    /// <summary>
    /// The arguments are swapped so the larger value comes first; for l = 5 and r = 3 the result is
    /// negative and l sorts ahead.
    /// </summary>
    static int Desc(int l, int r) { return r.CompareTo(l); }
    static int Desc(float l, float r) { return r.CompareTo(l); }

    public static int CompareByGame(BatterRecord l, BatterRecord r) { return Desc(l.GetRecord(Type.Game), r.GetRecord(Type.Game)); }
    public static int CompareByBat(BatterRecord l, BatterRecord r) { return Desc(l.GetRecord(Type.Bat), r.GetRecord(Type.Bat)); }
    public static int CompareBySacrificeHit(BatterRecord l, BatterRecord r) { return Desc(l.GetRecord(Type.SacrificeHit), r.GetRecord(Type.SacrificeHit)); }
    public static int CompareByHit1(BatterRecord l, BatterRecord r) { return Desc(l.GetRecord(Type.Hit1), r.GetRecord(Type.Hit1)); }
    public static int CompareByHit2(BatterRecord l, BatterRecord r) { return Desc(l.GetRecord(Type.Hit2), r.GetRecord(Type.Hit2)); }
    public static int CompareByHit3(BatterRecord l, BatterRecord r) { return Desc(l.GetRecord(Type.Hit3), r.GetRecord(Type.Hit3)); }
    public static int CompareByHomerun(BatterRecord l, BatterRecord r) { return Desc(l.GetRecord(Type.Homerun), r.GetRecord(Type.Homerun)); }
    public static int CompareByRBI(BatterRecord l, BatterRecord r) { return Desc(l.GetRecord(Type.RBI), r.GetRecord(Type.RBI)); }
    public static int CompareByRuns(BatterRecord l, BatterRecord r) { return Desc(l.GetRecord(Type.Runs), r.GetRecord(Type.Runs)); }
    public static int CompareByStrikeOut(BatterRecord l, BatterRecord r) { return Desc(l.GetRecord(Type.StrikeOut), r.GetRecord(Type.StrikeOut)); }
    public static int CompareByBalls(BatterRecord l, BatterRecord r) { return Desc(l.GetRecord(Type.Balls), r.GetRecord(Type.Balls)); }
    public static int CompareByBallD(BatterRecord l, BatterRecord r) { return Desc(l.GetRecord(Type.BallD), r.GetRecord(Type.BallD)); }
    public static int CompareByStealTry(BatterRecord l, BatterRecord r) { return Desc(l.GetRecord(Type.StealTry), r.GetRecord(Type.StealTry)); }
    public static int CompareByStealSuccess(BatterRecord l, BatterRecord r) { return Desc(l.GetRecord(Type.StealSuccess), r.GetRecord(Type.StealSuccess)); }
    public static int CompareByAB(BatterRecord l, BatterRecord r) { return Desc(l.AB, r.AB); }
    public static int CompareByHIT(BatterRecord l, BatterRecord r) { return Desc(l.HIT, r.HIT); }
    public static int CompareByAVG(BatterRecord l, BatterRecord r) { return Desc(l.AVG, r.AVG); }
    public static int CompareByOBP(BatterRecord l, BatterRecord r) { return Desc(l.OBP, r.OBP); }
    public static int CompareBySLG(BatterRecord l, BatterRecord r) { return Desc(l.SLG, r.SLG); }
    public static int CompareByOPS(BatterRecord l, BatterRecord r) { return Desc(l.OPS, r.OPS); }

    /// <summary>
    /// Batting order: lineup slot first, then the order of players who took the slot.
    /// </summary>
    public static int CompareByLineupNo(BatterRecord l, BatterRecord r)
    {
        // Ascending, unlike the other comparers: a lower slot comes first, then a lower order
        // within the same slot.
        int c = l.lineup.CompareTo(r.lineup);
        return c != 0 ? c : l.order.CompareTo(r.order);
    }
    #endregion
}
