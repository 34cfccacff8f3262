/*
 * Loads a single stadium configuration row: default stadium IDs for three leagues, a blend speed,
 * and separate day and night lighting settings. Each lighting block has four RGB colors stored as
 * 0 to 255 integers, an intensity, a shadow strength and an XYZ rotation. StadiumLightData turns
 * these into Unity Color and Vector3 values on each read. GetData returns either the whole
 * configuration or the light settings for day or night.
 */
using System.Globalization;
using UnityEngine;

public class StadiumConfigColorData
{
    public int colorR;
    public int colorG;
    public int colorB;

    /// <summary>
    /// Each read of color rebuilds this field; it is never read back as a cache.
    /// </summary>
    private Color mColor;


    public float normalizeR
    {
        // Maps a 0 to 255 component to Unity's 0 to 1 range, so 255 gives 1 and 128 gives about
        // 0.502. Values outside 0 to 255 are not clamped.
        get { return colorR / 255f; }
    }

    public float normalizeG
    {
        get { return colorG / 255f; }
    }

    public float normalizeB
    {
        get { return colorB / 255f; }
    }


    /// <summary>
    /// Unity's three-argument Color constructor sets alpha to 1, so alpha is always opaque here.
    /// </summary>
    public Color color
    {
        get
        {
            mColor = new Color(normalizeR, normalizeG, normalizeB);
            return mColor;
        }
    }
}

public class StadiumLightData
{
    public StadiumConfigColorData skyColorData;
    public StadiumConfigColorData equatorColorData;
    public StadiumConfigColorData groundColorData;
    public StadiumConfigColorData lightColorData;
    public float lightIntensity;
    public float shadowStrength;
    public float lightRotationX;
    public float lightRotationY;
    public float lightRotationZ;

    /// <summary>
    /// A missing color block gives black instead of throwing; the three color properties below
    /// follow the same rule.
    /// </summary>
    public Color skyColor
    {
        get
        {
            if(skyColorData == null)
            {
                return Color.black;
            }

            return skyColorData.color;
        }
    }

    public Color equatorColor
    {
        get
        {
            if (equatorColorData == null)
            {
                return Color.black;
            }

            return equatorColorData.color;
        }
    }

    public Color groundColor
    {
        get
        {
            if (groundColorData == null)
            {
                return Color.black;
            }

            return groundColorData.color;
        }
    }

    public Color lightColor
    {
        get
        {
            if(lightColorData == null)
            {
                return Color.black;
            }

            return lightColorData.color;
        }
    }

    /// <summary>
    /// The rotation is built from the three stored angles each time it is read.
    /// </summary>
    public Vector3 vecLightRotation
    {
        get
        {
            return new Vector3(lightRotationX, lightRotationY, lightRotationZ);
        }
    }
}

public class StadiumConfigData
{
    public int defaultStadiumID_KBO;
    public int defaultStadiumID_MLB;
    public int defaultStadiumID_CPBL;
    public float blendSpeed;
    public StadiumLightData dayData;
    public StadiumLightData nightData;
}

public class StadiumConfigTBL : Singleton<StadiumConfigTBL> , ITable
{
    #region [CREATE & DESTROY] ...

    /// <summary>
    /// The empty config means GetData returns an object before Initialize, but its dayData and
    /// nightData stay null until a row is loaded.
    /// </summary>
    public StadiumConfigTBL()
    {
        configData = new StadiumConfigData();
    }

    #endregion

    #region [PROPERTY] ...
    public StadiumConfigData configData
    {
      get; private set;
    }

    #endregion

    #region [PUBLIC] ...

    public string ToString()
    {
        return string.Format("StadiumConfigTBL({0})", configData.ToString());
    }

    public bool Initialize()
    {
        return LoadData("TBL", "StadiumConfigTBL");
    }

    public void Destroy()
    {
        // After this, GetData returns null, and GetData for a day or night type also returns null.
        configData = null;
    }

    #endregion

    #region [FUNC] ...

    /// <summary>
    /// Only the first line is read; further lines are ignored. An empty file still returns true and
    /// keeps the previous config.
    /// </summary>
    bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (tableReader.Open(path, file) == false)
            return false;

        string[] textArray;
        if (tableReader.ReadLine(out textArray) == true)
        {
            configData = new StadiumConfigData();

            int index = 0;

            configData.defaultStadiumID_KBO = int.Parse(textArray[index++]);
            configData.defaultStadiumID_MLB = int.Parse(textArray[index++]);
            configData.defaultStadiumID_CPBL = int.Parse(textArray[index++]);

            // Invariant culture keeps a decimal point such as 0.5 readable on devices whose locale
            // uses commas.
            configData.blendSpeed = float.Parse(textArray[index++], CultureInfo.InvariantCulture);

            configData.dayData = new StadiumLightData();
            // Day must be read before night, because index is passed by ref. The night block
            // starts right after day's seventeen columns, at column 21 of the row.
            LoadLightData(ref index, textArray, configData.dayData);

            configData.nightData = new StadiumLightData();
            LoadLightData(ref index, textArray, configData.nightData);
        }

        tableReader.Close();
        return true;
    }

    /// <summary>
    /// Each block takes seventeen columns, twelve color ints then five floats, and moves the
    /// caller's index past them.
    /// </summary>
    private void LoadLightData(ref int index, string[] textArray, StadiumLightData data)
    {
        if (data == null)
            return;

        data.skyColorData = new StadiumConfigColorData();
        data.skyColorData.colorR = int.Parse(textArray[index++]);
        data.skyColorData.colorG = int.Parse(textArray[index++]);
        data.skyColorData.colorB = int.Parse(textArray[index++]);

        data.equatorColorData = new StadiumConfigColorData();
        data.equatorColorData.colorR = int.Parse(textArray[index++]);
        data.equatorColorData.colorG = int.Parse(textArray[index++]);
        data.equatorColorData.colorB = int.Parse(textArray[index++]);

        data.groundColorData = new StadiumConfigColorData();
        data.groundColorData.colorR = int.Parse(textArray[index++]);
        data.groundColorData.colorG = int.Parse(textArray[index++]);
        data.groundColorData.colorB = int.Parse(textArray[index++]);

        data.lightColorData = new StadiumConfigColorData();
        data.lightColorData.colorR = int.Parse(textArray[index++]);
        data.lightColorData.colorG = int.Parse(textArray[index++]);
        data.lightColorData.colorB = int.Parse(textArray[index++]);

        data.lightIntensity = float.Parse(textArray[index++], CultureInfo.InvariantCulture);
        data.shadowStrength = float.Parse(textArray[index++], CultureInfo.InvariantCulture);

        data.lightRotationX = float.Parse(textArray[index++], CultureInfo.InvariantCulture);
        data.lightRotationY = float.Parse(textArray[index++], CultureInfo.InvariantCulture);
        data.lightRotationZ = float.Parse(textArray[index++], CultureInfo.InvariantCulture);
    }

    public static StadiumConfigData GetData()
    {
        return Inst.configData;
    }

    /// <summary>
    /// Any type other than Day or Night returns null.
    /// </summary>
    public static StadiumLightData GetData(DayNightStadiumType type)
    {
        if(Inst.configData != null)
        {
            switch(type)
            {
                case DayNightStadiumType.Day:
                    return Inst.configData.dayData;
                case DayNightStadiumType.Night:
                    return Inst.configData.nightData;
            }
        }

        return null;
    }

    #endregion
}
