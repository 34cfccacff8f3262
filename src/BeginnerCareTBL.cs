/*
 * Loads beginner-support hit parameters (horizontal and vertical direction and force) from
 * TBL/BeginnerCare into one list per ForcedType value and hands out a random entry for a requested
 * type. Rows whose type falls outside 0 to ForcedType.Max-1 are dropped. An empty list for a type
 * logs an error and yields a fallback of (0, 0, 200).
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 初心者サポート用ボールデータ
/// </summary>
public class BeginnerCareData
{
	/// <summary>
	/// 水平打球方向
	/// </summary>
	public float degreeY;
	/// <summary>
	/// 垂直打球方向
	/// </summary>
	public float degreeX;
	/// <summary>
	/// 打球力
	/// </summary>
	public float hitForce;

	public BeginnerCareData(float degreeY = 0f, float degreeX = 0f, float hitForce = 0f)
	{
		this.degreeY = degreeY;
		this.degreeX = degreeX;
		this.hitForce = hitForce;
	}
}

/// <summary>
/// 初心者サポートのテーブルデータ（ボールデータ）
/// </summary>
public class BeginnerCareTBL : Singleton<BeginnerCareTBL>, ITable
{
	List<BeginnerCareData>[] lstData;
	
	//初心者サポートテーブルデータのコンストラクタ
	public BeginnerCareTBL()
	{
		// The array index equals (int)ForcedType, so each type keeps its own list.
		lstData = new List<BeginnerCareData>[(int)ForcedType.Max];
		for (int i = 0; i < (int)ForcedType.Max; ++i)
		{
			lstData[i] = new List<BeginnerCareData>();
		}
	}

	//ToStringのオーバーライド
	public override string ToString()
	{
		string retStr = lstData.Length.ToString();
		for(int i = 0; i < (int)ForcedType.Max; i++)
		{
			// Builds the array length followed by ",<type name>.<count>" for each type.
			retStr = string.Format("{0},{1}.{2}", retStr, (ForcedType)i, lstData[i].Count);
		}

		return string.Format("BeginnerCareTBL({0})", retStr);
	}

	/// <summary>
	/// パス「TBL/BeginnerCare」を読み取る
	/// </summary>
	public bool Initialize()
	{
		return LoadData("TBL", "BeginnerCare");
	}

	public void Destroy()
	{
		for (int i = 0; i < 2; ++i)
		{
			lstData[i].Clear();
		}
	}

	// CSV読み込み
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if( reader.Open( path, file) == false )
			return false;

		string[] col;
		while( reader.ReadLine( out col) == true)
		{
			int type = 0;
			BeginnerCareData data = new BeginnerCareData();

			int num = 0;
			// Columns are type, degreeY, degreeX, hitForce. The bool from AddData is not checked,
			// so a row with an out-of-range type is skipped without any message.
			type = int.Parse(col[num++]);
			data.degreeY = float.Parse(col[num++], CultureInfo.InvariantCulture);
			data.degreeX = float.Parse(col[num++], CultureInfo.InvariantCulture);
			data.hitForce = float.Parse(col[num++], CultureInfo.InvariantCulture);
			AddData(type, data);
		}

		reader.Close();
		return true;
	}

	//指定タイプの初心者サポートテーブルにデータを１つ追加する
	private bool AddData(int type, BeginnerCareData data)
	{
		if (0 > type || type >= lstData.Length)
		{
			return false;
		}

		lstData[type].Add(data);
		return true;
	}

	/// <summary>指定タイプの初心者サポートデータをランダムに返す</summary>
	public static BeginnerCareData GetRandomData(ForcedType type)
	{
		// A type outside the array throws IndexOutOfRangeException before the empty check is
		// reached.
		List<BeginnerCareData> lstData = Singleton<BeginnerCareTBL>.Inst.lstData[(int)type];
		if(lstData.Count == 0)
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!",
				Singleton<BeginnerCareTBL>.Inst.ToString(),
				type.ToString());
			return new BeginnerCareData(0f, 0f, 200f);
		}
		// The int overload of Random.Range excludes its upper bound, so the index stays within 0
		// to Count-1.
		return lstData[Random.Range(0, lstData.Count)];
	}
}
