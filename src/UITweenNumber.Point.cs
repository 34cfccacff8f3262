/// <summary>
/// UITweenNumber for the user's money: counts to the current amount.
/// </summary>
public partial class UITweenNumber
{
    public void Set(GameMoney.Point point)
    {
        if (null == point)
            return;

        Set(point.current);
    }
}
