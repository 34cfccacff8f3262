/*
 * Loads equipment grade unlock costs from TBL/EquipGradeRelieveTBL into a dictionary keyed by
 * grade number and returns the row for a requested grade. Each row holds a grade, a cost type and
 * a cost value. A missing grade logs an error and yields null.
 */
using System.Collections.Generic;
using UnityEngine;

#region 装備強化テーブルデータ(TBL/EquipGradeRelieveTBL)
/// <summary>
/// 装備強化テーブルデータ(TBL/EquipGradeRelieveTBL)このクラスに記入→Singleton<>.Inst→EquipGradeRelieveTBLクラスにデータが格納される
/// </summary>
public class EquipGradeRelieveData
{
	/// <summary> レベル</summary>
	public int gradeNo;
	/// <summary>解放タイプ費用</summary>
	public byte gradeRelieveCostType;		// byte....偶数:金額, 奇数:アイテムID(種類コード)
	/// <summary>費用値</summary>
	public int gradeRelieveCostValue;
}
#endregion

#region 装備強化テーブル(TBL/EquipGradeRelieveTBL)
/// <summary>
/// 装備強化テーブル(TBL/EquipGradeRelieveTBL)
/// CSVのあるデータから、引数で指定したデータを取得することではないかと
/// </summary>
public class EquipGradeRelieveTBL : Singleton<EquipGradeRelieveTBL>, ITable
{
	Dictionary<int, EquipGradeRelieveData> dicData;		// テーブルデータのリスト

	/// <summary>装備強化テーブルのコンストラクタ</summary>
	public EquipGradeRelieveTBL()
	{
		dicData = new Dictionary<int, EquipGradeRelieveData>();

	}

	/// <summary>ToStringのオーバーライド</summary>
	public override string ToString()
	{
		return string.Format("EquipGradeRelieveTBL({0})", dicData.Count);
	}

	#region CSV読み込み
	public bool Initialize()
	{
		return LoadData("TBL", "EquipGradeRelieveTBL");
	}

	/// <summary>テーブルデータのクリアー</summary>
	public void Destroy()
	{
		this.dicData.Clear();
	}

	/// <summary>CSV読み込み(パス、ファイル名。)→返り値：判定だけ</summary>
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) != true)
			return false;

		string[] col;
		while (reader.ReadLine(out col) == true)
		{
			EquipGradeRelieveData data = new EquipGradeRelieveData();

			int num = 0;
			data.gradeNo = int.Parse(col[num++]);
			// byte.Parse accepts only 0 to 255, and a value outside that range throws
			// OverflowException.
			data.gradeRelieveCostType = byte.Parse(col[num++]);
			data.gradeRelieveCostValue = int.Parse(col[num++]);

			// Dictionary.Add throws ArgumentException on a duplicate gradeNo, which stops loading.
			// Calling Initialize twice without Destroy in between hits this on the first row.
			dicData.Add(data.gradeNo, data);
		}

		reader.Close();
		return true;
	}
	#endregion


	/// <summary>指定IDの装備強化テーブルデータを返す</summary>
	public static EquipGradeRelieveData GetData(int gradeNo)
	{
		EquipGradeRelieveData data = null;
		// TryGetValue leaves data null on a miss, and that null is what the caller receives after
		// the log.
		if (!Singleton<EquipGradeRelieveTBL>.Inst.dicData.TryGetValue(gradeNo, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!",
				Singleton<EquipGradeRelieveTBL>.Inst.ToString(),
				gradeNo);
		}
		return data;
	}
}
#endregion
