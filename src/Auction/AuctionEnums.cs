/*
 * Defines auction listing states, with None as -1, and a seven-day count.
 */
namespace Auction
{
    public enum AuctionRegistState : int
    {
        None = -1,
        Sale = 0,
        SaleFail = 1,
        SaleOk = 2,
    }

    public enum WeekType : int
    {
        Count = 7,
    }
}
