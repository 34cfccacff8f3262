/*
 * Holds the state of the turn versus mode. The TurnVersus types carry per-match summaries,
 * finished-match results, rewards and the weekly record, points and timer. TurnVersusManager, a
 * singleton, owns the weekly info and result, three match lists, and a match DataManager set up
 * for TurnVersus play with the chosen roster. Initialize must run before any list or weekly
 * accessor is used; Cleanup empties contents but keeps the lists, while Destroy drops everything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace TurnVersus
{
	public class MatchInfo
	{
		public uint matchIDx;
		public string otherTeamName;
		public int otherTeamID;
		public int countryCode;
		public int inning;
		public Match.InningType inningType;
		public bool isMyHome { get; private set; }
		public bool isMyTurn { get; private set; }
		public int awayUserIDx;
		public int homeUserIDx;
		public int awayTeamScore;
		public int homeTeamScore;
		public int latestInningScore;	// OF 'GetStringByMatchState'
		public int inningState;         // OF 'GetStringByMatchState'
		public ExpireTimer pushTimer;
		public Match.InningType pushInningType;

		/// <summary>
		/// Write-only: setting the remaining turn time in seconds restarts pushTimer with that
		/// value.
		/// </summary>
		public double remainTurnTime { set { pushTimer.Active((float)value); } }
		/// <summary>
		/// True once inningType no longer equals pushInningType.
		/// </summary>
		public bool isPushed { get { return (inningType != pushInningType) ? true : false; } }

		/// <summary>
		/// 데이터 가공
		/// </summary>
		public void Adjust()
		{
			// isMyHome and isMyTurn are cached here, so Adjust must run again whenever
			// awayUserIDx, homeUserIDx or inningType changes.
			isMyHome = Utility.IsMyHome(this.awayUserIDx, this.homeUserIDx);
			isMyTurn = Utility.IsMyTurn(inningType, isMyHome);
		}
	}
	public class MatchInfoEx
	{
		public uint matchIDx;
		public bool isMatchEnd;

		public Match.TeamInfo awayTeamInfo;
		public Match.TeamInfo homeTeamInfo;

		public Match.GameResult matchResult;

		/// <summary>
		/// Sorts by matchIDx descending, so larger IDs come first.
		/// </summary>
		public static int Compare(MatchInfoEx left, MatchInfoEx right)
		{
			// 최근 플레이한 순으로
			if (left.matchIDx < right.matchIDx) return 1;
			else if (left.matchIDx > right.matchIDx) return -1;
			return 0;
		}
	}
	public class MatchReward
	{
		public uint matchIDx;
		public bool isMatchEnd;
		public int addActivePoint;  // 획득 활동 포인트
		public int sumActivePoint;  // 누적 활동 포인트
		public ItemUnit rewardItem;
		public int eventRatio;
		public void SetReward(int gold, int itemID, int itemCount)
		{
			// Gold fills rewardItem with the game-money item from the table, or item ID 0 if there
			// is none; a positive itemID then overrides it, so gold 500 with item 12 x1 yields
			// item 12 x1 and the gold is not kept.
			if (0 < gold) {
				ItemTBLData goldItem = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
				rewardItem.itemID = (goldItem == null) ? 0 : goldItem.uID;
				rewardItem.itemCount = gold;
			}

			if (0 < itemID) {
				rewardItem.itemID = itemID;
				rewardItem.itemCount = itemCount;
			}
		}
	}

	public class WeeklyRecord
	{
		/// <summary>
		/// Indexed by casting a Type value to int; RecordMax (9) is the array length, not a record.
		/// </summary>
		private int[] record = new int[(int)Type.RecordMax];

		public int this[int index]
		{
			get {
				// Out-of-range indexes read as 0, and writes to them are ignored.
				if (0 <= index && index < (int)Type.RecordMax)
					return record[index];
				return 0;
			}
			set {
				if (0 <= index && index < (int)Type.RecordMax)
					record[index] = value;
			}
		}

		public void Reset()
		{
			for (int i = 0; i < record.Length; ++i) {
				record[i] = 0;
			}
		}

		public enum Type
		{
			Hit = 0,
			Hit2 = 1,
			Hit3 = 2,
			Homerun = 3,
			RBI = 4,
			Runs = 5,
			StrikeOut = 6,
			BB = 7,
			Inning = 8,
			RecordMax = 9,
		}
	}
	public class WeeklyInfo
	{
		public int weeklyNo;
		public WeeklyRecord weeklyRecord;
		public int activePoint;
		public ExpireTimer expireTime;

		public WeeklyInfo()
		{
			weeklyNo = 0;
			weeklyRecord = new WeeklyRecord();
			activePoint = 0;
		}

		public void Clear()
		{
			weeklyNo = 0;
			weeklyRecord.Reset();
			activePoint = 0;
			expireTime.Active(0);
		}
		public void SetRemainTime(int sec)
		{
			expireTime.Active(sec);
		}
	}
	public class WeeklyResult
	{
		public int weeklyNo;
		public WeeklyRecord weeklyRecord;
		public int activePoint;
		public int rewardGold;
		public List<ItemUnit> rewardItems;

		public WeeklyResult()
		{
			weeklyNo = 0;
			weeklyRecord = new WeeklyRecord();
			activePoint = 0;
			rewardGold = 0;
			rewardItems = new List<ItemUnit>(10);
		}
	}
}

public class TurnVersusManager : Singleton<TurnVersusManager>
{
	public int curInningPoint;

	public TurnVersus.WeeklyInfo weeklyInfo { get; private set; }
	public TurnVersus.WeeklyResult weeklyResult {get; private set;}

	public int weeklyNo { get { return weeklyInfo.weeklyNo; } }
	public int gradePoint { get { return weeklyInfo.activePoint; } set { weeklyInfo.activePoint = value; } }
	public TimeSpan remainTime { get { return weeklyInfo.expireTime.remainTime; } }

    public List<TurnVersus.MatchInfo> matchList {get; private set;}
    public List<TurnVersus.MatchInfo> historyList { get; private set; }
    public List<TurnVersus.MatchInfoEx> matchInfoExList { get; private set; }

    /// <summary>
    /// Caps the finished-match result list and sets the initial capacity of the history list.
    /// </summary>
    public int limitCount { get { return 20; /* 시리즈의 기본 */ } }

    public int playRoster { get;  private set; }
    public Match.DataManager matchDataMgr { get; private set; }
    /// <summary>
    /// A week counts as loaded once weeklyNo is positive; reading it goes through weeklyInfo, so it
    /// throws after Destroy.
    /// </summary>
    public bool isValid { get { return (0 < weeklyNo) ? true : false; } }

    public void Initialize()
	{
		weeklyInfo = new TurnVersus.WeeklyInfo();
		weeklyResult = null;

        matchList = new List<TurnVersus.MatchInfo>(10);
        historyList = new List<TurnVersus.MatchInfo>(limitCount);
        matchInfoExList = new List<TurnVersus.MatchInfoEx>(limitCount);

        playRoster = Roster.defRosterNo;
		// The DataManager starts with the default roster; RegLoad later swaps in the saved one.
		matchDataMgr = new Match.DataManager(Match.GameMode.TurnVersus);
		matchDataMgr.SetPlayType(Match.PlayType.Play);
		matchDataMgr.SetPlayRoster(playRoster);
    }
	/// <summary>
	/// Reloads the saved roster and passes it to the match DataManager; ApplyPlayRoster saves a
	/// roster without updating the DataManager.
	/// </summary>
	public void RegLoad()
	{
		// roster
		playRoster = TurnVersus.Utility.playRoster;
		if (matchDataMgr != null)
			matchDataMgr.SetPlayRoster(playRoster);
	}
    public void Destroy()
    {
		weeklyInfo = null;
		weeklyResult = null;

        if(matchList != null)
        {            
            matchList.Clear();
            matchList = null;
        }
        if(historyList != null)
        {
            historyList.Clear();
            historyList = null;
        }
        if(matchInfoExList != null)
        {
            matchInfoExList.Clear();
            matchInfoExList = null;
        }

		if (matchDataMgr != null) {
			matchDataMgr.Destroy();
			matchDataMgr = null;
		}
	}
    /// <summary>
    /// Unlike Destroy, keeps weeklyInfo and the lists allocated and only resets their contents;
    /// matchDataMgr is destroyed but the reference stays.
    /// </summary>
    public void Cleanup()
    {
		weeklyResult = null;

		if (weeklyInfo != null)
			weeklyInfo.Clear();

		if (matchList != null)
        {
            matchList.Clear();
        }
		if(historyList != null)
		{
			historyList.Clear();
		}
		if(matchInfoExList != null)
		{
			matchInfoExList.Clear();
		}

		if (matchDataMgr != null)
			matchDataMgr.Destroy();
	}

    public void ApplyPlayRoster(int selRoster)
    {
        int tmp = selRoster;
		playRoster = tmp;
		// Also saves the choice so a later RegLoad restores it.
		TurnVersus.Utility.playRoster = tmp;
    }
	public void SetWeeklyResult(TurnVersus.WeeklyResult result)
	{
		weeklyResult = result;
	}
	#region [1] Match list

	public TurnVersus.MatchInfo GetMatchInfo(uint matchIDx)
    {
        for(int i = 0; i < matchList.Count; ++i)
        {
            if (matchList[i].matchIDx == matchIDx)
                return matchList[i];
        }
        return null;
    }
	/// <summary>
	/// Null entries are ignored, and duplicate IDs are not checked.
	/// </summary>
	public void AddMatchInfo(TurnVersus.MatchInfo matchInfo)
	{
		if (matchInfo == null) return;

		matchList.Add(matchInfo);
	}
    public void ClearMatchInfo()
    {
        matchList.Clear();
    }
	#endregion

	#region [2] History list

	public TurnVersus.MatchInfo GetHistoryMatchInfo(uint matchIDx)
	{
		for (int i = 0; i < historyList.Count; ++i) {
			if (historyList[i].matchIDx == matchIDx)
				return historyList[i];
		}
		return null;
	}
	public void AddHistoryMatchInfo(TurnVersus.MatchInfo matchInfo)
	{
		if (matchInfo == null) return;

		historyList.Add(matchInfo);
	}
	public void ClearHistoryMatchInfo()
	{
		historyList.Clear();
	}
	#endregion

	#region [3] MatchInfo-EX list
	public TurnVersus.MatchInfoEx GetMatchInfoEx(uint matchIDx)
    {
        for (int i = 0; i < matchInfoExList.Count; ++i)
        {
            if (matchInfoExList[i].matchIDx == matchIDx)
                return matchInfoExList[i];
        }
        return null;
    }
	/// <summary>
	/// 경기 결과 데이터 추가.
	/// OF 'MatchResult'
	/// </summary>
	/// <param name="matchInfoEx"></param>
	/// <param name="isForce">갱신 우선 여부</param>
	public void AddMatchInfoEx(TurnVersus.MatchInfoEx matchInfoEx, bool isForce)
    {
        if (matchInfoEx == null)
            return;

        // With isForce, the stored entry with the same matchIDx is removed first so the new one
        // replaces it; without it, a duplicate ID can be added.
        if (isForce)
            RemoveMatchInfoEx(matchInfoEx.matchIDx);

        // The trim runs before the add and only when the count exceeds limitCount, so with a limit
        // of 20 the list holds at most 21 entries after any add, with the new entry appended after
        // the sorted ones.
        if (limitCount < matchInfoExList.Count)
        {
            // After the descending sort, index 0 is the newest match, so the trim drops the oldest
            // entries from the end.
            matchInfoExList.Sort(TurnVersus.MatchInfoEx.Compare);
            while (limitCount < matchInfoExList.Count)
            {
                matchInfoExList.RemoveAt(matchInfoExList.Count - 1);
            }
        }
        matchInfoExList.Add(matchInfoEx);
    }
    public void ClearMatchInfoEx()
    {
        matchInfoExList.Clear();
    }
    /// <summary>
    /// 지정한 아이디에 해당하는 데이터 제거
    /// </summary>
    /// <param name="matchIDx"></param>
    /// <returns></returns>
    public bool RemoveMatchInfoEx(uint matchIDx)
    {
        // Removes only the first entry with this ID.
        TurnVersus.MatchInfoEx matchInfoEx = GetMatchInfoEx(matchIDx);
        if (matchInfoEx == null)
            return false;

        matchInfoExList.Remove(matchInfoEx);
        return true;
    }
	#endregion




	public void Apply()
	{
	}
}
