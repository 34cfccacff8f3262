/*
 * Tracks club missions. Daily and weekly entries each hold a progress count and a received flag,
 * look up their target row from a table, and derive a Doing, Reward or Complete state from the
 * two. Mission keeps one list per kind, routes reward-flag changes to entries by UID, collects the
 * UIDs that are waiting for their reward, and sorts each list. DailyCheck holds one attendance day
 * and fills its experience and item rewards from the gift table, keyed by month and day.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// ////////////////////////////////////////////////////////////////////
// 클럽 미션
// ////////////////////////////////////////////////////////////////////
namespace Club
{
// 일일 미션
public class MissionDailyData : IMission
{
    public int uID { get; set; } // 미션 UID
    /// <summary>
    /// Progress so far; SetState compares it against the table row's target condition.
    /// </summary>
    public int condition { get; set; }
    /// <summary>
    /// Only the value 1 means the reward was taken; any other value reads as not received.
    /// </summary>
    public byte btRecv { get; set; } // 받은 상태

	// 미션 상태
	public MissionState state { get; set; }

	// 테이블 데이터
	public MissionClubData data = null;

    public bool isRecv { get { return btRecv == 1 ? true : false; } }
    /// <summary>
    /// True once SetTBLData has found a table row. SetState reads data, so it runs only after this
    /// is true.
    /// </summary>
    public bool isVaild { get { return data == null ? false : true; } }

    public MissionDailyData() { }

	/// <summary>
	/// Loads the table row, then derives the state. Returns false and leaves state untouched when
	/// uID has no row.
	/// </summary>
	public bool Setting()
	{
		SetTBLData();

		if (true == isVaild)
		{
			SetState();
		}
		return isVaild;
	}

	/// <summary>
	/// Reached through Mission.RefreshState when a reward flag changes. The flag is always stored,
	/// but the state is recomputed only if a table row was loaded.
	/// </summary>
	public void RefreshState(bool isRecv)
	{
        // 값 셋팅
        if (isRecv == true)
        {
            btRecv = 1;
        }
        else
        {
            btRecv = 0;
		}

		if(true == isVaild)
		{
			// 상태 변경
			SetState();
		}
	}

	// 테이블 데이터 셋팅
	public void SetTBLData()
	{
		// A missing row leaves any earlier data in place rather than clearing it.
		MissionClubData _data = MissionClubDailyTBL.GetData(uID);
		if(null == _data)
			return;

		data = _data;
	}
	// 상태 변경
	public void SetState()
	{
		// 완료
		if (data.condition <= condition && true == isRecv)
		{
			// Example: target 5, progress 5 and btRecv 1 give Complete; the same with btRecv 0
			// gives Reward; progress 3 gives Doing whatever the flag.
			state = MissionState.Complete;
		}
		// 대기 중.
		else if (data.condition <= condition && false == isRecv)
		{
			state = MissionState.Reward;
		}
		// 진행 중.
		else
		{
			state = MissionState.Doing;
		}
	}
}

// 주간 미션
public class MissionWeeklyData : IMission
{
    public int uID { get; set; } // 미션 UID
    public int condition { get; set; }
    public byte btRecv { get; set; } // 받은 상태

	// 미션 상태
	public MissionState state { get; set; }

	// 테이블 데이터
	public MissionClubWeeklyData data = null;

    public bool isRecv { get { return btRecv == 1 ? true : false; } }
    public bool isVaild { get { return data == null ? false : true; } }

    public MissionWeeklyData() { }

	public bool Setting()
	{
		SetTBLData();

		if (true == isVaild)
		{
			SetState();
		}
		return isVaild;
	}

	public void RefreshState(bool isRecv)
	{
        // 값 셋팅
        if (isRecv == true)
        {
            btRecv = 1;
        }
        else
        {
            btRecv = 0;
		}

		if(true == isVaild)
		{
			// 상태 변경
			SetState();
		}
	}

	// 테이블 데이터 셋팅
	public void SetTBLData()
	{
		// Same flow as the daily entry, but the row comes from the weekly table.
		MissionClubWeeklyData _data = MissionClubWeeklyTBL.GetData(uID);
		if(null == _data)
			return;
		
		data = _data;
	}
	// 상태 변경
	public void SetState()
	{
		// 완료
		if (data.defaultData.condition <= condition && true == isRecv)
		{
			// The weekly target is read from the row's defaultData, not from the row itself as on
			// the daily side.
			state = MissionState.Complete;
		}
		// 대기 중.
		else if (data.defaultData.condition <= condition && false == isRecv)
		{
			state = MissionState.Reward;
		}
		// 진행 중.
		else
		{
			state = MissionState.Doing;
		}
	}
}

/// <summary>
/// Keeps the daily and weekly mission lists and their timers; Clear resets both timers and empties
/// both lists.
/// </summary>
public class Mission
{
	// 클럽 미션 타입
	public enum ClubMissionType : int
	{
		Daily = 0,
		Weekly,
		Max,
	};

	public Timer	dayTimer;	// 일일 미션
	public Timer	weeklyTimer;// 주간 미션

	public List<IMission>		lstDailyMission;		// 일일 미션
	public List<IMission>		lstWeeklyMisiion;		// 주간 미션

	public Mission()
	{
		dayTimer = new Timer();
		weeklyTimer = new Timer();

		lstDailyMission = new List<IMission>();
		lstWeeklyMisiion = new List<IMission>();
	}

	// 클리어
	public void Clear()
	{
		dayTimer.Reset();
		weeklyTimer.Reset();
		lstDailyMission.Clear();
		lstWeeklyMisiion.Clear();
	}

	// 미션 추가
	public void AddDaily(IMission data)
	{
		if(null == lstDailyMission)
			return;

		lstDailyMission.Add(data);
	}

	public void AddWeekly(IMission data)
	{
		if(null == lstWeeklyMisiion)
			return;

		lstWeeklyMisiion.Add(data);
	}

	// 상태 변경
	public void RefreshState(int uID, bool isRecv, List<IMission> lst)
	{
		// Every entry with the UID is updated, so duplicate UIDs all change together.
		foreach(IMission iter in lst)
		{
			// 유닛 UID 같은 데이터를 탐색
			if(uID == iter.uID)
			{
                iter.RefreshState(isRecv);
			}
		}
	}

	// 미션 리스트 얻기
	public List<IMission> GetMissionList(ClubMissionType type)
	{
		// Any type other than Daily, Max included, returns the weekly list.
		return (type == ClubMissionType.Daily) ? lstDailyMission : lstWeeklyMisiion;
	}

	// 클리어 보상 얻기.
	public List<int> GetClearReward(ClubMissionType type)
	{
		List<IMission> lst = null;
		List<int> lstClear = new List<int>();

		switch(type)
		{
		case ClubMissionType.Daily:
			lst = lstDailyMission;
			break;
		case ClubMissionType.Weekly:
			lst = lstWeeklyMisiion;
			break;
		}

		foreach(IMission iter in lst)
		{
			if(null == iter)
				continue;

			// Only entries in the Reward state count; Complete entries have already had their
			// reward taken.
			if(MissionState.Reward == iter.state)
			{
				lstClear.Add(iter.uID);
			}
		}

		// Returns null instead of an empty list when nothing waits for its reward, so callers must
		// null-check.
		return (lstClear.Count <= 0) ? null : lstClear;
	}

	/// <summary>
	/// Sorts in place with Utility.CompareClubMission; the weekly list is sorted the same way.
	/// </summary>
	public void SortDailyMission() { lstDailyMission.Sort(Utility.CompareClubMission); }

	public void SortWeeklyMission() { lstWeeklyMisiion.Sort(Utility.CompareClubMission); }
}

// 출석 데이터
public class DailyCheck
{
    public byte month;
    public byte day;

	public int expUID;
	public int expCount;

    public int rewardUID;
    public int rewardCount;

	public int clearMemCount;
    public bool isCheck;

	// 아이템 테이블
	public ItemTBLData rewardData { get { return rewardUID <= 0 ? null : ItemTBL.GetData(rewardUID); } }
	/// <summary>
	/// Each access queries ItemTBL again. A UID of 0 or below yields null without a lookup, which
	/// isVaildReward and isVaildExp then report as false.
	/// </summary>
	public ItemTBLData expData { get { return expUID <= 0 ? null : ItemTBL.GetData(expUID); } }
	public bool isVaildReward { get { return rewardData == null ? false : true; } }
	public bool isVaildExp { get { return expData == null ? false : true; } }

    public DailyCheck() { }

	// 적용
    public bool Apply()
    {
        // Returns whether a gift row was found for the stored month and day.
        return SetReward();
    }

	// 초기화.
    public void Clear()
    {
        month = 0;
        day = 0;

        expCount = 0;

        rewardUID = 0;
        rewardCount = 0;

        isCheck = false;
    }

    public bool SetReward()
	{
		// Month and day are bytes, so this rejects only the case where both are 0.
		if(month < 1 && day < 1)
			return false;

        // When no gift row exists, the reward fields keep their previous values.
        ClubDailyGiftData clubData = ClubDailyGiftTBL.GetReward(month, day);
        if(null == clubData)
			return false;

		expUID = clubData.expUID;
		expCount = clubData.expCount;
        rewardUID = clubData.rewardItem;
        rewardCount = clubData.rewardItemCount;

        return true;
	}

}
}
