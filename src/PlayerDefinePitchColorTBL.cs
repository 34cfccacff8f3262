/*
 * Loads grade bands for a pitching stat and maps a stat value to the band that contains it. Each
 * row gives an inclusive min..max range, a grade string, a colour number and an alpha, kept in
 * file order. GetData scans in that order, so when ranges overlap the earlier row wins. A value
 * outside every range falls back to the first row instead of failing.
 */
using System.Collections.Generic;

public class PlayerDefinePitchGradeData
{
	public int uID;     // 필드명 : 등급식별ID
	public int min;     // 필드명 : 투구최저
	public int max;     // 필드명 : 투구최고
	public string grade;    // 필드명 : 등급문자
	public int colorNo; // 필드명 : 폰트컬러
	public float alpha;     // 필드명 : 반투명도
}

public class PlayerDefinePitchColorTBL : Singleton<PlayerDefinePitchColorTBL>, ITable
{
	private List<PlayerDefinePitchGradeData> lstData;

	public PlayerDefinePitchColorTBL()
	{
		lstData = new List<PlayerDefinePitchGradeData>();
	}

	public string ToString()
	{
		return string.Format("PlayerDefinePitchColorTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerDefinePitchColorTBL");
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
			PlayerDefinePitchGradeData data = new PlayerDefinePitchGradeData();

			int i = 0;
			data.uID = int.Parse(split[i++]);
			data.min = int.Parse(split[i++]);
			data.max = int.Parse(split[i++]);
			data.grade = split[i++];
            data.colorNo = int.Parse(split[i++]);
			// Invariant culture makes a value such as "0.5" parse the same whatever the device's
			// locale.
			data.alpha = float.Parse(split[i++], System.Globalization.CultureInfo.InvariantCulture);
			lstData.Add(data);
		}
		table.Close();
		return true;
	}	

    public static PlayerDefinePitchGradeData GetData(int PitchStat)
    {
        for( int i = 0; i < Singleton<PlayerDefinePitchColorTBL>.Inst.lstData.Count; ++i )
        {
            // Both bounds are inclusive: with rows 0-49 and 50-100, a stat of 50 matches the
            // second row and 49 the first.
            if( Singleton<PlayerDefinePitchColorTBL>.Inst.lstData[i].min <= PitchStat && Singleton<PlayerDefinePitchColorTBL>.Inst.lstData[i].max >= PitchStat )
            {
                return Singleton<PlayerDefinePitchColorTBL>.Inst.lstData[i];
            }
        }

        // No band matched, for example 120 against rows that end at 100, so the first row is
        // returned. Null comes back only when the table is empty.
        if (null != Singleton<PlayerDefinePitchColorTBL>.Inst.lstData && 0 < Singleton<PlayerDefinePitchColorTBL>.Inst.lstData.Count )
            return Singleton<PlayerDefinePitchColorTBL>.Inst.lstData[0];

        return null;
    }
}
