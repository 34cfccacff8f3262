/*
 * Holds one awarded player: award type, ranking place and the record naming the player and team.
 * The id properties read record directly, so isValid should be checked first; Adjust swaps the
 * record.
 */
namespace Season {
public class PlayerAwardInfo {

    public PlayerAwardInfo(PlayerAwardType _type, IRecord _record, int _ranking)
    {
        type = _type;
        record = _record;
        ranking = _ranking;
    }

    public PlayerAwardType type { get; private set; }
    public IRecord record { get; private set; }
    public int ranking { get; private set; }

    public bool isValid { get { return (record != null); } }
    public int uniqueID { get { return record.uID; } }
    public int playerID { get { return record.subID; } }
    public int teamID { get { return record.teamID; } }

    public void Adjust(IRecord _record)
    {
        record = _record;
    }
}
}
