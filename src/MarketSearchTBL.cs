/*
 * Loads rows of a kind name with an integer minimum and maximum into a list and returns the row
 * for a given name. Initialize reads the TBL file through LoadData, Destroy clears the list, and
 * the static GetData looks up the shared instance Inst through TryGetData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//-----------------------------------------------------
// 거래소 검색 테이블 리더 Class
//-----------------------------------------------------
public class MarketSearchData
{
    public string kindName;
    public int minRange;
    public int maxRange;
};

public class MarketSearchTBL : Singleton<MarketSearchTBL>, ITable
{
    //--------------------------------------------------------
    // 변수
    //--------------------------------------------------------
    List<MarketSearchData> lstData = null;

    //--------------------------------------------------------
    // 함수
    //--------------------------------------------------------
    public MarketSearchTBL()
    {
        lstData = new List<MarketSearchData>();
    }

    #region ITable 인터페이스

    public string ToString()
    {
        return string.Format("{0}({1})", typeof(MarketSearchTBL).Name, lstData.Count);
    }

    public bool Initialize()
    {
        if (!LoadData("TBL", "MarketSearchTBL"))
        {
            return false;
        }

        return true;
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    public static MarketSearchData GetData(string kindName)
    {
        MarketSearchData data = null;
        // A missing name is logged as an error and null is returned, so the result must be checked
        // before minRange or maxRange is read.
        if(!Inst.TryGetData(kindName, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), kindName);
        }
        return data;
    }

    #endregion

    //--------------------------------------------------------
    // 함수
    //--------------------------------------------------------
    /// <summary>
    /// 테이블 데이터 파일을 읽는다.
    /// </summary>
    /// <param name="path"></param>
    /// <param name="file"></param>
    /// <returns></returns>
    bool LoadData(string path, string file)
    {
        TableReader cReader = new TableReader();

        if (!cReader.Open(path, file, false))
        {
            return false;
        }

        string[] buf;
        // Each row is kind name, minimum, maximum; the name is stored as read, and a non-numeric
        // bound throws out of Initialize.
        while (cReader.ReadLine(out buf))
        {
            MarketSearchData data = new MarketSearchData();

            int i = 0;
            data.kindName = buf[i++];
            data.minRange = int.Parse(buf[i++]);
            data.maxRange = int.Parse(buf[i++]);

            lstData.Add(data);
        }

        cReader.Close();

        return true;
    }

    bool TryGetData(string name, out MarketSearchData data)
    {
        for (int i = 0; i < lstData.Count; ++i)
        {
            // String equality is ordinal and case-sensitive, so "Abc" does not match "abc".
            if (lstData[i].kindName == name)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }
}
