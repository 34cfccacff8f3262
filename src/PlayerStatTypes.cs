/// <summary>
/// The batting stats of a PlayerTBL row, in column order (the B_ stats of PlayerAddStat).
/// </summary>
public enum BatterStatType
{
    LContact = 0,
    RContact,
    Power,
    Throw,
    Speed,
    Defense,
    Eye,
    Max,
}

/// <summary>
/// The stats of one pitch, in column order after the pitch id.
/// </summary>
public enum PitcherStatType
{
    Control = 0,
    Speed,
    Move,
    Power,
    Max,
}
