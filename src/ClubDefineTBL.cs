/*
 * Holds 18 float settings indexed by the ClubDefine enum. They are read from the first row of
 * "ClubDefineTBL", where column n becomes slot n. GetData returns a slot by enum value. Destroy
 * leaves the values in place.
 */
using UnityEngine;

public class ClubDefineTBL : Singleton<ClubDefineTBL>, ITable
{
	//---------------------------------------------------//
	#region Member Variables
	//---------------------------------------------------//
	float[] data;
	#endregion

	//---------------------------------------------------//
	#region Initialize Methods.
	//---------------------------------------------------//
	public ClubDefineTBL()
	{
		this.data = new float[18];
	}

	public override string ToString() {
		return string.Format("ClubDefineTBL({0})", this.data.Length);
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "ClubDefineTBL");
	}

	public void Destroy()
	{
	}

	bool LoadData(string path, string file)
	{
		TableReader pReader = new TableReader();
		if (!pReader.Open(path, file, false)) return false;

		string[] strsValue;
		// Only one row is read; later rows are never consumed.
		if (pReader.ReadLine(out strsValue))
		{
			for (var type = 0; type < strsValue.Length; type ++)
			{
				// A column past slot 17 is logged and dropped. Slots the row does not reach keep
				// their previous value, which is 0 after construction.
				if (!this.AddData(type, float.Parse(strsValue[type], System.Globalization.CultureInfo.InvariantCulture)))
					Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (ClubDefine)type);
			}
		}
		pReader.Close();
		return true;
	}

	bool AddData(int index, float value)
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
	public static float GetData(ClubDefine type)
	{
		// An enum value of 18 or more logs an error and yields 0 instead of throwing.
		if (Singleton<ClubDefineTBL>.Inst.data.Length <= (int)type)
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<ClubDefineTBL>.Inst.ToString(), type);
			return 0;
		}
		return Singleton<ClubDefineTBL>.Inst.data[(int)type];
	}
	#endregion
}
