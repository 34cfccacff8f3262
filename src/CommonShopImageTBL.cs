/*
 * Loads shop image rows that map a user type and a language type to an image file name.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonShopImageData
{
    public int userType;
    public string imageFileName;
    public int languageType;
}

public class CommonShopImageTBL : Singleton<CommonShopImageTBL>, ITable
{
    List<CommonShopImageData> lst;

    public CommonShopImageTBL()
    {
        lst = new List<CommonShopImageData>();
    }

    public override string ToString()
    {
        return string.Format("CommonShopImageTBL({0})", lst.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "CommonShopImageTBL");
    }

    public void Destroy()
    {
        lst.Clear();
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
            CommonShopImageData data = new CommonShopImageData();

            int col = 0;
            data.userType = int.Parse(row[col++]);
            data.imageFileName = row[col++];
            data.languageType = int.Parse(row[col++]);

            lst.Add(data);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// Both keys must match exactly and the first such row in file order wins. With no match it
    /// returns string.Empty without logging, and it does not fall back to another language.
    /// </summary>
    public static string GetImageName(int userType, int languageType)
    {
        foreach (var data in Singleton<CommonShopImageTBL>.Inst.lst)
        {
            if (userType == data.userType && languageType == data.languageType)
            {
                return data.imageFileName;
            }
        }

        return string.Empty;
    }
}
