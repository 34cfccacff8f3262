using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One team uniform: the team, the back-number font and its colors (TeamColorTBL ids, 0 for
/// none), and the parts ids of each piece for the fielders and the catcher's gear.
/// </summary>
public class TeamUniformData
{
	public int nUniformID;
	public int nTeamID;
	public string szTeamName;
	public string szDugOut;
	public int fontType;
	public bool useFrontFont;
	public bool useNameTexture;
	public int nNameColor;
	public int nameStrokeColor;
	public int nNumColorFront;
	public int nNumColorBack;
	public int nStrokeColorFront;
	public int nStrokeColorBack;
	public int nStroke2ColorFront;
	public int nStroke2ColorBack;
	public int nCap1;
	public int nCap2;
	public int nHelmetL;
	public int nHelmetR;
	public int nBody;
	public int nBodyFat;
	public int nPants;
	public int nPantsFat;
	public int nPantsShort;
	public int nPantsShortFat;
	public int nUnderShirtHalf;
	public int nUnderShirtLongL;
	public int nUnderShirtLongR;
	public int nShoes;
	public int nCHelmet;
	public int nCBody;
	public int nCGlove;
	public int nCFoot;
};

/// <summary>
/// Team uniforms keyed by uniform id. The columns are in the order of TeamUniformData's fields,
/// flags as 0/1.
/// </summary>
public class TeamUniformTBL : Singleton<TeamUniformTBL>, ITable
{
	private Dictionary<int, TeamUniformData> dicData;

	public TeamUniformTBL ()
	{
		dicData = new Dictionary<int, TeamUniformData> ();
	}

	public override string ToString ()
	{
		return string.Format ("TeamUniformTBL({0})", dicData.Count);
	}

	#region ITable implementation
	public bool Initialize ()
	{
		return LoadData ("TBL", "TeamUniformTBL");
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
			TeamUniformData data = new TeamUniformData ();
			int index = 0;

			data.nUniformID = int.Parse(strs[index++]);
			data.nTeamID = int.Parse(strs[index++]);
			data.szTeamName = strs[index++];
			data.szDugOut = strs[index++];
			data.fontType = int.Parse(strs[index++]);
			data.useFrontFont = 0 < int.Parse(strs[index++]);
			data.useNameTexture = 0 < int.Parse(strs[index++]);
			data.nNameColor = int.Parse(strs[index++]);
			data.nameStrokeColor = int.Parse(strs[index++]);
			data.nNumColorFront = int.Parse(strs[index++]);
			data.nNumColorBack = int.Parse(strs[index++]);
			data.nStrokeColorFront = int.Parse(strs[index++]);
			data.nStrokeColorBack = int.Parse(strs[index++]);
			data.nStroke2ColorFront = int.Parse(strs[index++]);
			data.nStroke2ColorBack = int.Parse(strs[index++]);
			data.nCap1 = int.Parse(strs[index++]);
			data.nCap2 = int.Parse(strs[index++]);
			data.nHelmetL = int.Parse(strs[index++]);
			data.nHelmetR = int.Parse(strs[index++]);
			data.nBody = int.Parse(strs[index++]);
			data.nBodyFat = int.Parse(strs[index++]);
			data.nPants = int.Parse(strs[index++]);
			data.nPantsFat = int.Parse(strs[index++]);
			data.nPantsShort = int.Parse(strs[index++]);
			data.nPantsShortFat = int.Parse(strs[index++]);
			data.nUnderShirtHalf = int.Parse(strs[index++]);
			data.nUnderShirtLongL = int.Parse(strs[index++]);
			data.nUnderShirtLongR = int.Parse(strs[index++]);
			data.nShoes = int.Parse(strs[index++]);
			data.nCHelmet = int.Parse(strs[index++]);
			data.nCBody = int.Parse(strs[index++]);
			data.nCGlove = int.Parse(strs[index++]);
			data.nCFoot = int.Parse(strs[index++]);

			// A repeated uniform id makes Dictionary.Add throw, and loading stops.
			dicData.Add (data.nUniformID, data);
		}

		reader.Close ();

		return true;
	}

	/// <summary>
	/// Null when the uniform has no row; tools fall back to other ids on null.
	/// </summary>
	public static TeamUniformData GetData (int uniformID)
	{
		TeamUniformData data = null;
		Singleton<TeamUniformTBL>.Inst.dicData.TryGetValue(uniformID, out data);
		return data;
	}

	public static Dictionary<int, TeamUniformData> GetDicData ()
	{
		return Singleton<TeamUniformTBL>.Inst.dicData;
	}
}
