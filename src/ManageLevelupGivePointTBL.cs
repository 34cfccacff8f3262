/*
 * Stores the points granted at each level for every player kind, in lists keyed by kind; GetData
 * scans the kind's list for an exact level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ManageLevelupGivePointData
{
	public int		playerKind;
	public int		level;
	public int		levelupGivePoint;				// 슈퍼스타 포인트 지급 (Hp 제외)
}

[Serializable]
public class ManageLevelupGivePointTBL : Singleton<ManageLevelupGivePointTBL>, ITable
{
	private Dictionary<int, List<ManageLevelupGivePointData>> dicData = new Dictionary<int, List<ManageLevelupGivePointData>>();
	
	public ManageLevelupGivePointTBL()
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
		List<ManageLevelupGivePointData> lstData = null;
		string[] item = null;
		while (reader.ReadLine( out item))
		{
			ManageLevelupGivePointData md = new ManageLevelupGivePointData();
			int num = 0;
			
			md.playerKind								= int.Parse(item[num++]);
			md.level									= int.Parse(item[num++]);
			md.levelupGivePoint							= int.Parse(item[num++]);
			
			AddData(md, ref lstKey, ref lstData);
		}
		
		reader.Close();
		
		return true;
	}
	
	void AddData(ManageLevelupGivePointData data, ref int lstKey, ref List<ManageLevelupGivePointData> lstData)
	{
		// Consecutive rows of one kind reuse the held list, and a kind seen again later is found
		// in dicData and appended to. The lists keep file order and are never sorted.
		if (lstData == null || lstKey != data.playerKind)
		{
			lstKey = data.playerKind;
			if (dicData.TryGetValue(lstKey, out lstData) == false)
			{
				lstData = new List<ManageLevelupGivePointData>();
				dicData.Add(lstKey, lstData);
			}
		}
		
		lstData.Add(data);
	}

	/// <summary>
	/// Logs one message for an unknown kind and another for a known kind without the level; on
	/// duplicate levels the first row wins.
	/// </summary>
	static public ManageLevelupGivePointData GetData(int playerKind, int level)
	{
		List<ManageLevelupGivePointData> lstData = null;
		if (!Inst.dicData.TryGetValue(playerKind, out lstData))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst, playerKind);
			return null;
		}
		
		for(int i=0; i<lstData.Count; ++i)
		{
			if(lstData[i].level == level)
				return lstData[i];
		}
		
		Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Inst, playerKind, level);
		return null;
	}
}
