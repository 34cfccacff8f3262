/*
 * Loads rows from TBL/ManageTradeOfferPlayerKindTBL into a public list, each pairing an inclusive
 * player-point range with a player kind and a probability. GetDataList adds to a caller's list the
 * rows whose range covers a given point total.
 */
using System.Collections.Generic;

public class ManageTradeOfferPlayerKindTBLData
{
    public int playerPointMin;
    public int playerPointMax;
    public int PlayerKind;
    public int Probability;
}

public class ManageTradeOfferPlayerKindTBL : Singleton<ManageTradeOfferPlayerKindTBL>, ITable
{
    /// <summary>
    /// This list and LoadData are public, so rows can be read or appended from outside as well as
    /// through Initialize.
    /// </summary>
    public List<ManageTradeOfferPlayerKindTBLData> lst;

    public ManageTradeOfferPlayerKindTBL()
    {
        lst = new List<ManageTradeOfferPlayerKindTBLData>();
    }

    public new string ToString()
    {
        return string.Format("ManageTradeOfferPlayerKindTBL({0})", lst.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageTradeOfferPlayerKindTBL");
    }

    public void Destroy()
    {
        lst.Clear();
    }

    public bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
            return false;
        while (tableReader.ReadLine(out string[] field))
        {
            var managementTradeOfferPlayerKindTblData = new ManageTradeOfferPlayerKindTBLData();
            var num = 0;
            managementTradeOfferPlayerKindTblData.playerPointMin = int.Parse(field[num++]);
            managementTradeOfferPlayerKindTblData.playerPointMax = int.Parse(field[num++]);
            managementTradeOfferPlayerKindTblData.PlayerKind = int.Parse(field[num++]);
            managementTradeOfferPlayerKindTblData.Probability = int.Parse(field[num++]);
            lst.Add(managementTradeOfferPlayerKindTblData);
        }
        tableReader.Close();
        return true;
    }

    public static bool GetDataList(int totalPoint, ref List<ManageTradeOfferPlayerKindTBLData> lst)
    {
        // Appends without clearing, so entries already in the caller's list stay, and rows with
        // probability 0 or below are left out. With rows (0–99, kind 1, p5) and (50–149, kind 2,
        // p0), a total of 60 adds only the first. Always returns true, even when nothing is added.
        foreach (var managementTradeOfferPlayerKindTblData in Inst.lst)
            if (managementTradeOfferPlayerKindTblData.playerPointMin <= totalPoint &&
                totalPoint <= managementTradeOfferPlayerKindTblData.playerPointMax &&
                0 < managementTradeOfferPlayerKindTblData.Probability)
                lst.Add(managementTradeOfferPlayerKindTblData);
        return true;
    }
}
