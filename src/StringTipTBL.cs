/*
 * Loads tip texts from the TBL/StringTipTBL table into a list and returns a randomly chosen tip in
 * the requested language. Initialize must run on the singleton before GetRandomTip. Until it does,
 * the list is empty, so every call logs an error and returns an empty string.
 */
using UnityEngine;
using System.Collections.Generic;

public class StringTipData
{
	public int guideNum;
	public string[] szString = new string[(int)GameSetting.LANGUAGE.MAX];
}

public class StringTipTBL : Singleton<StringTipTBL>, ITable
{
	List<StringTipData> lstData;

	public StringTipTBL()
	{
		lstData = new List<StringTipData>();
	}

	public override string ToString()
	{
		return string.Format("StringTipTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StringTipTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, false))
			return false;

		string[] szTexts;
		// Columns here run number, Korean, English, Chinese, Japanese, Spanish. Texts are stored
		// exactly as read, with no line-break or comma replacement.
		while (reader.ReadLine(out szTexts))
		{
			StringTipData data = new StringTipData();

			int iter = 0;
			data.guideNum = int.Parse(szTexts[iter++]);
			data.szString[(int)GameSetting.LANGUAGE.KOR] = szTexts[iter++];
			data.szString[(int)GameSetting.LANGUAGE.ENG] = szTexts[iter++];
			data.szString[(int)GameSetting.LANGUAGE.CHI] = szTexts[iter++];
			data.szString[(int)GameSetting.LANGUAGE.JPN] = szTexts[iter++];
			data.szString[(int)GameSetting.LANGUAGE.SPA] = szTexts[iter++];

			lstData.Add(data);
		}

		reader.Close();

		return true;
	}

	bool TryGetRandom(out StringTipData data)
	{
		// With int bounds, Random.Range excludes the upper bound, so on a non-empty list rand is
		// always a valid index. On an empty list it yields 0, and the check below fails.
		int rand = Random.Range(0, lstData.Count);
		if (rand < lstData.Count)
		{
			data = lstData[rand];
			return true;
		}

		data = null;
		return false;
	}

	static public string GetRandomTip(int countryType = 0)
	{
		StringTipData data = null;
		if (Inst.TryGetRandom(out data))
			return data.szString[countryType];

		//ERROR!!!
		Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Inst, "random", countryType);

		return string.Empty;
	}
}
