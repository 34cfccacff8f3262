/*
 * Defines synergy records, each a set of player IDs with an optional enchant range and a sort
 * order, and loads them into a list. Per row, LoadData reads six scalar columns and then eight
 * player ID columns, keeping only positive IDs. It also collects each distinct positive year.
 * After reading, it sorts records by orderNo ascending and years descending. IsSatisfy tests one
 * player against a record, and the static Compare methods give sort orders for callers.
 */
using System.Collections.Generic;
using Synergy;
using UnityEngine;

namespace Synergy
{
	public class PlayerInfo
	{
		/// <summary>
		/// Pairs a player ID with a lineup flag that starts false.
		/// </summary>
		public PlayerInfo(int _playerID)
		{
			playerID = _playerID;
			isLineup = false;
		}

		public int playerID { get; set; }
		public bool isLineup { get; set; }
	}
}

public class SynergyData
{
	public int uID;                     // 필드명 : 시너지ID
	public int skillUID;                // 필드명 : 스킬ID
	public int year;
	public int orderNo;
	public int enchant_min;
	public int enchant_max;
	public List<PlayerInfo>	lstPlayers;
	/// <summary>
	/// usableSynergy and playerCount are not read by LoadData; the comparers below use whatever
	/// values have been set on them.
	/// </summary>
	public bool usableSynergy;          // false : 완성되지 않은 시너지
	public int playerCount;

    public SynergyData()
	{
		lstPlayers = new List<PlayerInfo>();
	}

	public int lstCount
	{
		get { return lstPlayers == null ? 0 : lstPlayers.Count; }
	}

	public bool IsSatisfy( PlayerBase pBase )
	{
		// A bound of 0 or less means no limit on that side. For example, min 3 and max 0 accept
		// enchant 3 and 9 but reject 2.
		if( 0 < this.enchant_min && pBase.playerEnchant < this.enchant_min ) return false;
		if( 0 < this.enchant_max && pBase.playerEnchant > this.enchant_max ) return false;

		bool isCheck = false;
		// Once the bounds pass, the player must also be one of the listed IDs; an empty list
		// always gives false.
		for (int i = 0; i < lstPlayers.Count; i++)
		{
			if (pBase.playerID == lstPlayers[i].playerID)
			{
				isCheck = true;
				break;
			}
		}
		return isCheck;
	}

    public static int CompareOrderNo(SynergyData left, SynergyData right)
    {
        if (left.orderNo > right.orderNo)
            return 1;
        else if (left.orderNo < right.orderNo)
            return -1;
        else
            return 0;
    }

	public static int CompareUsebleSynergy(SynergyData left, SynergyData right)
	{
		// Usable synergies sort before unusable ones.
		if (left.usableSynergy == right.usableSynergy) return 0;
		return left.usableSynergy ? -1 : 1;
	}

	public static int CompareInCompleteCount(SynergyData left, SynergyData right)
	{
		// A higher playerCount sorts first.
		if (left.playerCount > right.playerCount) return -1;
		if (left.playerCount < right.playerCount) return 1;
		return 0;
	}
	
	public static int CompareOrderNoEx(SynergyData left, SynergyData right)
	{
		// Chained keys: usable first, then higher playerCount, then lower orderNo.
		int compare = CompareUsebleSynergy(left, right);
		if (compare == 0) compare = CompareInCompleteCount(left, right);
        if (compare == 0) compare = CompareOrderNo(left, right);
		return compare;
	}
}

public class PlayerSynergyTBL : Singleton<PlayerSynergyTBL>, ITable
{
	private List<SynergyData> lstData;

    public PlayerSynergyTBL()
	{
		lstData = new List<SynergyData>();
		yearList = new List<int>();
	}

	public List<int> yearList
	{
		get; private set;
	}

	public string ToString()
	{
		return string.Format("PlayerSynergyTBL({0})", lstData.Count);
	}
	public bool Initialize()
	{
		return LoadData("TBL", "PlayerSynergyTBL");
	}
	public void Destroy()
	{
		lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader table = new TableReader();
		if (table.Open(path, file, false) == false)
			return false;

		string[] split;
		while (table.ReadLine(out split))
		{
			SynergyData data = new SynergyData();

			int i = 0;
			data.uID	= int.Parse(split[i++]);        
            data.skillUID = int.Parse(split[i++]);  
			data.year   = int.Parse(split[i++]);    
            data.orderNo = int.Parse(split[i++]);
			data.enchant_min   = int.Parse(split[i++]);    
            data.enchant_max = int.Parse(split[i++]);

			// Exactly eight player columns follow. A value of 0 or below marks an empty slot and
			// is not added.
			for( int j = 0; j < 8; j++ )
			{
				int nValue = int.Parse(split[i++]);
				if( 0 < nValue ) data.lstPlayers.Add( new PlayerInfo( nValue ) );
			}
			AddYearList(data.year);
			lstData.Add(data);
		}

        // List.Sort is not stable, so records with equal orderNo may not keep file order.
        lstData.Sort( SynergyData.CompareOrderNo );
		yearList.Sort( CompareByYear );
		table.Close();
		return true;
	}

	private void AddYearList(int year)
	{
        // Years of 0 or less never enter yearList, and each year is stored once.
        if (year > 0 && !yearList.Contains(year))
			yearList.Add(year);
	}

	private int CompareByYear(int left, int right)
	{
		if (left > right) return -1;
		if (left < right) return 1;
		return 0;
	}

	public static List<SynergyData> GetDataList()
	{
		// Returns the live list, so sorting it, for example with CompareOrderNoEx, reorders the
		// table itself.
		return Singleton<PlayerSynergyTBL>.Inst.lstData;
	}

	public static SynergyData GetData(int uID)
	{
		foreach (SynergyData data in Singleton<PlayerSynergyTBL>.Inst.lstData)
		{
			if (data.uID == uID)
				return data;
		}
		// An unknown ID is logged as an error and null is returned.
		Debug.LogErrorFormat("[TBL] {0} : Synergy({1}) is not exists!", Singleton<PlayerSynergyTBL>.Inst.ToString(), uID);
		return null;
	}
}
