using System;

/// <summary>
/// One pitcher's counted figures for a game or a season. The counts sit in record[] by Type; the
/// innings and rates (ERA, WHIP, OBA) are worked out from them. Outs are the outs recorded while
/// he pitched, three to an inning; PRuns are the runs charged to him.
/// </summary>
public class PitcherRecord : IRecord
{
    public enum Type
    {
        Game = 0,
        Outs,
        Win,
        Lose,
        Save,
        OpponentBat,
        SacrificeHit,
        PHit,
        PHomerun,
        PRuns,
        PStrikeOut,
        Balls,
        BallD,
        QS,
        CG,
        SHO,
        PError,
        Hold,
        COUNT,
    }

    /// <summary>
    /// Short names of the slots of record[].
    /// </summary>
    public enum RecordKind
    {
        SO = Type.PStrikeOut,
        BB = Type.Balls,
    }

    /// <summary>
    /// Slots per record, as the server sends them.
    /// </summary>
    public const int Count = 18;

    public int uniqueID { get; private set; }
    public int playerUID { get; private set; }
    public int teamID { get; private set; }
    public byte enchant { get; private set; }
    public int position { get; private set; }

    public bool isGamePlay { get; private set; }
    /// <summary>
    /// 1 for the starter, then one more for each pitcher who came in; 0 until he pitches.
    /// </summary>
    public int order { get; private set; }

    public int[] record { get; private set; }

    public int uID { get { return uniqueID; } }
    public int subID { get { return playerUID; } }
    public RecordType recordType { get { return RecordType.Pitcher; } }

    public PitcherRecord(int uniqueID, int playerUID, int teamID)
    {
        this.uniqueID = uniqueID;
        this.playerUID = playerUID;
        this.teamID = teamID;
        this.record = new int[Count];
        Reset();
    }

    public int this[int index]
    {
        get { return record[index]; }
        set { record[index] = value; }
    }

    public void SetBaseInfo(int enchant, int position)
    {
        this.enchant = (byte)enchant;
        this.position = position;
    }

    public void SetGamePlay(int order)
    {
        this.isGamePlay = true;
        this.order = order;
    }

    public void Reset()
    {
        Array.Clear(record, 0, record.Length);
        isGamePlay = false;
        order = 0;
    }

    public int GetRecord(Type type) { return record[(int)type]; }
    public void SetRecord(Type type, int value) { record[(int)type] = value; }
    public void AddRecord(Type type, int value) { record[(int)type] += value; }

    public PitcherRecord Clone()
    {
        PitcherRecord rec = new PitcherRecord(uniqueID, playerUID, teamID);
        rec.enchant = enchant;
        rec.position = position;
        rec.isGamePlay = isGamePlay;
        rec.order = order;
        Array.Copy(record, rec.record, record.Length);
        return rec;
    }

    /// <summary>
    /// Innings pitched, e.g. 20 outs give 6.67.
    /// </summary>
    public float Inning { get { return GetRecord(Type.Outs) / 3f; } }

    /// <summary>
    /// Innings as whole innings and thirds, e.g. 20 outs give "6 2/3" and 1 out "1/3".
    /// </summary>
    public string InningString { get { return ToInningString(GetRecord(Type.Outs)); } }

    /// <summary>
    /// Walks and hit-by-pitch allowed.
    /// </summary>
    public int BSD { get { return GetRecord(Type.Balls) + GetRecord(Type.BallD); } }

    /// <summary>
    /// Runs charged per nine innings.
    /// </summary>
    public float ERA { get { return Per(GetRecord(Type.PRuns) * 27, GetRecord(Type.Outs)); } }

    /// <summary>
    /// Walks and hits allowed per inning.
    /// </summary>
    public float WHIP { get { return Per((GetRecord(Type.Balls) + GetRecord(Type.PHit)) * 3, GetRecord(Type.Outs)); } }

    /// <summary>
    /// Opponents' batting average: hits over the at bats faced.
    /// </summary>
    public float OBA { get { return Per(GetRecord(Type.PHit), GetRecord(Type.OpponentBat) - BSD - GetRecord(Type.SacrificeHit)); } }

    static float Per(int count, int of)
    {
        return of > 0 ? (float)count / of : 0f;
    }

    internal static string ToInningString(int outs)
    {
        int rest = outs % 3;
        if (rest == 0)
            return (outs / 3).ToString();
        return outs < 3 ? string.Format("{0}/3", rest) : string.Format("{0} {1}/3", outs / 3, rest);
    }

    #region compare (ranking order: more first; ERA, WHIP and OBA lower first)
    static int Desc(int l, int r) { return r.CompareTo(l); }
    static int Asc(float l, float r) { return l.CompareTo(r); }

    public static int CompareByGame(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.Game), r.GetRecord(Type.Game)); }
    public static int CompareByOuts(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.Outs), r.GetRecord(Type.Outs)); }
    public static int CompareByInning(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.Outs), r.GetRecord(Type.Outs)); }
    public static int CompareByWin(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.Win), r.GetRecord(Type.Win)); }
    public static int CompareByLose(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.Lose), r.GetRecord(Type.Lose)); }
    public static int CompareBySave(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.Save), r.GetRecord(Type.Save)); }
    public static int CompareByHold(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.Hold), r.GetRecord(Type.Hold)); }
    public static int CompareByOpponentBat(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.OpponentBat), r.GetRecord(Type.OpponentBat)); }
    public static int CompareBySacrificeHit(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.SacrificeHit), r.GetRecord(Type.SacrificeHit)); }
    public static int CompareByPHit(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.PHit), r.GetRecord(Type.PHit)); }
    public static int CompareByPHomerun(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.PHomerun), r.GetRecord(Type.PHomerun)); }
    public static int CompareByPRuns(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.PRuns), r.GetRecord(Type.PRuns)); }
    public static int CompareByPStrikeOut(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.PStrikeOut), r.GetRecord(Type.PStrikeOut)); }
    public static int CompareByBalls(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.Balls), r.GetRecord(Type.Balls)); }
    public static int CompareByBallD(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.BallD), r.GetRecord(Type.BallD)); }
    public static int CompareByQS(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.QS), r.GetRecord(Type.QS)); }
    public static int CompareByCG(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.CG), r.GetRecord(Type.CG)); }
    public static int CompareBySHO(PitcherRecord l, PitcherRecord r) { return Desc(l.GetRecord(Type.SHO), r.GetRecord(Type.SHO)); }
    public static int CompareByBSD(PitcherRecord l, PitcherRecord r) { return Desc(l.BSD, r.BSD); }
    public static int CompareByERA(PitcherRecord l, PitcherRecord r) { return Asc(l.ERA, r.ERA); }
    public static int CompareByWHIP(PitcherRecord l, PitcherRecord r) { return Asc(l.WHIP, r.WHIP); }
    public static int CompareByOBA(PitcherRecord l, PitcherRecord r) { return Asc(l.OBA, r.OBA); }

    /// <summary>
    /// Position first, then the order they came in.
    /// </summary>
    public static int CompareByPotision(PitcherRecord l, PitcherRecord r)
    {
        int c = l.position.CompareTo(r.position);
        return c != 0 ? c : l.order.CompareTo(r.order);
    }
    #endregion
}
