/*
 * Tells whether the selected card sits in the lineup or inventory.
 */
using UnityEngine;

namespace TeamManage.Roster
{
    public enum SelectCardType
    {
        None,
        Lineup,
        Inven,
    }
}
