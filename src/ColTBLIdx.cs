/// <summary>
/// Row ids of ContentsColorTBL that code names; each row's name column carries the member name.
/// </summary>
public static class ColTBLIdx
{
    public enum eContentsColor
    {
        BURST_ON    = 101,
        SKILL_ON    = 102,
        EMPTY_BLACK = 103,
    }
}
