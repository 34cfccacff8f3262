/*
 * Keeps 28 integer settings read from a single table line, with column i going to slot i. Settings
 * are served by an eHomerunDefine value cast to an index.
 */
using UnityEngine;

//==============================================================================
public class HomerunDefineTBL : Singleton<HomerunDefineTBL>, ITable
{
	private int[] data;

	//------------------------------------------------------------------------------
	public HomerunDefineTBL()
	{
		// Fixed size; any slot the file does not reach stays 0.
		data = new int[28];
	}
	public override string ToString()
	{
		return string.Format("HomerunDefineTBL({0})", data.Length);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "HomerunDefineTBL");
	}
	//------------------------------------------------------------------------------
	public void Destroy()
	{

	}
	//------------------------------------------------------------------------------
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if(false == reader.Open(path, file, false)) return false;
		string[]	split;
		// Only the first line is read; any further lines are ignored.
		if(reader.ReadLine(out split))
		{
			for(int i = 0; i < split.Length; i++)
			{
				if(false == AddData(i, int.Parse(split[i])))
				{
					Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", Inst.ToString(), (eHomerunDefine)i);
				}
			}
		}
		reader.Close();
		return true;
	}
	//------------------------------------------------------------------------------
	private bool AddData(int index, int value)
	{
		// Columns past the 28th fall outside the range, are dropped, and are logged by LoadData.
		if(0 <= index && index < data.Length)
		{
			data[index] = value;
			return true;
		}
		return false;
	}
	//------------------------------------------------------------------------------
	public static float GetData(eHomerunDefine type)
	{
		// Values are stored as int and returned widened to float. An index at or past the array
		// length logs an error and returns 0.
		if(Inst.data.Length <= (int)type)
		{
			Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Inst.ToString(), type);
			return 0;
		}
		return Inst.data[(int)type];
	}
}
