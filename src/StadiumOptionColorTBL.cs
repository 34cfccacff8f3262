/*
 * Loads per-stadium colour sets that are spread over several lines rather than one row. Each
 * record is a stadium id line, a graphic line and a count line, followed by that many colour
 * lines. Each record is stored under a key packed from stadium id and graphic value. ReadData
 * parses one record, and LoadData loops over it until the file ends or a record has a stadium id
 * of zero or less. GetData and GetDicData read the resulting dictionary through the singleton
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;


public class StadiumColor
{
    public int stadiumID;
    public int graphic;
    public int colorCount;
    public List<BlendColor> colorData;

    public StadiumColor()
    {
    }

    /// <summary>
    /// A stadium id of zero or less marks the record as invalid. LoadData uses this as its stop
    /// signal.
    /// </summary>
    public bool isValid
    {
        get { return 0 < stadiumID; }
    }

    public int uniqueKey
    {
        get { return StadiumColor.MakeKey(this.stadiumID, this.graphic); }
    }

    /// <summary>
    /// The stadium id is shifted left by eight bits and combined with the graphic value. For
    /// example, stadium 5 with graphic 2 gives 5 * 256 + 2 = 1282. Graphic values above 255 would
    /// spill into the stadium bits.
    /// </summary>
    public static int MakeKey(int sID, int gLevel)
    {
        return (sID << 8) | (gLevel);
    }
}


public class StadiumOptionColorTBL : Singleton<StadiumOptionColorTBL>, ITable
{
    Dictionary<int, StadiumColor> dicData;

    public StadiumOptionColorTBL()
    {
        this.dicData = new Dictionary<int, StadiumColor>();
    }

    public override string ToString()
    {
        return string.Format("StadiumOptionColorTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "StadiumOptionColorTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (!tr.Open(path, file))
        {
            return false;
        }

        StadiumColor data = null;
        // Reaching end of file or an invalid id ends the load with true, and any records after an
        // invalid id are ignored. A record cut off partway makes ReadData return false, so the
        // loop exits and the load reports false. A repeated key makes Dictionary.Add throw.
        while (ReadData(tr, out data))
        {
            if (data != null && data.isValid)
            {
                this.dicData.Add(data.uniqueKey, data);
            }
            else
            {
                tr.Close();
                return true;
            }
        }

        tr.Close();

        return false;
    }

    bool ReadData(TableReader tr, out StadiumColor data)
    {
        string buf = null;
        // The three header lines are each read as a single string and parsed as one integer.
        if (!tr.ReadLine(out buf))
        {
            data = null;
            return true;
        }

        data = new StadiumColor();
        data.stadiumID = int.Parse(buf);

        if (!tr.ReadLine(out buf))
        {
            return false;
        }
        data.graphic = int.Parse(buf);

        if (!tr.ReadLine(out buf))
        {
            return false;
        }
        data.colorCount = int.Parse(buf);

        data.colorData = new List<BlendColor>(data.colorCount);

        string[] buffer = null;
        // Each colour line has 14 columns: object name, material name, then four byte values
        // (RGBA) for each of day, sunset and night. byte.Parse throws for a value outside 0–255.
        for (int i = 0; i < data.colorCount; ++i)
        {
            if (!tr.ReadLine(out buffer))
            {
                return false;
            }

            BlendColor color = new BlendColor();
            int index = 0;
            color.szGo = buffer[index++];
            color.szMtrl = buffer[index++];

            color.day = new Color32(
                byte.Parse(buffer[index++]), byte.Parse(buffer[index++]),
                byte.Parse(buffer[index++]), byte.Parse(buffer[index++]));

            color.sunset = new Color32(
                byte.Parse(buffer[index++]), byte.Parse(buffer[index++]),
                byte.Parse(buffer[index++]), byte.Parse(buffer[index++]));

            color.night = new Color32(
                byte.Parse(buffer[index++]), byte.Parse(buffer[index++]),
                byte.Parse(buffer[index++]), byte.Parse(buffer[index++]));

            data.colorData.Add(color);
        }

        return true;
    }

    public static StadiumColor GetData(int stadiumID, int graphicLevel)
    {
        // When nothing is loaded, this returns null without logging, unlike a normal miss below.
        if (Singleton<StadiumOptionColorTBL>.Inst.dicData == null || Singleton<StadiumOptionColorTBL>.Inst.dicData.Count == 0)
        {
            return null;
        }

        StadiumColor result = null;
        if (!Singleton<StadiumOptionColorTBL>.Inst.dicData.TryGetValue(StadiumColor.MakeKey(stadiumID, graphicLevel), out result))
        {
            Debug.LogErrorFormat("[TBL] {0} : stadium({1}) level({2}) is not exists!", Singleton<StadiumOptionColorTBL>.Inst.ToString(), stadiumID, graphicLevel);
        }
        return result;
    }

    /// <summary>
    /// Returns the live dictionary itself, so any change a caller makes affects every later lookup.
    /// </summary>
    public static Dictionary<int, StadiumColor> GetDicData()
    {
        return Singleton<StadiumOptionColorTBL>.Inst.dicData;
    }
}
