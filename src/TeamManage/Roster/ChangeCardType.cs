/*
 * Card change roles, with None as the zero default before any choice.
 */
using UnityEngine;

namespace TeamManage.Roster
{ 
    public enum ChangeCardType
    {
        None,
        Dest,
        Src
    }
}
