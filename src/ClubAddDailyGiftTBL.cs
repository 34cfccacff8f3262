/*
 * Loads the club gift rows from the TBL table into one list on the singleton and serves lookups
 * from that list through static methods on Inst. Initialize must have run before those methods can
 * find anything.
 */
using System.Collections.Generic;

/// <summary>
/// The extra attendance gift a club gets when personCount members have checked in.
/// </summary>
public class ClubAddDailyGiftData
{
    public int personCount;
    public int rewardItem;
    public int rewardItemCount;
}

public class ClubAddDailyGiftTBL : Singleton<ClubAddDailyGiftTBL>, ITable
{
    List<ClubAddDailyGiftData> lstData = new List<ClubAddDailyGiftData>();

    public override string ToString()
    {
        return string.Format("ClubAddDailyGiftTBL({0})", lstData.Count);
    }

    /// <summary>
    /// Rows are appended, so a second Initialize without Destroy lists each row twice.
    /// </summary>
    public bool Initialize()
    {
        return this.LoadData("TBL", "ClubAddDailyGiftTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false)) return false;

        string[] tokens;
        while (reader.ReadLine(out tokens))
        {
            ClubAddDailyGiftData data = new ClubAddDailyGiftData();
            int index = 0;

            // Columns are read in this fixed order. A non-numeric cell makes int.Parse throw, and
            // a row with fewer than three cells makes the index throw.
            data.personCount        = int.Parse(tokens[index++]);
            data.rewardItem         = int.Parse(tokens[index++]);
            data.rewardItemCount    = int.Parse(tokens[index++]);

            lstData.Add(data);
        }
        reader.Close();
        return true;
    }

    /// <summary>
    /// The gift for exactly personCount members; null when there is none.
    /// </summary>
    public static ClubAddDailyGiftData GetGiftData(int personCount)
    {
        foreach (ClubAddDailyGiftData data in Inst.lstData)
        {
            // When counts are duplicated, the first row in file order wins.
            if (data.personCount == personCount)
                return data;
        }

        return null;
    }

    public static List<ClubAddDailyGiftData> GetGiftDataList()
    {
        // Returns the live list, so a caller's changes reach the table.
        return Inst.lstData;
    }
}
