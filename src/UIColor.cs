using UnityEngine;

/// <summary>
/// A colour of the UI, given as 0-255 components (or 0-1 floats), usable wherever an engine Color
/// is, and written in hex ("rrggbb") for the colour codes ("[rrggbb]") of coloured text.
/// </summary>
public class UIColor
{
    public Color color;

    public UIColor() : this(1f, 1f, 1f) { }

    public UIColor(int r, int g, int b, int a = 255) : this(r / 255f, g / 255f, b / 255f, a / 255f) { }

    public UIColor(float r, float g, float b, float a = 1f)
    {
        color = new Color(r, g, b, a);
    }

    public static UIColor WHITE { get { return new UIColor(255, 255, 255); } }

    /// Rows of ContentsColorTBL's palette (CustomColor.Color_01 to Color_22), for ContentsColorTBL.GetUIColor.
    public const int Black = 1, LightGray = 4, White = 7, Yellow = 13, Red = 15, Blue = 20;

    public static implicit operator Color(UIColor c)
    {
        return null == c ? Color.white : c.color;
    }

    public static implicit operator UIColor(Color c)
    {
        return new UIColor(c.r, c.g, c.b, c.a);
    }

    static int Byte(float v)
    {
        return Mathf.Clamp(Mathf.RoundToInt(v * 255f), 0, 255);
    }

    /// "rrggbb", which callers put in NGUI's brackets
    public override string ToString()
    {
        return string.Format("{0:x2}{1:x2}{2:x2}", Byte(color.r), Byte(color.g), Byte(color.b));
    }

    /// text in this colour: "[rrggbb]text[-]"
    public string ToString(string text)
    {
        return string.Format("[{0}]{1}[-]", ToString(), text);
    }

    public string ToString(int value)
    {
        return ToString(value.ToString());
    }
}
