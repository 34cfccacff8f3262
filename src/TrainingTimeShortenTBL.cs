/*
 * Loads a list of item ids, read from the first column of each row, into a singleton and hands out
 * that list.
 */
using System.Collections.Generic;

/// <summary>
/// The items that shorten a training, in file order: one item id per row.
/// </summary>
public class TrainingTimeShortenTBL : Singleton<TrainingTimeShortenTBL>, ITable
{
    List<int> lstItemID = new List<int>();

    public override string ToString()
    {
        return string.Format("TrainingTimeShortenTBL({0})", lstItemID.Count);
    }

    public bool Initialize()
    {
        // LoadData appends without clearing, so Destroy must run before a second Initialize, or
        // every id appears twice.
        return LoadData("TBL", "TrainingTimeShortenTBL");
    }

    public void Destroy()
    {
        lstItemID.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        string[] tokens;
        // A row whose first token is not an integer makes int.Parse throw, which stops the load.
        while (reader.ReadLine(out tokens))
            lstItemID.Add(int.Parse(tokens[0]));

        reader.Close();
        return true;
    }

    public static List<int> GetDataList()
    {
        // Returns the stored list itself, so a caller's change shows in every later call;
        // duplicate ids from the file are kept.
        return Inst.lstItemID;
    }
}
