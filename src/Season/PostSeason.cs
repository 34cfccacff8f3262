using System.Collections.Generic;
using UnityEngine;

namespace Season {
/// <summary>
/// One post-season match as the server reports it (A_SEASON_POSTSEASON_INFO).
/// </summary>
public class MatchInfoEx
{
    public SeasonSeries seriesType;
    public int roundNumber;
    public int homeTeamID;
    public int awayTeamID;
    public int homeTeamScore;
    public int awayTeamScore;
    public int homePitcherID;
    public int awayPitcherID;

    /// <summary>
    /// Series first, then round, so results replay in the order they were played.
    /// </summary>
    public static int Compare(MatchInfoEx left, MatchInfoEx right)
    {
        if (left.seriesType != right.seriesType)
            return left.seriesType.CompareTo(right.seriesType);

        return left.roundNumber.CompareTo(right.roundNumber);
    }
}

/// <summary>
/// 포스트시즌 시리즈 한 매치업: the two teams of one series match (seriesMatchNo) of a post-season
/// stage, its games, and its result. The first team is the higher seed. A series ends when a team
/// reaches victoryPoint wins, or, when every game is played, with the team that has more wins
/// (the first team on a tie). The winner goes on to nextSeriesMatchNo of the next stage, in slot
/// nextSeriesSeedNo (1 first, 2 second).
/// </summary>
public class PostSeasonSchedule
{
    public class TEAM
    {
        public int teamID { get; private set; }
        public int seedNo { get; private set; }
        public bool isUserTeam { get; private set; }
        public int winCount { get; private set; }
        public int loseCount { get; private set; }
        public int drawCount { get; private set; }

        public bool isValid { get { return 0 < teamID; } }

        public void Apply(Team team)
        {
            teamID = team.teamID;
            seedNo = team.seedNo;
            isUserTeam = team.isUserTeam;
            ClearCount();
        }

        public void ClearCount()
        {
            winCount = loseCount = drawCount = 0;
        }

        public void AddResult(int myScore, int otherScore)
        {
            if (otherScore < myScore) ++winCount;
            else if (myScore < otherScore) ++loseCount;
            else ++drawCount;
        }
    }

    public PostSeasonSchedule(PostSeasonMatchData data)
    {
        seriesType = (SeasonSeries)data.seriesType;
        seriesMatchNo = data.seriesMatchNo;
        firstSeedNo = data.firstSeedNo;
        secondSeedNo = data.secondSeedNo;
        victoryPoint = data.victoryPoint;
        nextSeriesMatchNo = data.nextSeriesMatchNo;
        nextSeriesSeedNo = data.nextSeriesSeedNo;
        firstTeam = new TEAM();
        secondTeam = new TEAM();
    }

    public SeasonSeries seriesType { get; private set; }
    public int seriesMatchNo { get; private set; }
    public int firstSeedNo { get; private set; }
    public int secondSeedNo { get; private set; }
    public int victoryPoint { get; private set; }
    public int nextSeriesMatchNo { get; private set; }
    public int nextSeriesSeedNo { get; private set; }

    public TEAM firstTeam { get; private set; }
    public TEAM secondTeam { get; private set; }
    public int firstTeamID { get { return firstTeam.teamID; } }
    public MatchSchedule matchSchedule { get; private set; }

    public int winTeamID { get; private set; }
    public TEAM winTeam { get { return (winTeamID == 0) ? null : (winTeamID == firstTeam.teamID ? firstTeam : secondTeam); } }
    public int loseTeamID { get { return (winTeamID == 0) ? 0 : (winTeamID == firstTeam.teamID ? secondTeam.teamID : firstTeam.teamID); } }

    public bool isSeriesEnable { get { return firstTeam.isValid && secondTeam.isValid && matchSchedule != null; } }
    public bool isSeriesEnding { get { return winTeamID != 0; } }
    public bool isUserMatch { get { return firstTeam.isUserTeam || secondTeam.isUserTeam; } }

    public bool IsTeam(int teamID)
    {
        return 0 < teamID && (firstTeam.teamID == teamID || secondTeam.teamID == teamID);
    }

    /// <summary>
    /// Puts a team in slot 1 (first) or 2 (second).
    /// </summary>
    public bool ApplyTeam(int slot, Team team)
    {
        if (team == null) return false;

        if (slot == 1) firstTeam.Apply(team);
        else if (slot == 2) secondTeam.Apply(team);
        else return false;

        return true;
    }

    /// <summary>
    /// Builds the series games from the schedule rows of its stage once both teams are known. A
    /// row's away and home columns name slots (1 first team, 2 second team).
    /// </summary>
    public bool ApplySchedule(List<PostSeasonScheduleData> raws)
    {
        if (matchSchedule != null) return true;
        if (!firstTeam.isValid || !secondTeam.isValid || raws == null) return false;

        var schedule = new MatchSchedule(raws.Count);
        foreach (var data in raws)
        {
            int awayID = (data.awayTeam == 1) ? firstTeam.teamID : secondTeam.teamID;
            int homeID = (data.homeTeam == 1) ? firstTeam.teamID : secondTeam.teamID;
            schedule.Add(new MatchInfo(data.round, seriesMatchNo, awayID, homeID, isUserMatch, 0, 0));
        }
        schedule.Sort();
        schedule.AdjustMatchNo();

        if (schedule.matchCount <= 0) return false;

        matchSchedule = schedule;
        return true;
    }

    public MatchInfo FindRoundMatch(int round, int awayID, int homeID)
    {
        return (matchSchedule != null) ? matchSchedule.Find(round, awayID, homeID) : null;
    }

    public int GetTeamWinCount(int teamID)
    {
        if (firstTeam.teamID == teamID) return firstTeam.winCount;
        if (secondTeam.teamID == teamID) return secondTeam.winCount;
        return -1;
    }

    /// <summary>
    /// Recounts both teams' wins, losses and draws from the ended games and decides the winner.
    /// </summary>
    public void RefreshSeries(SeasonManager sMgr)
    {
        firstTeam.ClearCount();
        secondTeam.ClearCount();
        winTeamID = 0;

        if (matchSchedule == null) return;

        bool allEnd = true;
        foreach (var match in matchSchedule.matchInfos)
        {
            if (!match.isMatchEnd || match.isMatchBreak)
            {
                allEnd &= match.isMatchEnd;
                continue;
            }

            if (match.awayTeamID == firstTeam.teamID)
            {
                firstTeam.AddResult(match.awayTeamScore, match.homeTeamScore);
                secondTeam.AddResult(match.homeTeamScore, match.awayTeamScore);
            }
            else
            {
                firstTeam.AddResult(match.homeTeamScore, match.awayTeamScore);
                secondTeam.AddResult(match.awayTeamScore, match.homeTeamScore);
            }
        }

        if (0 < victoryPoint && victoryPoint <= firstTeam.winCount)
            winTeamID = firstTeam.teamID;
        else if (0 < victoryPoint && victoryPoint <= secondTeam.winCount)
            winTeamID = secondTeam.teamID;
        else if (allEnd)
            winTeamID = (firstTeam.winCount < secondTeam.winCount) ? secondTeam.teamID : firstTeam.teamID;
    }

    /// <summary>
    /// The games of a round, when the series still goes on.
    /// </summary>
    public bool GatherRoundMatches(int round, ref List<MatchInfo> matches)
    {
        if (matchSchedule == null) return false;

        int count = matches.Count;
        matchSchedule.GatherRoundMatches(round, ref matches);
        return count < matches.Count;
    }
}

/// <summary>
/// 포스트시즌: the series of the post-season stages (PostSeason_C up to PostSeason_S) as
/// SeasonPostSeasonTBL lays them out for the season's post-season case, and the round in play.
/// The seeded teams enter at ApplySeries; each later stage gets the winners of the one before at
/// ApplyNextSeries.
/// </summary>
public class PostSeason
{
    public bool isValid { get; private set; }
    public List<PostSeasonSchedule> schedules { get; private set; }
    public MatchPlaying matchPlaying { get; private set; }

    public bool Initialize()
    {
        schedules = new List<PostSeasonSchedule>();
        matchPlaying = new MatchPlaying(4);
        isValid = true;
        return true;
    }

    public void Destroy()
    {
        if (schedules != null)
        {
            foreach (var schedule in schedules)
                if (schedule.matchSchedule != null) schedule.matchSchedule.Clear();
            schedules = null;
        }

        if (matchPlaying != null)
        {
            matchPlaying.Clear();
            matchPlaying = null;
        }

        isValid = false;
    }

    /// <summary>
    /// Lays out every series match of the season's post-season case and puts the seeded teams in.
    /// </summary>
    public bool ApplySeries(SeasonManager sMgr)
    {
        var raws = Utility.GetPostSeasonMatchList(sMgr.seasonInfo.postSeasonCase);
        if (raws == null) return false;

        schedules.Clear();
        foreach (var data in raws)
        {
            var schedule = new PostSeasonSchedule(data);
            if (0 < data.firstSeedNo) schedule.ApplyTeam(1, sMgr.teamMgr.FindTeamBySeedNo(data.firstSeedNo));
            if (0 < data.secondSeedNo) schedule.ApplyTeam(2, sMgr.teamMgr.FindTeamBySeedNo(data.secondSeedNo));
            schedules.Add(schedule);
        }

        return 0 < schedules.Count;
    }

    /// <summary>
    /// Builds the games of every series whose two teams are known.
    /// </summary>
    public bool ApplySchedules(SeasonManager sMgr)
    {
        bool isApplied = false;
        foreach (var schedule in schedules)
        {
            if (!schedule.firstTeam.isValid || !schedule.secondTeam.isValid) continue;

            if (!schedule.ApplySchedule(Utility.GetPostSeasonScheduleList(schedule.seriesType)))
                return false;

            isApplied = true;
        }

        return isApplied;
    }

    /// <summary>
    /// Moves the winners of the stage before nextSeries into their slots of nextSeries and builds
    /// the games of the series that are now complete.
    /// </summary>
    public bool ApplyNextSeries(SeasonManager sMgr, SeasonSeries nextSeries)
    {
        foreach (var schedule in schedules)
        {
            if (schedule.seriesType != nextSeries - 1 || !schedule.isSeriesEnding) continue;

            var next = FindScheduleByMatchNo(nextSeries, schedule.nextSeriesMatchNo);
            if (next == null) continue;

            if (!next.IsTeam(schedule.winTeamID))
                next.ApplyTeam(schedule.nextSeriesSeedNo, sMgr.teamMgr.FindTeam(schedule.winTeamID));
        }

        foreach (var schedule in schedules)
        {
            if (schedule.seriesType != nextSeries) continue;
            if (!schedule.firstTeam.isValid || !schedule.secondTeam.isValid) continue;

            schedule.ApplySchedule(Utility.GetPostSeasonScheduleList(nextSeries));
        }

        return IsSeriesEnable(nextSeries);
    }

    public bool IsSeriesEnable(SeasonSeries type)
    {
        if (schedules == null) return false;

        foreach (var schedule in schedules)
            if (schedule.seriesType == type && schedule.isSeriesEnable) return true;

        return false;
    }

    /// <summary>
    /// A stage has ended when it has series and every one of them has a winner.
    /// </summary>
    public bool IsSeriesEnding(SeasonSeries type)
    {
        if (schedules == null) return false;

        bool isExist = false;
        foreach (var schedule in schedules)
        {
            if (schedule.seriesType != type) continue;
            if (!schedule.isSeriesEnding) return false;
            isExist = true;
        }

        return isExist;
    }

    public PostSeasonSchedule FindScheduleByUserMatch(SeasonSeries type)
    {
        if (schedules == null) return null;

        foreach (var schedule in schedules)
            if (schedule.seriesType == type && schedule.isUserMatch) return schedule;

        return null;
    }

    /// <summary>
    /// The series of the stage that either team plays in.
    /// </summary>
    public PostSeasonSchedule FindScheduleByMatchTeam(SeasonSeries type, int awayTeamID, int homeTeamID)
    {
        if (schedules == null) return null;

        foreach (var schedule in schedules)
            if (schedule.seriesType == type && (schedule.IsTeam(awayTeamID) || schedule.IsTeam(homeTeamID))) return schedule;

        return null;
    }

    public PostSeasonSchedule FindScheduleByMatchNo(SeasonSeries type, int matchNo)
    {
        if (schedules == null) return null;

        foreach (var schedule in schedules)
            if (schedule.seriesType == type && schedule.seriesMatchNo == matchNo) return schedule;

        return null;
    }

    /// <summary>
    /// The team that finished the stage's series at the given ranking (1 the winner, 2 the
    /// loser); 0 when there is none. With isEnding, only a series that has ended answers.
    /// </summary>
    public int GetTeamIDByResult(SeasonSeries type, int ranking, bool isEnding)
    {
        if (schedules == null) return 0;

        foreach (var schedule in schedules)
        {
            if (schedule.seriesType != type) continue;
            if (isEnding && !schedule.isSeriesEnding) continue;

            if (ranking == 1) return schedule.winTeamID;
            if (ranking == 2) return schedule.loseTeamID;
        }

        return 0;
    }

    /// <summary>
    /// The games of a round of every series of the stage, for display.
    /// </summary>
    public bool GatherDisplayMatches(SeasonSeries type, int round, ref List<MatchInfo> matches)
    {
        foreach (var schedule in schedules)
            if (schedule.seriesType == type) schedule.GatherRoundMatches(round, ref matches);

        return 0 < matches.Count;
    }

    /// <summary>
    /// The ended games of the stage from startRoundIndex on, for the simulation report.
    /// </summary>
    public bool GatherResultMatches(SeasonSeries type, int startRoundIndex, ref List<MatchInfo> matches)
    {
        foreach (var schedule in schedules)
        {
            if (schedule.seriesType != type || schedule.matchSchedule == null) continue;

            foreach (var match in schedule.matchSchedule.matchInfos)
                if (match.isMatchEnd && startRoundIndex <= match.roundIndex) matches.Add(match);
        }

        return 0 < matches.Count;
    }

    /// <summary>
    /// Opens the current round with the games of the stage's series that go on.
    /// </summary>
    public bool ApplyNextRound(SeasonManager sMgr)
    {
        var roundMatches = new List<MatchInfo>();
        foreach (var schedule in schedules)
        {
            if (schedule.seriesType != sMgr.seriesType || schedule.isSeriesEnding) continue;
            schedule.GatherRoundMatches(sMgr.roundNumber, ref roundMatches);
        }

        if (!matchPlaying.ApplyNextRound(sMgr.roundNumber, roundMatches))
        {
            Debug.LogErrorFormat("[SEASON] {0} no.{1} next-round failed!", sMgr.seriesType, sMgr.roundNumber);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Applies the round's results and recounts the stage's series.
    /// </summary>
    public bool ApplyRoundResult(SeasonManager sMgr)
    {
        if (!matchPlaying.IsRoundEnd())
        {
            Debug.LogErrorFormat("[SEASON] {0} no.{1} end-round failed!", sMgr.seriesType, matchPlaying.roundNumber);
            return false;
        }

        if (!matchPlaying.ApplyRoundResult(sMgr.teamMgr, false))
            return false;

        foreach (var schedule in schedules)
            if (schedule.seriesType == sMgr.seriesType) schedule.RefreshSeries(sMgr);

        return true;
    }

    public bool ApplyMatchStart(SeasonManager sMgr)
    {
        if (matchPlaying.IsRoundEnd())
            return false;

        return matchPlaying.ApplyMatchStart(sMgr.matchDataMgr, sMgr.seasonInfo, sMgr.teamMgr);
    }

    public bool ApplyMatchResult(SeasonManager sMgr)
    {
        return matchPlaying.ApplyMatchResult(sMgr.matchDataMgr, true);
    }

    /// <summary>
    /// 0 when the team has no game in the current round.
    /// </summary>
    public int GetMatchPlayNo(int userTeamID)
    {
        var matchPlay = matchPlaying.FindMatchPlayByTeamID(userTeamID);
        return (matchPlay != null) ? matchPlay.gameNo : 0;
    }
}
}
