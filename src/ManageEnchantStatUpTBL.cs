/*
 * Stores enchant stat bonuses keyed by player kind and enchant level: seven batter values, eight
 * pitch entries of four values each, and three pitcher values. GetData packs the same key and
 * returns the row, or null after logging.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// 인챈트 스텟업
[Serializable]
public class ManageEnchantStatUpData
{
	public int			playerKind;
	public int			enchantBase;					// 인챈트 레벨
	public int[]		statEnchantBatter = new int[7];			// 타자투수 타구 스피드,파워,컨트롤,미트.컨택,파워,주루
	public PlayerPitchStat[]	statEnchatPitch = new PlayerPitchStat[8]; // 투수 구종
	public int[]		statEnchantPitcher = new int[3];		// 투수 우투좌투, 구속, 스테미너

	public int uniqueKey										{ get { return MakeKey(playerKind, enchantBase); } }
	/// <summary>
	/// Uses the same packing as the contract table, so kind 1 and level 3 give 65539.
	/// </summary>
	public static int MakeKey(int kind, int enchant){ return (kind << 16) | enchant; }
}

[Serializable]
public class ManageEnchantStatUpTBL : Singleton<ManageEnchantStatUpTBL>, ITable
{
	private Dictionary<int, ManageEnchantStatUpData> dicData = new Dictionary<int, ManageEnchantStatUpData>();

	public ManageEnchantStatUpTBL()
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
			ManageEnchantStatUpData md = new ManageEnchantStatUpData();
			int num = 0;
			
			md.playerKind						= int.Parse(item[num++]);
			// byte.Parse limits this column to 0–255 and throws otherwise, which also keeps it
			// inside the key's low 16 bits.
			md.enchantBase						= byte.Parse(item[num++]);
			for(int i=0; i<7; ++i)
				md.statEnchantBatter[i]			= int.Parse(item[num++]);
			// Each row takes 2 + 7 + 32 + 3 = 44 columns in this fixed order.
			for(int i=0; i<8; ++i)
			{
				// Each of the eight slots gets a new PlayerPitchStat, and four values are written
				// into its pitchStat.
				var pitchStat				= md.statEnchatPitch[i] = new PlayerPitchStat();
				for(int j=0; j<4; ++j)
				{
					pitchStat.pitchStat[j]		= -1; // 빈값으로 사용하였을때 강제 로드 방지
					pitchStat.pitchStat[j]		= int.Parse(item[num++]); // 로딩
				}
			}
			for(int i=0; i<3; ++i)
				md.statEnchantPitcher[i]		= int.Parse(item[num++]);
			
			// A repeated kind and level pair throws from Dictionary.Add.
			dicData.Add(md.uniqueKey, md);
		}
		
		reader.Close();
		
		return true;
	}
	
	static public ManageEnchantStatUpData GetData(int playerKind, int enchant)
	{
		int key = ManageEnchantStatUpData.MakeKey(playerKind, enchant);
		ManageEnchantStatUpData data = null;
		if (!Inst.dicData.TryGetValue(key, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Inst, playerKind, enchant);
			return null;
		}
		
		return data;
	}
	
}
