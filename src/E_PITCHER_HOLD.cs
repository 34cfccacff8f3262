/// <summary>
/// Hold1B to Hold3B are 1 to 3 after None at 0, and TOTAL is 4.
/// </summary>
public enum E_PITCHER_HOLD
{
    None,

    Hold1B,
    Hold2B,
    Hold3B,
    TOTAL
}
