/*
 * Loads emblem background colours keyed by unique id into a dictionary, each tied to an icon id.
 * GetData fetches one colour by id, and GetList collects every colour sharing an icon id.
 * Initialize must run first. A second Initialize without Destroy throws on the first repeated key.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class EmblemBackColorData
{
	public int uID;
	public int iconID;
	/// <summary>
	/// The white default only survives for objects built outside LoadData, which replaces it.
	/// </summary>
	public Color color = Color.white;
}

public class ClubEmblemBackColorTBL : Singleton<ClubEmblemBackColorTBL>, ITable
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	Dictionary<int, EmblemBackColorData>	dicData;
	#endregion

	/// <summary>
	/// Number of loaded colours; it is 0 before Initialize.
	/// </summary>
	public int length { get { return this.dicData == null ? 0 : this.dicData.Count; } }

	#region Inherited Methods
	//---------------------------------------------------//
	public ClubEmblemBackColorTBL()
	{
		this.dicData = new Dictionary<int, EmblemBackColorData>();
	}

	public override string ToString() 
	{
		return string.Format("ClubEmblemBackColorTBL({0})", this.dicData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubEmblemBackColorTBL");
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
			var tblData				= new EmblemBackColorData();
			var nIdx				= 0;

			tblData.uID				= int.Parse(strsValue[nIdx++]);
			tblData.iconID			= int.Parse(strsValue[nIdx++]);
			// Red, green and blue come from three invariant-culture float columns. Alpha is forced
			// to 1, so every loaded colour is opaque. Color is a struct, but writing its
			// components through the field updates the stored value.
			tblData.color			= new Color();
			tblData.color.r			= float.Parse(strsValue[nIdx++], CultureInfo.InvariantCulture);
			tblData.color.g			= float.Parse(strsValue[nIdx++], CultureInfo.InvariantCulture);
			tblData.color.b			= float.Parse(strsValue[nIdx++], CultureInfo.InvariantCulture);
			tblData.color.a			= 1.0f;

			// Dictionary.Add throws ArgumentException on a repeated uID, which ends the load.
			this.dicData.Add(tblData.uID, tblData);
		}
		pReader.Close();
		return true;
	}
	#endregion

	//---------------------------------------------------//
	#region Static Methods
	//---------------------------------------------------//
	public static EmblemBackColorData GetData(int uID)
	{
		EmblemBackColorData data = null;
		if (!Singleton<ClubEmblemBackColorTBL>.Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("NOT Found Data :: ClubEmblemBackColorTBL ({0})", uID);
			return null;
		}
		return data;
	}

	public static List<EmblemBackColorData> GetList(int iconID)
	{
		var list = new List<EmblemBackColorData>();
		// Dictionary enumeration order is not guaranteed, so the result need not follow file
		// order.
		foreach(var data in Singleton<ClubEmblemBackColorTBL>.Inst.dicData)
		{
			if ( data.Value.iconID == iconID )
				list.Add(data.Value);
		}
		// Returns null rather than an empty list when no colour uses the icon id, so callers must
		// check for null.
		return list.Count > 0 ? list : null;
	}
	#endregion
}
