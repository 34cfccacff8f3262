/*
 * Callback signatures for roster sort and filter clicks; forced defaults to true when omitted.
 */
using UnityEngine;

namespace TeamManage.Roster
{
    public delegate void dgOnSortFilterOpen(SortFilterOpenType type);
    public delegate void dgOnClickPlayerFilter(PositionFilterType type, bool forced = true);
    public delegate void dgOnClickPlayerSort(PlayerSortType type, bool forced = true);

}
