/*
 * Numbering starts at one, so a default zero value names no member.
 */
using UnityEngine;

namespace TeamManage.PlayerTrade
{
    public enum OptionGroup
    {
        League = 1,
        Division,
    }
}
