/*
 * Loads one row of integers into a fixed 21-slot array, where column i of the row becomes slot i.
 * GetData reads a slot by casting a SeasonHomerunDefine value to an index, so Initialize must run
 * before GetData for it to see the table's values.
 */
using UnityEngine;

/// <summary>
/// 홈런왕 콘텐츠 관련 변수들 리스트
/// </summary>
public class SeasonHomerunDefineTBL : Singleton<SeasonHomerunDefineTBL>, ITable
{
	private int[] data;

	//===========================================================================
	public SeasonHomerunDefineTBL()
	{
		data = new int[21];
	}

	public string ToString()
	{
		return string.Format("SeasonHomerunDefineTBL({0})", data.Length);
	}

	//===========================================================================
	public bool Initialize()
	{
		return LoadData("TBL", "SeasonHomerunDefineTBL");
	}

	public void Destroy()
	{
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file, false) == false)
		{
			return false;
		}

		string[] tables;
		if (reader.ReadLine(out tables))
		{
			for (int i = 0; i < tables.Length; i++)
			{
				// Only the first row is read. Columns past slot 20 fail AddData and are logged;
				// for example, a 23-column row logs indices 21 and 22. Slots with no column stay
				// 0.
				if (AddData(i, int.Parse(tables[i])) == false)
				{
					Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (SeasonHomerunDefine)i);
				}
			}
		}

		reader.Close();

		return true;
	}

	//===========================================================================
	private bool AddData(int index, int value)
	{
		if (0 <= index && index < data.Length)
		{
			data[index] = value;
			return true;
		}

		return false;
	}

	public static int GetData(SeasonHomerunDefine type)
	{
		if (SeasonHomerunDefineTBL.Inst.data.Length <= (int)type)
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", SeasonHomerunDefineTBL.Inst.ToString(), type);
			return 0;
		}

		return SeasonHomerunDefineTBL.Inst.data[(int)type];
	}
}
