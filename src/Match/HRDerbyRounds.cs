/*
 * Keeps a single-elimination derby bracket as one flat list of matches, each keyed by round number
 * and by a play index within its round. AddRound builds the matches, SetPlayer(player) seeds round
 * one, and RoundFinish settles a round and moves the winners on. A later match names its feeders
 * through awayIndex and homeIndex, which hold play indexes from the previous round. Every lookup
 * is a linear scan.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	public class HRDerbyRounds
	{
		#region Public Property (Init Values)
		public int noMaxRound { get; private set; }
		#endregion /Public Property (Init Values)

		#region Public Property (Round Values)
		public List<HRDerbyRound> rounds { get; private set; }
		#endregion /Public Property (Round Values)

		#region Constructor
		public HRDerbyRounds( int noMaxRound ) {
			// Capacity is the match count of a full bracket: noMaxRound 3 gives (1<<3)-1 = 7, that
			// is 4 + 2 + 1.
			int size = ( 1 << noMaxRound ) - 1;
			this.noMaxRound = noMaxRound;
			this.rounds = new List<HRDerbyRound>( size );
		}
		#endregion /Constructor


		public HRDerbyRound AddRound( int noRound, int pIndex, int aIndex, int hIndex )
		{
			HRDerbyRound round = GetRound( noRound, pIndex );
			// A duplicate (round, play index) pair logs an error and pauses the editor through
			// Debug.Break. The existing match is returned instead of a new one.
			if( round != null ) {
				Debug.LogErrorFormat( "Round({0},{1}) : round is exists", noRound, pIndex );
				Debug.Break();
			}
			else {
				this.rounds.Add( round = new HRDerbyRound( noRound, pIndex, aIndex, hIndex ) );
			}
			return round;
		}
		public HRDerbyRound GetRound( int noRound, int pIndex )
		{
			HRDerbyRound round = null;
			for( int i = 0 ; i < this.rounds.Count ; i++ ) {
				round = this.rounds[ i ];
				if( round.noRound == noRound && round.playIndex == pIndex ) {
					return round;
				}
			}
			return null;
		}
		public HRDerbyRound FindRound( int noRound, int noAwayPlayer, int noHomePlayer )
		{
			HRDerbyRound round = null;
			for( int i = 0 ; i < this.rounds.Count ; i++ ) {
				round = this.rounds[ i ];
				// Only matches whose isValid is true count, and both player numbers must match in
				// away/home order.
				if( round.isValid == true
				 && round.noRound						== noRound
				 && round.awayPlayer.number == noAwayPlayer
				 && round.homePlayer.number == noHomePlayer ) {
					return round;
				}
			}
			return null;
		}


		public List<HRDerbyRound> GetRounds( int noRound, bool isSkipUserCtrl = false )
		{
			// Capacity is the first-round match count, for example 4 for noMaxRound 3, which is
			// the largest any round can be.
			int max = 1 << ( this.noMaxRound - 1 );
			List<HRDerbyRound> round_list = new List<HRDerbyRound>( max );

			HRDerbyRound round = null;
			for( int i = 0 ; i < this.rounds.Count ; i++ ) {
				round = this.rounds[ i ];
				if( round.noRound == noRound ) {
					if( isSkipUserCtrl == true && round.isUserCtrl == true ) {
						continue;
					}
					round_list.Add( round );
				}
			}
			return round_list;
		}


		public bool SetPlayer( HRDerbyPlayer player )
		{
			HRDerbyRound round = null;
			for( int i = 0 ; i < this.rounds.Count ; i++ ) {
				round = this.rounds[ i ];
				// Seeds round one only. The away index is checked before the home index, and the
				// first matching slot takes the player, so the player fills one slot only.
				if( round.noRound == 1 ) {
					if( round.awayIndex == player.number ) {
						round.SetAwayPlayer( player );
						return true;
					}
					if( round.homeIndex == player.number ) {
						round.SetHomePlayer( player );
						return true;
					}
				}
			}
			return false;
		}
		public bool SetPlayer( HRDerbyRound prev_round )
		{
			HRDerbyPlayerEx winner = prev_round.GetWinner();
			if( winner == null ) {
				return false;
			}

			HRDerbyRound round = null;
			for( int i = 0 ; i < this.rounds.Count ; i++ ) {
				round = this.rounds[ i ];
				// The target is the next-round match whose away or home index equals this match's
				// play index. For example, round-1 play 3 feeds the round-2 match with homeIndex
				// 3.
				if( round.noRound == ( prev_round.noRound + 1 ) ) {
					if( round.awayIndex == prev_round.playIndex ) {
						round.SetAwayPlayer( winner.player );
						return true;
					}
					if( round.homeIndex == prev_round.playIndex ) {
						round.SetHomePlayer( winner.player );
						return true;
					}
				}
			}
			return false;
		}


		public bool IsRoundEnd( int noRound )
		{
			foreach( var round in this.rounds ) {
				if( round.noRound == noRound && round.isResult == false ) {
					return false;
				}
			}
			return true;
		}
		public bool RoundFinish( int noRound )
		{
			foreach( var round in this.rounds ) {
				if( round.noRound == noRound ) {
					// Stops at the first match whose OnResult fails. Matches earlier in the list
					// have already had OnResult called.
					if( round.OnResult() == false ) {
						return false;
					}
				}
			}
			int nextRound = noRound + 1;
			// After the final round, nextRound is greater than noMaxRound and nothing advances.
			// Otherwise each next-round match takes the winners of the two previous-round matches
			// named by its away and home indexes.
			if( nextRound <= this.noMaxRound ) {
				foreach( var round in this.rounds ) {
					if( round.noRound == nextRound ) {
						round.SetAwayPlayer( GetRoundWinner( noRound, round.awayIndex ) );
						round.SetHomePlayer( GetRoundWinner( noRound, round.homeIndex ) );
						// Returns false at the first next-round match that is still not valid once
						// both sides are set. Later matches are left unfilled.
						if( round.isValid == false ) {
							return false;
						}
					}
				}
			}
			return true;
		}
		private HRDerbyPlayer GetRoundWinner( int noRound, int pIndex )
		{
			HRDerbyRound round = GetRound( noRound, pIndex );
			if( round == null ) {
				Debug.LogErrorFormat( "Round({0},{1}) : round find failed!", noRound, pIndex );
				return null;
			}
			HRDerbyPlayerEx winner = round.GetWinner();
			if( winner == null ) {
				Debug.LogErrorFormat( "Round({0},{1}) : round winner error!", noRound, pIndex );
				return null;
			}
			return winner.player;
		}
	}
}
