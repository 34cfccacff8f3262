using UnityEngine;

public static class SystemDefine
{
	//네트워크 지연 응답 시간(sec)
	public static float NetworkLatencyTime = 20.0f;
	//시즌오토 시작딜레이(sec)
	public static float SeasonAutoStartDelay = 2.0f;
	//시즌오토 결과딜레이(sec)
	public static float SeasonAutoResultDelay = 2.0f;

	//로컬푸시 - 상점 입고 안내 활성화 여부
	public static bool LocalPushAllowShop = false;
	//로컬푸시 - 추가 연습 완료 활성화 여부
	public static bool LocalPushAllowTraining = false;
	//로컬푸시 - 야간 푸시 불가 시간
	public static int LocalPushNightStartHour = 21; //오후 9시 부터 불가(GMT + 9)
	public static int LocalPushNightEndHour = 8; //오전 8시 까지 불가(GMT + 9)
	//Local시간대로 현재 시간에서 second만큼 경과후 시간이 야간 푸시 불가 시간인지 여부
	public static bool IsLocalPushInNight(float second)
	{
		//현재시간+경과시간
		System.DateTime destTime = System.DateTime.Now + System.TimeSpan.FromSeconds(second);

		// With 21 and 8, hours 8 through 20 are allowed and hours 21 through 23 and 0 through 7
		// count as night. The check uses the device's local clock, not a fixed time zone.
		return !(LocalPushNightEndHour <= destTime.Hour && destTime.Hour < LocalPushNightStartHour);
	}
};

public class SystemDefineTBL : Singleton<SystemDefineTBL>, ITable
{
	public SystemDefineTBL()
	{ }

	public override string ToString()
	{
		return "SystemDefineTBL";
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SystemDefineTBL");
	}

	public void Destroy()
	{ }

	/// <summary>
	/// Only the first row is read, and each column's position selects which setting it fills.
	/// Columns beyond index 6 are logged as failures but do not abort the load.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file, false))
			return false;

		string[] szTexts;
		if (reader.ReadLine(out szTexts))
		{
			for (int i = 0; i < szTexts.Length; ++i)
			{
				if (false == AddData(i, System.Single.Parse(szTexts[i], System.Globalization.CultureInfo.InvariantCulture)))
					Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", this, i);
			}
		}

		reader.Close();

		return true;
	}

	bool AddData(int index, float value)
	{
		switch (index)
		{
			// Out-of-range values are clamped. For example, 5 becomes 10 seconds and 90 becomes 60
			// seconds.
			case 0: SystemDefine.NetworkLatencyTime = Mathf.Clamp(value, 10.0f, 60.0f); break;
			case 1: SystemDefine.SeasonAutoStartDelay = Mathf.Clamp(value, 0.1f, 10.0f); break;
			case 2: SystemDefine.SeasonAutoResultDelay = Mathf.Clamp(value, 0.1f, 10.0f); break;
			// Only exactly 1 turns the flag on; any other value turns it off.
			case 3: SystemDefine.LocalPushAllowShop = (value == 1.0f ? true : false); break;
			case 4: SystemDefine.LocalPushAllowTraining = (value == 1.0f ? true : false); break;
			// The fractional part is dropped, so 21.7 becomes hour 21.
			case 5: SystemDefine.LocalPushNightStartHour = (int)value; break;
			case 6: SystemDefine.LocalPushNightEndHour = (int)value; break;
			default: return false;
		}

		return true;
	}
}
