/*
 * Previews spending a card's training points on its seven trainable stats. Apply stores the card,
 * takes its training points as the budget and builds the pitcher or batter stat entries.
 * SetNeedPoint then prices the next step of each stat. CalculateInformation raises or lowers one
 * stat and keeps totalUsePoint in step, so subtractionUsePoint shows what is left.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainingPoint
{
	public class StatValue
	{
		public StatValue(PlayerAddStat type, int statValue, int addValue = 0)
		{
			statType = type;
			this.statValue = statValue;
			statAddValue = addValue;
		}
		public PlayerAddStat statType{get; private set;}
		public int statValue{get; private set;}
		public int statAddValue{get; private set;}
		public int statTotalValue{get{return statValue + statAddValue;}}

		public void AddStatValue(int value)
		{
			statAddValue += value;
			// A negative added amount is logged and reset to 0.
			if(statAddValue < 0)
			{
				Debug.LogError("IncreaseValue is minus");
				SetStatValue(0);
			}
		}
		
		public void SetStatValue(int value)
		{
			statAddValue = value;
		}
		
	}

	public TrainingPoint(PlayerAddStat type, int currStat)
	{
		stat = new StatValue(type, currStat);
		needPoint = 0;
	}
	
	
	public StatValue stat{get; private set;}
	public PlayerAddStat type {get { return stat.statType; }}
	public int needPoint{get; private set;}
	
	public void AddNeddPoint(int value)
	{
		needPoint += value;
	}
	
	public void SetNeedPoint(int value)
	{
		needPoint = value;
	}
}

public class PlayerTraining
{
	public int totalUsePoint;
	public int totalCurPoint;
	/// <summary>
	/// Points still unspent: the budget minus what the pending steps cost.
	/// </summary>
	public int subtractionUsePoint{get{return totalCurPoint - totalUsePoint;}}

	public PlayerTraining()
	{
		
	}

	public void Apply(PlayerBase pBase)
	{
		playerBase = pBase;
		totalCurPoint = playerBase.trainingPoint;
		totalUsePoint = 0;
		SetPlayerData();
	}

	private void SetPlayerData()
	{
		list.Clear();
		if(playerBase.IsPitcher())
		{
			list.Add(new TrainingPoint(PlayerAddStat.P_Control, playerBase.GetStat(PlayerAddStat.P_Control)));
			list.Add(new TrainingPoint(PlayerAddStat.P_Movement, playerBase.GetStat(PlayerAddStat.P_Movement)));
			list.Add(new TrainingPoint(PlayerAddStat.P_Power, playerBase.GetStat(PlayerAddStat.P_Power)));
			list.Add(new TrainingPoint(PlayerAddStat.P_Speed, playerBase.GetStat(PlayerAddStat.P_Speed)));
			list.Add(new TrainingPoint(PlayerAddStat.P_Stamina, playerBase.GetStat(PlayerAddStat.P_Stamina)));
			list.Add(new TrainingPoint(PlayerAddStat.P_Spirits, playerBase.GetStat(PlayerAddStat.P_Spirits)));
			list.Add(new TrainingPoint(PlayerAddStat.P_Recovery, playerBase.GetStat(PlayerAddStat.P_Recovery)));
		}
		else
		{
			list.Add(new TrainingPoint(PlayerAddStat.B_LContact, playerBase.GetStat(PlayerAddStat.B_LContact)));
			list.Add(new TrainingPoint(PlayerAddStat.B_RContact, playerBase.GetStat(PlayerAddStat.B_RContact)));
			list.Add(new TrainingPoint(PlayerAddStat.B_Power, playerBase.GetStat(PlayerAddStat.B_Power)));
			list.Add(new TrainingPoint(PlayerAddStat.B_Eye, playerBase.GetStat(PlayerAddStat.B_Eye)));
			list.Add(new TrainingPoint(PlayerAddStat.B_Speed, playerBase.GetStat(PlayerAddStat.B_Speed)));
			list.Add(new TrainingPoint(PlayerAddStat.B_Defense, playerBase.GetStat(PlayerAddStat.B_Defense)));
			list.Add(new TrainingPoint(PlayerAddStat.B_Throw, playerBase.GetStat(PlayerAddStat.B_Throw)));
		}
	}

	public void SetNeedPoint()
	{
		for (int i = 0; i < list.Count; ++i)
		{
			CalNeedPoint(i);
		}
	}
	
	public TrainingPoint GetStatPoint(int index)
	{
		if(list.Count <= index)
		{
			Debug.LogErrorFormat("TrainingPoint {0}index is not exist!", index);
			return null;
		}
		
		return list[index];
	}
	
	public bool CalculateInformation(int index, int value)
	{
		// AddStatValue moves the pending amount first; the order of the steps after it decides
		// which step's price is charged or refunded.
		GetStatPoint(index).stat.AddStatValue(value);

		if(0 < value)
		{
			// Charges the needPoint computed before this step, then prices the next one.
			totalUsePoint += GetStatPoint(index).needPoint;
			CalNeedPoint(index);
			return true;
		}
		else
		{
			// Re-prices at the lowered level, which gives the price of the step just undone, and
			// refunds that.
			CalNeedPoint(index);
			totalUsePoint -= GetStatPoint(index).needPoint;
		
			// false means no pending increase remains on this stat.
			if(GetStatPoint(index).stat.statAddValue < 1)
			{
				return false;
			}
			else 
			{
				return true;
			}
				
		}
		
	}

	private void CalNeedPoint(int index)
	{
		//증가량+소유량-> 필요수치
		int currStatTotal = GetStatPoint(index).stat.statValue + GetStatPoint(index).stat.statAddValue;
		// The cost row is chosen by the stat's current value plus its pending increase.
		ManageLevelupNeedPointData data = ManageLevelupNeedPointTBL.GetData(currStatTotal);

		// 훈련
		Bit32Flag statsOption = new Bit32Flag();
		// Only the TRAINING option is set in the flags passed to GetStat below.
		statsOption.Active((int)PlayerBase.StatsOption.TRAINING);
		
		if(data != null)
		{
			// 베이스 능력치 
			int baseStat = playerBase.GetStat(GetStatPoint(index).stat.statType, statsOption);
			// Example: calcBase 2, calcPlus 3, a base stat of 10 and one pending point give 2 + 3
			// × 11 = 35. With no table row, needPoint keeps its old value.
			GetStatPoint(index).SetNeedPoint(data.calcBase + data.calcPlus * (baseStat + GetStatPoint(index).stat.statAddValue));	
		}
	}

	public PlayerBase playerBase;
	public List<TrainingPoint> list = new List<TrainingPoint>(7);
}
