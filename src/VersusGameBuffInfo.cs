/*
 * Holds a player's game buffs, resolved from buff IDs, plus a selected buff ID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 선수 보유 게임 버프
/// </summary>
public class VersusGameBuffInfo
{
	public VersusGameBuffInfo (int capacity = 3)
	{
		buffList = new List<VersusGameBuffData>(capacity);
	}

	/// <summary>
	/// 선수 보유 버프들
	/// </summary>
	public List<VersusGameBuffData> buffList { get; private set; }
	public int selBuffID { get; private set; }

	public void Clear ()
	{
		selBuffID = 0;
		buffList.Clear();
	}

	/// <summary>
	/// Unknown IDs return false and add nothing; duplicates are not checked.
	/// </summary>
	public bool AddGameBuff(int buffID)
	{
		VersusGameBuffData buffData = Versus.Utility.GetGameBuffData(buffID);
		if (buffData == null) return false;

		buffList.Add(buffData);
		return true;
	}
	
	/// <summary>
	/// Not checked against buffList; Clear resets it to 0.
	/// </summary>
	public void SetSelBuffID(int nSelBuffID)
	{
		selBuffID = nSelBuffID;
	}
}
