/*
 * Upgrade sort keys; HighOverall is zero here, unlike the trade list.
 */
using UnityEngine;

namespace TeamManage.PlayerUpgrade
{
    public enum PlayerSortType
    {
        HighOverall,
        LowOverall,
        OldPlayer,
        NewPlayer,
    }
}
