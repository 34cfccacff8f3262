/*
 * Maps emblem background design ids to resource name strings in a dictionary. Initialize loads
 * "ClubEmblemBackDesignTBL" and GetData looks up one entry. Destroy clears the dictionary so
 * Initialize can run again without a duplicate-key exception.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmblemBackDesignData
{
	public int uID;
	public string rescName;
}

public class ClubEmblemBackDesignTBL : Singleton<ClubEmblemBackDesignTBL>, ITable
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	Dictionary<int, EmblemBackDesignData>	dicData;
	#endregion

	/// <summary>
	/// Number of loaded designs; it is 0 before Initialize.
	/// </summary>
	public int length { get { return this.dicData == null ? 0 : this.dicData.Count; } }

	#region Inherited Methods
	//---------------------------------------------------//
	public ClubEmblemBackDesignTBL()
	{
		this.dicData = new Dictionary<int, EmblemBackDesignData>();
	}

	public override string ToString() 
	{
		return string.Format("ClubEmblemBackDesignTBL({0})", this.dicData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubEmblemBackDesignTBL");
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
			var tblData				= new EmblemBackDesignData();
			var nIdx				= 0;

			tblData.uID				= int.Parse(strsValue[nIdx++]);
			// The second column is stored as raw text, and nothing checks that it is non-empty.
			tblData.rescName		= strsValue[nIdx++];

			// A repeated uID throws ArgumentException from Dictionary.Add and stops the load.
			this.dicData.Add(tblData.uID, tblData);
		}
		pReader.Close();
		return true;
	}
	#endregion

	//---------------------------------------------------//
	#region Static Methods
	//---------------------------------------------------//
	public static EmblemBackDesignData GetData(int uID)
	{
		EmblemBackDesignData data = null;
		// An unknown id is logged as an error and gives null.
		if (!Singleton<ClubEmblemBackDesignTBL>.Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("NOT Found Data :: ClubEmblemBackDesignTBL ({0})", uID);
			return null;
		}
		return data;
	}
	#endregion
}
