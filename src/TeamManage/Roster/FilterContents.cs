/*
 * Roster filter contents: pitchers, batters, or usable players, numbered zero to two.
 */
using UnityEngine;

namespace TeamManage.Roster
{
    public enum FilterContents
    {
        Pitcher,
        Batter,
        Usable,
    }
}
