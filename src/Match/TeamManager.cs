namespace Match
{
    /// <summary>
    /// 팀 데이터: the two teams of a match, away and home, as the loader builds them; found by side,
    /// by user code or by team ID.
    /// </summary>
    public class TeamManager
    {
        TeamInfo[] teams = new TeamInfo[(int)FieldType.Max];

        public TeamInfo awayTeam { get { return teams[(int)FieldType.Away]; } }
        public TeamInfo homeTeam { get { return teams[(int)FieldType.Home]; } }
        public int awayTeamID { get { return awayTeam != null ? awayTeam.teamID : 0; } }
        public int homeTeamID { get { return homeTeam != null ? homeTeam.teamID : 0; } }

        public void Initialize()
        {
            Destroy();
        }

        public void Destroy()
        {
            for (int i = 0; i < teams.Length; i++)
                teams[i] = null;
        }

        /// <summary>
        /// The team takes the side it was built for, replacing what was there.
        /// </summary>
        public void AddTeam(TeamInfo team)
        {
            teams[(int)team.fieldType] = team;
        }

        public TeamInfo GetTeam(FieldType fieldType)
        {
            return teams[(int)fieldType];
        }

        /// <summary>
        /// The team played by the user with this code, or null.
        /// </summary>
        public TeamInfo GetTeam(int userCode)
        {
            foreach (TeamInfo team in teams)
            {
                if (team != null && team.userCode == userCode)
                    return team;
            }
            return null;
        }

        public bool IsUserTeam(int teamID)
        {
            foreach (TeamInfo team in teams)
            {
                if (team != null && team.teamID == teamID)
                    return team.isUserTeam;
            }
            return false;
        }

        public TeamInfo GetUserTeam()
        {
            foreach (TeamInfo team in teams)
            {
                if (team != null && team.isUserTeam)
                    return team;
            }
            return null;
        }

        public TeamInfo GetAITeam()
        {
            foreach (TeamInfo team in teams)
            {
                if (team != null && !team.isUserTeam)
                    return team;
            }
            return null;
        }
    }
}
