/*
 * Loads club level rows keyed by level and derives three values while reading: cumulative
 * experience, the highest level and the largest buff slot count. GetData returns the row for a
 * level. maxLevel and maxSlotCount hold meaningful values only after Initialize has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubLevelUpData
{
	public int level;
	public long levelUpExp;
	/// <summary>
	/// Running total of levelUpExp over every row read so far, including this one.
	/// </summary>
	public long accLevelupExp;
	public int memberCount;
	public int buffSlotCount;
	public RewardData reward;

	public class RewardData
	{
		public int itemID;			
		public int itemCount;		
	}
}

public class ClubLevelUpTBL : Singleton<ClubLevelUpTBL>, ITable
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	Dictionary<int, ClubLevelUpData>	dicData;
	#endregion

	public int maxSlotCount{ get; private set; }
	public int maxLevel{ get; private set; }

	#region Inherited Methods
	//---------------------------------------------------//
	public ClubLevelUpTBL()
	{
		this.dicData = new Dictionary<int, ClubLevelUpData>();
	}

	public override string ToString() 
	{
		return string.Format("ClubLevelUpTBL({0})", this.dicData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubLevelUpTBL");
	}

	public void Destroy()
	{
		this.dicData.Clear();	
	}

	bool LoadData(string path, string file)
	{
		TableReader pReader = new TableReader();
		if (!pReader.Open(path, file, false)) return false;

		// Both maxima are reset only after the file opens, so a failed open leaves the previous
		// values in place.
		this.maxSlotCount = 0;
		this.maxLevel = 0;

		string[] strsValue;
		long totalExp = 0;
		while (pReader.ReadLine(out strsValue))
		{
			var tblData				= new ClubLevelUpData();
			var nIdx				= 0;

			// The file column order is level, exp, member count, reward item, reward count, slot
			// count, which differs from the field order in ClubLevelUpData.
			tblData.level			= int.Parse(strsValue[nIdx++]);
			tblData.levelUpExp		= long.Parse(strsValue[nIdx++]);
			tblData.memberCount		= int.Parse(strsValue[nIdx++]);
			tblData.reward			= new ClubLevelUpData.RewardData();
			tblData.reward.itemID	= int.Parse(strsValue[nIdx++]);
			tblData.reward.itemCount= int.Parse(strsValue[nIdx++]);
			tblData.buffSlotCount	= int.Parse(strsValue[nIdx++]);

			if (this.maxSlotCount < tblData.buffSlotCount)
				this.maxSlotCount = tblData.buffSlotCount;

			if (this.maxLevel < tblData.level)
				this.maxLevel = tblData.level;

			// The sum follows file row order, not level order. Rows for levels 1, 2 and 3 with
			// 100, 150 and 200 give totals of 100, 250 and 450; listing level 2 first would give
			// it 150.
			totalExp += tblData.levelUpExp;
			tblData.accLevelupExp = totalExp;
			// A repeated level throws from Dictionary.Add.
			this.dicData.Add(tblData.level, tblData);
		}
		pReader.Close();
		return true;
	}
	#endregion

	//---------------------------------------------------//
	#region Static Methods
	//---------------------------------------------------//
	public static ClubLevelUpData GetData(int level)
	{
		ClubLevelUpData data = null;
		if (!Singleton<ClubLevelUpTBL>.Inst.dicData.TryGetValue(level, out data))
		{
			Debug.LogErrorFormat("NOT Found Data :: ClubLevelUpTBL ({0})", level);
			return null;
		}
		return data;
	}
	#endregion
}
