/*
 * Loads daily gift rows and groups them into lists under a key that NewDailyData.GetKey builds
 * from term and user type. Within a group, rows keep file order, so a day number picks the row at
 * that position. GetCount, GetData and GetListData all rebuild the same key from their term and
 * user type, and dataCnt counts every row added, for ToString.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//-----------------------------------------------------
// 새로운 데일리 선물 데이터
//-----------------------------------------------------
public class NewDailyGiftTBLData
{
    public int      nTerm;
    public int      nType;
    public int      nDay;
    public int      nItemUID;
    public int      nItemValue;
    /// <summary>
    /// Not set by LoadData, so it stays false unless other code sets it.
    /// </summary>
    public bool     isCheck;
};
//-----------------------------------------------------
// Reading a new daily gift table
//-----------------------------------------------------
public class NewDailyGiftTBL : Singleton<NewDailyGiftTBL>, ITable
{
    //--------------------------------------------------------
    // 변수
    //--------------------------------------------------------
    Dictionary<int, List<NewDailyGiftTBLData>> dicData = null;
    /// <summary>
    /// Total rows across all groups, shown by ToString.
    /// </summary>
    int dataCnt = 0;

    //--------------------------------------------------------
    // 함수
    //--------------------------------------------------------
    public NewDailyGiftTBL()
    {
        dicData = new Dictionary<int, List<NewDailyGiftTBLData>>();
    }

    #region ITable 인터페이스

    public string ToString()
    {
        return string.Format("{0}({1})", typeof(NewDailyGiftTBL).Name, dataCnt);
    }

    public bool Initialize()
    {
        if (!LoadData("TBL", "DailyNewGiftTBL"))
        {
            return false;
        }

        return true;
    }

    public void Destroy()
    {
        dicData.Clear();
    }
    #endregion
    
    //--------------------------------------------------------
    // 함수
    //--------------------------------------------------------
    public bool GetCount(int term, int userType, ref int cnt)
    {
        // Sets cnt to the group size and returns false when the group exists; when it does not,
        // cnt is left unchanged and true is returned.
        int key = NewDailyData.GetKey(term, userType);
        if(dicData.ContainsKey(key))
        {
            cnt = dicData[key].Count;
            return false;
        }

        return true;
    }

    public NewDailyGiftTBLData GetData(int term, int userType, int day)
    {
        int key = NewDailyData.GetKey(term, userType);
        if(!dicData.ContainsKey(key))
        {
            return null;
        }

        // Day is 1-based and counts position in the group, not nDay: with three rows, day 3
        // returns index 2, while 0 or 4 returns null.
        if(day < 1 || dicData[key].Count < day)
        {
            return null;
        }

        return dicData[key][day - 1];
    }
    public List<NewDailyGiftTBLData> GetListData(int term, int userType)
    {
        int key = NewDailyData.GetKey(term, userType);
        if (!dicData.ContainsKey(key))
        {
            return null;
        }
        // Returns the table's own list for this group, not a copy.
        return dicData[key];
    }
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
        while (cReader.ReadLine(out buf))
        {
            NewDailyGiftTBLData data = new NewDailyGiftTBLData();

            int i = 0;
            data.nTerm = int.Parse(buf[i++]);
            data.nType = int.Parse(buf[i++]);
            // Five columns: term, type, day, item UID, item value; nDay is stored, but grouping
            // and lookup ignore it.
            data.nDay = int.Parse( buf[i++] );
            data.nItemUID = int.Parse( buf[i++] );
            data.nItemValue = int.Parse( buf[i++] );

            AddData(data);
        }

        cReader.Close();

        return true;
    }

    /// <summary>
    /// Null data is skipped; otherwise an empty list is created the first time a key appears.
    /// </summary>
    void AddData(NewDailyGiftTBLData data)
    {
        if(data == null)
        {
            return;
        }

        int key = NewDailyData.GetKey(data.nTerm, data.nType);
        if (!dicData.ContainsKey(key))
        {
            dicData.Add(key, new List<NewDailyGiftTBLData>());
        }
        dicData[key].Add(data);
        ++dataCnt;
    }
}
