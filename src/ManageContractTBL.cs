/*
 * Stores contract cost rows grouped by player kind and enchant, where each group holds rows for
 * ranges of an overall value. LoadData passes each row to AddData, which files it under a key
 * packed from kind and enchant. GetData rebuilds that key and returns the row whose range contains
 * the overall value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ManageContractData
{
	public int playerKind;
	public int enchant;
	public int overallMin;
	public int overallMax;
	public int cost;

	public int uniqueKey							{ get { return MakeKey(playerKind, enchant); } }
	/// <summary>
	/// Kind goes into the upper bits: kind 2 and enchant 5 give (2&lt;&lt;16)|5 = 131077. Enchant
	/// must stay below 65536, or it spills into the kind bits and keys can collide.
	/// </summary>
	public static int MakeKey(int kind, int enchant){ return (kind << 16) | enchant; }
}

[Serializable]
public class ManageContractTBL : Singleton<ManageContractTBL>, ITable
{
	private Dictionary<int, List<ManageContractData>> dicData = new Dictionary<int, List<ManageContractData>>();

	public ManageContractTBL()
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

		// lstKey and lstData carry the current group from row to row, so AddData can skip the
		// dictionary lookup while consecutive rows share a key.
		int lstKey = 0;
		List<ManageContractData> lstData = null;
		string[] item = null;
		while (reader.ReadLine( out item))
		{
			ManageContractData md = new ManageContractData();
			int num = 0;

			md.playerKind								= int.Parse(item[num++]);
			md.enchant									= int.Parse(item[num++]);
			md.overallMin								= int.Parse(item[num++]);
			md.overallMax								= int.Parse(item[num++]);
			md.cost										= int.Parse(item[num++]);

			AddData(md, ref lstKey, ref lstData);
		}
		
		reader.Close();
		
		return true;
	}

	void AddData(ManageContractData data, ref int lstKey, ref List<ManageContractData> lstData)
	{
		// When the key changes, an existing group is reused, so rows for one key need not be
		// adjacent in the file; each is appended in file order.
		if(lstData == null || lstKey != data.uniqueKey)
		{
			lstKey = data.uniqueKey;
			if(dicData.TryGetValue(lstKey, out lstData) == false)
			{
				lstData = new List<ManageContractData>();
				dicData.Add(lstKey, lstData);
			}
		}
		
		lstData.Add(data);
	}

	static public ManageContractData GetData(int playerKind, int enchant, int overall)
	{
		int key = ManageContractData.MakeKey(playerKind, enchant);
		List<ManageContractData> lstData = null;
		if (!Inst.dicData.TryGetValue(key, out lstData))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Inst, playerKind, enchant);
			return null;
		}
		
		// Returns the first row in file order with overallMin <= overall <= overallMax; a later
		// overlapping row is never reached.
		for(int i=0; i<lstData.Count; ++i)
		{
			if(lstData[i].overallMin <= overall && overall <= lstData[i].overallMax)
				return lstData[i];
		}

		Debug.LogErrorFormat("[TBL] {0} : data({1},{2},{3}) is not exists!", Inst, playerKind, enchant, overall);
		return null;
	}

}
