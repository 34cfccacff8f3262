/*
 * Keeps the user's account-level state: team number and ID, three currency balances with a
 * snapshot for showing changes, daily data and a list of monthly passes. UserBase owns one
 * GameMoney, whose Point entries each hold a current and a previous value. InitPrevExchange copies
 * current into previous, and GetChangeMoney later returns the difference. Monthly passes are kept
 * once per ID, and a repeat call updates the existing entry's timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Money 
/// </summary>
public class GameMoney
{
    /// <summary>
    /// Current and previous balance for one currency. The change is current minus previous, so 1500
    /// after a snapshot of 1200 gives 300.
    /// </summary>
    public class Point
    {
        private long _Point { get; set; }

        public long previous { get; private set; }

        public long current
        {
            get { return _Point; }
            private set { _Point = value; }
        }

        public void Reset()
        {
            previous = 0;
            current = 0;
        }

        public void SetValue(long value)
        {
            current = value;
        }

        public void AddValue(long value)
        {
            current += value;
        }

        public void SetPreviousValue()
        {
            previous = current;
        }

        public long GetChangedValue()
        {
            return current - previous;
        }
    }

    // Member Var
    private Point[] lstMoney;

    /// <summary>
    /// One Point per currency; the valid types are the enum values 0, 1 and 2.
    /// </summary>
    public GameMoney()
    {
        lstMoney = new Point[3];
        for (int i = 0; i < lstMoney.Length; ++i)
        {
            lstMoney[i] = new Point();
        }
    }

    /// <summary>
    /// Zeros the current balances only; previous values keep the last snapshot, unlike Point.Reset.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < lstMoney.Length; ++i)
        {
            lstMoney[i].SetValue(0);
        }
    }

    /// <summary>
    /// 해당 화폐 타입의 Point 객체 반환
    /// </summary>
	public Point GetMoney(E_GAME_MONEY type)
    {
        // Any other value logs an error, pauses the editor with Debug.Break and returns null,
        // which the methods below turn into 0 or a no-op.
        if ((int)type >= 0 && (int)type < 3)
        {
            return lstMoney[(int)type];
        }

        Debug.LogErrorFormat(" >> Money Type erorr : {0}", type.ToString());
        Debug.Break();
        return null;
    }

    /// <summary>
    /// 해당 화폐 타입의 Value 값 반환
    /// </summary>
    public long GetValue(E_GAME_MONEY type)
    {
        Point point = GetMoney(type);
        if (point == null) return 0;

        return point.current;
    }

    /// <summary>
    /// 해당 화폐 타입의 Value 값 설정
    /// </summary>
    public void SetValue(E_GAME_MONEY type, long value)
    {
        Point point = GetMoney(type);
        if (point == null) return;

        point.SetValue(value);
    }

    /// <summary>
    /// 해당 화폐 타입의 Value 값을 해당 value 만큼 더함
    /// </summary>
    public void AddValue(E_GAME_MONEY type, long value)
    {
        Point point = GetMoney(type);
        if (point == null) return;

        point.AddValue(value);
    }

    /// <summary>
    /// 현재 값을 바뀌기 전 값으로 저장
    /// </summary>
	public void InitPrevExchange()
    {
        for (int i = 0; i < lstMoney.Length; ++i)
        {
            lstMoney[i].SetPreviousValue();
        }
    }

    /// <summary>
    /// 바뀌기 이전의 값을 반환(없을 시 0)
    /// </summary>
    public long GetPreviousValue(E_GAME_MONEY type)
    {
        Point point = GetMoney(type);
        if (point == null) return 0;

        return point.previous;
    }

    /// <summary>
    /// 바뀐 값을 반환(없을 시 0)
    /// </summary>
    public long GetChangedValue(E_GAME_MONEY type)
    {
        Point point = GetMoney(type);
        if (point == null) return 0;

        return point.GetChangedValue();
    }
}


/// <summary>
///  월정액 객체
/// </summary>
public class MonthlyPassData
{
    public ExpireTimer timer;
    public int monthlyPassID;

    public MonthlyPassData() { }
    /// <summary>
    /// Sets the ID and passes the seconds to the timer through monthlyPassSeconds.
    /// </summary>
    public MonthlyPassData(int ID, int Seconds) { monthlyPassID = ID; monthlyPassSeconds = Seconds; }

    /// <summary>
    /// Write-only; setting it calls timer.Active with the given seconds.
    /// </summary>
    public int monthlyPassSeconds { set { timer.Active(value); } }
}

public class UserBase : Singleton<UserBase>
{
    int teamNo;
    int teamID;

    public int nUserKey = 0;
    public string TeamName;
    public int nNation = 0;
    GameMoney Money = new GameMoney();

    public DailyData dailyData = new DailyData();

    public NewDailyData newDailyData = new NewDailyData();
    
    public List<MonthlyPassData> lstMonthlyData = new List<MonthlyPassData>();

    /// <summary>
    /// Setting TeamNo also derives teamID, so the two stay paired, and TeamID has no setter of its
    /// own.
    /// </summary>
    public int TeamNo { get { return teamNo; } set { teamNo = value; teamID = Manage.Utility.GetTeamIDFromTeamNO(value); } }
    public int TeamID { get { return teamID; } }

    public void Initialize()
    {
        Money.Reset();
    }

    public void InitPrevExchange()
    {
        Money.InitPrevExchange();
    }

    public long GetChangeMoney(E_GAME_MONEY type)
    {
        return Money.GetChangedValue(type);
    }

    /// <summary>
    /// Falls back to the current balance when the snapshot is 0 or less, for example before any
    /// InitPrevExchange call.
    /// </summary>
    public long GetPrevMoney(E_GAME_MONEY type)
    {
        long value = Money.GetPreviousValue(type);
        if (value <= 0)
            return GetMoney(type);

        return value;
    }

    public long GetMoney(E_GAME_MONEY type)
    {
        return Money.GetValue(type);
    }

    public void SetMoney(E_GAME_MONEY type, long value)
    {
        Money.SetValue(type, value);
    }

    public void Point_Add(long nMoney)
    {
        Money.AddValue(E_GAME_MONEY.eGM_POINT, nMoney);
    }

    public void Point_Change(long nMoney)
    {
        Money.SetValue(E_GAME_MONEY.eGM_POINT, nMoney);
    }

    public void Cash_Add(long nMoney)
    {
        Money.AddValue(E_GAME_MONEY.eGM_CASH, nMoney);
    }

    public void Cash_Change(long nMoney)
    {
        Money.SetValue(E_GAME_MONEY.eGM_CASH, nMoney);
    }

    public void Mileage_Add(long nMoney)
    {
        Money.AddValue(E_GAME_MONEY.eGM_MILEAGE, nMoney);
    }

    public void Mileage_Change(long nMoney)
    {
        Money.SetValue(E_GAME_MONEY.eGM_MILEAGE, nMoney);
    }

    /// <summary>
    /// 월정액 정보 설정
    /// </summary>
    /// <param name="nMonthlyID"></param>
    /// <param name="nMonthlySeconds"></param>
    public void SetMonthlyData(int nMonthlyID, int nMonthlySeconds)
    {
        // Ignores IDs not found in ChargeMonthTBL. An ID already in the list only has its seconds
        // updated, and a new ID is appended, so the list holds at most one entry per ID.
        if (ChargeMonthTBL.GetData(nMonthlyID) == null)
            return;

        if (lstMonthlyData == null)
            return;

        if (!CheckMonthlyData(nMonthlyID, nMonthlySeconds))
            lstMonthlyData.Add(new MonthlyPassData(nMonthlyID, nMonthlySeconds));
    }

    /// <summary>
    /// 월정액 정보 확인
    /// </summary>
    /// <param name="nMonthlyID"></param>
    /// <param name="nMonthlySeconds"></param>
    /// <returns></returns>
    private bool CheckMonthlyData(int nMonthlyID, int nMonthlySeconds)
    {
        // Linear search by monthlyPassID; on a match it updates that entry's timer and stops.
        foreach (MonthlyPassData monthlyData in lstMonthlyData)
        {
            if (nMonthlyID == monthlyData.monthlyPassID)
            {
                monthlyData.monthlyPassSeconds = nMonthlySeconds;

                return true;
            }
        }

        return false;
    }
}
