/*
 * Loads grade bands for a position stat from "PositionColorTBL" and finds the band a value falls
 * in. Rows hold an inclusive min..max range, a grade string, a colour number and an alpha, in file
 * order. GetData returns the first row whose range contains the value. When no range contains it,
 * GetData returns the first row, and it returns null only when nothing was loaded.
 */
using System.Collections.Generic;

public class PlayerDefinePositionGradeData
{
	public int uID;     // 필드명 : 등급식별ID
	public int min;     // 필드명 : 포지션최저
	public int max;     // 필드명 : 포지션최고
	public string grade;    // 필드명 : 등급문자
	public int colorNo; // 필드명 : 폰트컬러
	public float alpha;     // 필드명 : 반투명도
}

public class PlayerDefinePositionColorTBL : Singleton<PlayerDefinePositionColorTBL>, ITable
{
	private List<PlayerDefinePositionGradeData> lstData;

	public PlayerDefinePositionColorTBL()
	{
		lstData = new List<PlayerDefinePositionGradeData>();
	}

	public string ToString()
	{
		return string.Format("PlayerDefinePositionColorTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerDefinePositionColorTBL");
	}
	public void Destroy()
	{
		lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader table = new TableReader();
		if (table.Open(path, file, false) == false)
			return false;

		string[] split;
		while (table.ReadLine(out split))
		{
			PlayerDefinePositionGradeData data = new PlayerDefinePositionGradeData();

			int i = 0;
			data.uID = int.Parse(split[i++]);
			data.min = int.Parse(split[i++]);
			data.max = int.Parse(split[i++]);
			data.grade = split[i++];
			data.colorNo = int.Parse(split[i++]);
			// Parsed with invariant culture so the decimal point is '.' on every locale.
			data.alpha = float.Parse(split[i++], System.Globalization.CultureInfo.InvariantCulture);
			lstData.Add(data);
		}
		table.Close();
		return true;
	}

	public static PlayerDefinePositionGradeData GetData(int PitchStat)
	{
		for (int i = 0; i < Singleton<PlayerDefinePositionColorTBL>.Inst.lstData.Count; ++i)
		{
			// Inclusive on both ends and first match wins: with overlapping rows 0-60 and 50-100,
			// a value of 55 returns the 0-60 row.
			if (Singleton<PlayerDefinePositionColorTBL>.Inst.lstData[i].min <= PitchStat && Singleton<PlayerDefinePositionColorTBL>.Inst.lstData[i].max >= PitchStat)
			{
				return Singleton<PlayerDefinePositionColorTBL>.Inst.lstData[i];
			}
		}

		// Fallback for out-of-range values such as -5 or 200: the first loaded row stands in for a
		// match.
		if (null != Singleton<PlayerDefinePositionColorTBL>.Inst.lstData && 0 < Singleton<PlayerDefinePositionColorTBL>.Inst.lstData.Count)
			return Singleton<PlayerDefinePositionColorTBL>.Inst.lstData[0];

		return null;
	}
}
