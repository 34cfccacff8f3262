/// <summary>
/// The game figures that earn MVP points, indexing SeasonGameMvpPointTBL's weights. Max is the
/// count.
/// </summary>
public enum MvpStat
{
    Hit = 0,
    Hit2,
    Hit3,
    Homerun,
    RBI,
    StealSuccess,
    Win,
    Save,
    Hold,
    Outs,
    StrikeOut,
    Max,
}

/// <summary>
/// The strike zone grid that pitches are tallied on: ZoneHorCount columns by ZoneVerCount rows.
/// </summary>
public enum PitchAnalysis
{
    ZoneHorCount = 3,
    ZoneVerCount = 3,
    ZoneCount = ZoneHorCount * ZoneVerCount,
}

/// <summary>
/// Innings of a game; the value is the inning number.
/// </summary>
public enum Inning
{
    None = 0,
    Nine = 9,
    Twelve = 12,
}

/// <summary>
/// A player's condition, worst to best, so a lower value is a worse condition; the server sends
/// it as this index.
/// </summary>
public enum ConditionState
{
    Worst = 0,
    Bad,
    Normal,
    Good,
    Best,
}

/// <summary>
/// Home-run mode buffs by buff id (HomerunBuffItemTBL): 0 power, 2 the combo shield.
/// </summary>
public static class HRBuff
{
    public enum Type
    {
        POWER = 0,
        COMBO,
        SHIELD,
        TIME,
        STEAL,
    }
}
