/*
 * Loads guide page entries keyed by page and guide number. Each entry has an active flag, an image
 * name and a description for each supported country. MakeKey packs the two numbers into a single
 * int, which both loading and GetData use as the dictionary key. GetData logs an error and returns
 * null when the entry is absent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StringGuideData
{
    public int pageNum;
    public int guideNum;
    public bool isActive;
    public string guideIMG;
    /// <summary>
    /// The array is sized by CountryType.Count, and the loader fills five named slots; any other
    /// slot stays null.
    /// </summary>
    public string[] szDesc = new string[(int)CountryType.Count];

    public int uniqueKey
    {
        get
        {
            return MakeKey(pageNum, guideNum);
        }
    }

    /// <summary>
    /// Puts the page in the upper 16 bits and the guide in the lower 16; page 2, guide 5 gives
    /// 131072 | 5 = 131077. A guide number that is negative or above 65535 would overlap other page
    /// bits.
    /// </summary>
    public static int MakeKey(int pageNum, int guideNum)
    {
        return (pageNum << 16) | guideNum;
    }
}

public class StringGuideTBL : Singleton<StringGuideTBL>, ITable
{
    #region [CREATE & DESTROY] ...

    public StringGuideTBL()
    {
        dicData = new Dictionary<int, StringGuideData>();
    }

    #endregion

    #region [PUBLIC] ...

    public string ToString()
    {
        return string.Format("StringGuideTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "StringGuideTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    #endregion

    #region [FUNC] ...

    bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (tableReader.Open(path, file) == false)
            return false;

        string[] textArray;
        while (tableReader.ReadLine(out textArray))
        {
            StringGuideData data = new StringGuideData();

            int index = 0;
            data.pageNum = int.Parse(textArray[index++]);
            data.guideNum = int.Parse(textArray[index++]);
            // Any value above zero marks the entry active.
            data.isActive = int.Parse(textArray[index++]) > 0 ? true : false;
            data.guideIMG = textArray[index++];
            // The description columns come in this fixed order: Korea, USA, Tawain, Japan, China.
            data.szDesc[(int)CountryType.Korea] = textArray[index++];
            data.szDesc[(int)CountryType.USA] = textArray[index++];
            data.szDesc[(int)CountryType.Tawain] = textArray[index++];
            data.szDesc[(int)CountryType.Japan] = textArray[index++];
            data.szDesc[(int)CountryType.China] = textArray[index++];

            // Dictionary.Add throws when a page and guide pair repeats in the file.
            dicData.Add(data.uniqueKey, data);
        }

        tableReader.Close();
        return true;
    }
    #endregion

    #region [SVTEAM] ...

    public static StringGuideData GetData(int pageNo, int guideNum)
    {
        int guideKey = StringGuideData.MakeKey(pageNo, guideNum);
        StringGuideData data = null;
        if (Inst.dicData.TryGetValue(guideKey, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Inst.ToString(), pageNo, guideNum);
        }
        return data;
    }
    #endregion

    #region [MEMBER VALIABLE] ...

    Dictionary<int, StringGuideData> dicData;
    #endregion
}
