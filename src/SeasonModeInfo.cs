/// <summary>
/// Describes a season match for the shared game-mode layer. MakeModeInfo copies year, level, round
/// and series from the season manager, plus away and home values and each team's league and
/// division. MakeHRDerbyInfo builds a derby variant with zero values. GetModeString and
/// GetValueString then turn these fields into localized header and standing text.
/// </summary>
public class SeasonModeInfo : Match.GameModeInfo
{
    /// <summary>
    /// The series is stored as its integer value and cast back to SeasonSeries by the seasonSeries
    /// property.
    /// </summary>
    private int seriesNo { get; set; }
    private int typeNo { get; set; }

    public bool isHRDerby { get; private set; }

    public int seasonYear { get; private set; }
    public int seasonLevel { get; private set; }
    public int seasonRound { get; private set; }
    public SeasonSeries seasonSeries
    {
        get
        {
            return (SeasonSeries)this.seriesNo;
        }
        private set
        {
            this.seriesNo = (int)value;
        }
    }

    public override Match.GameMode GetGameMode()
    {
        return Match.GameMode.Season;
    }

    public override string GetModeString()
    {
        string __format = string.Empty;

        // Derby headers format only the year; the series and round are not shown.
        if (this.isHRDerby)
        {
            __format = Manage.Utility.GetStringFormat(910184, this.seasonYear);
        }
        else
        {
            string __seriesStr;
            switch (this.seasonSeries)
            {
                case SeasonSeries.PennantRace: __seriesStr = Manage.Utility.GetString(910055); break; // "페넌트레이스";
                // This label is a literal, not a string-table lookup, so it does not change with
                // the language.
                case SeasonSeries.PostSeason_C: __seriesStr = "와일드카드"; break;
                case SeasonSeries.PostSeason_B: __seriesStr = Manage.Utility.GetString(910056); break; // "포스트시즌_B";
                case SeasonSeries.PostSeason_A: __seriesStr = Manage.Utility.GetString(910057); break; // "포스트시즌_A";
                case SeasonSeries.PostSeason_S: __seriesStr = Manage.Utility.GetString(910058); break; // "포스트시즌_S";
                default: __seriesStr = Manage.Utility.GetString(910052); break; // "시즌";
            }

            // The pennant race uses one format and every other series another, both filled with
            // year, series label and round.
            if (this.seasonSeries == SeasonSeries.PennantRace)
            {
                __format = Manage.Utility.GetStringFormat(910167, this.seasonYear,  __seriesStr, this.seasonRound); // "{0} {1} <color=red>{2}</color>경기";
            }
            else
            {
                __format = Manage.Utility.GetStringFormat(910054, this.seasonYear, __seriesStr, this.seasonRound); // "{0}년 {1} - <color=red>{2}</color>차전";
            }
        }

        return __format;
    }

    public override string GetValueString(bool isAway)
    {
        // isAway false selects the home team's value, league and division. Outside the MLB
        // configuration the league label is replaced by a fixed label and the division is dropped.
        // A value of 0 or less, such as -1 for a team that was not found, is shown as 1.
        int __value = (isAway == false) ? this.homeValue : this.awayValue;
        string __leagueStr = Manage.Utility.GetLeagueString((isAway == false) ? this.homeTeam.leagueNo : this.awayTeam.leagueNo); // 리그
        if (!Config.isMLB)
        {
            __leagueStr = Manage.Utility.GetString(910011); // "일반"
        }
        string __divisionStr = string.Format("{0} ", Manage.Utility.GetDivisionString((isAway == false) ? this.homeTeam.divisionNo : this.awayTeam.divisionNo)); // 부
        if (!Config.isMLB)
        {
            __divisionStr = string.Empty;
        }

        return string.Format("{0} - {1}{2}{3}", __leagueStr, __divisionStr, (__value <= 0) ? 1 : __value, Manage.Utility.GetString(910018)); // 위
    }

    public struct TeamInfo
    {
        public int leagueNo { get; private set; }
        public int divisionNo { get; private set; }

        /// <summary>
        /// A null team leaves the previous values, which are 0 on a new info.
        /// </summary>
        public void Set(Season.Team team)
        {
            if (team == null)
            {
                return;
            }

            this.leagueNo = team.league;
            this.divisionNo = team.division;
        }
    }
    /// <summary>
    /// These are fields, not properties, so calling Set on them changes the stored struct rather
    /// than a copy.
    /// </summary>
    public TeamInfo awayTeam;
    public TeamInfo homeTeam;

    /// <summary>
    /// With a null manager or season info, returns an info holding only default values.
    /// </summary>
    public static SeasonModeInfo MakeModeInfo(SeasonManager seasonMgr, int awayTeamId, int homeTeamId)
    {
        SeasonModeInfo __info = new SeasonModeInfo();
        if (seasonMgr != null && seasonMgr.seasonInfo != null)
        {
            __info.seasonYear = seasonMgr.seasonInfo.seasonYear;
            __info.seasonLevel = seasonMgr.seasonInfo.seasonLevel;
            __info.seasonRound = seasonMgr.seasonInfo.roundNumber;
            __info.seasonSeries = seasonMgr.seasonInfo.seriesType;
            __info.isHRDerby = false;
            __info.awayValue = seasonMgr.GetSeasonModeValue(__info.seasonSeries, awayTeamId);
            __info.homeValue = seasonMgr.GetSeasonModeValue(__info.seasonSeries, homeTeamId);
            __info.awayTeam.Set(seasonMgr.teamMgr.FindTeam(awayTeamId));
            __info.homeTeam.Set(seasonMgr.teamMgr.FindTeam(homeTeamId));
        }

        return __info;
    }

    /// <summary>
    /// Both values are 0 and the team infos keep their defaults, because a derby has no standings
    /// to show.
    /// </summary>
    public static SeasonModeInfo MakeHRDerbyInfo(SeasonInfo seasonInfo)
    {
        SeasonModeInfo __info = new SeasonModeInfo();
        if (seasonInfo != null)
        {
            __info.seasonYear = seasonInfo.seasonYear;
            __info.seasonLevel = seasonInfo.seasonLevel;
            __info.seasonRound = seasonInfo.roundNumber;
            __info.seasonSeries = seasonInfo.seriesType;
            __info.isHRDerby = true;
            __info.awayValue = 0;
            __info.homeValue = 0;
        }

        return __info;
    }
}
