/*
 * Holds an all-star roster as a list of player entries, each with a lineup slot and a position. An
 * entry must pass a validity check before it joins the list. Sorting puts every non-pitcher ahead
 * of every pitcher, and orders each group by lineup slot. The team counts as valid once it holds
 * at least 25 entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    public class AllStarPlayer
    {
        public int uniqueID;
        public int playerID;
        public int playerNO;
        public int teamID;
        public PlayerPosition position = PlayerPosition.None;

        public int lineup = -1;

        public AllStarPlayer( int uID, int pID, int pNO, int tID, PlayerPosition pos, int index ) {
            uniqueID = uID;
            playerID = pID;
            playerNO = pNO;
            teamID = tID;
            position = pos;
            lineup = index;
        }

        public bool IsValid() {
            // An entry is valid only with a lineup slot of zero or more, a set position and a
            // player ID above zero.
            if( lineup < 0 ) return false;
            if( position == PlayerPosition.None ) return false;
            return ( 0 < playerID ) ? true : false;
        }

        public string ToString() {
            return string.Format( "[AllStarPlayer] {0}, {1}({6}), {2}, {3}, {4}, {5}", lineup, position, uniqueID, playerID, playerNO, teamID, Manage.Utility.GetPlayerMainPosition( playerID ) );
        }

        public static int Compare( AllStarPlayer left, AllStarPlayer right ) {
            // Pitchers get 100 added to their slot so that they sort after fielders: a pitcher in
            // slot 2 ranks as 102, behind a fielder in slot 8. This holds while fielder slots stay
            // below 100.
            int lo = ( Manage.Utility.IsPitcherPosition( left.position ) ) ? left.lineup + 100 : left.lineup;
            int ro = ( Manage.Utility.IsPitcherPosition( right.position ) ) ? right.lineup + 100 : right.lineup;

            if( lo > ro ) return 1;
            if( lo < ro ) return -1;
            return 0;
        }
    }


    public class AllStarTeam
    {
        public int teamID { get; private set; }
        public List<AllStarPlayer> players { get; private set; }
        public bool isValid {
            get {
                // Only the count is checked, not the positions: 24 entries is invalid, and 25 or
                // more is valid.
                return ( players.Count < 25 ) ? false : true;
            }
        }

        public AllStarTeam( int teamID ) {
            this.teamID = teamID;
            this.players = new List<AllStarPlayer>( 25 );
        }

        public bool IsExists( int playerNO ) {
            foreach( var player in players ) {
                if( player.playerNO == playerNO ) return true;
            }
            return false;
        }

        public bool Add( AllStarPlayer player ) {
            // An invalid entry is logged, pauses the Unity editor through Debug.Break and is left
            // out. Duplicates are not checked here; IsExists looks them up by player number.
            if( !player.IsValid() ) {
                Debug.LogError( player.ToString() );
                Debug.Break();
                return false;
            }
            players.Add( player );
            return true;
        }

        public void Sort() {
            players.Sort( AllStarPlayer.Compare );
        }
    }
}
