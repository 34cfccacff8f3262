/*
 * Defines roulette slot markers, event kinds and currency kinds.
 */
namespace Roulette
{
    public enum Roulette_ItemSlot : int
    {
        WIN_ADD_SLOT = 5,
        MAX = 8,
    }

    public enum eEventType : int
    {
        NONE = 0,
        ITEM = 1,
        PROBABILITY = 2,
    }

    public enum eType : int
    {
        NONE = 0,
        GOLD = 1,
        CASH = 2,
        /// <summary>
        /// MAX has the same value as CASH, 2, so it is the highest kind rather than a count one
        /// past it.
        /// </summary>
        MAX = 2,
    }
}
