/// <summary>
/// Nests labelTypes, the combinations of labels, values and percents, inside a static class.
/// </summary>
public static class WMG_Enums
{
    public enum labelTypes : int
    {
        None = 0,
        Labels_Only = 1,
        Labels_Percents = 2,
        Labels_Values = 3,
        Labels_Values_Percents = 4,
        Values_Only = 5,
        Percents_Only = 6,
        Values_Percents = 7,
    }
}
