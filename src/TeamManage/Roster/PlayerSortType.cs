/*
 * Roster sort keys; the last three sort by single batter ratings instead.
 */
using UnityEngine;

namespace TeamManage.Roster
{
    public enum PlayerSortType
    {
        HighOverall,
        LowOverall,
        NewPlayer,
        OldPlayer,
        Power,
        RContact,
        LContact,
    }
}
