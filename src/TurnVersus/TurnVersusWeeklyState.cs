namespace TurnVersus
{
    /// <summary>
    /// The eight weekly record slots of turn versus, in the order the server sends them.
    /// </summary>
    public enum TurnVersusWeeklyState
    {
        WIN = 0,
        LOSE,
        DRAW,
        HOMERUN,
        STRIKE_OUT,
        BLOCK,
        MISS,
        HEAVY_PITCH,
    }
}
