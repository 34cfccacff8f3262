/*
 * Loads rows of index, year, month and day into a list and finds the row for a given year and
 * month. Initialize fills the list through LoadData, Destroy clears it, and the static GetData
 * searches the shared instance Inst through TryGetData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//-----------------------------------------------------
// 마일리지 초기화 일자 테이블 리더 Class
//-----------------------------------------------------
public class MileageResetData
{
    public int nIndex;
    public int nYear;
    public int nMonth;
    public int nDay;
}


public class MileageResetTBL : Singleton<MileageResetTBL>, ITable
{
    //--------------------------------------------------------
    // 변수
    //--------------------------------------------------------
    List<MileageResetData> lstData = null;

    //--------------------------------------------------------
    // 함수
    //--------------------------------------------------------
    public MileageResetTBL()
    {
        lstData = new List<MileageResetData>();
    }

    #region ITable 인터페이스

    public string ToString()
    {
        return string.Format("{0}({1})", typeof(MileageResetTBL).Name, lstData.Count);
    }

    public bool Initialize()
    {
        if (!LoadData("TBL", "MileageResetTBL"))
        {
            return false;
        }

        return true;
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    public static MileageResetData GetData(int nYear, int nMonth)
    {
        MileageResetData data = null;
        // When no row has that year and month, the error is logged and null is returned, so the
        // result must be checked before nDay is read.
        if(!Inst.TryGetData(nYear, nMonth, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Inst.ToString(), nYear, nMonth);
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
        // Four integer columns per row in the order index, year, month, day; a short or
        // non-numeric row throws out of Initialize.
        while (cReader.ReadLine(out buf))
        {
            MileageResetData data = new MileageResetData();

            int i = 0;
            data.nIndex = int.Parse(buf[i++]);
            data.nYear = int.Parse(buf[i++]);
            data.nMonth = int.Parse(buf[i++]);
            data.nDay = int.Parse(buf[i++]);

            lstData.Add(data);
        }

        cReader.Close();

        return true;
    }

    bool TryGetData(int nYear, int nMonth, out MileageResetData data)
    {
        for (int i = 0; i < lstData.Count; ++i)
        {
            // Only year and month are compared; nIndex and nDay play no part, so a query for year
            // Y and month M returns the first row with those two values, whatever its day.
            if (lstData[i].nYear == nYear && lstData[i].nMonth == nMonth)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }
}
