/// <summary>
/// Up to 32 on/off flags in one int, each addressed by its bit number.
/// </summary>
public struct Bit32Flag
{
    /// <summary>
    /// Bits of the flags that choose how a player's overall is calculated.
    /// </summary>
    public enum Type
    {
        eCalcBossBoost = 0,
        eCalcDisplayRelation = 1,
    }

    public int value { get; private set; }

    public Bit32Flag(int value)
    {
        this.value = value;
    }

    /// <summary>
    /// Sets the given bits on.
    /// </summary>
    public void Active(params int[] bits)
    {
        foreach (int bit in bits)
            value |= 1 << bit;
    }

    public bool this[int bit]
    {
        get { return 0 != (value & (1 << bit)); }
    }
}
