/*
 * Runs a home run derby on top of a Match.HRDerby created with the argument 3, and exposes its
 * info, rounds and players. Bracket rounds are loaded from the season's tournament list. Ranked
 * batters are then turned into derby players and placed into those rounds. At derby start, the
 * user's round becomes two match teams facing a pitcher taken from a table value, and the match
 * manager receives mode, stadium and difficulty settings. GetSimulResult rolls a home run count
 * and a distance for a round that is not played by hand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Match;

namespace Season
{
    public class HRDerbyManager
    {
        public Match.HRDerby hrDerby { get; private set; }
        public Match.HRDerbyInfo info { get { return this.hrDerby.info; } }
        public Match.HRDerbyRounds rounds { get { return this.hrDerby.rounds; } }
        public Match.HRDerbyPlayers players { get { return this.hrDerby.players; } }
        public bool isRoundEnd { get { return this.hrDerby.isRoundEnd; } }

        public HRDerbyManager() {
            this.hrDerby = new Match.HRDerby( 3 );
        }

        public void ApplyInfo( int status, int round, int isDraw, int hrCount ) {
            // Status arrives as an int and is cast to HRDerbyStatus. Any positive isDraw counts as
            // a draw; zero or below does not.
            this.info.Reset( (Match.HRDerbyStatus)status, round, ( 0 < isDraw ) ? true : false, hrCount );
        }

        public void ApplyStatus( Match.HRDerbyStatus status ) {
            this.info.Reset( status );
        }

        public bool ApplyRounds() {
            List<SeasonHomerunTournament> list = Utility.GetHomerunTournamentList();
            // A missing or empty tournament list returns false and adds no rounds.
            if( list == null || list.Count == 0 ) return false;
            foreach( var tournament in list ) {
                this.rounds.AddRound( tournament.round, tournament.index, tournament.player01, tournament.player02 );
            }
            return true;
        }

        public bool ApplyRanker( PlayerBase player, int idx, int tID, bool userCtrl ) {
            HRDerbyPlayer ranker = this.players.AddPlayer( new HRDerbyPlayer( player, idx, tID, userCtrl ) );
            // When AddPlayer returns null, the player is not placed in any round and the method
            // reports false.
            if( ranker == null ) return false;

            return this.rounds.SetPlayer( ranker );
        }

        public bool ApplyRankers( HomerunRankers rankers, int userTeamID ) {
            // Seeds start at 1 and follow the order of the ranker list, so the third ranker gets
            // index 3. ApplyRanker's result is ignored, so this method returns true in every case.
            int index = 1;
            foreach( var rec in rankers.rankers ) {
                PlayerBase player = null;

                // For the user's team, the owned card is looked up and cloned. If no card is
                // found, or for any other team, a new card is built from the ranker's player UID
                // and enchant level.
                if( rec.teamID == userTeamID ) {
                    PlayerBase origCard = Manage.Utility.FindPlayerCard( rec.uniqueID );
                    if( origCard != null ) player = origCard.Clone();
                }
                if( player == null ) {
                    player = PlayerFactory.BuildNewCard( rec.playerUID, rec.enchant, 0 );
                }

                ApplyRanker( player, index++, rec.teamID, ( rec.teamID == userTeamID ) );
            }
            return true;
        }

        public bool ApplyRoundFinish() {
            return this.rounds.RoundFinish( this.hrDerby.roundNumber );
        }

        public Match.HRDerbyRound GetUserPlayRound() {
            return this.hrDerby.GetPlayerRound();
        }

        public List<Match.HRDerbyRound> GetPlayRounds( bool isSkipUserCtrl ) {
            return this.rounds.GetRounds( this.hrDerby.roundNumber, isSkipUserCtrl );
        }

        public void OnHRDerbyStart( Match.DataManager matchMgr, SeasonInfo sInfo ) {
            Match.HRDerbyRound playerRound = GetUserPlayRound();
            if( playerRound != null ) {
                int hrPitcherUID = SeasonHomerunDefineTBL.GetData( SeasonHomerunDefine.PitcherUID );
                // The user's player always goes on the Away side, whichever bracket side they
                // hold. If neither player is user controlled, no teams are built here, but the
                // mode settings below still apply.
                if( playerRound.awayPlayer.isUserCtrl ) {
                    // User first batting
                    TeamFactory.BuildSeasonHRDerbyEx( matchMgr, FieldType.Away, playerRound.awayPlayer, hrPitcherUID );
                    TeamFactory.BuildSeasonHRDerbyEx( matchMgr, FieldType.Home, playerRound.homePlayer, hrPitcherUID );
                } else if( playerRound.homePlayer.isUserCtrl ) {
                    TeamFactory.BuildSeasonHRDerbyEx( matchMgr, FieldType.Away, playerRound.homePlayer, hrPitcherUID );
                    TeamFactory.BuildSeasonHRDerbyEx( matchMgr, FieldType.Home, playerRound.awayPlayer, hrPitcherUID );
                }
            }

            Match.GameModeInfo modeInfo = SeasonModeInfo.MakeHRDerbyInfo( sInfo );
            matchMgr.ApplyGameModeInfo( modeInfo );
            matchMgr.setInfo.stadiumID = Utility.GetSeasonHomerunStadiumID( sInfo.seasonLevel );
            matchMgr.setInfo.gameLevel = Utility.GetSeasonDifficultAISensitive( sInfo.seasonLevel );
        }

        public static bool GetSimulResult( int difficult, Match.HRDerbyPlayer player, out int count, out float distance, bool rematch = false ) {
            count = 0;
            // Distance is drawn between 120 and 150 whether or not any home run is counted.
            distance = UnityEngine.Random.Range( 120.0f, 150.0f );

            int rContact = player.player.GetStat( PlayerAddStat.B_RContact );
            int power = player.player.GetStat( PlayerAddStat.B_Power );
            // The score weights contact at 40 percent and power at 60 percent. For example,
            // contact 70 and power 80 give 28 + 48 = 76.
            float randValue = rContact * 0.4f + power * 0.6f;

            int hitChance = SeasonHomerunDefineTBL.GetData( SeasonHomerunDefine.AI_HitChance );
            // The rematch table value replaces the normal number of tries.
            if( rematch ) hitChance = SeasonHomerunDefineTBL.GetData( SeasonHomerunDefine.AI_HitChance_Rematch );

            var aiData = SeasonHomerunAITBL.GetData( difficult );
            if( aiData != null ) {
                // Only the first band whose min..max holds the score is used. Each of the
                // hitChance tries passes that band's value to CheckRandomPer100, and each success
                // adds one home run. With no AI data or no matching band, the count stays 0.
                for( int i = 0; i < aiData.randoms.Count; i++ ) {
                    if( aiData.randoms[i].min <= randValue && randValue <= aiData.randoms[i].max ) {
                        for( int j = 0; j < hitChance; j++ ) {
                            if( Match.Utility.CheckRandomPer100( aiData.randoms[i].value ) ) {
                                count++;
                            }
                        }
                        break;
                    }
                }
            }
            return true;
        }
    }
}
