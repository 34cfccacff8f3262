/*
 * Builds an automatic lineup from a roster: nine starting hitters in batting order, a bench, and
 * eleven pitching slots. Each public static method creates a fresh optimizer, and all of its
 * passes share one playerUniqueIds list, so no playerNO is placed twice. Hitters go through
 * MainBatterOptimize, BatterOrderOptimize and SubBatterOptimize in that order, each consuming what
 * the previous step left. Slots are filled in up to three passes of falling strictness: matching
 * main position, then any positive position stat, then the best overall. A hitter step that falls
 * short makes the result null, while pitching slots may stay partly empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Manage;

public class LineupOptimizer {

	/// <summary>
	/// With DH the starters use one more real hitter, so the bench takes one fewer and the total
	/// number of hitters used stays the same.
	/// </summary>
	enum OptimizeConst
	{
		WithDH_SubBatterCount = 5,
		WithoutDH_SubBatterCount = 6,
	};

	public LineupOptimizer()
	{
		playerUniqueIds = new List<int>();
	}

	/// <summary>
	/// Needs both hitters and at least one pitcher. Returns hitters followed by pitchers, or null
	/// if either part is null or empty.
	/// </summary>
	public static List<OptimizerData> AllOptimize(List<PlayerBase> baseList, bool isWithDH)
	{
		var optimizedBatterData = BatterOptimize(baseList, isWithDH);

		if(optimizedBatterData == null || optimizedBatterData.Count <= 0)
		{
			return null;
		}

		var optimizedPitcherData = PitcherOptimize(baseList);

		if(optimizedPitcherData == null || optimizedPitcherData.Count <= 0)
		{
			return null;
		}

		List<OptimizerData> allData = new List<OptimizerData>();

		foreach(var var in optimizedBatterData)
		{
			allData.Add(var);
		}

		foreach(var var in optimizedPitcherData)
		{
			allData.Add(var);
		}

		return allData;
	}

	public static List<OptimizerData> BatterOptimize(List<PlayerBase> baseList, bool isWithDH)
	{
		LineupOptimizer optimizer = new LineupOptimizer();

		// Only non-pitchers are copied, so the caller's list is not changed. The copy shrinks as
		// each step places or skips players, and what is left becomes the bench pool.
		List<PlayerBase> editBaseList = new List<PlayerBase>();

		foreach(var baseData in baseList)
		{
			if(baseData.IsPitcher() == false)
			{
				editBaseList.Add(baseData);
			}
		}

		List<OptimizerData> optimizedDataList = null;

		// 주전 9인의 포지션을 최적화한다
		// 등록이 안되었거나 포지션을 사용하지 않는 선수들의 리스트를 반환한다
		optimizedDataList = optimizer.MainBatterOptimize(ref editBaseList, isWithDH);
		if(optimizedDataList == null || optimizedDataList.Count == 0)
		{
			return null;
		}

		// 주전 9인의 타순을 최적화한다
		optimizedDataList = optimizer.BatterOrderOptimize(optimizedDataList);
		if(optimizedDataList == null || optimizedDataList.Count == 0)
		{
			return null;
		}

		// 남은 선수들으로 벤치 멤버를 최적화한다
		if (optimizer.SubBatterOptimize(ref editBaseList, ref optimizedDataList, isWithDH) == false)
		{
			return null;
		}

		optimizer = null;

		if(optimizedDataList == null || optimizedDataList.Count <= 0)
		{
			return null;
		}

		return optimizedDataList;
	}

	public static List<OptimizerData> PitcherOptimize(List<PlayerBase> baseList)
	{
		LineupOptimizer optimizer = new LineupOptimizer();

		List<PlayerBase> editBaseList = new List<PlayerBase>();

		foreach(var baseData in baseList)
		{
			if(baseData.IsPitcher())
			{
				editBaseList.Add(baseData);
			}
		}

		// baseList is rebound to the pitcher copy, so the removals below do not touch the caller's
		// list.
		baseList = editBaseList;

		List<OptimizerData> optimizedDataList = new List<OptimizerData>();

		// 선발16(SP) ~ 마무리28(CP) + 한 명 인덱스
		int[] duty = new int[] { 0,1,2,3,4,5,6,9,7,8,10 };

		// duty[var] is both the map key and the index handed to OptimizerData, while var alone
		// picks the role: 0 to 4 is SP, 5 to 9 is RP, 10 is CP. Because duty holds 9, 7, 8 at
		// positions 7 to 9, the reliever picked at var 7 is keyed 9.
		Dictionary<int, OptimizerData> dataMap = new Dictionary<int, OptimizerData>();

		// 우선 순위 1) 포지션이 일치하고
		// 우선 순위 2) 포지션 스탯이 높은 선수인 경우 

		OptimizerData resultData = null;

		// 포지션이 일치하는 선수가 있는지 체크
		// 선발16 ~ 마무리28
		for(int var = 0; var < duty.Length; var++)
		{
			// The same role mapping is used in every pass: var 3 gives SP, var 6 gives RP, var 10
			// gives CP.
			PlayerPosition posIndex = PlayerPosition.SP;
			
			if(var < 5)
			{
				posIndex = PlayerPosition.SP;
			}
			else if(var < 10)
			{
				posIndex = PlayerPosition.RP;
			}
			else
			{
				posIndex = PlayerPosition.CP;
			}
			
			List<PlayerBase> filteredList = optimizer.FilterByPosition(baseList, posIndex);
			
			filteredList.Sort(CompareForPitcher);
			
			if(filteredList.Count <= 0)
			{
				continue;
			}

			for(int colum = 0; colum < filteredList.Count; colum++)
			{
				// A player whose playerNO is already placed is removed from baseList when met, so
				// later passes do not see that player again.
				if(optimizer.playerUniqueIds.Contains(filteredList[colum].playerNO) == false)
				{
					resultData = new OptimizerData(filteredList[colum], posIndex, duty[var]);
					optimizer.playerUniqueIds.Add(filteredList[colum].playerNO);
					dataMap.Add(duty[var], resultData);
					baseList.Remove(filteredList[colum]);
					break;
				}
				else
				{
					baseList.Remove(filteredList[colum]);
				}
			}
		}

		// 포지션이 일치하는 선수가 없는 경우
		for(int var = 0; var < duty.Length; var++)
		{
			if(dataMap.ContainsKey(duty[var]))
			{
				continue;
			}
			
			PlayerPosition posIndex = PlayerPosition.SP;
			
			if(var < 5)
			{
				posIndex = PlayerPosition.SP;
			}
			else if(var < 10)
			{
				posIndex = PlayerPosition.RP;
			}
			else
			{
				posIndex = PlayerPosition.CP;
			}
			
			// Slots still empty take the best pitcher with a positive stat for the role, even when
			// it is not that pitcher's main position.
			List<PlayerBase> filteredList = optimizer.FilterByAvailablePosition(baseList, posIndex);
			
			filteredList.Sort(CompareForPitcher);
			
			if(filteredList.Count <= 0)
			{
				continue;
			}

			for(int colum = 0; colum < filteredList.Count; colum++)
			{
				if(optimizer.playerUniqueIds.Contains(filteredList[colum].playerNO) == false)
				{
					resultData = new OptimizerData(filteredList[colum], posIndex, duty[var]);
					optimizer.playerUniqueIds.Add(filteredList[colum].playerNO);
					dataMap.Add(duty[var], resultData);
					baseList.Remove(filteredList[colum]);
					break;
				}
				else
				{
					baseList.Remove(filteredList[colum]);
				}
			}
		}

		// 포지션이 사용가능하지 않는 경우
		for(int var = 0; var < duty.Length; var++)
		{
			if(dataMap.ContainsKey(duty[var]))
			{
				continue;
			}
			
			PlayerPosition posIndex = PlayerPosition.SP;
			
			if(var < 5)
			{
				posIndex = PlayerPosition.SP;
			}
			else if(var < 10)
			{
				posIndex = PlayerPosition.RP;
			}
			else
			{
				posIndex = PlayerPosition.CP;
			}

			// This pass ignores position, and the highest ranked remaining pitcher takes the slot.
			// With fewer than eleven pitchers the last slots stay empty.
			baseList.Sort(CompareForPitcher);

			while(baseList.Count > 0)
			{
				if(optimizer.playerUniqueIds.Contains(baseList[0].playerNO) == false)
				{
					resultData = new OptimizerData(baseList[0], posIndex, duty[var]);
					optimizer.playerUniqueIds.Add(baseList[0].playerNO);
					dataMap.Add(duty[var], resultData);
					baseList.Remove(baseList[0]);
					break;
				}
				else
				{
					baseList.Remove(baseList[0]);
				}
			}
		}

		// Entries come out in dictionary enumeration order, not sorted by duty, and each entry
		// carries its own index.
		foreach(var data in dataMap)
		{
			optimizedDataList.Add(data.Value);
		}

		optimizer = null;

		// Null only when no pitcher was placed at all.
		if(optimizedDataList == null || optimizedDataList.Count <= 0)
		{
			return null;
		}

		return optimizedDataList;
	}

	
	/// <summary>
	/// Shared by every pass of one optimizer, so a playerNO placed anywhere is skipped everywhere
	/// else.
	/// </summary>
	List<int> playerUniqueIds { get; set; }
	
	/// <summary>
	/// Fills each position from C to PH, then DH, and takes players out of the ref list as it goes.
	/// Returns null unless exactly nine entries result.
	/// </summary>
	private List<OptimizerData> MainBatterOptimize(ref List<PlayerBase> baseList, bool isWithDH)
	{
		Dictionary<PlayerPosition, OptimizerData> dataMap = new Dictionary<PlayerPosition, OptimizerData>();

		OptimizerData resultData = null;

		// 포지션에 맞는 선수부터 배치한다
		for(var position = PlayerPosition.C; position <= PlayerPosition.PH; position++)
		{
			List<PlayerBase> filteredList = FilterByPosition(baseList, position);
			
			if(filteredList.Count == 0)
			{
				continue;
			}
			
			filteredList.Sort(CompareForBatterPosition);

			for(int index = 0; index < filteredList.Count; index++)
			{
				if (playerUniqueIds.Contains(filteredList[index].playerNO) == false)
				{
					resultData = new OptimizerData(filteredList[index], position);
					playerUniqueIds.Add(filteredList[index].playerNO);
					dataMap.Add(position, resultData);
					baseList.Remove(filteredList[index]);
					break;
				}
				else
				{
					baseList.Remove(filteredList[index]);
				}
			}

		}

		// 출전 스탯이 높은 선수로 각 포지션 배치한다
		for(var position = PlayerPosition.C; position <= PlayerPosition.PH; position++)
		{
			if(dataMap.ContainsKey(position))
			{
				continue;
			}
			
			// Positions still empty take the best player with a positive stat for that position.
			List<PlayerBase> filteredList = FilterByAvailablePosition(baseList, position);
			
			if(filteredList.Count == 0)
			{
				continue;
			}
			
			filteredList.Sort(CompareForBatterPosition);

			for(int index = 0; index < filteredList.Count; index++)
			{
				if (playerUniqueIds.Contains(filteredList[index].playerNO) == false)
				{
					resultData = new OptimizerData(filteredList[index], position);
					playerUniqueIds.Add(filteredList[index].playerNO);
					dataMap.Add(position, resultData);
					baseList.Remove(filteredList[index]);
					break;
				}
				else
				{
					baseList.Remove(filteredList[index]);
				}
			}
		}
		
		// Sorted once here, so from now on the head of the list is the best remaining player, and
		// each empty position takes that player regardless of stats.
		baseList.Sort(CompareForBatterPosition);

		// 선발 출전이나 출전 스탯이 높지 않은 9인 초과 선수의 경우
		for(var position = PlayerPosition.C; position <= PlayerPosition.PH; position++)
		{
			if(dataMap.ContainsKey(position))
			{
				continue;
			}
			
			while(baseList.Count > 0)
			{
				if(playerUniqueIds.Contains(baseList[0].playerNO) == false)
				{
					resultData = new OptimizerData(baseList[0], position);
					playerUniqueIds.Add(baseList[0].playerNO);
					dataMap.Add(position, resultData);
					baseList.RemoveAt(0);
					break;
				}
				else
				{
					baseList.RemoveAt(0);
				}
			}
		}

		// DH(지명타자)가 있다면 배치
		if(isWithDH)
		{
			// DH takes the best leftover hitter. If none is left, DH is not added and the count
			// check below fails.
			while(baseList.Count > 0)
			{
				if(playerUniqueIds.Contains(baseList[0].playerNO) == false)
				{
					resultData = new OptimizerData(baseList[0], PlayerPosition.DH);
					playerUniqueIds.Add(baseList[0].playerNO);
					dataMap.Add(PlayerPosition.DH, resultData);
					baseList.RemoveAt(0);
					break;
				}
				else
				{
					baseList.RemoveAt(0);
				}

			}
		}
		else
		{
			// Without DH, a placeholder with no player keeps the starters at nine entries.
			dataMap.Add(PlayerPosition.DH, new OptimizerData(null, PlayerPosition.DH));
		}

		List<OptimizerData> result = new List<OptimizerData>();

		foreach(var data in dataMap)
		{
			result.Add(data.Value);
		}

		// Fails when the roster had too few usable hitters to fill every position.
		if (result.Count != 9)
			return null;

		return result;
	}
	
	/// <summary>
	/// A greedy order in which each slot takes the top of a re-sorted list: 4th, 3rd, 5th, 1st,
	/// 2nd, 6th, then 7th to 9th, so earlier slots get first pick. It empties the passed list and
	/// refills it in batting order, returning the same list.
	/// </summary>
	private List<OptimizerData> BatterOrderOptimize(List<OptimizerData> baseList)
	{
		if (baseList.Count < 9)
			return null;

		OptimizerData[] optBaseList = new OptimizerData[9];

		// 4번 타자는 강하게
		baseList.Sort(ComparePowerX2Contact);
		// Example: power 80 with contact 60 scores 220, while power 70 with contact 90 scores 230
		// and bats 4th.
		optBaseList[3] = baseList[0];
		optBaseList[3].lineupIndex = 3;
		baseList.RemoveAt(0);

		// 3번 타자는 정확하게
		baseList.Sort(CompareContactX2Power);
		optBaseList[2] = baseList[0];
		optBaseList[2].lineupIndex = 2;
		baseList.RemoveAt(0);
		
		// 5번 타자는 강하게
		baseList.Sort(ComparePowerX2Contact);
		optBaseList[4] = baseList[0];
		optBaseList[4].lineupIndex = 4;
		baseList.RemoveAt(0);

		// 1번 타자와 2번 타자는 빠르게
		for(int var = 0; var < 2; var++)
		{
			baseList.Sort(CompareSpeedX2Contact);
			optBaseList[var] = baseList[0];
			optBaseList[var].lineupIndex = var;
			baseList.RemoveAt(0);
		}

		// 6번 타자는 강하게
		baseList.Sort(ComparePower);
		optBaseList[5] = baseList[0];
		optBaseList[5].lineupIndex = 5;
		baseList.RemoveAt(0);

		// 하위 라인은 정확하게
		for(int var = 6; var < 9; var++)
		{
			// The comparers push a null player to the end, so without DH the placeholder is the
			// last one left and lands at index 8, the ninth spot.
			baseList.Sort(CompareContactX2Power);
			optBaseList[var] = baseList[0];
			optBaseList[var].lineupIndex = var;
			baseList.RemoveAt(0);
		}

		// 위 타순에 오지 못한 데이터가 있으면 것은 null
		if (baseList.Count > 0)
			return null;

		for(int var = 0; var < optBaseList.Length; var++)
		{
			baseList.Add(optBaseList[var]);
		}
		
		return baseList.Count == 9 ? baseList : null;
	}
	
	/// <summary>
	/// Needs at least five leftover hitters. Bench entries get position Max and indices starting at
	/// 9: 9 to 13 with DH, 9 to 14 without. Returns false when fewer than needed could be added,
	/// for example only five candidates without DH.
	/// </summary>
	private bool SubBatterOptimize(ref List<PlayerBase> baseList, ref List<OptimizerData> optimizedList, bool isWithDH)
	{
		if (baseList == null || baseList.Count < (int)OptimizeConst.WithDH_SubBatterCount)
			return false;
		
		if (optimizedList == null)
			return false;
		
		baseList.Sort(CompareForBatterPosition);
		
		int optNum = isWithDH ? (int)OptimizeConst.WithDH_SubBatterCount : (int)OptimizeConst.WithoutDH_SubBatterCount;
		
		int listCount = 0;
		
		for(int listIndex = 0; listIndex < optNum; listIndex++)
		{
			while (baseList.Count > 0)
			{
				if (playerUniqueIds.Contains(baseList[0].playerNO) == false)
				{
					OptimizerData subData = new OptimizerData(baseList[0], PlayerPosition.Max, 9 + listIndex);
					playerUniqueIds.Add(baseList[0].playerNO);
					optimizedList.Add(subData);
					listCount++;
					baseList.RemoveAt(0);
					break;
				}
				else
				{
					baseList.RemoveAt(0);
					// 코드 진행상 제거행위가 문제생길 수 있겠지만 최선의 수단은 이것밖에 없다
				}
			}
		}
		
		return listCount == optNum ? true : false;
	}
	
	/// <summary>
	/// Null sorts last. Ties in overall fall back to contact, then power, then speed, and finally
	/// unique ID with the arguments swapped.
	/// </summary>
	static int CompareForBatterPosition(PlayerBase left, PlayerBase right)
	{
		if(left == null) return 1;
		if(right == null) return -1;
		
		int result = Utility.CompareByOverRall(left, right);
		
		if(result == 0)
		{
			result = Utility.CompareBatterContact(left, right);
		}
		
		if(result == 0)
		{
			result = Utility.CompareBatterPower(left, right);
		}
		
		if(result == 0)
		{
			result = Utility.CompareBatterSpeed(left, right);
		}

		if(result == 0)
		{
			return Utility.CompareByUniqueID(right, left);
		}
		
		return result;
	}

	/// <summary>
	/// The higher score sorts first, and a null player sorts last.
	/// </summary>
	static int ComparePowerX2Contact(OptimizerData left, OptimizerData right)
	{
		if(left.playerBase == null) return 1;
		if(right.playerBase == null) return -1;

		int leftValue = left.playerBase.GetStat(PlayerAddStat.B_Power) * 2 + left.playerBase.GetContactStat();
		int rightValue = right.playerBase.GetStat(PlayerAddStat.B_Power) * 2 + right.playerBase.GetContactStat();

		if(leftValue > rightValue)
		{
			return -1;
		}
		else if(leftValue < rightValue)
		{
			return 1;
		}

		return 0;
	}

	static int CompareContactX2Power(OptimizerData left, OptimizerData right)
	{
		if(left.playerBase == null) return 1;
		if(right.playerBase == null) return -1;
		
		int leftValue = left.playerBase.GetContactStat() * 2 + left.playerBase.GetStat(PlayerAddStat.B_Power);
		int rightValue = right.playerBase.GetContactStat() * 2 + right.playerBase.GetStat(PlayerAddStat.B_Power);
		
		if(leftValue > rightValue)
		{
			return -1;
		}
		else if(leftValue < rightValue)
		{
			return 1;
		}
		
		return 0;
	}

	static int CompareSpeedX2Contact(OptimizerData left, OptimizerData right)
	{
		if(left.playerBase == null) return 1;
		if(right.playerBase == null) return -1;
		
		int leftValue = left.playerBase.GetStat(PlayerAddStat.B_Speed) * 2 + left.playerBase.GetContactStat();
		int rightValue = right.playerBase.GetStat(PlayerAddStat.B_Speed) * 2 + right.playerBase.GetContactStat();
		
		if(leftValue > rightValue)
		{
			return -1;
		}
		else if(leftValue < rightValue)
		{
			return 1;
		}
		
		return 0;
	}

	static int ComparePower(OptimizerData left, OptimizerData right)
	{
		if(left.playerBase == null) return 1;
		if(right.playerBase == null) return -1;

		return Utility.CompareBatterPower(left.playerBase, right.playerBase);
	}
	
	/// <summary>
	/// Orders by overall first, then control, then unique ID with the arguments swapped.
	/// </summary>
	static int CompareForPitcher(PlayerBase left, PlayerBase right)
	{
		int result = Utility.CompareByOverRall(left, right);
		
		if(result == 0)
		{
			result = Utility.ComparePitcherControl(left, right);
		}

		if(result == 0)
		{
			return Utility.CompareByUniqueID(right, left);
		}

		return result;
	}

	/// <summary>
	/// Matches only the main position.
	/// </summary>
	private List<PlayerBase> FilterByPosition(List<PlayerBase> baseList, PlayerPosition position)
	{
		List<PlayerBase> resultList = new List<PlayerBase>();
		
		foreach(var baseData in baseList)
		{
			if(baseData.mainPosition == position)
			{
				resultList.Add(baseData);
			}
		}
		
		return resultList;
	}
	
	/// <summary>
	/// Accepts any player with a stat above zero for the position. Max gives null, which the
	/// callers here do not pass.
	/// </summary>
	private List<PlayerBase> FilterByAvailablePosition(List<PlayerBase> baseList, PlayerPosition position)
	{
		if(position == PlayerPosition.Max)
		{
			return null;
		}
		
		List<PlayerBase> resultList = new List<PlayerBase>();
		
		foreach(var baseData in baseList)
		{
			if(baseData.GetPositionStat(position) > 0)
			{
				resultList.Add(baseData);
			}
		}
		
		return resultList;
	}
}
