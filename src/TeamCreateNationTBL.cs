/*
 * Loads nation rows from TBL/TeamCreateNationTBL into a dictionary keyed by nation ID. Static
 * methods on the shared singleton serve them: a lookup by ID, a filter by continent, and a
 * comparison on align for sorting. An unknown ID logs an error and returns null; a continent with
 * no nations gives an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamNationData
{
	public enum continent
	{
		NA = 1,
		SA = 2,
		ASIA = 3,
		EUROPE = 4,
		AFRICA = 5,
		OCEANIA = 6,
	}
	
	public int nationID;
	public continent eContinent;
	
	public int nationName;
	public string iconName;
	/// <summary>
	/// Built on each read, so iconName "abc" gives "S_abc".
	/// </summary>
	public string iconSmallName
	{
		get	{return "S_" + iconName; }
	}
	
	public int align;
}

public class TeamCreateNationTBL : Singleton<TeamCreateNationTBL>, ITable 
{
	private Dictionary<int, TeamNationData> dicData;

	public TeamCreateNationTBL()
	{
		dicData = new Dictionary<int, TeamNationData>();
	}

	public string ToString ()
	{
		return string.Format ("TeamCreateNationTBL({0})", dicData.Count);
	}

	#region ITable implementation
	public bool Initialize ()
	{
		return LoadData ("TBL", "TeamCreateNationTBL");
	}

	public void Destroy ()
	{
		dicData.Clear ();
	}
	#endregion

	private bool LoadData (string path, string file)
	{
		TableReader reader = new TableReader ();
		if (!reader.Open (path, file))
			return false;

		string[] strs;
		while (reader.ReadLine (out strs))
		{
			TeamNationData data = new TeamNationData ();
			int index = 0;
			
			data.nationID = int.Parse(strs[index++]);
			data.eContinent = (TeamNationData.continent)int.Parse(strs[index++]);
			data.nationName  = int.Parse(strs[index++]);
			data.iconName = strs[index++];
			data.align = int.Parse(strs[index++]);
			
			dicData.Add (data.nationID, data);
		}
		
		reader.Close ();
		
		return true;
	}

	public static TeamNationData GetTeamNationData(int nationID)
	{
		TeamNationData data = null;
		if (!Singleton<TeamCreateNationTBL>.Inst.dicData.TryGetValue(nationID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : nationID.id({1}) is not exists!", Singleton<TeamCreateNationTBL>.Inst.ToString(), nationID);
		}
		return data;
	}

	// continent enum에 해당하는 국가들을 뽑아준다.
	public static List<TeamNationData> GetTeamNationBycontinent(TeamNationData.continent continent)
	{
		List<TeamNationData> resultList = new List<TeamNationData>();
		// The result comes in dictionary enumeration order, not align order; List.Sort with
		// CompareByAlign puts it in align order.
		foreach( KeyValuePair<int, TeamNationData> item in Singleton<TeamCreateNationTBL>.Inst.dicData)
		{
		if(item.Value.eContinent == continent)
			resultList.Add(item.Value);
		}

		return resultList;
	}

	/// <summary>
	/// Orders by align ascending: align 3 against align 5 returns -1, so Sort places the align-3
	/// nation first. Equal align returns 0, and the two nations then have no guaranteed order.
	/// </summary>
	public static int CompareByAlign(TeamNationData left, TeamNationData right)
	{
		if(left.align > right.align)
			return 1;
		else if(left.align < right.align) 
			return -1;
		else
			return 0;
	}
}
