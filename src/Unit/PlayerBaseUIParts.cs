namespace Unit.UnitSub
{
    /// <summary>
    /// Which position a card shows: its main position or the one it plays now.
    /// </summary>
    public enum PosType
    {
        Main = 0,
        Current,
    }
}
