/// <summary>
/// Holds a long price range from min to max and an int unit.
/// </summary>
public class MarketSalePriceRangeData
{
    public long min;
    public long max;
    public int unit;
}
