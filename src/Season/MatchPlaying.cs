/*
 * Holds the games of the current season round and carries them from scheduling, through play, into
 * the standings. ApplyNextRound fills the round from the schedule. ApplyNextRoundEx may replace
 * that round with one all-star game. ApplyMatchStart picks a game and configures the match
 * manager. ApplyMatchResult checks the finished game, stores its result and an optional MVP, then
 * destroys the manager. Once every game has a result, ApplyRoundResult feeds them into team
 * standings. MatchInfo, defined below, is the schedule entry that each game wraps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    public class MatchPlaying
    {
        public bool isAllStar { get; private set; }
        /// <summary>
        /// Round numbers start at 1, so this index is 0-based, and it is -1 before any round is
        /// applied.
        /// </summary>
        public int roundIndex { get { return roundNumber - 1; } }
        public int roundNumber { get; private set; }
        public List<MatchPlay> roundMatches { get; private set; }
        public IRecord mvpRecord { get; private set; }

        public MatchPlaying( int roundMatchCount = 0 ) {
            // With the default count of 0, roundMatches stays null, so Reset must run before any
            // method that reads the list.
            if( 0 < roundMatchCount ) {
                Reset( roundMatchCount );
            }
        }

        public void Reset( int roundMatchCount ) {
            this.isAllStar = false;
            this.roundNumber = 0;
            this.roundMatches = new List<MatchPlay>( roundMatchCount );
            this.mvpRecord = null;
        }

        public void Clear() {
            if( roundMatches != null ) {
                roundMatches.Clear();
                // The list is set to null, so Reset is needed again before the next round. If the
                // list is already null, none of the fields are reset.
                roundMatches = null;
                roundNumber = 0;
                mvpRecord = null;
                isAllStar = false;
            }
        }

        public int GetHRDerby() {
            if( roundMatches.Count <= 0 ) return 0;
            foreach( var matchPlay in roundMatches ) {
                // Returns the first positive derby index among the round's games, or 0 if there is
                // none.
                if( 0 < matchPlay.hrDerbyIndex ) return matchPlay.hrDerbyIndex;
            }
            return 0;
        }

        public bool IsPlayHRDerby( int derbyIndex ) {
            // The comparison is strict. With derby index 2 in this round, index 1 gives true and
            // index 2 gives false. With no derby this round, every index of 0 or more gives false.
            return ( derbyIndex < GetHRDerby() ) ? true : false;
        }

        public int GetAllStar() {
            if( roundMatches.Count <= 0 ) return 0;
            foreach( var matchPlay in roundMatches ) {
                // Returns the first positive all-star index among the round's games, or 0 if there
                // is none.
                if( 0 < matchPlay.allStarIndex ) return matchPlay.allStarIndex;
            }
            return 0;
        }

        public bool IsPlayAllStar( int asIndex ) {
            // The same strict rule applies: asIndex 0 is true only when some game in the round has
            // an all-star index of 1 or more.
            return ( asIndex < GetAllStar() ) ? true : false;
        }

        public bool IsRoundEnd() {
            // An empty round never counts as finished; otherwise every game needs a valid result.
            if( roundMatches.Count <= 0 ) return false;
            foreach( var matchPlay in roundMatches ) {
                if( !matchPlay.IsExitsResult() ) return false;
            }
            return true;
        }

        public bool ApplyNextRound( int round, List<MatchInfo> matches ) {
            this.isAllStar = false;
            this.mvpRecord = null;
            this.roundNumber = round;
            // The list is cleared even when no schedule entry matches, which leaves an empty round
            // and a false return.
            this.roundMatches.Clear();

            foreach( var info in matches ) {
                if( info.roundNumber == round ) this.roundMatches.Add( new MatchPlay( info ) );
            }

            return ( 0 < this.roundMatches.Count ) ? true : false;
        }

        public bool ApplyNextRoundEx( int round, List<MatchInfo> matches, int asIndex ) {
            if( !ApplyNextRound( round, matches ) ) return false;

            // The derby and all-star indexes are read before Clear, while the regular games are
            // still in the list. The regular games are then replaced by a single user match, game
            // 1, between the two all-star team IDs; in round 7 it gets game number 701.
            if( IsPlayAllStar( asIndex ) ) {
                MatchInfo newMatchInfo = new MatchInfo( round, 1, SeasonAllStarDefine.aTeamID, SeasonAllStarDefine.bTeamID, true, GetHRDerby(), GetAllStar() );
                isAllStar = true;
                roundMatches.Clear();
                roundMatches.Add( new MatchPlay( newMatchInfo, isAllStar ) );
            }
            return true;
        }

        public bool ApplyRoundResult( TeamManager teamMgr, bool isPennatRace ) {
            foreach( var matchPlay in roundMatches ) {
                // A game without a valid result stops the loop with false. Games before it have
                // already updated their MatchInfo and team records.
                if( !matchPlay.ApplyResult() ) return false;
                // In league play, an all-star round returns right after its single result is
                // written to the MatchInfo, and no team standings are touched.
                if( isPennatRace ) {
                    // 리그전
                    if( isAllStar ) return true;

                    Team awayTeam = teamMgr.FindTeam( matchPlay.matchInfo.awayTeamID );
                    if( awayTeam != null ) {
                        // Each side uses its own delta score and team record to update its rank,
                        // season record and game count. The totals are updated only when they
                        // exist.
                        awayTeam.rankInfo.ApplyGameResult( matchPlay.matchResult.awayDeltaScore );
                        awayTeam.recordInfo.ApplyGameRecord( matchPlay.matchResult.awayTeamRecord );
                        awayTeam.SetGameCountFromRankInfo();
                        if( awayTeam.totalRecord != null ) awayTeam.totalRecord.Add( matchPlay.matchResult.awayTeamRecord );
                        if( awayTeam.totalResult != null ) awayTeam.totalResult.Result( matchPlay.matchResult.awayDeltaScore );
                    }

                    Team homeTeam = teamMgr.FindTeam( matchPlay.matchInfo.homeTeamID );
                    if( homeTeam != null ) {
                        homeTeam.rankInfo.ApplyGameResult( matchPlay.matchResult.homeDeltaScore );
                        homeTeam.recordInfo.ApplyGameRecord( matchPlay.matchResult.homeTeamRecord );
                        homeTeam.SetGameCountFromRankInfo();
                        if( homeTeam.totalRecord != null ) homeTeam.totalRecord.Add( matchPlay.matchResult.homeTeamRecord );
                        if( homeTeam.totalResult != null ) homeTeam.totalResult.Result( matchPlay.matchResult.homeDeltaScore );
                    }

                    if( matchPlay.isUserMatch ) {
                        // For the user's game, each non-user team records the opponent's score
                        // first and its own second. For example, the away team receives the home
                        // score, then the away score.
                        if( awayTeam != null && !awayTeam.isUserTeam ) awayTeam.recordInfo.ApplyOtherResult( matchPlay.matchResult.homeScore, matchPlay.matchResult.awayScore );
                        if( homeTeam != null && !homeTeam.isUserTeam ) homeTeam.recordInfo.ApplyOtherResult( matchPlay.matchResult.awayScore, matchPlay.matchResult.homeScore );
                    }
                } else {
                    // 일일 PS 방식
                    if( matchPlay.matchResult != null ) {
                        // In this mode, only the postseason record is updated; rank, game counts
                        // and totals stay as they are.
                        Team awayTeam = teamMgr.FindTeam( matchPlay.matchInfo.awayTeamID );
                        if( awayTeam != null ) awayTeam.recordInfoPS.ApplyGameRecord( matchPlay.matchResult.awayTeamRecord );

                        Team homeTeam = teamMgr.FindTeam( matchPlay.matchInfo.homeTeamID );
                        if( homeTeam != null ) homeTeam.recordInfoPS.ApplyGameRecord( matchPlay.matchResult.homeTeamRecord );
                    }
                }
            }
            return true;
        }

        public bool ApplyRoundRanking( TeamRankingEx ranking ) {
            // Always returns true. The ranking is rebuilt from whatever the team records hold at
            // this point.
            ranking.ApplyRanking();
            return true;
        }

        public MatchPlay FindMatchPlayByGameNo( int gameNo ) {
            foreach( var matchPlay in roundMatches ) {
                if( matchPlay.matchInfo.gameNo == gameNo ) return matchPlay;
            }
            return null;
        }

        public MatchPlay FindMatchPlayByTeamID( int teamID ) {
            foreach( var matchPlay in roundMatches ) {
                // Returns the first game with the team on either side, or null.
                if( matchPlay.matchInfo.awayTeamID == teamID || matchPlay.matchInfo.homeTeamID == teamID ) return matchPlay;
            }
            return null;
        }

        public MatchPlay NextMatchPlay() {
            foreach( var matchPlay in roundMatches ) {
                if( !matchPlay.IsExitsResult() ) return matchPlay;
            }
            return null;
        }

        public bool ApplyMatchStart( Match.DataManager matchMgr, SeasonInfo sInfo, TeamManager teamMgr ) {
            MatchPlay matchPlay = FindMatchPlayByTeamID( sInfo.userTeamID );
            // If the user has no game this round, or has already played it, the first unplayed
            // game starts instead. When no games are left, the start fails.
            if( matchPlay == null || matchPlay.IsExitsResult() ) {
                matchPlay = NextMatchPlay();
            }
            if( matchPlay == null ) {
                Debug.LogError( "!!!--ERROR--!!!" );
                return false;
            }

            matchMgr.Initialize();
            Match.SetInfo setInfo = matchMgr.setInfo;
            setInfo.gameNo = matchPlay.gameNo;
            setInfo.gameLevel = Utility.GetSeasonDifficultAISensitive( sInfo.seasonLevel );
            setInfo.gameInning = Utility.gamePlayInning;
            // Both the stadium and the designated hitter rule follow the home team.
            setInfo.stadiumID = Utility.GetSeasonMatchStadiumID( matchPlay.homeTeamID, matchPlay );
            setInfo.isWithDH = Manage.Utility.IsWithDHFromTeamID( matchPlay.homeTeamID );
            setInfo.isAllStar = false;

            // Both AI sides use the same enchant level from season difficulty. The starters come
            // from each team's starter field and stay 0 when the team is not found.
            int enchant01 = Utility.GetSeasonDifficultEnchant( sInfo.seasonLevel );
            int starter01 = 0;
            Team homeTeam = teamMgr.FindTeam( matchPlay.matchInfo.homeTeamID );
            if( homeTeam != null ) starter01 = homeTeam.starter;
            int starter02 = 0;
            Team awayTeam = teamMgr.FindTeam( matchPlay.matchInfo.awayTeamID );
            if( awayTeam != null ) starter02 = awayTeam.starter;

            // The user's team is built from the user's own roster; any other team is built as an
            // AI team scaled by season level.
            if( sInfo.IsUserTeam( matchPlay.matchInfo.homeTeamID ) ) {
                TeamFactory.BuildSeasonMyTeam( matchMgr, FieldType.Home, matchPlay.matchInfo.homeTeamID, starter01 );
            } else {
                TeamFactory.BuildSeasonAITeam( matchMgr, FieldType.Home, matchPlay.matchInfo.homeTeamID, starter01, sInfo.seasonLevel, enchant01 );
            }
            if( sInfo.IsUserTeam( matchPlay.matchInfo.awayTeamID ) ) {
                TeamFactory.BuildSeasonMyTeam( matchMgr, FieldType.Away, matchPlay.matchInfo.awayTeamID, starter02 );
            } else {
                TeamFactory.BuildSeasonAITeam( matchMgr, FieldType.Away, matchPlay.matchInfo.awayTeamID, starter02, sInfo.seasonLevel, enchant01 );
            }

            Match.GameModeInfo modeInfo = SeasonModeInfo.MakeModeInfo( Singleton<SeasonManager>.Inst, matchPlay.matchInfo.awayTeamID, matchPlay.matchInfo.homeTeamID );
            matchMgr.ApplyGameModeInfo( modeInfo );

            Debug.LogFormat( "[SEASON] match({0}) start success!", matchMgr.gameNo );
            return true;
        }

        public bool ApplyMatchResult( Match.DataManager matchMgr, bool isPickMVP ) {
            // Checks run in this order: a valid result, a scheduled game with this number, and the
            // same away and home teams. Any failure logs and returns false, and Destroy is not
            // called.
            if( !matchMgr.gameResult.isValid ) {
                Debug.LogErrorFormat( "[SEASON] match({0}) result not valid!", matchMgr.gameNo );
                return false;
            }

            MatchPlay matchPlay = FindMatchPlayByGameNo( matchMgr.gameNo );
            if( matchPlay == null ) {
                Debug.LogErrorFormat( "[SEASON] match({0}) result - match find failed!", matchMgr.gameNo );
                return false;
            }
            if( matchPlay.awayTeamID != matchMgr.awayTeamID || matchPlay.homeTeamID != matchMgr.homeTeamID ) {
                Debug.LogErrorFormat( "[SEASON] match({0}) result - match team error!", matchMgr.gameNo );
                return false;
            }

            // An MVP is chosen only for the user's game, and only when asked. A null pick keeps
            // any earlier MVP; ApplyNextRound clears it.
            if( isPickMVP && matchPlay.isUserMatch ) {
                PlayerPoint point = PlayerPosRanking.GetMatchMVP( matchMgr.gameResult );
                if( point != null ) this.mvpRecord = point.record;
            }

            Debug.LogFormat( "[SEASON] match({0}) result success!", matchMgr.gameNo );

            // All reads from the manager happen before Destroy is called on it.
            matchPlay.OnTeamInfo( matchMgr.teamMgr.awayTeam, matchMgr.teamMgr.homeTeam );
            matchPlay.OnMatchResult( matchMgr.gameResult );

            matchMgr.Destroy();

            return true;
        }

        public bool GatherAIPlayerRecords( out List<BatterRecord> batterRecords, out List<PitcherRecord> pitcherRecords, int league ) {
            batterRecords = new List<BatterRecord>();
            pitcherRecords = new List<PitcherRecord>();

            foreach( var matchPlay in roundMatches ) {
                // Only finished games without the user feed the AI records.
                if( !matchPlay.isUserMatch && matchPlay.IsExitsResult() ) {
                    // 홈팀
                    TeamRecord teamRecord = matchPlay.matchResult.homeTeamRecord;
                    // With a positive league, a game is skipped when the home team's group is
                    // found and its league differs. The away team's records go in or stay out with
                    // the home team's.
                    if( 0 < league ) {
                        TeamGroupData group = Utility.GetTeamGroupData( teamRecord.teamID );
                        if( group != null && league != group.teamLeague ) continue;
                    }

                    foreach( var rec in teamRecord.batterRecords ) batterRecords.Add( rec );
                    foreach( var rec in teamRecord.pitcherRecords ) pitcherRecords.Add( rec );

                    // 어웨이팀
                    teamRecord = matchPlay.matchResult.awayTeamRecord;

                    foreach( var rec in teamRecord.batterRecords ) batterRecords.Add( rec );
                    foreach( var rec in teamRecord.pitcherRecords ) pitcherRecords.Add( rec );
                }
            }

            // Returns true only when both lists received at least one record.
            return ( 0 < batterRecords.Count && 0 < pitcherRecords.Count ) ? true : false;
        }
    }

    /// <summary>
    /// A schedule entry for one game: its teams, stadium and flags, plus scores and pitcher UIDs
    /// once it has been played.
    /// </summary>
    public class MatchInfo
    {
        public int roundNumber { get; private set; }
        public int roundMatch { get; private set; }
        public int awayTeamID { get; private set; }
        public int homeTeamID { get; private set; }
        public int stadiumID { get; private set; }
        public int roundIndex { get { return roundNumber - 1; } }
        /// <summary>
        /// The game number packs round and match together: round 12, match 3 gives 1203. It stays
        /// unique while match numbers stay below 100.
        /// </summary>
        public int gameNo { get { return ( roundNumber * 100 + roundMatch ); } }
        public int awayTeamScore { get; private set; }
        public int homeTeamScore { get; private set; }
        public int awayPitcherUID { get; private set; }
        public int homePitcherUID { get; private set; }
        public int hrDerbyIndex { get; private set; }
        public int allStarIndex { get; private set; }
        public int userMatchNo { get; private set; }
        public bool isUserMatch { get; private set; }
        public bool isMatchEnd { get; private set; }
        public bool isMatchBreak { get; private set; }

        public MatchInfo( int round, int match, int awayID, int homeID, bool userMatch, int hrDerby, int allStar, int stadiumID = 0 ) {
            Reset( round, match, awayID, homeID, userMatch, hrDerby, allStar, stadiumID );
        }

        public void Reset( int round, int match, int awayID, int homeID, bool userMatch, int hrDerby, int allStar, int stadium = 0 ) {
            this.roundNumber = round;
            this.roundMatch = match;
            this.awayTeamID = awayID;
            this.homeTeamID = homeID;
            this.stadiumID = stadium;
            this.awayTeamScore = 0;
            this.homeTeamScore = 0;
            this.isUserMatch = userMatch;
            this.isMatchEnd = false;
            this.isMatchBreak = false;
            this.hrDerbyIndex = hrDerby;
            this.allStarIndex = allStar;
            // userMatchNo returns to 0 and is changed only through ResetMatchNo.
            this.userMatchNo = 0;
        }

        public void ResetMatchNo( int matchNo ) {
            this.userMatchNo = matchNo;
        }

        /// <summary>
        /// Changing either team also overwrites the user-match flag.
        /// </summary>
        public void ResetAwayTeamID( int awayID, bool userMatch ) {
            this.awayTeamID = awayID;
            this.isUserMatch = userMatch;
        }

        public void ResetHomeTeamID( int homeID, bool userMatch ) {
            this.homeTeamID = homeID;
            this.isUserMatch = userMatch;
        }

        public void Result( int awayScore, int homeScore ) {
            this.awayTeamScore = awayScore;
            this.homeTeamScore = homeScore;
            this.isMatchEnd = true;
        }

        public void ResultEx( int awayPUID, int homePUID ) {
            this.awayPitcherUID = awayPUID;
            this.homePitcherUID = homePUID;
        }

        /// <summary>
        /// A broken game also counts as ended, so end checks treat it as finished while its scores
        /// stay as they were.
        /// </summary>
        public void Break() {
            this.isMatchEnd = true;
            this.isMatchBreak = true;
        }

        /// <summary>
        /// Orders entries by round, then by match within the round, which is the same order as
        /// gameNo.
        /// </summary>
        public static int Compare( MatchInfo left, MatchInfo right ) {
            if( left.roundNumber > right.roundNumber ) return 1;
            if( left.roundNumber < right.roundNumber ) return -1;

            if( left.roundMatch > right.roundMatch ) return 1;
            if( left.roundMatch < right.roundMatch ) return -1;

            return 0;
        }
    }
}
