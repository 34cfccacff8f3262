/*
 * League choices for a filter, with All as the zero default.
 */
using UnityEngine;

namespace TeamManage.PlayerTrade
{
    public enum LeagueOption
    {
        All,
        AL,
        NL,
    }
}
