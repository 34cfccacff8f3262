/*
 * Division choices for a filter, with All as the zero default.
 */
using UnityEngine;

namespace TeamManage.PlayerTrade
{
    public enum DivisionOption
    {
        All,
        East,
        Central,
        West,
    }
}
