/*
 * Loads monthly type records into a dictionary keyed by type ID and serves lookups through the
 * shared Singleton instance. Initialize reads the "TBL"/"PlayerDefineMonthlyTBL" table with
 * TableReader, one record per row. GetData reads that same dictionary, so Initialize must run
 * first. After Destroy the dictionary is empty and every lookup logs an error and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerDefineMonthlyData
{
	public int		typeID;             // 필드명 : 월간타입ID
	public string	szIconSmall;        // 필드명 : 소문양
	public string	szIconLarge;        // 필드명 : 대문양
	public string	szMonthlyTag;       // 필드명 : 타입소제목
	public string	szFontColor;        // 필드명 : 타입폰트색상
}


public class PlayerDefineMonthlyTBL : Singleton<PlayerDefineMonthlyTBL>, ITable
{
	private Dictionary<int, PlayerDefineMonthlyData> dicData;

	public PlayerDefineMonthlyTBL()
	{
		dicData = new Dictionary<int, PlayerDefineMonthlyData>();
	}

	public string ToString()
	{
		return string.Format("PlayerDefineMonthlyTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerDefineMonthlyTBL");
	}
	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader table = new TableReader();
		if (table.Open(path, file, false) == false)
			return false;

		string[] split;
		while (table.ReadLine(out split))
		{
			PlayerDefineMonthlyData data = new PlayerDefineMonthlyData();

			int i = 0;
			// Columns are read in a fixed order: type ID, large icon, small icon, tag, font
			// colour. The large icon comes before the small one. A non-numeric ID makes int.Parse
			// throw out of LoadData instead of returning false.
			data.typeID = int.Parse(split[i++]);            
			data.szIconLarge = split[i++];
			data.szIconSmall = split[i++];
			data.szMonthlyTag = split[i++];
			data.szFontColor = split[i++];

			// Dictionary.Add throws on a repeated typeID, so each ID may appear in only one row.
			// Calling Initialize again without Destroy also fails on the first row.
			dicData.Add(data.typeID, data);
		}
		table.Close();
		return true;
	}

	public static PlayerDefineMonthlyData GetData(int _monthlyID)
	{
		PlayerDefineMonthlyData data = null;
		if (Singleton<PlayerDefineMonthlyTBL>.Inst.dicData.TryGetValue(_monthlyID, out data) == false)
		{
			// A missing ID is logged as an error, not thrown, so callers get null and must check
			// for it.
			Debug.LogErrorFormat("[TBL] {0} : uID({1}) is not exists!", Singleton<PlayerDefineMonthlyTBL>.Inst.ToString(), _monthlyID);
		}
		return data;
	}

}
