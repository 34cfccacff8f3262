/*
 * Loads daily gift rows (month, day, item, count, cost) and groups them by month into
 * DailyGiftList objects. LoadData feeds each row to AddData, which caches the current month's list
 * across rows and looks up or creates a list only when the month changes. Callers fetch a month
 * with GetDataList and may call Adjust to sort it by day and mark the days up to a given day as
 * checked. The lists and rows are shared table objects, so Adjust's order and flags are seen by
 * every holder.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyGiftData
{
    /// <summary>
    /// 월
    /// </summary>
    public int nMonth;

    /// <summary>
    /// 일
    /// </summary>
    public int nDay;

    /// <summary>
    /// 아이템
    /// </summary>
    public int nItemUID;

    /// <summary>
    /// 아이템 개수
    /// </summary>
    public int nItemValue;

    /// <summary>
    /// 비용
    /// </summary>
    public int nCost;

    /// <summary>
    /// Set only by DailyGiftList.Adjust; it is false after loading.
    /// </summary>
    public bool isCheck;

    /// <summary>
    /// Orders ascending by month, then by day; rows with equal month and day compare as 0, and
    /// List.Sort does not keep their relative order.
    /// </summary>
    public static int Compare(DailyGiftData left, DailyGiftData right)
    {
        if (left.nMonth > right.nMonth) return 1;
        else if (left.nMonth < right.nMonth) return -1;

        if (left.nDay > right.nDay) return 1;
        else if (left.nDay < right.nDay) return -1;

        return 0;
    }
}

public class DailyGiftList
{
    /// <summary>
    /// 31 is only the initial capacity; the list grows past it if more rows arrive.
    /// </summary>
    public DailyGiftList(int month, int capacity = 31)
    {
        nMonth = month;
        lstData = new List<DailyGiftData>(capacity);
    }

    /// <summary>
    /// 월
    /// </summary>
    public int nMonth { get; private set; }

    public List<DailyGiftData> lstData { get; private set; }

    /// <summary>
    /// Counts rows rather than taking the largest day number: days 1, 2 and 5 give 3.
    /// </summary>
    public int maxDay { get { return lstData.Count; } }

    public void Add(DailyGiftData data)
    {
        lstData.Add(data);
    }

    public void Clear()
    {
        lstData.Clear();
    }

    /// <summary>
    /// Sorts in place, then flags each day that is not after checkDay. With days 1 to 5 and
    /// checkDay 3, days 1 to 3 become true and days 4 and 5 false.
    /// </summary>
    public void Adjust(int checkDay)
    {
        lstData.Sort(DailyGiftData.Compare);
        for (int i = 0; i < lstData.Count; ++i)
        {
            lstData[i].isCheck = lstData[i].nDay <= checkDay;
        }
    }

    /// <summary>
    /// Indexes by position, which follows day order only after Adjust; out-of-range indexes return
    /// null.
    /// </summary>
    public DailyGiftData At(int index)
    {
        if (0 <= index && index < lstData.Count)
        {
            return lstData[index];
        }

        return null;
    }

    /// <summary>
    /// Linear scan by day number; the first row with that day wins, and a missing day returns null.
    /// </summary>
    public DailyGiftData GetData(int day)
    {
        for (int i = 0; i < lstData.Count; ++i)
        {
            if (lstData[i].nDay == day)
            {
                return lstData[i];
            }
        }

        return null;
    }
}

public class DailyGiftTBL : Singleton<DailyGiftTBL>, ITable
{
    Dictionary<int, DailyGiftList> dicData;

    public DailyGiftTBL()
    {
        dicData = new Dictionary<int, DailyGiftList>();
    }

    public override string ToString()
    {
        return string.Format("DailyGiftTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "DailyGiftTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
        {
            return false;
        }

        // -1 together with the null list forces the first row to look up or create its month.
        int lstKey = -1;
        DailyGiftList lstData = null;

        string[] row;
        while (reader.ReadLine(out row))
        {
            DailyGiftData data = new DailyGiftData();

            int col = 0;
            data.nMonth = int.Parse(row[col++]);
            data.nDay = int.Parse(row[col++]);
            data.nItemUID = int.Parse(row[col++]);
            data.nItemValue = int.Parse(row[col++]);
            data.nCost = int.Parse(row[col++]);

            AddData(data, ref lstKey, ref lstData);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// A row of a month that reappears later in the file, as in months 1, 1, 2, 1, goes to the
    /// existing list for that month through the dictionary lookup. Month 1 then holds three rows in
    /// file order until Adjust sorts them.
    /// </summary>
    void AddData(DailyGiftData data, ref int lstKey, ref DailyGiftList lstData)
    {
        if (null == lstData || data.nMonth != lstKey)
        {
            lstKey = data.nMonth;
            if (!dicData.TryGetValue(lstKey, out lstData))
            {
                // The assignment inside the call both stores the new list and updates the caller's
                // cached list through the ref.
                dicData.Add(lstKey, lstData = new DailyGiftList(lstKey));
            }
        }

        lstData.Add(data);
    }

    /// <summary>
    /// Returns null after logging an error when the month has no rows.
    /// </summary>
    public static DailyGiftList GetDataList(int nMonth)
    {
        DailyGiftList result = null;
        if (!Singleton<DailyGiftTBL>.Inst.dicData.TryGetValue(nMonth, out result))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<DailyGiftTBL>.Inst.ToString(), nMonth);
        }
        return result;

    }
}
