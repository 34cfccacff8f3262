/*
 * Maps emblem design ids to resource names in a dictionary. Initialize loads "ClubEmblemDesignTBL"
 * and must precede GetData. Destroy empties the dictionary so a later Initialize can add the same
 * keys again.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmblemDesignData
{
	public int uID;
	public string rescName;
}

public class ClubEmblemDesignTBL : Singleton<ClubEmblemDesignTBL>, ITable
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	Dictionary<int, EmblemDesignData>	dicData;
	#endregion

	/// <summary>
	/// Entries currently loaded, or 0 before loading.
	/// </summary>
	public int length { get { return this.dicData == null ? 0 : this.dicData.Count; } }

	#region Inherited Methods
	//---------------------------------------------------//
	public ClubEmblemDesignTBL()
	{
		this.dicData = new Dictionary<int, EmblemDesignData>();
	}

	public override string ToString() 
	{
		return string.Format("ClubEmblemDesignTBL({0})", this.dicData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubEmblemDesignTBL");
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
			var tblData				= new EmblemDesignData();
			var nIdx				= 0;

			tblData.uID				= int.Parse(strsValue[nIdx++]);
			// Column two is kept as a string exactly as read.
			tblData.rescName		= strsValue[nIdx++];

			// A duplicate uID in the file throws from Dictionary.Add.
			this.dicData.Add(tblData.uID, tblData);
		}
		pReader.Close();
		return true;
	}
	#endregion

	//---------------------------------------------------//
	#region Static Methods
	//---------------------------------------------------//
	public static EmblemDesignData GetData(int uID)
	{
		EmblemDesignData data = null;
		// An id not in the table logs an error and yields null.
		if (!Singleton<ClubEmblemDesignTBL>.Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("NOT Found Data :: ClubEmblemDesignTBL ({0})", uID);
			return null;
		}
		return data;
	}
	#endregion
}
