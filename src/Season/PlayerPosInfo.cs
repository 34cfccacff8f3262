using System.Collections.Generic;

namespace Season {
/// <summary>
/// Candidates for one position; RankSorting must run before GetFirstPlayer gives the top player.
/// </summary>
public class PlayerPosInfo
{
    public PlayerPosInfo(PlayerPosition pos)
    {
        position = pos;
        players = new List<PlayerPoint>(16);
    }

    public PlayerPosition position { get; private set; }
    public List<PlayerPoint> players { get; private set; }

    public void AddPlayer(PlayerPoint player)
    {
        players.Add(player);
    }

    public void RankSorting()
    {
        players.Sort(PlayerPoint.Compare);
    }

    public PlayerPoint GetFirstPlayer()
    {
        if (players.Count < 1)
        {
            return null;
        }

        return players[0];
    }

    /// <summary>
    /// When points tie with the leader, the user's team wins among players as qualified as the
    /// leader. With leader points of 50, 50, 40, a user player at the second 50 is chosen, but one
    /// at 40 is not, nor an unqualified one at any points when the leader qualified.
    /// </summary>
    public PlayerPoint GetFirstPlayer(int userTeamID)
    {
        if (players.Count < 1)
        {
            return null;
        }

        var rval = players[0];
        // A userTeamID of zero or less turns off the preference.
        if (0 < userTeamID && rval.teamID != userTeamID)
        {
            for (int index = 1; index < players.Count; index++ )
            {
                if (players[index].satisfy != rval.satisfy || players[index].point < rval.point)
                    break;

                if (players[index].teamID == userTeamID)
                {
                    rval = players[index];
                    break;
                }
            }
        }

        return rval;
    }
}
}
