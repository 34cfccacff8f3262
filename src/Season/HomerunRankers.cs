/*
 * Chooses the batters who enter a home run derby, using league home run rankings. Apply splits the
 * slots evenly across leagues and takes the top home run hitters from each league, skipping
 * repeats. It then sorts the whole list by home runs. In the user's league, one slot first goes to
 * the user team's best-ranked batter. Afterwards, entries can be fetched by position, or the
 * user's entry can be found by team ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    public class HomerunRankers
    {
        public List<BatterRecord> rankers { get; private set; }
        public int maxCount { get; private set; }
        public bool isValid { get { return ( this.maxCount == this.rankers.Count ) ? true : false; } }

        public HomerunRankers( int maxCount = 8 ) {
            this.maxCount = maxCount;
            this.rankers = new List<BatterRecord>( maxCount );
        }

        public bool Apply( PlayerRecRankingEx rankingEx, int userTeamID, int userTeamLeague ) {
            bool isMyRanker = false;

            // Integer division: 8 slots over 2 leagues give 4 each. Over 3 leagues they give 2
            // each, so only 6 of the 8 slots fill and Apply returns false.
            int pickCount = ( rankingEx.leagueCount > 1 ) ? this.maxCount / rankingEx.leagueCount : this.maxCount;
            this.rankers.Clear();

            for( int i = 0; i < rankingEx.leagueCount; i++ ) {
                PlayerRecRanking rankAll = rankingEx[i];
                // A null league ranking is skipped, and its share of slots stays empty.
                if( rankAll == null ) continue;

                if( rankAll.league == userTeamLeague ) {
                    OnPickRanker( rankAll, pickCount, userTeamID, ref isMyRanker );
                } else {
                    OnPickRanker( rankAll, pickCount, userTeamID );
                }
            }

            if ( this.rankers.Count > 1 ) {
                this.rankers.Sort( ( x, y ) => BatterRecord.CompareByHomerun( x, y ) );
            }

            // Returns true only when every slot is filled and one of the user's batters was
            // picked. A full list without the user returns false.
            return ( this.rankers.Count < this.maxCount ) ? false : isMyRanker;
        }

        private void OnPickRanker( PlayerRecRanking ranking, int pickCount, int userTeamID ) {
            ranking.RefreshPlayerRecRanking( userTeamID, false );
            List<BatterRecord> recList = ranking.GetBatterRecordRanking( UnitEnum.PlayerRecord.B_Homerun, false, true );

            foreach( var record in recList ) {
                // Other leagues never contribute the user's batters. Repeats that AddRanker
                // rejects do not use up a slot, and the loop stops once pickCount additions
                // succeed.
                if( record.teamID == userTeamID ) continue;
                if( AddRanker( record ) ) if( ( --pickCount ) <= 0 ) break;
            }
        }

        private void OnPickRanker( PlayerRecRanking ranking, int pickCount, int userTeamID, ref bool isMyRanker ) {
            ranking.RefreshPlayerRecRanking( userTeamID, false );
            List<BatterRecord> recList = ranking.GetBatterRecordRanking( UnitEnum.PlayerRecord.B_Homerun, false, true );

            // The first pass takes only the highest-ranked user batter not already listed, and
            // that costs one slot. The second pass fills the remaining slots from other teams.
            foreach( var record in recList ) {
                if( record.teamID != userTeamID ) continue;
                if( AddRanker( record ) ) {
                    isMyRanker = true;
                    --pickCount;
                    break;
                }
            }
            foreach( var record in recList ) {
                if( record.teamID == userTeamID ) continue;
                if( AddRanker( record ) ) if( ( --pickCount ) <= 0 ) break;
            }
        }

        public bool GetAIRanker( int index, ref BatterRecord record ) {
            if( 0 <= index && index < this.rankers.Count ) {
                record = this.rankers[index];
                return true;
            }
            record = null;
            return false;
        }

        public bool GetMyRanker( int teamID, ref int index, ref BatterRecord record ) {
            for( int i = 0; i < rankers.Count; i++ ) {
                // Returns the first entry from that team; after the sort, this is the one with the
                // most home runs.
                if( teamID == rankers[i].teamID ) {
                    index = i;
                    record = rankers[i];
                    return true;
                }
            }
            index = -1;
            record = null;
            return false;
        }

        private bool AddRanker( BatterRecord rec ) {
            if( IsExistsPlayer( rec ) ) return false;

            this.rankers.Add( rec );
            return true;
        }

        private bool IsExistsPlayer( BatterRecord rec ) {
            for( int i = 0; i < this.rankers.Count; i++ ) {
                // A record is a repeat only when team, unique ID and player UID all match.
                if( this.rankers[i].teamID == rec.teamID && this.rankers[i].uniqueID == rec.uniqueID && this.rankers[i].playerUID == rec.playerUID ) {
                    return true;
                }
            }
            return false;
        }
    }
}
