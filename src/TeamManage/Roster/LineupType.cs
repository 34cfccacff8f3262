/*
 * Lineup kinds, split into pitcher and batter lineups, numbered zero and one.
 */
using UnityEngine;

namespace TeamManage.Roster
{
    public enum LineupType
    {
        Pitcher,
        Batter,
    }
}
