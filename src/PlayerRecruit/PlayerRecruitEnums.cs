/*
 * Defines recruitment states: auction pages with a Max of 3, the piece main page, and scout send
 * and report.
 */
namespace PlayerRecruit
{
    public enum AuctionState : int
    {
        Main = 0,
        Regist = 1,
        Favorite = 2,
        Max = 3,
    }

    public enum PlayerPieceState : int
    {
        Main = 0,
    }

    public enum ScoutState : int
    {
        Send = 0,
        Report = 1,
    }
}
