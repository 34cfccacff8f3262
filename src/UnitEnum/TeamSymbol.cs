using UnityEngine;

namespace UnitEnum
{ 
    public enum TeamSymbol
    {
        /// <summary>
        /// Symbol_32 is 0 and Symbol_64 is 1.
        /// </summary>
        Symbol_32,
        Symbol_64,
    }
}
