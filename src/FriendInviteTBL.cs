/*
 * Holds the friend-invite reward rows as a flat list in file order and lets callers find a row by
 * id or count the rows.
 */
using System;
using System.Collections.Generic;

//==============================================================================
public class FriendInviteTBLData
{
	public int id = 0;
	public int needInviteCnt = 0;
	public int rewardItemID = 0;
	public int rewardValue = 0;
}

//==============================================================================
public class FriendInviteTBL : Singleton<FriendInviteTBL>, ITable
{
	private List<FriendInviteTBLData> lstData;

	//------------------------------------------------------------------------------
	public FriendInviteTBL()
	{
		lstData = new List<FriendInviteTBLData>();
	}
	public override string ToString()
	{
		return string.Format("FriendInviteTBL({0})", lstData.Count);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "FriendInviteTBL");
	}
	//------------------------------------------------------------------------------
	public void Destroy()
	{
		lstData.Clear();
	}
	//------------------------------------------------------------------------------
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, false)) return false;
		// Cleared only after Open succeeds, so a failed open keeps the rows from an earlier load.
		lstData.Clear();

		string[] split;
		while (reader.ReadLine(out split))
		{
			FriendInviteTBLData data = new FriendInviteTBLData();
			int idx = 0;
			// Four columns per row: id, invite count needed, reward item id, reward value.
			data.id                 = int.Parse(split[idx++]);
			data.needInviteCnt      = int.Parse(split[idx++]);
            data.rewardItemID       = int.Parse(split[idx++]);
            data.rewardValue        = int.Parse(split[idx++]);

			lstData.Add(data);
		}

		reader.Close();
		return true;
	}

	//------------------------------------------------------------------------------
	public static FriendInviteTBLData GetData(int id)
	{
		// Linear scan returning the first row with a matching id. A repeated id later in the file
		// is never reached, and an unknown id returns null without logging.
		foreach(FriendInviteTBLData data in Inst.lstData)
		{
			if(data.id == id)
			return data;
		}
		return null;
	}
	//------------------------------------------------------------------------------
	public static int GetCount()
	{
		// Gives the number of loaded rows, which is 0 before any rows are read or after Destroy.
		if(null != Inst.lstData)
		{
			return Inst.lstData.Count;
		}
		return 0;
	}
}
