using UnityEngine;

public class BlendColor
{
    public string szGo;
    public string szMtrl;
    /// <summary>
    /// Color32 stores each RGBA channel as one byte, 0 to 255.
    /// </summary>
    public Color32 day;
    public Color32 sunset;
    public Color32 night;
}
