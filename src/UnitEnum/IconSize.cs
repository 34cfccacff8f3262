/*
 * Icon sizes, with None as the zero default and two fixed sizes.
 */
using UnityEngine;

namespace UnitEnum
{
    public enum IconSize
    {
        None,
        IconSize_64,
        IconSize_128,
    }
}
