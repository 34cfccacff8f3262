/*
 * Loads rows from TBL/ManageTradeOfferOverallTBL into a list, keeping each row's ranges in file
 * order. Each row gives a player kind, an inclusive band of average overall values and ten overall
 * ranges with probabilities. GetOverallRange widens a caller's min and max to cover the ranges of
 * the matching row.
 */
using System.Collections.Generic;

public class ManageTradeOfferOverallTBLData
{
    /// <summary>
    /// One weighted overall band; a probability of 0 excludes it from GetOverallRange.
    /// </summary>
    public class OverallRange
    {
        public int overallMin;
        public int overallMax;
        public int probability;
    }

    public int playerKind;
    public int averageOverallMin;
    public int averageOverallMax;
    public List<OverallRange> lst;

    public ManageTradeOfferOverallTBLData()
    {
        lst = new List<OverallRange>();
    }
}

public class ManageTradeOfferOverallTBL : Singleton<ManageTradeOfferOverallTBL>, ITable
{
    private List<ManageTradeOfferOverallTBLData> lst;

    public ManageTradeOfferOverallTBL()
    {
        lst = new List<ManageTradeOfferOverallTBLData>();
    }

    public new string ToString()
    {
        return string.Format("MissionAchievementTBL({0})", lst.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageTradeOfferOverallTBL");
    }

    public void Destroy()
    {
        lst.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
            return false;
        while (tableReader.ReadLine(out string[] field))
        {
            var managementTradeOfferOverallTblData = new ManageTradeOfferOverallTBLData();
            var num = 0;
            managementTradeOfferOverallTblData.playerKind = int.Parse(field[num++]);
            managementTradeOfferOverallTblData.averageOverallMin = int.Parse(field[num++]);
            managementTradeOfferOverallTblData.averageOverallMax = int.Parse(field[num++]);
            // Every row must carry 3 + 10 × 3 = 33 integer fields.
            for (var index = 0; index < 10; ++index)
            {
                var overallRange = new ManageTradeOfferOverallTBLData.OverallRange();
                overallRange.overallMin = int.Parse(field[num++]);
                overallRange.overallMax = int.Parse(field[num++]);
                overallRange.probability = int.Parse(field[num++]);
                managementTradeOfferOverallTblData.lst.Add(overallRange);
            }
            lst.Add(managementTradeOfferOverallTblData);
        }
        tableReader.Close();
        return true;
    }

    /// <summary>
    /// Uses only the first row whose kind matches and whose band holds averageOverall; with no
    /// match, both refs are left unchanged. Within that row, each range with nonzero probability
    /// pulls averageMin down to its overallMin and averageMax up to its overallMax, where 0 counts
    /// as unset and is simply replaced. Starting from 0 and 0 with ranges (50,60,p10), (40,55,p0)
    /// and (45,70,p5): the first range sets 50 and 60, the second is skipped, and the third gives
    /// 45 and 70. Nonzero starting values take part in the min and max.
    /// </summary>
    public static void GetOverallRange(int playerKind, int averageOverall, ref int averageMin, ref int averageMax)
    {
        foreach (var managementTradeOfferOverallTblData in Inst.lst)
            if (playerKind == managementTradeOfferOverallTblData.playerKind &&
                managementTradeOfferOverallTblData.averageOverallMin <= averageOverall &&
                averageOverall <= managementTradeOfferOverallTblData.averageOverallMax)
            {
                foreach (var overallRange in managementTradeOfferOverallTblData.lst)
                {
                    if (overallRange.probability == 0)
                        continue;
                    if (averageMin != 0)
                        averageMin = overallRange.overallMin > averageMin ? averageMin : overallRange.overallMin;
                    else
                        averageMin = overallRange.overallMin;
                    if (averageMax != 0)
                        averageMax = overallRange.overallMax < averageMax ? averageMax : overallRange.overallMax;
                    else
                        averageMax = overallRange.overallMax;
                }
                break;
            }
    }
}
