/*
 * Trade position filters: all players, pitchers only, or batters only.
 */
using UnityEngine;

namespace TeamManage.PlayerTrade
{
    public enum PositionFilterType
    {
        PosAll,
        PosPitcher,
        PosBatter,
    }
}
