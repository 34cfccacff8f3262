/*
 * Keeps two integer settings read from the first line of the table file and returns them by
 * eIngameDirectionConst value used as an index.
 */
using UnityEngine;

//==============================================================================
public class IngameDirectionConstTBL : Singleton<IngameDirectionConstTBL>, ITable
{
	private int[] data;

	//------------------------------------------------------------------------------
	public IngameDirectionConstTBL()
	{
		// Two slots; a missing column leaves its slot at 0.
		data = new int[2];
	}
	public override string ToString()
	{
		return string.Format("HomerunDefineTBL({0})", data.Length);
	}
	//------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData("TBL", "IngameDirectionConstTBL");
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
		// Only the first line is read, and column i fills slot i.
		if(reader.ReadLine(out split))
		{
			for(int i = 0; i < split.Length; i++)
			{
				if(false == AddData(i, int.Parse(split[i])))
				{
					Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", Inst.ToString(), (eIngameDirectionConst)i);
				}
			}
		}
		reader.Close();
		return true;
	}
	//------------------------------------------------------------------------------
	private bool AddData(int index, int value)
	{
		// A third or later column falls outside the two slots and is logged as failed.
		if(0 <= index && index < data.Length)
		{
			data[index] = value;
			return true;
		}
		return false;
	}
	//------------------------------------------------------------------------------
	public static int GetData(eIngameDirectionConst type)
	{
		// An index at or past the slot count logs an error and gives 0.
		if(Inst.data.Length <= (int)type)
		{
			Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Inst.ToString(), type);
			return 0;
		}
		return Inst.data[(int)type];
	}
}
