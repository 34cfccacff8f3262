/// <summary>
/// A player offered in the substitution screen, with the lineup place he holds.
/// </summary>
public class PlayerChangeData
{
    public Match.Player player { get; private set; }
    public Match.LineupData lineupData { get { return player.lineupData; } }
    public int playerID { get { return player.playerID; } }

    public PlayerChangeData(Match.Player player)
    {
        this.player = player;
    }
}
