/*
 * Runs one season as a singleton. Initialize builds every sub-manager (teams, rankings, pennant
 * race, post-season, missions, awards, rewards, match data), and Start or Reset then fill them.
 * The Apply methods move play forward. Most per-phase calls branch on seriesType, read from
 * seasonInfo, and send work to pennantRace for the regular season and to postSeason for the four
 * post-season tiers. Play settings are held in three places at once: these properties, the static
 * Season.Utility store that RegLoad reads back, and matchDataMgr. Initialize must run first,
 * because nearly every member dereferences the objects it creates.
 */
using UnityEngine;

public class SeasonManager : Singleton<SeasonManager>
{
    /// <summary>
    /// Holds the last value passed to OnStatus; nothing else assigns it.
    /// </summary>
    public SeasonStatus status { get; private set; }

    /// <summary>
    /// Core season state. The pass-through properties below read it directly, so they raise a
    /// NullReferenceException before Initialize or after Destroy.
    /// </summary>
    public SeasonInfo seasonInfo { get; private set; }
    // setInfo -------------
    public SeasonSetInfo seasonSetInfo { get { return this.seasonInfo.setInfo; } }
    // seasonInfo ----------
    public int seasonYear { get { return this.seasonInfo.seasonYear; } }
    public int seasonLevel { get { return this.seasonInfo.seasonLevel; } }
    public SeasonSeries seriesType { get { return this.seasonInfo.seriesType; } }
    public int roundNumber { get { return this.seasonInfo.roundNumber; } }
    public int userTeamID { get { return this.seasonInfo.userTeamID; } }
    /// <summary>
    /// Looks the user's team up in teamMgr on every read instead of caching it, so it follows the
    /// current team list.
    /// </summary>
    public Season.Team userTeam { get { return this.teamMgr.FindTeam(this.userTeamID); } }
    // play info -----------
    public Match.PlayType playType { get; private set; }
    public bool playQuick { get; private set; }
    public int playCount { get; private set; }
    public int playRoster { get; private set; }
    public Match.PlayStyle playStyle { get; private set; }
    public int passInning { get; private set; }
    public int quickCount { get; private set; }
    public int simulCount { get; private set; }
    /// <summary>
    /// Gives the number of games to play automatically. Only Simul play counts, using quickCount
    /// when playQuick is set and simulCount otherwise. For example, Simul with playQuick true and
    /// quickCount 5 gives 5, Simul with playQuick false and simulCount 10 gives 10, and View gives
    /// 0.
    /// </summary>
    public int autoPlayCount { get { return (this.playType == Match.PlayType.Simul) ? (this.playQuick) ? this.quickCount : this.simulCount : 0; } }

    // 시즌 설정 정보 ------------------------------------
    // config --------------
    public Season.IConfig config { get; private set; }
    // lobby ---------------
    public Season.SeasonLobbyInfo lobbyInfo { get; private set; }
    // create --------------
    public Season.CreateInfo createInfo { get; private set; }
    // resume --------------
    public Season.ResumeInfo resumeInfo { get; private set; }
    // team ----------------
    public Season.TeamManager teamMgr { get; private set; }
    /// <summary>
    /// Rank groups sized by config.maxRankGroup; InitSeasonTeams adds every team's rank info here.
    /// </summary>
    public Season.TeamRankingEx teamRanking { get; private set; }
    // series --------------
    public Season.PennantRace pennantRace { get; private set; }
    public Season.PostSeason postSeason { get; private set; }
    // mission -------------
    public Season.MatchMission matchMission { get; private set; }
    public Season.MissionManager missionMgr { get; private set; }
    public Season.PlayerRecRankingEx playerRecRankingEx { get; private set; }
    public Season.PlayerPosRankingEx playerPosRankingEx { get; private set; }
    // award ---------------
    public Season.PlayerAwardManager playerAwardMgr { get; private set; }
    // reward --------------
    public Season.RewardInfo rewardInfo { get; private set; }
    // sim -----------------
    public Season.HomerunRankers homerunRankers { get; private set; }
    /// <summary>
    /// Null until ApplyHomerunDerby runs, and null again after ClearHomerunDerby; isValidHRDerby
    /// tests exactly this.
    /// </summary>
    public Season.HRDerbyManager hrDerbyMgr { get; private set; }
    /// <summary>
    /// Created on demand by ApplyAllStarTeams and dropped by ClearAllStarTeams, Destroy and
    /// Cleanup.
    /// </summary>
    public Season.AllStarFactory asFactory { get; private set; }
    // -------------------------------------------------
    public int userTeamLeague { get; private set; }
    /// <summary>
    /// Returns rankings for the user's league only. userTeamLeague stays 0 until InitSeasonTeams
    /// finds the user team, so earlier reads ask for league 0.
    /// </summary>
    public Season.PlayerRecRanking playerRecRanking { get { return this.playerRecRankingEx.GetRecRanking(this.userTeamLeague); } }
    public Season.PlayerPosRanking playerPosRanking { get { return this.playerPosRankingEx.GetPosRanking(this.userTeamLeague); } }
    // ---------------------------------
    public Match.DataManager matchDataMgr { get; private set; }

    public bool isValid { get { return this.seasonInfo.isValid; } }
    public bool isPennantRace { get { return this.seasonInfo.isPennantRace; } }
    public bool isSeasonResult { get { return this.seasonInfo.isSeasonResult; } }
    /// <summary>
    /// Test mode forces quick play whatever matchDataMgr reports.
    /// </summary>
    public bool isQuickPlay { get { return (this.matchDataMgr.isQuickPlay || this.isTestMode); } }
    public bool isTestMode { get; set; }

    #region INITIALIZE
    /// <summary>
    /// Builds a fresh set of sub-managers, replacing any existing ones, with capacities taken from
    /// the config (DefaultConfig when none is given). The homerun rankers, derby manager and
    /// all-star factory are not created here; their Apply methods create them on demand. Play
    /// settings start at view mode, not quick, zero plays, the default roster, all styles and no
    /// passed innings. They are then copied into the new match data manager so both agree.
    /// </summary>
    public void Initialize(Season.IConfig cfg = null)
    {
        this.config = (cfg == null) ? new Season.DefaultConfig() : cfg;
        this.isTestMode = false;

        // season info
        this.seasonInfo = new SeasonInfo();
        // season config
        this.lobbyInfo = new Season.SeasonLobbyInfo();
        this.createInfo = new Season.CreateInfo();
        this.resumeInfo = new Season.ResumeInfo();
        // season team
        this.teamMgr = new Season.TeamManager(this.config.maxTeamCount);
        this.teamRanking = new Season.TeamRankingEx(this.config.maxRankGroup);
        // season series
        this.pennantRace = new Season.PennantRace();
        this.postSeason = new Season.PostSeason();
        // season misson
        this.matchMission = new Season.MatchMission();
        this.missionMgr = new Season.MissionManager();
        // season player
        this.playerRecRankingEx = new Season.PlayerRecRankingEx(this.config.maxLeagueCount);
        this.playerPosRankingEx = new Season.PlayerPosRankingEx(this.config.maxLeagueCount);
        // season award
        this.playerAwardMgr = new Season.PlayerAwardManager();
        // season reward
        this.rewardInfo = new Season.RewardInfo();

        this.userTeamLeague = 0;

        // play manager
        this.playType = Match.PlayType.View;
        this.playQuick = false;
        this.playCount = 0;
        this.playRoster = Roster.defRosterNo;
        this.playStyle = Match.PlayStyle.All;
        this.passInning = 0;
        this.quickCount = 0;
        this.simulCount = 0;
        // match data manager
        this.matchDataMgr = new Match.DataManager(Match.GameMode.Season);
        this.matchDataMgr.SetPlayType(this.playType);
        this.matchDataMgr.SetPlayQuick(this.playQuick);
        this.matchDataMgr.SetPlayCount(this.playCount);
        this.matchDataMgr.SetPlayRoster(this.playRoster);
        this.matchDataMgr.SetPlayStyle(this.playStyle);
        this.matchDataMgr.SetPassInning(this.passInning);
    }

    /// <summary>
    /// Restores the play settings saved in Season.Utility, overwriting the defaults that Initialize
    /// set. quickCount and simulCount are kept only here, where they feed autoPlayCount. The other
    /// settings also go to matchDataMgr when it exists, so a call before Initialize still loads the
    /// local values.
    /// </summary>
    public void RegLoad()
    {
        this.playType = Season.Utility.playType;
        this.playQuick = Season.Utility.playQuick;
        this.playCount = Season.Utility.playCount;
        this.playRoster = Season.Utility.playRoster;
        this.playStyle = Season.Utility.playStyle;
        this.passInning = Season.Utility.passInning;
        this.quickCount = Season.Utility.quickCount;
        this.simulCount = Season.Utility.simulCount;

        if (this.matchDataMgr != null)
        {
            this.matchDataMgr.SetPlayType(this.playType);
            this.matchDataMgr.SetPlayQuick(this.playQuick);
            this.matchDataMgr.SetPlayCount(this.playCount);
            this.matchDataMgr.SetPlayRoster(this.playRoster);
            this.matchDataMgr.SetPlayStyle(this.playStyle);
            this.matchDataMgr.SetPassInning(this.passInning);
        }
    }

    /// <summary>
    /// Clears each sub-manager and drops its reference, so nothing works until Initialize runs
    /// again. pennantRace, postSeason and matchDataMgr get Destroy instead of Clear, and the derby
    /// and all-star objects are only dropped.
    /// </summary>
    public void Destroy()
    {
        if (this.seasonInfo != null)
        {
            this.seasonInfo.Clear();
            this.seasonInfo = null;
        }

        if (this.lobbyInfo != null)
        {
            this.lobbyInfo.Clear();
            this.lobbyInfo = null;
        }

        if (this.createInfo != null)
        {
            this.createInfo.Clear();
            this.createInfo = null;
        }

        if (this.resumeInfo != null)
        {
            this.resumeInfo.Clear();
            this.seasonInfo = null;
        }

        if (this.teamMgr != null)
        {
            this.teamMgr.Clear();
            this.teamMgr = null;
        }

        if (this.teamRanking != null)
        {
            this.teamRanking.Clear();
            this.teamRanking = null;
        }

        if (this.pennantRace != null)
        {
            this.pennantRace.Destroy();
            this.pennantRace = null;
        }

        if (this.postSeason != null)
        {
            this.postSeason.Destroy();
            this.postSeason = null;
        }

        if (this.matchMission != null)
        {
            this.matchMission.Clear();
            this.matchMission = null;
        }

        if (this.missionMgr != null)
        {
            this.missionMgr.Clear();
            this.missionMgr = null;
        }

        if (this.playerRecRankingEx != null)
        {
            this.playerRecRankingEx.Clear();
            this.playerRecRankingEx = null;
        }

        if (this.playerPosRankingEx != null)
        {
            this.playerPosRankingEx.Clear();
            this.playerPosRankingEx = null;
        }

        if (this.playerAwardMgr != null)
        {
            this.playerAwardMgr.Clear();
            this.playerAwardMgr = null;
        }

        if (this.rewardInfo != null)
        {
            this.rewardInfo.Clear();
            this.rewardInfo = null;
        }

        if (this.matchDataMgr != null)
        {
            this.matchDataMgr.Destroy();
            this.matchDataMgr = null;
        }

        this.userTeamLeague = 0;

        this.homerunRankers = null;
        this.hrDerbyMgr = null;
        this.asFactory = null;
    }

    /// <summary>
    /// Does the same clearing as Destroy but keeps every sub-manager reference in place. Only the
    /// derby and all-star objects are dropped, and the user's league goes back to 0.
    /// </summary>
    public void Cleanup()
    {
        if (this.seasonInfo != null)
        {
            this.seasonInfo.Clear();
        }

        if (this.lobbyInfo != null)
        {
            this.lobbyInfo.Clear();
        }

        if (this.createInfo != null)
        {
            this.createInfo.Clear();
        }

        if (this.resumeInfo != null)
        {
            this.resumeInfo.Clear();
        }

        if (this.teamMgr != null)
        {
            this.teamMgr.Clear();
        }

        if (this.teamRanking != null)
        {
            this.teamRanking.Clear();
        }

        if (this.pennantRace != null)
        {
            this.pennantRace.Destroy();
        }

        if (this.postSeason != null)
        {
            this.postSeason.Destroy();
        }

        if (this.matchMission != null)
        {
            this.matchMission.Clear();
        }

        if (this.missionMgr != null)
        {
            this.missionMgr.Clear();
        }

        if (this.playerRecRankingEx != null)
        {
            this.playerRecRankingEx.Clear();
        }

        if (this.playerPosRankingEx != null)
        {
            this.playerPosRankingEx.Clear();
        }

        if (this.playerAwardMgr != null)
        {
            this.playerAwardMgr.Clear();
        }

        if (this.rewardInfo != null)
        {
            this.rewardInfo.Clear();
        }

        if (this.matchDataMgr != null)
        {
            this.matchDataMgr.Destroy();
        }

        this.userTeamLeague = 0;

        this.homerunRankers = null;
        this.hrDerbyMgr = null;
        this.asFactory = null;
    }
    #endregion // INITIALIZE

    #region STATUS
    /// <summary>
    /// Logs the old and new status before overwriting, so the log records each transition.
    /// </summary>
    public void OnStatus(SeasonStatus _status)
    {
        Debug.LogFormat("[SEASON] change status ({0} > {1})", this.status.ToString(), _status.ToString());
        this.status = _status;
    }

    public void OnMatchStatus(SeasonMatchStatus _status)
    {
        this.seasonInfo.OnMatchStatus(_status);
    }
    #endregion // STATUS

    #region USER TEAM
    /// <summary>
    /// A positive userAllStarTeamID also counts as a user team, so the user's all-star side matches
    /// during an all-star game. With 0 or below, only seasonInfo decides.
    /// </summary>
    public bool IsUserTeam(int teamID)
    {
        if (0 < this.userAllStarTeamID && teamID == this.userAllStarTeamID)
        {
            return true;
        }

        return this.seasonInfo.IsUserTeam(teamID);
    }

    public bool IsUserSeasonTeam(int teamID)
    {
        return this.seasonInfo.IsUserSeasonTeam(teamID);
    }

    public int ConvertToUserTeamID(int teamID)
    {
        return this.seasonInfo.ConvertToUserTeamID(teamID);
    }

    public int ConvertToSeasonTeamID(int teamID)
    {
        return this.seasonInfo.ConvertToSeasonTeamID(teamID);
    }

    /// <summary>
    /// Puts user teams first with 0 and gives every other team 1.
    /// </summary>
    public int GetSortID(int teamID)
    {
        int __sortID;

        if (this.IsUserTeam(teamID) == true)
        {
            __sortID = 0;
        }
        else
        {
            __sortID = 1;
        }

        return __sortID;
    }
    #endregion // USER TEAM

    #region SEASON
    public bool Start(int year, int level, int selTeamID, bool isCount)
    {
        return this.Start(new SeasonSetInfo(year, level, selTeamID), isCount);
    }

    /// <summary>
    /// When isCount is set, increments playCount and writes it to both Season.Utility and
    /// matchDataMgr before the season starts. seasonInfo.Start must run before InitSeasonTeams,
    /// because team setup reads seasonLevel and the user team from seasonInfo.
    /// </summary>
    public bool Start(SeasonSetInfo setInfo, bool isCount)
    {
        if( isCount )
        {
            this.playCount += 1;
            Season.Utility.playCount = this.playCount;
            this.matchDataMgr.SetPlayCount(this.playCount);
        }

        this.seasonInfo.Start(setInfo);

        this.InitSeasonTeams();

        return true;
    }

    public bool Next(SeasonSeries type, int round, bool isCount)
    {
        if( isCount )
        {
            // Unlike Start, this only continues an existing count: playCount 0 stays 0, while
            // playCount 3 becomes 4.
            if (0 < this.playCount)
            {
                this.playCount += 1;
                Season.Utility.playCount = this.playCount;
                this.matchDataMgr.SetPlayCount(this.playCount);
            }
        }

        this.seasonInfo.Next(type, round);

        return true;
    }

    /// <summary>
    /// seriesType is read from seasonInfo before its Reset, so this test compares against the old
    /// series.
    /// </summary>
    public bool Reset(SeasonSeries type, int round = 0, SeasonMatchStatus status = SeasonMatchStatus.Waiting)
    {
        if (this.seriesType == type)
        {
            this.seasonInfo.Reset(type, round, status);
        }
        else
        {
            // Changing series also sets up the new series' data: pennant types rebuild the pennant
            // race, and post-season types initialize the post-season only when it is not already
            // valid, leaving a valid one as it is.
            this.seasonInfo.Reset(type, round, status);

            switch (type)
            {
                case SeasonSeries.PennantRace:
                case SeasonSeries.PennantResult:
                    {
                        this.InitPennantRace();
                    }
                    break;
                case SeasonSeries.PostSeason_C:
                case SeasonSeries.PostSeason_B:
                case SeasonSeries.PostSeason_A:
                case SeasonSeries.PostSeason_S:
                case SeasonSeries.SeriesResult:
                    {
                        if (this.postSeason.isValid == false)
                        {
                            this.InitPostSeason();
                        }
                    }
                    break;
            }
        }

        return true;
    }

    public bool Result(int seriesRank, int pennantRaceRank, bool isPostSeason)
    {
        this.seasonInfo.Result(seriesRank, pennantRaceRank, isPostSeason);

        return true;
    }

    public bool Result(int seriesRank)
    {
        this.seasonInfo.Result(seriesRank);

        return true;
    }
    #endregion // SEASON

    #region INITIALIZE
    /// <summary>
    /// Creates one Team for each team listed in the season spec for the current level. It then
    /// registers each team's rank info with teamRanking and initializes both player ranking sets
    /// from the filled team manager. Returns false and adds no teams when the level has no spec
    /// data. Along the way it records the user's league for the league-specific ranking properties.
    /// </summary>
    bool InitSeasonTeams()
    {
        SeasonSpecData __seasonSpecData = Season.Utility.GetSeasonSpecData(this.seasonLevel);
        if (__seasonSpecData == null)
        {
            Debug.LogErrorFormat("[SEASON] season({0}) initialize failed!!", this.seasonLevel);
            return false;
        }

        int __loopCnt;
        for (__loopCnt = 0; __loopCnt < __seasonSpecData.teams.Count; ++__loopCnt)
        {
            int __teamID;
            int __sortID;
            // League and division default to 1 when a team has no group data, so every team still
            // lands in a group.
            int __league = 1;
            int __division = 1;
            bool __isUser;

            // The stored team ID is the converted one, but the sort order and the user check below
            // use the raw spec ID.
            __teamID = this.ConvertToUserTeamID(__seasonSpecData.teams[__loopCnt]);
            __sortID = this.GetSortID(__seasonSpecData.teams[__loopCnt]);
            // group data
            TeamGroupData __teamGroupData = Season.Utility.GetTeamGroupData(__teamID);
            if (__teamGroupData != null)
            {
                __league = __teamGroupData.teamLeague;
                __division = __teamGroupData.teamDivision;
            }

            // user info
            __isUser = this.IsUserSeasonTeam(__seasonSpecData.teams[__loopCnt]);
            if (__isUser == true)
            {
                this.userTeamLeague = __league;
            }

            // add team
            this.teamMgr.AddTeam(new Season.Team(__teamID, __sortID, __league, __division, __isUser));
        }

        // Rankings are added only after every team exists, walking teamMgr rather than the spec
        // list.
        foreach (var __team in this.teamMgr.teams)
        {
            this.teamRanking.Add(__team.rankInfo, this.config.maxRankCount, this.config.isDivisionRank);
        }

        this.playerRecRankingEx.Init(this.teamMgr, 5);
        this.playerPosRankingEx.Init(this.teamMgr);

        return true;
    }

    /// <summary>
    /// Passes this manager so the pennant race can read season state; a failure is logged and
    /// reported as false.
    /// </summary>
    bool InitPennantRace()
    {
        if (this.pennantRace.Initialize(this) == false)
        {
            Debug.LogError("[SEASON] pennant-race initialize failed!!");
            return false;
        }
        Debug.Log("[SEASON] pennant-race initialize success!!");

        return true;
    }

    bool InitPostSeason()
    {
        if (this.postSeason.Initialize() == false)
        {
            Debug.LogError("[SEASON] post-season-init is failed!!");
            return false;
        }
        Debug.Log("[SEASON] post-season-init is success!!");

        return true;
    }
    #endregion // INITIALIZE

    /// <summary>
    /// Builds the post-season series and then their schedules, and stops at the first failure. An
    /// invalid post-season is logged and Debug.Break pauses the editor, but execution still goes on
    /// to ApplySeries.
    /// </summary>
    public bool ApplyPostSeason()
    {
        if (this.postSeason.isValid == false)
        {
            Debug.LogError("!!!--ERROR--!!!");
            Debug.Break();
        }

        if (this.postSeason.ApplySeries(this) == false)
        {
            Debug.LogError("[SEASON] post-season-series is failed!!");
            return false;
        }

        if (this.postSeason.ApplySchedules(this) == false)
        {
            Debug.LogError("[SEASON] post-season-schedules is failed!!");
            return false;
        }
        Debug.Log("[SEASON] post-season-matches is success!!");

        return true;
    }

    /// <summary>
    /// Hands the move to the given next series to postSeason, and logs success or failure under
    /// that series name.
    /// </summary>
    public bool ApplyNextSeries(SeasonSeries nextSeries)
    {
        if (this.postSeason.isValid == false)
        {
            Debug.LogError("!!!--ERROR--!!!");
            Debug.Break();
        }

        if (this.postSeason.ApplyNextSeries(this, nextSeries) == false)
        {
            Debug.LogErrorFormat("[SEASON] next {0} is failed!!", nextSeries);
            return false;
        }
        Debug.LogFormat("[SEASON] next ({0}) is success!!", nextSeries);

        return true;
    }

    /// <summary>
    /// Advancing a pennant round first clears all-star state, so the round starts with no user
    /// all-star team. PennantResult and any other series return false because there is no round to
    /// advance.
    /// </summary>
    public bool ApplyNextRound()
    {
        switch (this.seriesType)
        {
            case SeasonSeries.PennantRace:
                {
                    this.ClearAllStarTeams();

                    return this.pennantRace.ApplyNextRound(this);
                }
            case SeasonSeries.PostSeason_C:
            case SeasonSeries.PostSeason_B:
            case SeasonSeries.PostSeason_A:
            case SeasonSeries.PostSeason_S:
                {
                    return this.postSeason.ApplyNextRound(this);
                }
            case SeasonSeries.PennantResult:
            default: break;
        }

        return false;
    }

    /// <summary>
    /// Finishes the current round. It records the user's own match result if there was one, then
    /// keeps starting, simulating and recording the next pending match until ApplyMatchStart
    /// returns false. Any failure stops the loop and returns false, leaving later matches unplayed.
    /// For series with no match handling, ApplyMatchStart is false at once, so only the user result
    /// is applied.
    /// </summary>
    public bool ApplyRoundFinish(bool isUserMatch, bool isRandom = false)
    {
        if (isUserMatch == true)
        {
            if (this.ApplyMatchResult() == false)
            {
                Debug.LogErrorFormat("[SEASON] match({0}) result failed!", this.matchDataMgr.gameNo);
                return false;
            }
        }

        while (this.ApplyMatchStart())
        {
            // isRandom is passed straight to the simulation for each match.
            if (Season.Utility.ApplySimulationEx(this.matchDataMgr, isRandom) == false)
            {
                Debug.LogErrorFormat("[SEASON] match({0}) simulation error!", this.matchDataMgr.gameNo);
                return false;
            }

            if (this.ApplyMatchResult() == false)
            {
                Debug.LogErrorFormat("[SEASON] match({0}) simulation result failed!", this.matchDataMgr.gameNo);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// In the pennant race, player rankings, position lists and awards are cleared before the
    /// pennant race applies the round result; post-season rounds leave them untouched.
    /// PennantResult and other series return false.
    /// </summary>
    public bool ApplyRoundResult()
    {
        switch (this.seriesType)
        {
            case SeasonSeries.PennantRace:
                {
                    this.playerRecRankingEx.ClearPlayerRecRanking();
                    this.playerPosRankingEx.ClearPlayerPosList();
                    this.playerAwardMgr.ClearPlayerAwards();

                    return this.pennantRace.ApplyRoundResult(this);
                }
            case SeasonSeries.PostSeason_C:
            case SeasonSeries.PostSeason_B:
            case SeasonSeries.PostSeason_A:
            case SeasonSeries.PostSeason_S:
                {
                    return this.postSeason.ApplyRoundResult(this);
                }
            case SeasonSeries.PennantResult:
            default: break;
        }

        return false;
    }

    /// <summary>
    /// Saves the choices both here and in Season.Utility so a later RegLoad restores them;
    /// matchDataMgr is not updated by this call.
    /// </summary>
    public void ApplyPlayType(Match.PlayType selType, Match.PlayStyle selStyle, bool selQuick)
    {
        this.playType = selType;
        Season.Utility.playType = selType;

        this.playStyle = selStyle;
        Season.Utility.playStyle = selStyle;

        this.playQuick = selQuick;
        Season.Utility.playQuick = selQuick;
    }

    public void ApplyPlayRoster(int selRoster)
    {
        this.playRoster = selRoster;
        Season.Utility.playRoster = selRoster;
    }

    public void ApplyPassInning(int selPassInning)
    {
        this.passInning = selPassInning;
        Season.Utility.passInning = selPassInning;
    }

    /// <summary>
    /// Zero or negative counts are ignored and the previous value is kept; ApplySimulCount follows
    /// the same rule.
    /// </summary>
    public void ApplyQuickCount(int selQuickCount)
    {
        if (0 < selQuickCount)
        {
            this.quickCount = selQuickCount;
            Season.Utility.quickCount = selQuickCount;
        }
    }

    public void ApplySimulCount(int selSimulCount)
    {
        if (0 < selSimulCount)
        {
            this.simulCount = selSimulCount;
            Season.Utility.simulCount = selSimulCount;
        }
    }

    /// <summary>
    /// Returns whether another match was started. ApplyRoundFinish loops on this, so false for
    /// PennantResult or an unknown series ends that loop at once.
    /// </summary>
    public bool ApplyMatchStart()
    {
        switch (this.seriesType)
        {
            case SeasonSeries.PennantRace:
                {
                    return this.pennantRace.ApplyMatchStart(this);
                }
            case SeasonSeries.PostSeason_C:
            case SeasonSeries.PostSeason_B:
            case SeasonSeries.PostSeason_A:
            case SeasonSeries.PostSeason_S:
                {
                    return this.postSeason.ApplyMatchStart(this);
                }
            case SeasonSeries.PennantResult:
            default: break;
        }

        return false;
    }

    /// <summary>
    /// Records the current match in whichever series is active; false for series with no match
    /// handling.
    /// </summary>
    public bool ApplyMatchResult()
    {
        switch (this.seriesType)
        {
            case SeasonSeries.PennantRace:
                {
                    return this.pennantRace.ApplyMatchResult(this);
                }
            case SeasonSeries.PostSeason_C:
            case SeasonSeries.PostSeason_B:
            case SeasonSeries.PostSeason_A:
            case SeasonSeries.PostSeason_S:
                {
                    return this.postSeason.ApplyMatchResult(this);
                }
            case SeasonSeries.PennantResult:
            default: break;
        }

        return false;
    }

    public void RefreshMissionInfo()
    {
        this.missionMgr.ApplyMissionInfo();
    }

    public void RefreshPlayerRecRanking()
    {
        this.playerRecRankingEx.RefreshPlayerRecRanking(this.userTeamID, false);
    }

    public void RefreshPlayerPosRanking()
    {
        this.playerPosRankingEx.RefreshPlayerPosRanking(false);
    }

    /// <summary>
    /// Rebuilds position and record awards for the user's league when forced or when the award
    /// manager is not valid. It then refreshes the expected rewards, which this recomputation
    /// feeds.
    /// </summary>
    public bool RefreshAwardPlayers(bool forced = false)
    {
        if( forced || this.playerAwardMgr.isValid == false )
        {
            // 선수 개별 어워드 정보 설정
            this.playerAwardMgr.ClearPlayerAwards();

            // Award failures only log warnings; the reward refresh still runs, and the return
            // value reports playerAwardMgr.isValid.
            if( !this.playerAwardMgr.ApplyPlayerPosAwards(this.playerPosRanking, this.userTeamID) )
            {
                Debug.LogWarningFormat("[SEASON] ({0}) ApplyPlayerPosAwards is failed!", this.seasonLevel);
            }

            if( !this.playerAwardMgr.ApplyPlayerRecAwards(this.playerRecRanking, this.userTeamID) )
            {
                Debug.LogWarningFormat("[SEASON] ({0}) ApplyPlayerRecAwards is failed!", this.seasonLevel);
            }

            // 보상 정보 갱신
            this.rewardInfo.expectedRewardInfo.RefreshRewardInfo(this);

            Debug.Log("[SEASON] >>>>>>>>>>>>>>>>>>> RefreshAwardPlayers <<<<<<<<<<<<<<<<<<<");
        }

        return this.playerAwardMgr.isValid;
    }

    /// <summary>
    /// Changing the level forces the awards and reward estimate to be recomputed, but only while
    /// the season is valid.
    /// </summary>
    public void RefreshSeasonLevel(int level)
    {
        this.seasonInfo.UpdateSeasonLevel(level);

        if( this.isValid )
        {
            this.RefreshAwardPlayers(true);
        }
    }

    /// <summary>
    /// During a pennant all-star game, the user's all-star team's match number is tried first and
    /// used only if positive; otherwise the user's regular team decides. Post-season tiers use the
    /// user team, and other series give 0.
    /// </summary>
    public int GetMatchPlayNo()
    {
        switch (this.seriesType)
        {
            case SeasonSeries.PennantRace:
                {
                    if( this.isPlayAllStar && 0 < this.userAllStarTeamID )
                    {
                        int __matchNo = this.pennantRace.GetMatchPlayNo(this.userAllStarTeamID);
                        if( 0 < __matchNo )
                        {
                            return __matchNo;
                        }
                    }

                    return this.pennantRace.GetMatchPlayNo(this.userTeamID);
                }
            case SeasonSeries.PostSeason_C:
            case SeasonSeries.PostSeason_B:
            case SeasonSeries.PostSeason_A:
            case SeasonSeries.PostSeason_S:
                {
                    return this.postSeason.GetMatchPlayNo(this.userTeamID);
                }
            case SeasonSeries.PennantResult:
            default: break;
        }

        return 0;
    }

    /// <summary>
    /// The pennant race returns its whole schedule and ignores matchNo. Post-season tiers look up
    /// the series schedule that holds that match number. Any other series, or a match number with
    /// no schedule, gives null.
    /// </summary>
    public Season.MatchSchedule GetMatchSchedule(SeasonSeries type, int matchNo = 1)
    {
        switch (type)
        {
            case SeasonSeries.PennantRace:
                return this.pennantRace.matchSchedule;
            case SeasonSeries.PostSeason_C:
            case SeasonSeries.PostSeason_B:
            case SeasonSeries.PostSeason_A:
            case SeasonSeries.PostSeason_S:
                {
                    Season.PostSeasonSchedule __seriesSchedule = this.postSeason.FindScheduleByMatchNo(type, matchNo);
                    if( __seriesSchedule != null )
                    {
                        return __seriesSchedule.matchSchedule;
                    }
                }
                break;
        }

        return null;
    }

    public Season.MatchSchedule GetMatchSchedule(int matchNo = 1)
    {
        return this.GetMatchSchedule(this.seriesType, matchNo);
    }

    /// <summary>
    /// PennantResult still maps to the pennant race's playing data, unlike the Apply dispatchers,
    /// which reject it.
    /// </summary>
    public Season.MatchPlaying GetMatchPlaying()
    {
        switch (this.seriesType)
        {
            case SeasonSeries.PennantRace:
            case SeasonSeries.PennantResult:
                return this.pennantRace.matchPlaying;
            case SeasonSeries.PostSeason_C:
            case SeasonSeries.PostSeason_B:
            case SeasonSeries.PostSeason_A:
            case SeasonSeries.PostSeason_S:
                return this.postSeason.matchPlaying;
            default: break;
        }

        return null;
    }

    /// <summary>
    /// Prefers the match of the user's all-star team when one is set and has a match, and falls
    /// back to the user's regular team; null when no series is playing.
    /// </summary>
    public Season.MatchPlay GetUserMatchPlay()
    {
        var __play = this.GetMatchPlaying();
        if (__play == null) return null;

        if (0 < this.userAllStarTeamID)
        {
            Season.MatchPlay __matchPlay = __play.FindMatchPlayByTeamID(this.userAllStarTeamID);
            if( __matchPlay != null )
            {
                return __matchPlay;
            }
        }

        return __play.FindMatchPlayByTeamID(this.userTeamID);
    }

    /// <summary>
    /// Gives 0 when the user has no current match play.
    /// </summary>
    public int GetUserMatchNo()
    {
        var __play = this.GetUserMatchPlay();
        if (__play == null) return 0;

        return __play.userMatchNo;
    }

    /// <summary>
    /// Supplies the away and home values for SeasonModeInfo: the team's ranking in the pennant
    /// race, or its win count in the given post-season series. The team ID is passed as both sides
    /// of the schedule search. -1 means the team or the schedule was not found.
    /// </summary>
    public int GetSeasonModeValue(SeasonSeries type, int teamId)
    {
        if (type == SeasonSeries.PennantRace)
        {
            Season.Team __teem = this.teamMgr.FindTeam(teamId);
            if (__teem != null)
            {
                return __teem.ranking;
            }
        }
        else
        {
            if (this.postSeason == null) return -1;

            var __schedule = this.postSeason.FindScheduleByMatchTeam(type, teamId, teamId);
            if (__schedule == null) return -1;

            return __schedule.GetTeamWinCount(teamId);
        }

        return -1;
    }

    #region HOMERUN DERBY, ALLSTAR, BREAK TIME
    /// <summary>
    /// Set only through OnPlayBreakTime, which also logs each change.
    /// </summary>
    public bool isPlayBreakTime { get; private set; }

    public void OnPlayBreakTime(bool value)
    {
        this.isPlayBreakTime = value;

        Debug.LogFormat("[SEASON] PLAY BREAK TIME {0}", value);
    }

    /// <summary>
    /// True only when a series is playing, that playing data marks the stored derby index, and the
    /// season is waiting for a match.
    /// </summary>
    public bool isPlayHRDerby
    {
        get
        {
            Season.MatchPlaying __matchPlaying = this.GetMatchPlaying();
            if (__matchPlaying != null
                && __matchPlaying.IsPlayHRDerby(this.seasonInfo.hrDerbyIndex)
                && this.seasonInfo.isMatchWaiting)
            {
                return true;
            }

            return false;
        }
    }

    public bool isQuickHRDerby { get; private set; }
    public bool isValidHRDerby { get { return (this.hrDerbyMgr == null) ? false : true; } }

    public void SetHRDerby(int hrDerby)
    {
        this.seasonInfo.SetHRDerby(hrDerby);
    }

    public void SetQuickHRDerby(bool isQuick)
    {
        this.isQuickHRDerby = isQuick;
    }

    /// <summary>
    /// Creates the rankers on first use and fills them from record rankings for the user's team and
    /// league.
    /// </summary>
    public bool ApplyHomerunRankers()
    {
        if (this.homerunRankers == null)
        {
            this.homerunRankers = new Season.HomerunRankers(8);
        }

        return this.homerunRankers.Apply(this.playerRecRankingEx, this.userTeamID, this.userTeamLeague);
    }

    /// <summary>
    /// Replaces any existing derby manager, builds its rounds, then seeds it with the homerun
    /// rankers if present. The rankers are released once used, and the finished derby is handed to
    /// matchDataMgr. A failure returns false before matchDataMgr is given anything.
    /// </summary>
    public bool ApplyHomerunDerby()
    {
        this.hrDerbyMgr = new Season.HRDerbyManager();
        if (this.hrDerbyMgr.ApplyRounds() == false)
        {
            return false;
        }

        if (this.homerunRankers != null)
        {
            if (this.hrDerbyMgr.ApplyRankers(this.homerunRankers, this.userTeamID) == false)
            {
                return false;
            }

            this.homerunRankers = null;
        }

        this.matchDataMgr.ApplyHRDerby(this.hrDerbyMgr.hrDerby);

        return true;
    }

    /// <summary>
    /// Detaches the derby from matchDataMgr before dropping both derby objects, and always returns
    /// true.
    /// </summary>
    public bool ClearHomerunDerby()
    {
        this.matchDataMgr.ApplyHRDerby(null);
        this.homerunRankers = null;
        this.hrDerbyMgr = null;

        return true;
    }

    /// <summary>
    /// A pending homerun derby takes priority, so all-star play is reported only when no derby is
    /// due.
    /// </summary>
    public bool isPlayAllStar
    {
        get
        {
            if (this.isPlayHRDerby)
            {
                return false;
            }

            Season.MatchPlaying __matchPlaying = this.GetMatchPlaying();
            if (__matchPlaying != null
                && __matchPlaying.IsPlayAllStar(this.seasonInfo.allStarIndex))
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Set by ApplyAllStarTeams: true when the teams were built anew, false when existing user
    /// players were reused.
    /// </summary>
    public bool isPlayAllStarFX { get; private set; }
    public int userAllStarTeamID { get; private set; }

    public void SetAllStar(int allStar)
    {
        this.seasonInfo.SetAllStar(allStar);
    }

    public void SetUserAllStarTeamID(int teamID)
    {
        this.userAllStarTeamID = teamID;
    }

    /// <summary>
    /// Reuses the current factory untouched when it already holds valid user players. Otherwise it
    /// clears or creates the factory and builds the teams from matchDataMgr, returning that result.
    /// </summary>
    public bool ApplyAllStarTeams()
    {
        if (this.asFactory != null)
        {
            if (this.asFactory.isValidUserPlayers)
            {
                this.isPlayAllStarFX = false;
                return true;
            }

            this.asFactory.Clear();
        }

        this.isPlayAllStarFX = true;
        if (this.asFactory == null)
        {
            this.asFactory = new Season.AllStarFactory();
        }

        return this.asFactory.Apply(this.matchDataMgr);
    }

    /// <summary>
    /// Drops the factory and resets the user all-star team to 0, which IsUserTeam and
    /// GetMatchPlayNo treat as none.
    /// </summary>
    public void ClearAllStarTeams()
    {
        this.asFactory = null;
        this.userAllStarTeamID = 0;
    }
    #endregion // HOMERUN DERBY, ALLSTAR, BREAK TIME

    public void SetActionPoint(int actionPoint)
    {
        this.seasonInfo.SetActionPoint(actionPoint);
    }
}
