/*
 * Holds one user's lineups in a list, one per roster number when added through AddTeamLineup.
 * GetMyLineupInfo builds such a user from a RosterManager, making a TeamLineupInfo for each roster
 * with the user's name, decks, uniform and lineup players, each placed by its own index.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserLineupInfo
{
    public UserLineupInfo(int _userIndex, string _userName)
    {
        userIndex = _userIndex;
        userName = _userName;
        lineupList = new List<ILineupInfo>();
    }

    public int userIndex { get; private set; }
    public string userName { get; private set; }

    public List<ILineupInfo> lineupList { get; private set; }

    public int lineupCount { get { return lineupList.Count; } }

    public bool AddTeamLineup(ILineupInfo lineup, bool isOverwrite)
    {
        if (null == lineup)
            return false;

        // A roster already present rejects the new lineup unless isOverwrite is true; in that case
        // the old lineup is removed and the new one appended at the end.
        if (null != GetTeamLineup(lineup.roster))
        {
            if (false == isOverwrite)
                return false;

            RemoveLineup(lineup.roster);
        }

        lineupList.Add(lineup);

        return true;
    }

    public bool RemoveLineup(int roster)
    {
        foreach (var lineup in lineupList)
        {
            if (lineup.roster == roster)
            {
                // Returning right after Remove ends the foreach before the changed list is
                // enumerated again.
                lineupList.Remove(lineup);
                return true;
            }
        }

        return false;
    }

    public ILineupInfo GetTeamLineup(int roster)
    {
        foreach (var lineup in lineupList)
        {
            if (lineup.roster == roster)
                return lineup;
        }

        return null;
    }

    /// <summary>
    /// 독백 매치용 유저 정보 빌드
    /// </summary>
    public static UserLineupInfo GetMyLineupInfo(string name, int teamNo, RosterManager rosterMgr)
    {
        // The user index is always 0 here.
        UserLineupInfo userInfo = new UserLineupInfo(0, name);
        for (int n = 0; n < rosterMgr.rosterCount; ++n)
        {
            Roster roster = rosterMgr[n];
            // Null rosters are skipped.
            if (null == roster)
                continue;

            var lineup = new TeamLineupInfo(roster.rosterNo, teamNo);

            int uniformItemID = ItemManager.Inst.GetUnifomItemIDByRosterNo(roster.rosterNo);

            lineup.SetTeamName(name);
            lineup.SetTeamDecks(roster.teamDeckIDs);
            lineup.SetTeamUniform(Manage.Utility.GetUniformSpecID(uniformItemID));

            var batterList = roster.GetLineupBatters();
            for (int i = 0; i < batterList.Count; ++i)
                lineup.SetPlayer(batterList[i].Clone());

            var pitcherList = roster.GetLineupPitchers();
            for (int j = 0; j < pitcherList.Count; ++j)
                lineup.SetPlayer(pitcherList[j].Clone());

            // isOverwrite is false, so when two rosters share a number only the first becomes a
            // lineup.
            userInfo.AddTeamLineup(lineup, false);
        }

        return userInfo;
    }
}
