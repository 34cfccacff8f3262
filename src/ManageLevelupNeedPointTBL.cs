/*
 * Maps a stat value to two calculation inputs, a base and an increment, in a dictionary keyed by
 * that stat value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//선수 강화비용
[Serializable]
public class ManageLevelupNeedPointData
{
	public int		statValue;
	public int		calcBase;
	public int		calcPlus;
}

[Serializable]
public class ManageLevelupNeedPointTBL : Singleton<ManageLevelupNeedPointTBL>, ITable
{
	private Dictionary<int, ManageLevelupNeedPointData> dicData = new Dictionary<int, ManageLevelupNeedPointData>();

	public ManageLevelupNeedPointTBL()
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
		
		string[] item = null;
		while (reader.ReadLine( out item))
		{
			ManageLevelupNeedPointData md = new ManageLevelupNeedPointData();
			int num = 0;
			
			md.statValue								= int.Parse(item[num++]);
			md.calcBase									= int.Parse(item[num++]);
			md.calcPlus									= int.Parse(item[num++]);
			
			// A repeated stat value throws from Dictionary.Add, and nothing here catches it, so
			// the load stops.
			dicData.Add(md.statValue, md);
		}
		
		reader.Close();
		
		return true;
	}

	/// <summary>
	/// Exact lookup only: a stat value with no row logs and returns null, with no fallback to a
	/// nearby row.
	/// </summary>
	static public ManageLevelupNeedPointData GetData(int statValue)
	{
		ManageLevelupNeedPointData data = null;
		if (!Inst.dicData.TryGetValue(statValue, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst, statValue);
			return null;
		}
		return data;
	}
}
