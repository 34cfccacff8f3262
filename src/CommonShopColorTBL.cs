/*
 * Loads shop color rows, a uid with integer r, g and b components, and builds a UIColor for a uid
 * on request.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonShopColorData
{
    public int uid;
    public int r;
    public int g;
    public int b;
}

public class CommonShopColorTBL : Singleton<CommonShopColorTBL>, ITable
{
    List<CommonShopColorData> lstData;

    public CommonShopColorTBL()
    {
        lstData = new List<CommonShopColorData>();
    }

    public override string ToString()
    {
        return string.Format("CommonShopColorTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "CommonShopColorTBL");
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
            CommonShopColorData data = new CommonShopColorData();

            int col = 0;
            data.uid = int.Parse(row[col++]);
            data.r = int.Parse(row[col++]);
            data.g = int.Parse(row[col++]);
            data.b = int.Parse(row[col++]);
            lstData.Add(data);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// Linear scan; the first row with the uid wins. A new UIColor is built on each call from the
    /// integer components. An unknown uid returns null without any log.
    /// </summary>
    public static UIColor GetColor(int uid)
    {
        foreach (var data in Singleton<CommonShopColorTBL>.Inst.lstData)
        {
            if (uid == data.uid)
            {
                return new UIColor(data.r, data.g, data.b);
            }
        }

        return null;
    }
}
