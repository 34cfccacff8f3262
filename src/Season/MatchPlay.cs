/*
 * Wraps one scheduled game (its MatchInfo) together with the result, reward and team info
 * collected after it is played. A result is first copied into the owned GameResult. ApplyResult
 * then writes it back to the MatchInfo as scores and pitcher UIDs, but only if the result is
 * valid. Win checks find which side the user's team is on and read that side's delta score.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    public class MatchPlay
    {
        public bool isAllStar { get; private set; }
        public MatchInfo matchInfo { get; private set; }
        public Match.GameResult matchResult { get; private set; }
        public Match.GameReward matchReward { get; private set; }
        public Match.TeamInfo awayTeam { get; private set; }
        public Match.TeamInfo homeTeam { get; private set; }
        public int gameNo { get { return matchInfo.gameNo; } }
        public int awayTeamID { get { return matchInfo.awayTeamID; } }
        public int homeTeamID { get { return matchInfo.homeTeamID; } }
        public int stadiumID { get { return matchInfo.stadiumID; } }
        public int hrDerbyIndex { get { return matchInfo.hrDerbyIndex; } }
        public int allStarIndex { get { return matchInfo.allStarIndex; } }
        public int userMatchNo { get { return matchInfo.userMatchNo; } }
        public bool isUserMatch { get { return matchInfo.isUserMatch; } }

        public MatchPlay( MatchInfo info, bool allstar = false ) {
            this.isAllStar = allstar;
            this.matchInfo = info;
            // This object stays in place; OnMatchResult fills it, so IsExitsResult depends on its
            // isValid flag.
            this.matchResult = new Match.GameResult();
            this.awayTeam = null;
            this.homeTeam = null;
        }

        public void OnTeamInfo( Match.TeamInfo awayTeam, Match.TeamInfo homeTeam ) {
            // Team info is kept only for user matches; for other games both teams stay null.
            if( !isUserMatch ) return;
            this.awayTeam = awayTeam;
            this.homeTeam = homeTeam;
        }

        public void OnMatchResult( Match.GameResult result ) {
            // The caller's result is passed to CopyTo with the held GameResult as the target, so
            // the held reference does not change.
            result.CopyTo( this.matchResult );
        }

        public bool IsExitsResult() {
            if( this.matchResult != null && this.matchResult.isValid ) return true;
            return false;
        }

        public bool ApplyResult() {
            // Without a valid result, the MatchInfo is left unended and unchanged.
            if( !IsExitsResult() ) return false;
            matchInfo.Result( matchResult.awayScore, matchResult.homeScore );
            matchInfo.ResultEx( matchResult.awayPitcherUID, matchResult.homePitcherUID );
            return true;
        }

        public void OnMatchReward( Match.GameReward reward ) {
            this.matchReward = reward;
        }

        public bool IsExitsReward() {
            return ( this.matchReward != null ) ? true : false;
        }

        public bool IsUserWinGame( int userTeamID ) {
            if( !IsExitsResult() ) return false;

            if( homeTeamID == userTeamID ) {
                // A positive delta score counts as a win. A delta of zero or below gives false,
                // and so does a team on neither side.
                return ( 0 < this.matchResult.homeDeltaScore ) ? true : false;
            }
            if( awayTeamID == userTeamID ) {
                return ( 0 < this.matchResult.awayDeltaScore ) ? true : false;
            }
            return false;
        }
    }
}
