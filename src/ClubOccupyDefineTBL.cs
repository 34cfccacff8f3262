/*
 * Holds 13 integer settings indexed by ClubOccupyDefine, taken from the first row of
 * "ClubOccupyDefineTBL" with column n stored in slot n. GetData reads a slot by enum value.
 * Destroy leaves the values as they are.
 */
using UnityEngine;

public class ClubOccupyDefineTBL : Singleton<ClubOccupyDefineTBL>, ITable
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	private int[] data;
	#endregion

	//---------------------------------------------------//
	#region Initialize Methods.
	//---------------------------------------------------//
	public ClubOccupyDefineTBL()
	{
		this.data = new int[13];
	}

	public override string ToString() {
		return string.Format("ClubOccupyDefineTBL({0})", this.data.Length);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubOccupyDefineTBL");
	}

	public void Destroy()
	{
	}

	bool LoadData(string path, string file)
	{
		TableReader pReader = new TableReader();
		if (!pReader.Open(path, file, false)) return false;

		string[] strsValue;
		// Only the first row is used; later rows are never read.
		if (pReader.ReadLine(out strsValue))
		{
			for (var type = 0; type < strsValue.Length; type ++)
			{
				// Values are parsed as integers, so a column such as "2.5" throws FormatException.
				// Columns past slot 12 are logged and dropped.
				if (!this.AddData(type, int.Parse(strsValue[type])))
					Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", Singleton<ClubOccupyDefineTBL>.Inst.ToString(), (ClubOccupyDefine)type);
			}
		}
		pReader.Close();
		return true;
	}

	bool AddData(int index, int value)
	{
		if (0 <= index && index < this.data.Length)
		{
			this.data[index] = value;
			return true;
		}
		return false;
	}
	#endregion

	//---------------------------------------------------//
	#region Static Methods
	//---------------------------------------------------//
	public static int GetData(ClubOccupyDefine type)
	{
		// An enum value of 13 or more logs an error and returns 0.
		if (Singleton<ClubOccupyDefineTBL>.Inst.data.Length <= (int)type)
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<ClubOccupyDefineTBL>.Inst.ToString(), type);
			return 0;
		}
		return Singleton<ClubOccupyDefineTBL>.Inst.data[(int)type];
	}
	#endregion
}
