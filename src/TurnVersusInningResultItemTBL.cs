/*
 * Loads the per-inning rewards of a turn-versus match, each gold plus one item with its count,
 * keyed by inning number, and looks them up by inning. Each row gives four integer columns in the
 * order inning, gold, item, count.
 */
using System.Collections.Generic;

/// <summary>
/// What a turn-versus match gives at the end of an inning.
/// </summary>
public class TurnVersusInningResultItem
{
    public int inning;
    public int RewardGold;
    public int RewardItem;
    public int RewardItemValue;
}

public class TurnVersusInningResultItemTBL : Singleton<TurnVersusInningResultItemTBL>, ITable
{
    /// <summary>
    /// Keyed by the inning read from the first column, so the order of rows in the file does not
    /// affect lookups.
    /// </summary>
    Dictionary<int, TurnVersusInningResultItem> dicData = new Dictionary<int, TurnVersusInningResultItem>();

    public override string ToString()
    {
        return string.Format("TurnVersusInningResultItemTBL({0})", dicData.Count);
    }

    /// <summary>
    /// LoadData adds to the dictionary without clearing it, so a second Initialize without Destroy
    /// throws on the first inning that is already present.
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "TurnVersusInningResultItemTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        string[] tokens;
        while (reader.ReadLine(out tokens))
        {
            TurnVersusInningResultItem data = new TurnVersusInningResultItem();
            int index = 0;

            // Only columns 0 to 3 are read. Extra columns are ignored, fewer than four make the
            // indexing throw, and a non-number makes int.Parse throw.
            data.inning             = int.Parse(tokens[index++]);
            data.RewardGold         = int.Parse(tokens[index++]);
            data.RewardItem         = int.Parse(tokens[index++]);
            data.RewardItemValue    = int.Parse(tokens[index++]);

            // A repeated inning makes Dictionary.Add throw.
            dicData.Add(data.inning, data);
        }
        reader.Close();
        return true;
    }

    /// <summary>
    /// Null when the inning has no row.
    /// </summary>
    public static TurnVersusInningResultItem GetData(int inning)
    {
        TurnVersusInningResultItem data = null;
        Inst.dicData.TryGetValue(inning, out data);
        return data;
    }
}
