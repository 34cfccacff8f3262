/*
 * Defines game-wide values: a cheat hit-position record, the cheat categories, enchant tiers,
 * index lists for home-run mode and in-game direction constants, and the scoreboard columns.
 * Several enums end in a member equal to their count.
 */
using UnityEngine;

/// <summary>
/// Groups one hit setting: a position, a force, two floats named LHValue and LRValue, and a slice
/// flag with its angle and point.
/// </summary>
public struct cheatHitPos
{
    public Vector3 hitPos;
    public float LHValue;
    public float LRValue;
    public float hitForce;
    public bool hitSlice;
    public float sliceAngle;
    public float slicePoint;
}

public enum cheatType : int
{
    none = -1,
    pitcher = 0,
    batter = 1,
    runner = 2,
    defenser = 3,
    utility = 4,
    camera = 5,
    total = 6,

    /// <summary>
    /// The upper-case names are aliases with the same values. MAX and total are both 6, the number
    /// of categories from pitcher through camera. none is -1.
    /// </summary>
    PITCHER = pitcher,
    BATTER = batter,
    RUNNER = runner,
    DEFENSER = defenser,
    UTIL = utility,
    CAMERA = camera,
    MAX = total,
}

public enum eEnchantType : int
{
    None = 0,
    Type1 = 1,
    Type2 = 2,
    Type3 = 3,
    Type4 = 4,
    Type5 = 5,
}

public enum eHomerunDefine : int
{
    eHomerunDefine_MaxRefillTicketCount = 0,
    eHomerunDefine_PlayTime = 1,
    eHomerunDefine_BonusTimeDistance = 2,
    eHomerunDefine_BonusTime = 3,
    eHomerunDefine_BurningMax = 4,
    eHomerunDefine_BurningTime = 5,
    eHomerunDefine_BurningEffect = 6,
    eHomerunDefine_MaxDistance = 7,
    eHomerunDefine_MaxPoint = 8,
    eHomerunDefine_HitPoint = 9,
    eHomerunDefine_HomerunPoint = 10,
    eHomerunDefine_ComboPoint = 11,
    eHomerunDefine_CyclingHomerun = 12,
    eHomerunDefine_AimHomerun = 13,
    eHomerunDefine_PlusContact = 14,
    eHomerunDefine_PlusPower = 15,
    eHomerunDefine_SpecialballDefaultGroup = 16,
    eHomerunDefine_PitcherRight = 17,
    eHomerunDefine_PitcherLeft = 18,
    eHomerunDefine_HitMaxPoint = 19,
    eHomerunDefine_HitMaxHomerun = 20,
    eHomerunDefine_HitMaxDist = 21,
    eHomerunDefine_HitMaxCombo = 22,
    eHomerunDefine_Stadium = 23,
    eHomerunDefine_BallSpeed = 24,
    eHomerunDefine_BurningContact = 25,
    eHomerunDefine_BurningPower = 26,
    eHomerunDefine_Goal_PlusBurningPower = 27,
    /// <summary>
    /// eMax is 28, one past the last index, so it can size a table holding these constants.
    /// </summary>
    eMax = 28,
}

public enum eIngameDirectionConst : int
{
    CAMEREA_VIEWRATE_STRIKEOUT_BATTER_MYTEAM = 0,
    CAMEREA_VIEWRATE_STRIKEOUT_PITCHER_MYTEAM = 1,
    Max = 2,
}

public enum scoreboard : int
{
    inning = 0,
    run = 1,
    hit = 2,
    error = 3,
    balls = 4,
    count_ball = 5,
    count_strike = 6,
    count_out = 7,
    h = 8,
    e = 9,
    fc = 10,
    /// <summary>
    /// total is 11, the number of columns from inning through fc.
    /// </summary>
    total = 11,
}

public enum statisticType : int
{
    total = 0,
}
