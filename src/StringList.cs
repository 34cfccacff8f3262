/*
 * Holds one localized string table keyed by integer ID. Either Load overload opens a TableReader
 * and passes it to LoadData, which parses each row into a StringData holding one text per language
 * and stores it in dicData. GetData and GetString then read from dicData. Calling Load again
 * without Clear re-adds the same IDs, and Dictionary.Add throws on a duplicate key.
 */
using UnityEngine;
using System.Collections.Generic;

public class StringList
{
	public StringList(string name, bool log = false)
	{
		tblName = name;
		logView = log;
		dicData = new Dictionary<int, StringData>();
	}

	public string tblName { get; private set; }
	public bool logView { get; private set; }
	public Dictionary<int, StringData> dicData { get; private set; }

	public override string ToString()
	{
		return string.Format("{0}({1})", tblName, dicData.Count);
	}

	public bool Load(string path, bool res)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, res))
			return false;

		return LoadData(reader);
	}

	public bool Load(string path, string file, bool res)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, res))
			return false;

		return LoadData(reader);
	}

	public void Clear()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Each row needs at least six columns: the ID, then Korean, English, Spanish, Japanese and
	/// Chinese text, in that order. A non-numeric ID makes int.Parse throw.
	/// </summary>
	bool LoadData(TableReader tr)
	{
		string[] szTexts = null;
		while (tr.ReadLine(out szTexts))
		{
			StringData data = new StringData();

			int iter = 0;
			data.stringID = int.Parse(szTexts[iter++]);

			SetReplaceName(ref data, GameSetting.LANGUAGE.KOR, szTexts[iter++]);
			SetReplaceName(ref data, GameSetting.LANGUAGE.ENG, szTexts[iter++]);
			SetReplaceName(ref data, GameSetting.LANGUAGE.SPA, szTexts[iter++]);
			SetReplaceName(ref data, GameSetting.LANGUAGE.JPN, szTexts[iter++]);
			SetReplaceName(ref data, GameSetting.LANGUAGE.CHI, szTexts[iter++]);

			dicData.Add(data.stringID, data);
		}

		tr.Close();

		return true;
	}

	/// <summary>
	/// An empty cell leaves that language's slot as StringData created it. Literal backslash-n
	/// sequences become real line breaks, and full-width commas become a comma followed by a space.
	/// </summary>
	void SetReplaceName(ref StringData data, GameSetting.LANGUAGE type, string currName)
	{
		if (data != null && string.Empty != currName)
		{
			data.szString[(int)type] = currName.Replace("\\n", System.Environment.NewLine);
			data.szString[(int)type] = data.szString[(int)type].Replace("，", ", ");
		}
	}

	public StringData GetData(int stringID)
	{
		StringData data = null;
		if (dicData.TryGetValue(stringID, out data))
			return data;

		//ERROR!!
		return null;
	}

	/// <summary>
	/// contryType indexes StringData's per-language texts. A missing ID returns an empty string,
	/// and the error is logged only when the table was built with log set.
	/// </summary>
	public string GetString(int stringID, int contryType = 0)
	{
		StringData data = null;
		if (dicData.TryGetValue(stringID, out data))
			return data.GetString(contryType);

		//ERROR!!
		if (logView)
			Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", this, stringID, contryType);

		return string.Empty;
	}
}
