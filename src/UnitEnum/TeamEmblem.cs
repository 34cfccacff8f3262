using UnityEngine;

namespace UnitEnum
{
    /// <summary>
    /// Constant 와 맞춰줘야 함
    /// </summary>
    public enum TeamEmblem
    {
        /// <summary>
        /// Values run 0 to 2 in this order.
        /// </summary>
        Emblem_Base,
        Emblem_Primart,
        Emblem_Primart_main,
    }
}
