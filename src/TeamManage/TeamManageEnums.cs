/*
 * Defines the team manage scene contexts and, for equipment, the combine slot positions, filters,
 * sorts, item states, list modes, player position filters and roster kinds.
 */
namespace TeamManage
{
    public enum ContentsType : int
    {
        TeamManageScene = 0,
        HomeRunModeScene = 1,
    }
}

namespace TeamManage.Equip
{
    /// <summary>
    /// Max is 3, the count of the three combine slots.
    /// </summary>
    public enum CombinePosition : int
    {
        Top = 0,
        Rightbottom = 1,
        Leftbottom = 2,
        Max = 3,
    }

    /// <summary>
    /// The item filters follow Batter and Pitcher in their tens digit: 11-16 are batter items and
    /// 21-26 are pitcher items.
    /// </summary>
    public enum EquipFilterType : int
    {
        All = 0,
        Pitcher = 1,
        Batter = 2,
        BatterGoggles = 11,
        Bat = 12,
        BatterGlove = 13,
        BatterDefGlove = 14,
        BatterGuard = 15,
        BatterSpikes = 16,
        PitcherGoggles = 21,
        PitcherBubblegum = 22,
        PitcherNecklace = 23,
        PitcherGlove = 24,
        PitcherRosinbag = 25,
        PitcherSpikes = 26,
    }

    public enum EquipSortType : int
    {
        High = 0,
        Low = 1,
        Latest = 2,
    }

    public enum ItemState : int
    {
        Combine = 0,
        Equip = 1,
    }

    public enum ListMode : int
    {
        Player = 0,
        Equipment = 1,
    }

    /// <summary>
    /// PosAll at 0 covers every position, and the rest run 1-12 with one value per position.
    /// </summary>
    public enum PlayerFilterType : int
    {
        PosAll = 0,
        PosSP = 1,
        PosRP = 2,
        PosCP = 3,
        Pos1B = 4,
        Pos2B = 5,
        Pos3B = 6,
        PosC = 7,
        PosDH = 8,
        PosSS = 9,
        PosRF = 10,
        PosCF = 11,
        PosLF = 12,
    }

    public enum PlayerSortType : int
    {
        Latest = 0,
        HighOverall = 1,
        LowOverall = 2,
    }

    public enum RosterType : int
    {
        None = 0,
        RosterA = 1,
        RosterB = 2,

        /// <summary>
        /// The filter boxes' third entry beside RosterA and RosterB: the players on no roster.
        /// </summary>
        All = None,
        /// <summary>
        /// None, All and SelectRoster are all 0, so a comparison cannot tell them apart.
        /// </summary>
        SelectRoster = None,
    }
}
