/*
 * Roster steps; Max equals three, the number of steps before it.
 */
using UnityEngine;

namespace TeamManage.Roster
{
    public enum StepType
    {
        Wait,
        Select,
        Change,
        Max,
    }
}
