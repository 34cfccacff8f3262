/*
 * Loads rows of minimum price, maximum price and price unit from the TBL table into a list, and
 * tells which unit applies to a given price. Initialize fills the list through LoadData, Destroy
 * empties it, and the static GetPriceUnit scans the shared instance Inst through TryGetData. Rows
 * stay in file order, so when ranges overlap the earliest row wins.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//-----------------------------------------------------
// 경매 가격 범위별 가격 단위 테이블 리더
//-----------------------------------------------------
public class MarketSalePriceRangeTBL : Singleton<MarketSalePriceRangeTBL>, ITable
{
    //--------------------------------------------------------
    // 변수
    //--------------------------------------------------------
    List<MarketSalePriceRangeData> lstData = null;

    //--------------------------------------------------------
    // 함수
    //--------------------------------------------------------
    public MarketSalePriceRangeTBL()
    {
        lstData = new List<MarketSalePriceRangeData>();
    }

    #region ITable 인터페이스

    public string ToString()
    {
        return string.Format("{0}({1})", typeof(MarketSalePriceRangeTBL).Name, lstData.Count);
    }

    public bool Initialize()
    {
        if (!LoadData("TBL", "MarketSalePriceRangeTBL"))
        {
            return false;
        }

        return true;
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    /// <summary>
    /// 가격이 속한 범위의 가격 단위를 가져온다.
    /// </summary>
    /// <param name="price"></param>
    /// <returns></returns>
    public static int GetPriceUnit(long price)
    {
        MarketSalePriceRangeData data = null;
        if(!Inst.TryGetData(price, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), price);
            // Reached when no row covers the price, including when the table is empty: the error
            // is logged and 100 is returned, so the caller still gets a unit.
            return 100;
        }
        return data.unit;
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
        // Each row needs three columns in the order min, max, unit; a missing column or a
        // non-numeric cell throws out of Initialize instead of making it return false.
        while (cReader.ReadLine(out buf))
        {
            MarketSalePriceRangeData data = new MarketSalePriceRangeData();

            int i = 0;
            data.min = long.Parse(buf[i++]);
            data.max = long.Parse(buf[i++]);
            data.unit = int.Parse(buf[i++]);
            lstData.Add(data);
        }

        cReader.Close();

        return true;
    }
    
    bool TryGetData(long price, out MarketSalePriceRangeData data)
    {
        // Both bounds are inclusive: with rows 0..9999 and 10000..99999, a price of 10000 matches
        // only the second row.
        for (int i = 0; i < lstData.Count; ++i)
        {
            // 적용가격 범위에 존재할 경우
            if (lstData[i].min <= price && price <= lstData[i].max)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }
}
