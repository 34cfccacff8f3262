/*
 * Maps emblem background skin ids to resource names held in a dictionary. Initialize reads
 * "ClubEmblemBackSkinTBL" before any GetData call, and Destroy clears the dictionary so a reload
 * does not hit duplicate keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmblemBackSkinData
{
	public int uID;
	public string rescName;
}

public class ClubEmblemBackSkinTBL : Singleton<ClubEmblemBackSkinTBL>, ITable
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	Dictionary<int, EmblemBackSkinData>	dicData;
	#endregion

	/// <summary>
	/// Count of loaded skins, which is 0 until Initialize succeeds.
	/// </summary>
	public int length { get { return this.dicData == null ? 0 : this.dicData.Count; } }

	#region Inherited Methods
	//---------------------------------------------------//
	public ClubEmblemBackSkinTBL()
	{
		this.dicData = new Dictionary<int, EmblemBackSkinData>();
	}

	public override string ToString() 
	{
		return string.Format("ClubEmblemBackSkinTBL({0})", this.dicData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubEmblemBackSkinTBL");
	}

	public void Destroy()
	{
		this.dicData.Clear();	
	}

	bool LoadData(string path, string file)
	{
		TableReader pReader = new TableReader();
		if (!pReader.Open(path, file, false)) return false;

		string[] strsValue;
		while (pReader.ReadLine(out strsValue))
		{
			var tblData				= new EmblemBackSkinData();
			var nIdx				= 0;

			tblData.uID				= int.Parse(strsValue[nIdx++]);
			// The resource name is taken verbatim from column two, with no parsing.
			tblData.rescName		= strsValue[nIdx++];

			// Two rows with the same uID make Dictionary.Add throw, aborting the load.
			this.dicData.Add(tblData.uID, tblData);
		}
		pReader.Close();
		return true;
	}
	#endregion

	//---------------------------------------------------//
	#region Static Methods
	//---------------------------------------------------//
	public static EmblemBackSkinData GetData(int uID)
	{
		EmblemBackSkinData data = null;
		// A missing id logs an error and returns null.
		if (!Singleton<ClubEmblemBackSkinTBL>.Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("NOT Found Data :: ClubEmblemBackSkinTBL ({0})", uID);
			return null;
		}
		return data;
	}
	#endregion
}
