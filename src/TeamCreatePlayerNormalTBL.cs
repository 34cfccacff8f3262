/*
 * Loads candidate player pools from TBL/TeamCreatePlayerNormalTBL; each pool is identified by a
 * position and a slot index. GetData finds a pool by that pair with a linear scan and returns the
 * first match, or logs an error and returns null on a miss. GetDataList returns the whole list.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamCreatePlayerNormalData
{
	/// <summary>
	/// Sets both the size of playerUIDs and the number of UID columns each row must have.
	/// </summary>
	static public readonly byte maxPlayerCount = 25;

	public int slotIndex;
	public int playerCount;
	/// <summary>
	/// Stays at Max only until LoadData overwrites it from the row.
	/// </summary>
	public PlayerPosition position = PlayerPosition.Max;
	public int[] playerUIDs = new int[maxPlayerCount];
}

public class TeamCreatePlayerNormalTBL : Singleton<TeamCreatePlayerNormalTBL>, ITable
{
	List<TeamCreatePlayerNormalData> lstData;

	public TeamCreatePlayerNormalTBL()
	{
		lstData = new List<TeamCreatePlayerNormalData>();
	}

	public override string ToString()
	{
		return string.Format("TeamCreatePlayerNormalTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TeamCreatePlayerNormalTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, false))
			return false;

		string[] szTexts;
		while (reader.ReadLine(out szTexts))
		{
			TeamCreatePlayerNormalData data = new TeamCreatePlayerNormalData();

			int iter = 0;
			data.position = (PlayerPosition)int.Parse(szTexts[iter++]);
			data.slotIndex = int.Parse(szTexts[iter++]);

			// Every row has a position, a slot index, then 25 UID columns. Only positive UIDs are
			// kept, and they are packed to the front, so playerCount is the number of valid
			// entries. Example: UID columns 101, 0, 205 followed by zeros store 101 and 205 at
			// indexes 0 and 1, with playerCount 2.
			for (int i = 0; i < data.playerUIDs.Length; ++i)
			{
				int uid = int.Parse(szTexts[iter++]);
				if (0 < uid)
				{
					data.playerUIDs[data.playerCount]= uid;
					data.playerCount++;
				}
			}

			lstData.Add(data);
		}

		reader.Close();

		return true;
	}

	bool TryGetData(PlayerPosition position, int slotIndex, out TeamCreatePlayerNormalData data)
	{
		for (int i = 0; i < lstData.Count; ++i)
		{
			if(lstData[i].position == position && lstData[i].slotIndex == slotIndex)
			{
				data = lstData[i];
				return true;
			}
		}

		data = null;
		return false;
	}

	static public List<TeamCreatePlayerNormalData> GetDataList()
	{
		return Inst.lstData;
	}

	static public TeamCreatePlayerNormalData GetData(PlayerPosition position, int slotIndex)
	{
		TeamCreatePlayerNormalData data = null;
		if (false == Inst.TryGetData(position, slotIndex, out data))
			Debug.LogErrorFormat("[TBL] {0} : player({1},{2}) is not exists!", Inst, position, slotIndex);

		return data;
	}
}
