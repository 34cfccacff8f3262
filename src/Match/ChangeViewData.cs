/*
 * Holds one substitution record: the incoming player, the outgoing player, and whether it was a
 * lineup swap or a field position swap. It also provides comparison functions that Team passes to
 * List.Sort to order its change list for the attack and defense views.
 */
using UnityEngine;

namespace Match
{
    public class ChangeViewData
    {
        public enum ChangeType
        {
            None,
            PlayerChange,
            PositionChange,
        }

        public ChangeViewData(Player _in, Player _out, ChangeType _type)
        {
            inPlayer = _in;
            outPlayer = _out;
            changeType = _type;
        }

        public Player inPlayer { get; set; }
        public Player outPlayer { get; set; }
        public ChangeType changeType { get; set; }

        /// <summary>
        /// Returns -1 (left first) when left's incoming player has the ePP_P role or left is a
        /// PlayerChange; otherwise 1. Only left is examined.
        /// </summary>
        public static int SortDefense(ChangeViewData left, ChangeViewData right)
        {
            if (left.inPlayer.playerRole == E_PLAYER_POSITION.ePP_P)
                return -1;

            if (left.changeType == ChangeType.PlayerChange)
                return -1;

            return 1;
        }

        /// <summary>
        /// Returns -1 only when left's incoming player has the ePP_BATTER role.
        /// </summary>
        public static int SortAttack(ChangeViewData left, ChangeViewData right)
        {
            if (left.inPlayer.playerRole == E_PLAYER_POSITION.ePP_BATTER)
                return -1;

            return 1;
        }
    }
}
