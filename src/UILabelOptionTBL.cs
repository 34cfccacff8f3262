/*
 * Loads label styling presets keyed by uID. Each preset holds a font style, an effect with color
 * and offset, and an optional two-color gradient. Colors are stored as 0–255 integer channels and
 * converted to Unity Color on each read by dividing by 255. Initialize reads the file named
 * LabelOptionTBL, not the class name. GetData returns null silently when the table is empty, and
 * logs and returns null for an unknown uID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabelEffectData
{
    public int styleID;
    public int colorR = 0;
    public int colorG = 0;
    public int colorB = 0;
    public int colorA = 0;
    /// <summary>
    /// Vector2.one is only the default for objects built by hand; the loader always replaces it
    /// with the two parsed offset values.
    /// </summary>
    public Vector2 spacing = Vector2.one;

    /// <summary>
    /// The stored integer is cast to UILabel.Effect with no range check.
    /// </summary>
    public UILabel.Effect style { get { return (UILabel.Effect)this.styleID; } }
    /// <summary>
    /// Example: colorR 255 and colorG 128 give channels 1.0 and about 0.502. Values outside 0–255
    /// are not clamped here and pass into the Color as computed.
    /// </summary>
    public Color color { get { return new Color(this.colorR / 255f, this.colorG / 255f, this.colorB / 255f, this.colorA / 255f); } }
}

public class UILabelGradationData
{
    public bool isGradation;

    public int topColorR;
    public int topColorG;
    public int topColorB;
    public int topColorA;

    public int botColorR;
    public int botColorG;
    public int botColorB;
    public int botColorA;

    public Color topColor { get { return new Color(this.topColorR / 255f, this.topColorG / 255f, this.topColorB / 255f, this.topColorA / 255f); } }
    public Color botColor { get { return new Color(this.botColorR / 255f, this.botColorG / 255f, this.botColorB / 255f, this.botColorA / 255f); } }
}

public class LabelOptionData
{
    public int uID;
    public int fontStyleID;
    public UILabelEffectData effect;
    public UILabelGradationData gradation;
    public Vector2 spacing;

    /// <summary>
    /// The nested objects are created here so a LabelOptionData built outside the loader never has
    /// null effect or gradation; the loader replaces both anyway.
    /// </summary>
    public LabelOptionData()
    {
        this.effect = new UILabelEffectData();
        this.gradation = new UILabelGradationData();
    }

    /// <summary>
    /// fontStyleID is cast to UnityEngine.FontStyle, where 0 is Normal, 1 Bold, 2 Italic and 3
    /// BoldAndItalic.
    /// </summary>
    public FontStyle fontStyle { get { return (FontStyle)fontStyleID; } }
}

public class UILabelOptionTBL : Singleton<UILabelOptionTBL>, ITable
{
    Dictionary<int, LabelOptionData> dicData;

    public UILabelOptionTBL()
    {
        dicData = new Dictionary<int, LabelOptionData>();
    }

    public override string ToString()
    {
        return string.Format("UILabelOptionTBL({0})", dicData.Count);
    }

    //-----------------------------------------------------
    // Public Functions
    //-----------------------------------------------------
    public bool Initialize()
    {
        return this.LoadData("TBL", "LabelOptionTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    //-----------------------------------------------------
    // Private Functions
    //-----------------------------------------------------
    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
        {
            return false;
        }

        string[] tokens;
        while (reader.ReadLine(out tokens))
        {
            LabelOptionData data = new LabelOptionData();
            int index = 0;

            data.uID = int.Parse(tokens[index++]);
            data.fontStyleID = int.Parse(tokens[index++]);
            data.effect = new UILabelEffectData();
            data.effect.styleID = int.Parse(tokens[index++]); // effectType
            data.effect.colorR = int.Parse(tokens[index++]);
            data.effect.colorG = int.Parse(tokens[index++]);
            data.effect.colorB = int.Parse(tokens[index++]);
            data.effect.colorA = int.Parse(tokens[index++]);
            // InvariantCulture makes "1.5" parse the same on every device; under a culture that
            // uses a comma as the decimal mark, a plain float.Parse would misread it or throw.
            float ex = float.Parse(tokens[index++], System.Globalization.CultureInfo.InvariantCulture);
            float ey = float.Parse(tokens[index++], System.Globalization.CultureInfo.InvariantCulture);
            data.effect.spacing = new Vector2(ex, ey);
            data.gradation = new UILabelGradationData(); // gradation
            // Any positive value turns the gradient on, and zero or negative turns it off. The
            // eight gradient channels are parsed either way, so the columns must be present.
            data.gradation.isGradation = int.Parse(tokens[index++]) > 0 ? true : false;
            data.gradation.topColorR = int.Parse(tokens[index++]);
            data.gradation.topColorG = int.Parse(tokens[index++]);
            data.gradation.topColorB = int.Parse(tokens[index++]);
            data.gradation.topColorA = int.Parse(tokens[index++]);
            data.gradation.botColorR = int.Parse(tokens[index++]);
            data.gradation.botColorG = int.Parse(tokens[index++]);
            data.gradation.botColorB = int.Parse(tokens[index++]);
            data.gradation.botColorA = int.Parse(tokens[index++]);

            // A duplicate uID makes Dictionary.Add throw ArgumentException and ends the load.
            dicData.Add(data.uID, data);
        }
        reader.Close();
        return true;
    }

    //-----------------------------------------------------
    // Static Functions
    //-----------------------------------------------------
    public static LabelOptionData GetData(int nID)
    {
        // This empty-table check returns before the error log, so lookups made before Initialize
        // stay silent.
        if (Inst.dicData == null || Inst.dicData.Count <= 0)
        {
            return null;
        }

        LabelOptionData data = null;
        if (!Inst.dicData.TryGetValue(nID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : uID({1}) is not exists!", Inst.ToString(), nID);
        }
        return data;
    }
}
