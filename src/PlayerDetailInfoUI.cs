/*
 * Holds only a nested enum of four info kinds, numbered 0 to 3.
 */
using UnityEngine;

public class PlayerDetailInfoUI
{
    public enum InfoType
    {
        Equip   = 0,
        Skill,
        Grow,
        Price,
    }
}
