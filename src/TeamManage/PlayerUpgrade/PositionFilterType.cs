/*
 * Upgrade position filters: all players, pitchers only, or batters only.
 */
using UnityEngine;

namespace TeamManage.PlayerUpgrade
{
    public enum PositionFilterType
    {
        PosAll,
        PosPitcher,
        PosBatter,
    }
}
