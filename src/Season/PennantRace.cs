/*
 * Runs the regular season: builds the match schedule from the season level's schedule table, then
 * drives MatchPlaying round by round. Initialize must succeed first, since the other methods read
 * matchSchedule or matchPlaying directly and Destroy sets both to null. A round goes
 * ApplyNextRound, then ApplyMatchStart and ApplyMatchResult, with ApplyMatchStart refusing once
 * the round has ended, then ApplyRoundResult, which writes results to the team manager and
 * ranking. Each step logs its outcome and returns false on failure.
 */
using UnityEngine;

namespace Season {
public class PennantRace
{
    public PennantRace()
    {
    }

    public bool isValid { get; private set; }
    public MatchSchedule matchSchedule { get; private set; }
    public MatchPlaying matchPlaying { get; private set; }
    /// <summary>
    /// Reads matchPlaying directly, so it is usable only between a successful Initialize and
    /// Destroy.
    /// </summary>
    public int roundNumber { get { return matchPlaying.roundNumber; } }
    public int maxRoundNumber { get { return (matchSchedule != null ? matchSchedule.maxRoundNo : 0); } }
    /// <summary>
    /// True when any scheduled match has a positive hrDerby value.
    /// </summary>
    public bool bHomerunDerby { get; private set; }


    public bool Initialize(SeasonManager sMgr)
    {
        // Cleared first so a failed re-initialization leaves the race invalid.
        isValid = false;

        // The shift halves maxTeamCount, rounding down: 12 gives 6, 13 also gives 6, and that
        // count sizes MatchPlaying.
        if (!InitSeasonSchedule(sMgr.seasonInfo, (sMgr.config.maxTeamCount >> 1)))
        {
            Debug.LogError("[SEASON] pennant-race schedule initialize failed!");
            return false;
        }

        isValid = true;

        return true;
    }

    public void Destroy()
    {
        if (matchSchedule != null)
        {
            matchSchedule.Clear();
            matchSchedule = null;
        }

        if (matchPlaying != null)
        {
            matchPlaying.Clear();
            matchPlaying = null;
        }

        isValid = false;
    }

    private bool InitSeasonSchedule(SeasonInfo sInfo, int roundMatchCount)
    {
        var raws = Utility.GetSeasonScheduleList(sInfo.seasonLevel);
        if (raws == null)
        {
            return false;
        }

        bHomerunDerby = false;

        matchSchedule = new MatchSchedule(raws.Count);

        // curRound starts at -1 so the first row resets the sequence; rows of rounds 1, 1, 2 get
        // sequences 1, 2, 1. A round that reappears later in the table restarts at 1 again.
        var curRound = -1;
        var curSeq = 1;
        foreach (var data in raws)
        {
            if (curRound != data.round)
            {
                curRound = data.round;
                curSeq = 1;
            }

            // Team ids are stored after ConvertToUserTeamID, and a match counts as a user match
            // when either side is a user season team.
            matchSchedule.Add(new MatchInfo(data.round, curSeq++,
                                            sInfo.ConvertToUserTeamID(data.awayTeamID),
                                            sInfo.ConvertToUserTeamID(data.homeTeamID),
                                            (sInfo.IsUserSeasonTeam(data.awayTeamID) || sInfo.IsUserSeasonTeam(data.homeTeamID)),
                                            data.hrDerby, data.allStar, data.stadiumID));

            if (0 < data.hrDerby)
            {
                bHomerunDerby = true;
            }
        }

        // Numbers user matches in table order, since the schedule is not sorted here.
        matchSchedule.AdjustMatchNo();

        matchPlaying = new MatchPlaying(roundMatchCount);

        // An empty schedule table returns false even though the schedule and MatchPlaying were
        // created.
        return (0 < matchSchedule.matchCount);
    }

    public bool ApplyNextRound(SeasonManager sMgr)
    {
        var roundMatches = new System.Collections.Generic.List<MatchInfo>();
        // A round with no matches only logs; the empty list still goes to ApplyNextRoundEx, whose
        // result decides success.
        if (!matchSchedule.GatherRoundMatches(sMgr.roundNumber, ref roundMatches))
        {
            Debug.LogErrorFormat("[SEASON] pennant-race no.{0} next-round failed!", sMgr.roundNumber);
        }

        if (!matchPlaying.ApplyNextRoundEx(sMgr.roundNumber, roundMatches, sMgr.seasonInfo.allStarIndex))
        {
            Debug.LogErrorFormat("[SEASON] pennant-race no.{0} next-round failed!", sMgr.roundNumber);
            return false;
        }

        Debug.LogFormat("[SEASON] pennant-race no.{0} next-round success!", sMgr.roundNumber);

        return true;
    }

    public bool ApplyRoundResult(SeasonManager sMgr)
    {
        // Results are applied only once MatchPlaying reports every match of the round ended.
        if (matchPlaying.IsRoundEnd() == false)
        {
            Debug.LogErrorFormat("[SEASON] pennant-race no.{0} end-round failed!", roundNumber);
            return false;
        }

        matchPlaying.ApplyRoundResult(sMgr.teamMgr, true);
        matchPlaying.ApplyRoundRanking(sMgr.teamRanking);

        Debug.LogFormat("[SEASON] pennant-race no.{0} end-round success!", roundNumber);

        return true;
    }

    public bool ApplyMatchStart(SeasonManager sMgr)
    {
        // Returns false without an error log when the round has no match left to start.
        if (matchPlaying.IsRoundEnd())
        {
            Debug.LogFormat("[SEASON] pennant-race no.{0} matches end!", roundNumber);
            return false;
        }

        if (!matchPlaying.ApplyMatchStart(sMgr.matchDataMgr, sMgr.seasonInfo, sMgr.teamMgr))
        {
            Debug.LogErrorFormat("[SEASON] pennant-race no.{0} match start failed!", roundNumber);
            return false;
        }

        Debug.LogFormat("[SEASON] pennant-race no.{0} match start success!", roundNumber);

        return true;
    }

    public bool ApplyMatchResult(SeasonManager sMgr)
    {
        if (!matchPlaying.ApplyMatchResult(sMgr.matchDataMgr, true))
        {
            Debug.LogErrorFormat("[SEASON] pennant-race no.{0} match result failed!", roundNumber);
            return false;
        }

        Debug.LogFormat("[SEASON] pennant-race no.{0} match result success!", roundNumber);

        return true;
    }

    /// <summary>
    /// Returns 0 when MatchPlaying finds no match for the team.
    /// </summary>
    public int GetMatchPlayNo(int userTeamID)
    {
        var matchPlay = matchPlaying.FindMatchPlayByTeamID(userTeamID);

        if (matchPlay != null)
            return matchPlay.gameNo;

        return 0;
    }
}
}
