/*
 * Trade sort keys; LowOverall is zero, so it is the default sort.
 */
using UnityEngine;

namespace TeamManage.PlayerTrade
{
    public enum PlayerSortType
    {
        LowOverall,
        HighOverall,
        NewPlayer,
        OldPlayer,
    }
}
