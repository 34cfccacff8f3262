/*
 * Loads rank brackets into a list in file order. Each bracket is an inclusive minRank-to-maxRank
 * span with three item rewards. GetData finds the bracket containing a rank, and GetList returns
 * the list itself, so caller edits change the table.
 */
using System;
using System.Collections.Generic;

public class ClubOccupyRankRewardData
{
	public int			minRank;
	public int			maxRank;
	public RewardData[]	rewards;

	public class RewardData
	{
		public int itemID;	
		public int itemCount;		
	}
}
public class ClubOccupyRankRewardTBL : Singleton<ClubOccupyRankRewardTBL>, ITable 
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	List<ClubOccupyRankRewardData>			lstData;
	#endregion

	/// <summary>
	/// Entry count, or 0 when the list is null.
	/// </summary>
	public int length { get { return this.lstData == null ? 0 : this.lstData.Count; } }

	//---------------------------------------------------//
	#region Initialize Methods.
	//---------------------------------------------------//
	public ClubOccupyRankRewardTBL()
	{
		lstData = new List<ClubOccupyRankRewardData>();
	}

	public override string ToString() {
		return string.Format("ClubOccupyRankRewardTBL({0})", this.lstData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubOccupyRankRewardTBL");
	}

	public void Destroy()
	{
		this.lstData.Clear();	
	}

	bool LoadData(string path, string file)
	{
		TableReader pReader = new TableReader();
		if (!pReader.Open(path, file, false)) return false;

		string[] strsValue;
		// Each row needs eight integer columns: minRank, maxRank, then three itemID and itemCount
		// pairs in turn.
		while (pReader.ReadLine(out strsValue))
		{
			var tblData				= new ClubOccupyRankRewardData();
			var nIdx				= 0;
			
			tblData.minRank			= Int32.Parse(strsValue[nIdx++]);
			tblData.maxRank			= Int32.Parse(strsValue[nIdx++]);

			// Exactly three reward slots are filled per row, so a bracket with fewer rewards still
			// needs all six reward columns present.
			tblData.rewards			= new ClubOccupyRankRewardData.RewardData[3]; 
			for (int i = 0; i < tblData.rewards.Length; ++i)
			{
				tblData.rewards[i]					= new ClubOccupyRankRewardData.RewardData ();
				tblData.rewards[i].itemID			= Int32.Parse(strsValue[nIdx++]);
				tblData.rewards[i].itemCount		= Int32.Parse(strsValue[nIdx++]);
			}
			this.lstData.Add(tblData);
		}
		return true;
	}
	#endregion
	
	//---------------------------------------------------//
	#region Static Methods
	//---------------------------------------------------//
	public static List<ClubOccupyRankRewardData> GetList()
	{
		return Singleton<ClubOccupyRankRewardTBL>.Inst.lstData;
	}

	public static ClubOccupyRankRewardData GetData(int rank)
	{
		// Bounds are inclusive and the first bracket in file order wins. With brackets 1–3 and
		// 4–10, rank 3 gets the first and rank 4 the second, while rank 0 or 11 gets null.
		for ( int i=0; i<Singleton<ClubOccupyRankRewardTBL>.Inst.length; ++i )
		{
			var data = Singleton<ClubOccupyRankRewardTBL>.Inst.lstData[i];
			if ( data == null )
				continue;

			if ( data.minRank <= rank && rank <= data.maxRank) 
				return data;
		}
		return null;
	}
	#endregion
}
