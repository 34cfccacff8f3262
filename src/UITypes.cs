/// <summary>
/// Rows of ContentsColorTBL for the colours of match messages (ids after the palette's 1-22).
/// </summary>
public static class ContentsColorType
{
    public const int Messagebox_Warning = 23;
    public const int Messagebox_Panelty = 24;
}

/// <summary>
/// The rows of the versus history reward list's string UIs.
/// </summary>
public enum TextType
{
    interval,
    reward,
}

/// <summary>
/// The slots of the roulette's gamble screen.
/// </summary>
public enum CurType
{
    CRANK,
    CONTROL,
    RESULT_VIEW,
    RESULT_LIST,
}
