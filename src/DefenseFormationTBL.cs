/*
 * Loads defensive formations from TBL/DefenseFormation, each with nine fielding positions, a touch
 * priority and alternate positions for a runner on first and on third. Every row goes into a flat
 * list and is also appended to a per-stadium list in List_ByStadiumID, so both hold the same
 * FormationData objects. Callers fetch all formations of a stadium, or the first formation in a
 * stadium with a given group ID. An unknown stadium gives null.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class FormationData
{
	/// <summary>
	/// Stays -1 until a row is parsed into it.
	/// </summary>
	public int uID = -1;           //守備陣形ID

	public int stadium_ID;			//表示する球場ID

	public int group_ID;			//用途のリレーション

	public string mapIcon;			//下画面マップでの表示アイコン:Card/DefenseFomation/
	
	public int formNameID;          //陣形名id

	public Vector3[] position;       //守備位置

	public int orderNo;               //タッチ優先順位

	public int runner1B;           //走者一塁時位置

	public Vector3 positionFB;		//走者一塁時位置

	public int runner3B;		//走者三塁時位置

	public Vector3 positionTB;        //走者三塁時位置

	public FormationData()
	{
		// Nine entries, and LoadData fills all nine.
		position = new Vector3[9];
	}
}

//テーブルデータ
public class DefenseFormationTBL : Singleton<DefenseFormationTBL>, ITable
{
    private List<FormationData> lstData;


	/// <summary>
	/// Keyed by stadium_ID, with each list in file order. It is public, so outside code can change
	/// it.
	/// </summary>
	public Dictionary<int, List<FormationData>> List_ByStadiumID;

	public DefenseFormationTBL()
	{
		lstData = new List<FormationData>();

		List_ByStadiumID = new Dictionary<int, List<FormationData>>();
	}

	//ToStringのオーバーライド
	public override string ToString()
	{
		return string.Format("DefenseFormationTBL({0})", lstData.Count);
	}

	public bool Initialize()
    {
        return LoadData("TBL", "DefenseFormation");
    }

	public void Destroy()
	{
		this.lstData.Clear();
		this.List_ByStadiumID.Clear();
	}

	// CSV読み込み
	private bool LoadData(string path, string file)
    {
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false)
			return false;

		string[] col;
		while (reader.ReadLine(out col) == true)
		{
			FormationData data = new FormationData();

			int num = 0;

			//テーブルデータ陣形ID読み込み
			data.uID = int.Parse(col[num++]);


			//テーブルデータ守備陣形用球場ID読み込み
			data.stadium_ID = int.Parse(col[num++]);


			//テーブルデータリレーション読み込み
			data.group_ID = int.Parse(col[num++]);


			//テーブルデータ守備陣形名ID読み込み
			data.formNameID = int.Parse(col[num++]);


			//下画面マップでの表示アイコン用
			data.mapIcon = col[num++];


			//テーブルデータ守備位置読み込み
			float x;
			float z;
			// Each of the nine positions reads two columns, x then z, with y fixed at 0 so all
			// positions lie on the ground plane. A row therefore needs 5 + 18 + 1 + 1 + 2 + 1 + 2
			// = 30 columns.
			for(int i = 0; i < 9; i++)
			{
				x = float.Parse(col[num++], CultureInfo.InvariantCulture);
				z = float.Parse(col[num++], CultureInfo.InvariantCulture);
				data.position[i] = new Vector3(x, 0f , z);
			}


			//テーブルデータタッチ優先順位読み込み
			data.orderNo = int.Parse(col[num++]);


			//テーブルデータ走者一塁時位置読み込み
			data.runner1B = int.Parse(col[num++]);


			//テーブルデータ走者一塁時キャッチャー位置読み込み
			x = float.Parse(col[num++], CultureInfo.InvariantCulture);
			z = float.Parse(col[num++], CultureInfo.InvariantCulture);
			data.positionFB = new Vector3(x, 0f, z);


			//テーブルデータ走者三塁時位置読み込み
			data.runner3B = int.Parse(col[num++]);


			//テーブルデータ走者三塁時位置読み込み
			x = float.Parse(col[num++], CultureInfo.InvariantCulture);
			z = float.Parse(col[num++], CultureInfo.InvariantCulture);
			data.positionTB = new Vector3(x, 0f, z);

			lstData.Add(data);

			// An existing stadium key gets the row appended; otherwise a new list is created
			// holding this row.
			if (this.List_ByStadiumID.ContainsKey(data.stadium_ID))
			{
				List<FormationData> List_ByStadiumID;
				if (this.List_ByStadiumID.TryGetValue(data.stadium_ID, out List_ByStadiumID))
				{
					List_ByStadiumID.Add(data);
				}
			}
			else
			{
				List<FormationData> List_ByStadiumID = new List<FormationData>();
				List_ByStadiumID.Add(data);
				this.List_ByStadiumID.Add(data.stadium_ID, List_ByStadiumID);
			}
		}

		reader.Close();
		return true;
	}

	//テーブルから検索してデータを返してくれる
	private bool TryGetValue(int uID, out FormationData data)
	{
		data = null;
		for (int i = 0; i < lstData.Count; ++i)
		{
			if (uID == lstData[i].uID)
			{
				data = lstData[i];
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns the stored list itself, not a copy, so changes by the caller change the table.
	/// </summary>
	public static List<FormationData> GetDataList_ByStadium(int stadiumID)
	{
		List<FormationData> List_ByStadiumID;
		if (Singleton<DefenseFormationTBL>.Inst.List_ByStadiumID.ContainsKey(stadiumID))
		{
			if (Singleton<DefenseFormationTBL>.Inst.List_ByStadiumID.TryGetValue(stadiumID, out List_ByStadiumID))
			{
				return List_ByStadiumID;
			}
		}
		return null;
	}

	public static FormationData GetFormationData_ByGroupID(int stadiumID, int GroupID)
	{
		List<FormationData> List_ByStadiumID;
		if (Singleton<DefenseFormationTBL>.Inst.List_ByStadiumID.ContainsKey(stadiumID))
		{
			if (Singleton<DefenseFormationTBL>.Inst.List_ByStadiumID.TryGetValue(stadiumID, out List_ByStadiumID))
			{
				// The first formation of the stadium in file order with a matching group_ID is
				// returned, and null if there is none.
				for(int i=0; i< List_ByStadiumID.Count; i++)
				{
					if(List_ByStadiumID[i].group_ID == GroupID)
					{
						return List_ByStadiumID[i];
					}
				}
			}
		}
		return null;
	}
}
