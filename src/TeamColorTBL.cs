/*
 * Loads team colors from TBL/TeamColorTBL into a dictionary keyed by color ID and serves them
 * through a static lookup on the shared singleton. Each row holds an ID, a name and three color
 * components. The components are parsed with the invariant culture, so a decimal point reads the
 * same under any locale, and alpha is fixed at 1.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class TeamColorData
{
	public int nColorID;
	public string szColorName;
	public Color color;
};

public class TeamColorTBL : Singleton<TeamColorTBL>, ITable
{
	private Dictionary<int, TeamColorData> dicData;

	public TeamColorTBL () 
	{
		dicData = new Dictionary<int, TeamColorData> ();
	}

	public string ToString ()
	{
		return string.Format ("TeamColorTBL({0})", dicData.Count);
	}

	#region ITable implementation
	public bool Initialize ()
	{
		return LoadData ("TBL", "TeamColorTBL");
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
			TeamColorData data = new TeamColorData ();
			int index = 0;

			data.nColorID = int.Parse(strs[index++]);
			data.szColorName  = strs[index++];
			data.color = new Color(float.Parse(strs[index ++], CultureInfo.InvariantCulture),float.Parse(strs[index ++], CultureInfo.InvariantCulture),float.Parse(strs[index ++], CultureInfo.InvariantCulture),1);

			dicData.Add (data.nColorID, data);
		}

		reader.Close ();

		return true;
	}

	public static TeamColorData GetData (int uID)
	{
		// ID 0 returns null silently; any other unknown ID logs an error and also returns null.
		if (0 == uID) return null;

		TeamColorData data = null;
		if (!Singleton<TeamColorTBL>.Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : color({1}) is not exists!", Singleton<TeamColorTBL>.Inst.ToString(), uID);
		}
		return data;
	}
}
