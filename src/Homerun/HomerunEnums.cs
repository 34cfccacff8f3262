/*
 * Defines home-run mode enums: rank and record kinds with Max counts, the screen states from Main
 * to Result, and the pitcher's hand.
 */
namespace Homerun
{
    public enum HomerunRankType : int
    {
        None = -1,
        PointRank = 0,
        HomerunRank = 1,
        Max = 2,
    }

    public enum HomerunRecordType : int
    {
        PointRecord = 0,
        HomerunRecord = 1,
        ComboRecord = 2,
        DistanceRecord = 3,
        Max = 4,
    }

    public enum HomerunState : int
    {
        Main = 0,
        Start = 1,
        Playing = 2,
        Result = 3,
    }

    public enum SelectPitcherType : int
    {
        Left_Hand = 0,
        Right_Hand = 1,
    }
}
