/*
 * Loads the experience each level needs and groups the rows per player kind into
 * ManageLevelupExpList. Each group is then sorted by level and given running totals. The static
 * helpers all start from GetDataList and work out level from exp, exp from level, and max level
 * from those totals, so they depend on the sort pass at the end of LoadData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ManageLevelupExpData
{
	public int		playerKind;
	public int		level;
	public int		levelupNeedExp;					// 레벨업 필요경험치
	public int		levelupTotalExp;				// 레벨업 합산경험치

	/// <summary>
	/// Orders by level only; playerKind plays no part.
	/// </summary>
	public static int Compare(ManageLevelupExpData left, ManageLevelupExpData right)
	{
		if(left.level > right.level)	return 1;
		else if(left.level < right.level)	return -1;
		return 0;
	}
}

[Serializable]
public class ManageLevelupExpList
{
	public ManageLevelupExpList(int kind)
	{
		playerKind = kind;
		maxLevel = 0;
		lstData = new List<ManageLevelupExpData>();
	}

	public int playerKind									{ get; private set; }
	public int maxLevel										{ get; private set; }		// 레벨업 최대 레벨
	public List<ManageLevelupExpData> lstData				{ get; private set; }

	/// <summary>
	/// maxLevel tracks the highest level added, whatever order rows arrive in.
	/// </summary>
	public void Add(ManageLevelupExpData data)
	{
		if(maxLevel < data.level)
			maxLevel = data.level;
		lstData.Add(data);
	}

	/// <summary>
	/// Each total includes the row's own cost: needs of 0, 100 and 200 for levels 1, 2 and 3 give
	/// totals 0, 100 and 300. List.Sort is not stable, so rows with equal levels may swap.
	/// </summary>
	public void Sort_And_CalculateTotalExp()
	{
		lstData.Sort(ManageLevelupExpData.Compare); // 레벨로 오린하여 정렬한다.

		int sum = 0;
		foreach (var md in lstData)
		{
			sum += md.levelupNeedExp;
			md.levelupTotalExp = sum;
		}
	}
}

[Serializable]
public class ManageLevelupExpTBL : Singleton<ManageLevelupExpTBL>, ITable
{
	private Dictionary<int, ManageLevelupExpList> dicData = new Dictionary<int, ManageLevelupExpList>();

	public ManageLevelupExpTBL()
	{
	}
	
	public override string ToString()
	{
		return string.Format("{0}({1})", this.GetType().Name, dicData.Count);
	}
	
	public bool Initialize()
	{
		return LoadData("TBL", this.GetType().Name);
	}
	
	public void Destroy()
	{
		dicData.Clear();
	}
	
	//--------------------------------------------------------------------------------------------------
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false)
			return false;
		
		int lstKey = 0;
		ManageLevelupExpList lstData = null;
		string[] item = null;
		while (reader.ReadLine( out item))
		{
			ManageLevelupExpData md = new ManageLevelupExpData();
			int num = 0;
			
			md.playerKind								= int.Parse(item[num++]);
			md.level									= int.Parse(item[num++]);
			md.levelupNeedExp							= int.Parse(item[num++]);
			// Stays 0 until the sort pass fills it.
			md.levelupTotalExp							= 0;

			AddData(md, ref lstKey, ref lstData);
		}

		// Runs only after every row is read, because any later row can belong to any kind's list.
		Sort_And_CalculateTotalExp(); // 레벨순으로 정렬하여 누적경험치를 계산한다.

		reader.Close();
		
		return true;
	}

	void AddData(ManageLevelupExpData data, ref int lstKey, ref ManageLevelupExpList lstData)
	{
		// When the kind changes, an existing list is looked up and reused, so rows of one kind
		// need not be adjacent in the file.
		if (lstData == null || lstKey != data.playerKind)
		{
			lstKey = data.playerKind;
			if (dicData.TryGetValue(lstKey, out lstData) == false)
			{
				lstData = new ManageLevelupExpList(lstKey);
				dicData.Add(lstKey, lstData);
			}
		}
		lstData.Add(data);
	}

	void Sort_And_CalculateTotalExp()
	{
		foreach(var lstData in dicData)
		{
			lstData.Value.Sort_And_CalculateTotalExp();
		}
	}

	static public ManageLevelupExpList GetDataList(int playerKind)
	{
		ManageLevelupExpList data = null;
		if (!Inst.dicData.TryGetValue(playerKind, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst, playerKind);
			return null;
		}
		return data;
	}

	static public ManageLevelupExpData GetData(int playerKind, int level)
	{
		ManageLevelupExpList lstExpData = GetDataList(playerKind);
		if(lstExpData != null)
		{
			foreach(var v in lstExpData.lstData)
			{
				if(v.level == level)
					return v;
			}
		}
		
		Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Inst, playerKind, level);
		return null;
	}

	/// <summary>
	/// Falls back to 20 when the kind has no list.
	/// </summary>
	static public int GetMaxPlayerLevel(int playerKind)
	{
		ManageLevelupExpList lstExpData = GetDataList(playerKind);
		if(lstExpData == null)
			return 20;
		return lstExpData.maxLevel;
	}

	/// <summary>
	/// Returns one less than the first level whose total exceeds exp. With totals 0, 100 and 300:
	/// exp 0 gives 1, exp 150 gives 2, and exp 300 or more falls through to maxLevel, 3. An unknown
	/// kind gives 1.
	/// </summary>
	static public int GetLevelByTotalExp(int playerKind, int exp)
	{
		ManageLevelupExpList lstExpData = GetDataList(playerKind);
		if(lstExpData == null)
			return 1;

		for(int i=0; i<lstExpData.lstData.Count; ++i)
		{
			ManageLevelupExpData expData = lstExpData.lstData[i];
			if(exp < expData.levelupTotalExp) // 정렬되어 있고 적용식이 쉬움
				return expData.level - 1; // 지금 레벨
		}

		return lstExpData.maxLevel;
	}

	/// <summary>
	/// Returns 0 for an unknown kind or level, and also for a level whose total is 0.
	/// </summary>
	static public int GetTotalExpByLevel(int playerKind, int level)
	{
		ManageLevelupExpList lstExpData = GetDataList(playerKind);
		if(lstExpData == null)
			return 0;

		for(int i=0; i<lstExpData.lstData.Count; ++i)
		{
			ManageLevelupExpData expData = lstExpData.lstData[i];
			if(level == expData.level)
				return expData.levelupTotalExp;
		}

		return 0;
	}
}
