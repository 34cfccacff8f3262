using Unit;

/// <summary>
/// One place the lineup optimizer gives a player: his position and his index in the lineup
/// (batting order for batters, pitching slot for pitchers, 9 and up for the bench). A null
/// player holds an empty place and has uniqueId 0.
/// </summary>
public class OptimizerData
{
    public PlayerBase playerBase;
    public PlayerPosition position;
    public int lineupIndex;
    public bool isDH;

    public OptimizerData(PlayerBase playerBase, PlayerPosition position)
        : this(playerBase, position, -1)
    {
    }

    public OptimizerData(PlayerBase playerBase, PlayerPosition position, int lineupIndex)
    {
        this.playerBase = playerBase;
        this.position = position;
        this.lineupIndex = lineupIndex;
    }

    public int uniqueId { get { return (null != playerBase) ? playerBase.uniqueID : 0; } }
}
