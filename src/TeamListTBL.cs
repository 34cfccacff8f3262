/*
 * Loads team rows from TBL/TeamListTBL into a dictionary keyed by team ID and serves them through
 * static lookups on the shared singleton, by team ID or by team group number. Columns are read in
 * a fixed sequence through one running index, so the file's column order must match the order of
 * reads in LoadData. A row with too few columns throws when the index runs past the array.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamListData 
{
	public int teamID;
	public int teamNo;
	public string teamName;
	public string gallery;
	public string teamUniformIcon;

	public int teamGround;
	public string teamSymbol;
	public string teamEmblem;
	public string teamLogo_Temp01;
	public string teamLogo_Temp02;
	public string teamLogo_Temp03;
	public string teamLogo_Temp04;

	public int teamRival1;
	public int teamRival2;
	public int teamRival3;
	
	/// <summary>
	/// Filled only through the write-only homeFlag and awayFlag setters: index 0 holds the away
	/// flag and index 1 the home flag. teamUniform uses the same layout.
	/// </summary>
	public string[] teamFlag = new string[2];
	public int[] teamUniform = new int[2];
	public int teamCoach;
	public string[] teamCheer = new string[5];

	public string homeFlag {
		set { teamFlag[1] = value; }
	}

	public string awayFlag {
		set { teamFlag[0] = value; }
	}
	
	public int homeUniform {
	    set { teamUniform[1] = value; }
	}
	
	public int awayUniform {
	    set { teamUniform[0] = value; }
	}
};

public class TeamListTBL : Singleton<TeamListTBL>, ITable 
{
    private Dictionary<int, TeamListData> dicData;

    public TeamListTBL()
    {
        dicData = new Dictionary<int, TeamListData>(RosterConst.TEAM_GROUP_NUM);
    }

    public string ToString()
    {
        return string.Format("TeamListTBL({0})", dicData.Count);
    }

    #region ITable implementation
    public bool Initialize()
    {
        return LoadData("TBL", "TeamListTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }
	#endregion

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        string[] strs;
        while (reader.ReadLine(out strs))
        {
            TeamListData data = new TeamListData();
			int index = 0;

            data.teamID = int.Parse(strs[index++]);
            data.teamNo = int.Parse(strs[index++]);
            data.teamName = strs[index++];
            data.gallery = strs[index++];
            data.teamUniformIcon = strs[index++];
            data.teamGround = int.Parse(strs[index++]);
            data.teamSymbol = strs[index++];
            data.teamEmblem = strs[index++];
            data.teamLogo_Temp01 = strs[index++];
            data.teamLogo_Temp02 = strs[index++];
            data.teamLogo_Temp03 = strs[index++];
            data.teamLogo_Temp04 = strs[index++];
            data.teamRival1 = int.Parse(strs[index++]);
            data.teamRival2 = int.Parse(strs[index++]);
            data.teamRival3 = int.Parse(strs[index++]);
			// The home column is read before the away column, yet it lands at index 1 of its
			// array.
			data.homeFlag = strs[index++];
			data.awayFlag = strs[index++];
			data.homeUniform = int.Parse(strs[index++]);
			data.awayUniform = int.Parse(strs[index++]);
			data.teamCoach = int.Parse(strs[index++]);
			// Exactly five cheer columns follow the coach column, matching the five slots of
			// teamCheer.
			for(int i = 0 ; i < 5 ; i++)
			{
				data.teamCheer[i] = strs[index++];
			}

            dicData.Add(data.teamID, data);
        }

        reader.Close();

        return true;
    }

    public static TeamListData GetData(int teamID)
    {
        // IDs of 0 or less, or of RosterConst.TEAM_GROUP_NUM or more, return null without logging;
        // an in-range ID with no row logs an error.
        if (0 >= teamID || RosterConst.TEAM_GROUP_NUM <= teamID)
            return null;

        TeamListData data = null;
        if (!Singleton<TeamListTBL>.Inst.dicData.TryGetValue(teamID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : team({1}) is not exists!", Singleton<TeamListTBL>.Inst.ToString(), teamID);
        }

        return data;
    }

    /// <summary>
    /// The first row of the team group teamNo, or null.
    /// </summary>
    public static TeamListData GetDataFromTeamNO(int teamNo)
    {
        // teamNo is not a key here, so several rows may share it. This returns whichever match the
        // dictionary enumeration meets first, or null when none matches.
        foreach (TeamListData data in Singleton<TeamListTBL>.Inst.dicData.Values)
        {
            if (data.teamNo == teamNo)
                return data;
        }
        return null;
    }

	/// <summary>
	/// Returns the live dictionary, not a copy.
	/// </summary>
	public static Dictionary<int, TeamListData> GetData()
	{
		return Singleton<TeamListTBL>.Inst.dicData;
	}
}
