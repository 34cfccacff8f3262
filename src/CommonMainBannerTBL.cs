/*
 * Loads banner rows in file order and returns those of one type that apply to one language. A row
 * with language -1 matches every language, so a query returns both the shared banners and the
 * language-specific ones for that type.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonMainBannerData
{
    public int type;
    public int index;
    public string imageName;
    public int aliveTime;
    public int linkCode;
    public int linkSubCode;
    public string linkURL;
    /// <summary>
    /// -1 marks a banner for all languages in TryGetDataList; LoadData always overwrites this
    /// default from the table column.
    /// </summary>
    public int language = -1;
}

public class CommonMainBannerTBL : Singleton<CommonMainBannerTBL>, ITable
{
    List<CommonMainBannerData> lstData;

    public CommonMainBannerTBL()
    {
        lstData = new List<CommonMainBannerData>();
    }

    public override string ToString()
    {
        return string.Format("CommonMainBannerTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "CommonMainBannerTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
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
            CommonMainBannerData data = new CommonMainBannerData();

            int col = 0;
            data.type = int.Parse(row[col++]);
            data.index = int.Parse(row[col++]);
            data.imageName = row[col++];
            data.aliveTime = int.Parse(row[col++]);
            data.linkCode = int.Parse(row[col++]);
            data.linkSubCode = int.Parse(row[col++]);
            data.linkURL = row[col++];
            data.language = int.Parse(row[col++]);

            lstData.Add(data);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// The out parameter shadows the field, so this.lstData is the table. For rows (type 1, lang
    /// -1), (1, 2), (1, 3), a query for (1, 2) returns the first two in file order. A new list is
    /// built on each call.
    /// </summary>
    bool TryGetDataList(int type, int language, out List<CommonMainBannerData> lstData)
    {
        lstData = new List<CommonMainBannerData>();
        foreach (var data in this.lstData)
        {
            if (data.type == type)
            {
                if (data.language == -1 || data.language == language)
                {
                    lstData.Add(data);
                }
            }
        }
        return 0 < lstData.Count;
    }

    /// <summary>
    /// On no match it logs an error but still returns the empty list built by TryGetDataList, so
    /// callers get an empty list, not null.
    /// </summary>
    public static List<CommonMainBannerData> GetDataList(int type, int language)
    {
        List<CommonMainBannerData> result = null;
        if (!Singleton<CommonMainBannerTBL>.Inst.TryGetDataList(type, language, out result))
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1},{2}) is not exists!", Singleton<CommonMainBannerTBL>.Inst.ToString(), type, language);
        }

        return result;
    }
}
