/*
 * Loads named colors keyed by uID, built from three float components per row, and serves them as a
 * Color, a UIColor, a hex string or text wrapped in the color. Every getter goes through GetData,
 * which logs an error for an unknown uID. The getter then falls back to white.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class ContentsColorData
{
    public int uID;
    public string name;
    public Color color;

    /// <summary>
    /// Conversion goes through UIColor's cast from Color; haxColor below is that value's ToString.
    /// </summary>
    public UIColor uiColor { get { return (UIColor)color; } }
    public string haxColor { get { return uiColor.ToString(); } }
}

public class ContentsColorTBL : Singleton<ContentsColorTBL>, ITable
{
    Dictionary<int, ContentsColorData> dicData;

    public ContentsColorTBL()
    {
        dicData = new Dictionary<int, ContentsColorData>();
    }

    public override string ToString()
    {
        return string.Format("ContentsColorTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ContentsColorTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] row;
        while (reader.ReadLine(out row))
        {
            ContentsColorData data = new ContentsColorData();

            int col = 0;
            data.uID = int.Parse(row[col++]);
            data.name = row[col++];
            // The table stores values with a dot as the decimal sign, so they are read with the
            // invariant culture whatever the device culture is.
            float r = float.Parse(row[col++], CultureInfo.InvariantCulture);
            float g = float.Parse(row[col++], CultureInfo.InvariantCulture);
            float b = float.Parse(row[col++], CultureInfo.InvariantCulture);
            // Unity's three-argument Color sets alpha to 1; the components are stored as read,
            // with no clamping here.
            data.color = new Color(r, g, b);

            // A duplicate uID makes Dictionary.Add throw and ends the load.
            dicData.Add(data.uID, data);
        }
        reader.Close();

        return true;
    }

    public static Color GetColor(int uID)
    {
        ContentsColorData data = GetData(uID);
        // Unknown uIDs give opaque white.
        if (data == null) return new Color(1f, 1f, 1f);

        return data.color;      
    }

    public static UIColor GetUIColor(int uID)
    {
        ContentsColorData data = GetData(uID);
        if (data == null) return new UIColor(1f, 1f, 1f);

        return data.uiColor;
    }

    public static string GetHaxColor(int uID)
    {
        ContentsColorData data = GetData(uID);
        // The fallback is the bare six-digit form with no leading '#'.
        if (data == null) return "ffffff";

        return data.haxColor;
    }

    /// <summary>
    /// Through GetUIColor, an unknown uID wraps the text in white.
    /// </summary>
    public static string GetString(int uID, string text)
    {
        return GetUIColor(uID).ToString(text);
    }

    public static ContentsColorData GetData(int uID)
    {
        ContentsColorData result = null;
        if (!Singleton<ContentsColorTBL>.Inst.dicData.TryGetValue(uID, out result))
        {
            Debug.LogErrorFormat("[TBL] {0} : ContentsColorData({1}) is not exists!", Singleton<ContentsColorTBL>.Inst.ToString(), uID);
        }

        return result;
    }

    /// <summary>
    /// Returns the live dictionary, so callers can see or change every entry.
    /// </summary>
    public static Dictionary<int,ContentsColorData> GetDicData()
    {
        return Singleton<ContentsColorTBL>.Inst.dicData;
    }
}
