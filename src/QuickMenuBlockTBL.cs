/*
 * Holds scene/sub-scene pairs read from "QuickMenuBlockTBL" and answers whether a given pair is
 * listed. Each row has two integer columns, and the first is cast to SceneType. IsExistInList
 * needs both values to match exactly, so the same scene with another sub-scene number does not
 * count.
 */
using System.Collections.Generic;

public class QuickMenuBlockData
{
	public SceneType sceneType;
	public int subSceneType;
}

public class QuickMenuBlockTBL : Singleton<QuickMenuBlockTBL>, ITable
{
	private List<QuickMenuBlockData> lstData;

	public QuickMenuBlockTBL()
	{
		lstData = new List<QuickMenuBlockData>();
	}

	public string ToString()
	{
		return string.Format("QuickMenuBlockTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "QuickMenuBlockTBL");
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
			QuickMenuBlockData data = new QuickMenuBlockData();

			int i = 0;
			int sceneInt = int.Parse(split[i++]);
			// The cast does not check that the number is a defined SceneType member; any integer
			// is stored as it is.
			data.sceneType = (SceneType)sceneInt;        
			data.subSceneType	= int.Parse(split[i++]);

			lstData.Add(data);
		}
		table.Close();
		return true;
	}

	public static bool IsExistInList(SceneType sceneType, int subSceneType)
	{
		foreach (QuickMenuBlockData data in Singleton<QuickMenuBlockTBL>.Inst.lstData)
		{
			if (data.sceneType == sceneType && data.subSceneType == subSceneType)
				return true;
		}
		return false;
	}

	public static List<QuickMenuBlockData> GetData()
	{
		// Returns the table's own list, not a copy, so changes made by a caller alter what
		// IsExistInList sees.
		return Singleton<QuickMenuBlockTBL>.Inst.lstData;
	}
}
