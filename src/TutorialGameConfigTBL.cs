/*
 * Loads one record of tutorial match values for each step index, reading an integer index and six
 * floats per row, and looks records up by index. The floats are parsed with the invariant culture,
 * so the file needs a dot as its decimal separator whatever the device's language.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The scripted result of one tutorial match step: the forced hit (force and launch values), where
/// the pitch arrives, and the runner's steal delay.
/// </summary>
public class TutorialGameConfingData {
    public int index;
    public float hitfroce;
    public float lhvalue;
    public float lrvalue;
    public float pitcharriveX;
    public float pitcharriveY;
    public float StealDelay;
}

public class TutorialGameConfigTBL : Singleton<TutorialGameConfigTBL>, ITable
{
    /// <summary>
    /// Keyed by the index column; a repeated index makes Dictionary.Add throw and ends the load.
    /// </summary>
    Dictionary<int, TutorialGameConfingData> dicData = new Dictionary<int, TutorialGameConfingData>();

    public override string ToString()
    {
        return string.Format("TutorialGameConfigTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        // Initialize after Destroy reloads cleanly. Without Destroy in between, the indices
        // already stored make Add throw.
        return this.LoadData("TBL", "TutorialGameConfigTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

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
            TutorialGameConfingData data = new TutorialGameConfingData();
            int index = 0;

            // Seven columns in fixed order. Fewer make the indexing throw, and any extra ones are
            // ignored.
            data.index          = int.Parse(tokens[index++]);
            // With the invariant culture, "1.5" reads as 1.5 on every device, whereas a
            // culture-dependent parse under a culture that uses a comma as its decimal separator
            // could misread that text or reject it.
            data.hitfroce       = float.Parse(tokens[index++], CultureInfo.InvariantCulture);
            data.lhvalue        = float.Parse(tokens[index++], CultureInfo.InvariantCulture);
            data.lrvalue        = float.Parse(tokens[index++], CultureInfo.InvariantCulture);
            data.pitcharriveX   = float.Parse(tokens[index++], CultureInfo.InvariantCulture);
            data.pitcharriveY   = float.Parse(tokens[index++], CultureInfo.InvariantCulture);
            data.StealDelay     = float.Parse(tokens[index++], CultureInfo.InvariantCulture);

            dicData.Add(data.index, data);
        }
        reader.Close();
        return true;
    }

    /// <summary>
    /// Null when the step has no row.
    /// </summary>
    public static TutorialGameConfingData GetData(int index)
    {
        TutorialGameConfingData data = null;
        Inst.dicData.TryGetValue(index, out data);
        return data;
    }
}
