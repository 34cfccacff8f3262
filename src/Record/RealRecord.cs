/// <summary>
/// A player's real-world season line, as the player table gives it (PlayerData.baseRecord), read
/// by PlayerBaseRecord. It serves as both batter and pitcher record.
/// </summary>
public partial class RealRecord : IRecord
{
    public int uID { get; private set; }
    public int subID { get; private set; }
    public int teamID { get; private set; }
    public byte enchant { get; private set; }
    public RecordType recordType { get { return RecordType.Real; } }

    float[] values = new float[(int)PlayerBaseRecord.Max];

    public float GetRecord(PlayerBaseRecord type)
    {
        return values[(int)type];
    }

    public string InningString { get { return PitcherRecord.ToInningString((int)GetRecord(PlayerBaseRecord.OUT)); } }
}
