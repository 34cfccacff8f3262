/// <summary>
/// Presents a match team as an ILineupInfo: only roster is stored, every other member reads through
/// to the wrapped Match.TeamInfo, and each call to a lineup property builds a new array from that
/// team's lineup lists.
/// </summary>
public class MatchLineup : ILineupInfo
{
    public MatchLineup(int _roster, Match.TeamInfo _teamInfo)
    {
        roster = _roster;
        teamInfo = _teamInfo;
    }

    public int roster { get; private set; }

    public Match.TeamInfo teamInfo { get; private set; }

    public int teamNo { get { return teamInfo.teamNo; } }

    public string teamName { get { return teamInfo.teamName; } }
    public TeamDeck.IDs teamDeckIDs { get { return teamInfo.teamDeckIDs; } }
    public int teamUniformID { get { return teamInfo.teamUniformID; } }

    public PlayerBase[] batterLineup { get { return teamInfo.GetLineupBatters().ToArray(); } }
    public PlayerBase[] pitcherLineup { get { return teamInfo.GetLineupPitchers().ToArray(); } }
}
