/*
 * Defines player sort orders, position and roster filters, and the two steps of player selection
 * and equipment selection.
 */
namespace PlayerEquipManage
{
    public enum PlayerSortType : int
    {
        HighOverall = 0,
        LowOverall = 1,
        NewPlayer = 2,
        OldPlayer = 3,
        Power = 4,
        RContact = 5,
        LContact = 6,
    }

    public enum PositionFilterType : int
    {
        Pitcher = 0,
        Batter = 1,
    }

    /// <summary>
    /// Starts at 1, so RosterA and RosterB have the same values, 1 and 2, as in
    /// TeamManage.Equip.RosterType.
    /// </summary>
    public enum RosterFilterType : int
    {
        RosterA = 1,
        RosterB = 2,
        RosterNone = 3,
    }

    public enum StepType : int
    {
        PlayerSelect = 0,
        EquipSelect = 1,
        Max = 2,
    }
}
