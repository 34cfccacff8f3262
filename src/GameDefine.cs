/// <summary>
/// Fixed sizes of the game's rules.
/// </summary>
public static class GameDefine
{
    /// Batters in a batting order.
    public const int BATTING_ORDER_MAX = 9;
    /// Stat type/value pairs a skill carries (columns of SkillListTBL).
    public const int MAX_SKILL_ADD_STATE = 3;
}
