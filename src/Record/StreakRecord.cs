/// <summary>
/// A player's streaks: each Type keeps the run going now and the total it has reached.
/// </summary>
public class StreakRecord : IRecord
{
    /// <summary>
    /// Bat_* run over plate appearances, Game_* over games. COUNT (and RecordMax, the table's name
    /// for it) is the number of kinds.
    /// </summary>
    public enum Type
    {
        Bat_Hit = 0,
        Bat_Homerun,
        Game_Hit,
        Game_Homerun,
        Game_Steal,
        Game_RBI,
        Game_Runs,
        Bat_Strikeout,
        Bat_Out,
        Game_QS,
        COUNT,
        RecordMax = COUNT,
    }

    public class Value
    {
        public int ongoing { get; private set; }
        public int total { get; private set; }

        public Value(int ongoing) : this(ongoing, ongoing) { }

        public Value(int ongoing, int total)
        {
            this.ongoing = ongoing;
            this.total = total;
        }

        /// <summary>
        /// Carries the streak on by count; true when it changed.
        /// </summary>
        public bool Renew(int count)
        {
            if (count <= 0)
                return false;
            ongoing += count;
            total += count;
            return true;
        }

        /// <summary>
        /// Ends the streak; true when there was one to end.
        /// </summary>
        public bool Break()
        {
            if (ongoing == 0)
                return false;
            ongoing = 0;
            return true;
        }
    }

    public int uniqueID { get; private set; }
    public int playerUID { get; private set; }
    public int teamID { get; private set; }
    public byte enchant { get; private set; }

    public int uID { get { return uniqueID; } }
    public int subID { get { return playerUID; } }
    public RecordType recordType { get { return RecordType.Streak; } }

    Value[] values;

    public StreakRecord(int uniqueID, int playerUID, int teamID, int enchant)
    {
        this.uniqueID = uniqueID;
        this.playerUID = playerUID;
        this.teamID = teamID;
        this.enchant = (byte)enchant;
        values = new Value[(int)Type.COUNT];
        Reset();
    }

    public Value this[int index]
    {
        get { return values[index]; }
    }

    public void Reset()
    {
        for (int i = 0; i < values.Length; ++i)
            values[i] = new Value(0);
    }

    public Value GetRecord(Type type) { return values[(int)type]; }

    public void SetRecord(Type type, Value value)
    {
        values[(int)type] = value != null ? new Value(value.ongoing, value.total) : new Value(0);
    }

    /// <summary>
    /// A copy with values of its own; isEmpty gives the same player with every streak at 0.
    /// </summary>
    public StreakRecord Clone(bool isEmpty)
    {
        StreakRecord rec = new StreakRecord(uniqueID, playerUID, teamID, enchant);
        if (!isEmpty)
        {
            for (int i = 0; i < values.Length; ++i)
                rec.values[i] = new Value(values[i].ongoing, values[i].total);
        }
        return rec;
    }
}
