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

        /// <summary>
        /// The in-match scoreboards' names; they draw the 32-size symbol.
        /// </summary>
        KBOTeam = Symbol_32,
        MLBTeam = Symbol_32,
        TeamSymbol_A = Symbol_32,
        TeamSymbol_B = Symbol_32,
    }
}
