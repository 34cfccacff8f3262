/*
 * Loads rows from TBL/ManageReleaseTBL into a list, each giving a player kind, an enchant level,
 * an inclusive overall range and a release-return value. GetData answers by a linear scan through
 * the private TryGetData and logs when no row fits.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManageReleaseData
{
    public int playerKind;
    public int enchant;
    public int overallMin;
    public int overallMax;
    public int releaseReturn;
}

public class ManageReleaseTBL : Singleton<ManageReleaseTBL>, ITable
{
    private List<ManageReleaseData> lstData;

    public ManageReleaseTBL()
    {
        lstData = new List<ManageReleaseData>();
    }

    public new string ToString()
    {
        return string.Format("ManageReleaseTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageReleaseTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
            return false;
        while (tableReader.ReadLine(out string[] field))
        {
            var managementReleaseData = new ManageReleaseData();
            var num = 0;
            // playerKind and enchant are parsed as byte, so values outside 0–255 throw
            // OverflowException even though the fields are int.
            managementReleaseData.playerKind = byte.Parse(field[num++]);
            managementReleaseData.enchant = byte.Parse(field[num++]);
            managementReleaseData.overallMin = int.Parse(field[num++]);
            managementReleaseData.overallMax = int.Parse(field[num++]);
            managementReleaseData.releaseReturn = int.Parse(field[num++]);
            lstData.Add(managementReleaseData);
        }
        tableReader.Close();
        return true;
    }

    private bool TryGetData(int playerKind, int enchant, int overall, out ManageReleaseData data)
    {
        // Returns the first row in file order whose kind and enchant match exactly and whose
        // overallMin ≤ overall ≤ overallMax. For example, with rows (1,0,60,69) and (1,0,70,79),
        // overall 70 goes to the second row. Where ranges overlap, the earlier row wins.
        for (var i = 0; i < lstData.Count; i++)
        {
            var managementReleaseData = lstData[i];
            if (managementReleaseData.playerKind == playerKind && managementReleaseData.enchant == enchant &&
                managementReleaseData.overallMin <= overall && overall <= managementReleaseData.overallMax)
            {
                data = managementReleaseData;
                return true;
            }
        }
        data = null;
        return false;
    }

    public static ManageReleaseData GetData(int playerKind, int enchant, int overall)
    {
        ManageReleaseData data = null;
        // A miss logs all three keys and returns null, so callers must null-check the result.
        if (!Inst.TryGetData(playerKind, enchant, overall, out data))
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2},{3}) is not exists!", Inst.ToString(), playerKind, enchant,
                overall);
        return data;
    }
}
