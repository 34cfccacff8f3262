/// <summary>
/// A read-only record identity: IDs, team, a byte enchant level and the record type.
/// </summary>
public interface IRecord
{
	int uID{ get; }
	int subID { get; }
	int teamID { get; }
	byte enchant { get; }
	RecordType recordType { get; }
}
