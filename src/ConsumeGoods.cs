/// <summary>
/// Goods a price is paid in; ClubOccupyDefine.MatchPlayerInfoOpenMoneyType holds a TICKET value.
/// </summary>
public class ConsumeGoods
{
    public enum TICKET
    {
        None = 0,
        COIN,       // gold
        CASH,       // diamond
        POINT,      // club point
    }
}
