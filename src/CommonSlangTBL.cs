/*
 * Loads the character chat word list (ID and text) and reports whether a text contains any of the
 * words.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonSlangData
{
    public int uID;
    public string value;
}

public class CommonSlangTBL : Singleton<CommonSlangTBL>, ITable
{
    List<CommonSlangData> lst;

    public CommonSlangTBL()
    {
        lst = new List<CommonSlangData>();
    }

    public override string ToString()
    {
        return string.Format("CommonSlangTBL({0})", lst.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "CommonSlangTBL");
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
            CommonSlangData data = new CommonSlangData();
            
            int col = 0;
            data.uID = int.Parse(row[col++]);
            data.value = row[col++];

            lst.Add(data);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// Uses string.Contains, an ordinal case-sensitive substring match, over each word in file
    /// order, and stops at the first hit.
    /// </summary>
    public static bool IsContain(string text)
    {
        for (int i = 0; i < Singleton<CommonSlangTBL>.Inst.lst.Count; i++)
        {
            if (text.Contains(Singleton<CommonSlangTBL>.Inst.lst[i].value))
            {
                return true;
            }
        }

        return false;
    }


}
