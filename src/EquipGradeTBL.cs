/*
 * Loads equipment grade definitions from TBL/EquipGradeTBL into a dictionary keyed by grade
 * number, with a display name, an icon path and the next grade produced after enhancement. GetData
 * returns the row for a grade, or logs an error and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

#region 装備グレード(EquipGradeTBL)(TBL/EquipGradeTBL)
/// <summary>
/// 装備グレード(EquipGradeTBL)(TBL/EquipGradeTBL)このクラスに記入→Singleton<>.Inst→EquipGradeTBLクラスにデータが格納される
/// </summary>
public class EquipGradeData
{
	/// <summary>グレードナンバー</summary>
	public int gradeNo;
	/// <summary>表示名</summary> 
	public string gradeName;			// 表示名
	/// <summary>デバッグ用アイコン</summary>
	public string gradeIcon;			// デバッグ用アイコンパス
	/// <summary>強化後生成グレードナンバー(装備の強化をおこなうと、次に生成される値。基本は1上の値、レア度Maxは指定が出来ない)</summary>
	public byte gradeEquipNext;	// 装備の強化をおこなうと、次に生成される値。基本は1上の値、レア度Maxは指定が出来ない
}
#endregion


#region 装備グレードテーブル(EquipGradeTBL)
/// <summary>
/// 装備グレードテーブル(EquipGradeTBL)(TBL/EquipGradeTBL)
/// CSVのあるデータから、引数で指定したデータを取得することではないかと
/// </summary>
public class EquipGradeTBL : Singleton<EquipGradeTBL>, ITable
{
	Dictionary<int, EquipGradeData> dicData;		// テーブルデータのリスト


	/// <summary>装備グレードテーブルのコンストラクタ</summary>
	public EquipGradeTBL()
	{
		dicData = new Dictionary<int, EquipGradeData>();
	}


	/// <summary>ToStringのオーバーライド</summary>
	public override string ToString()
	{
		return string.Format("EquipGradeTBL({0})", dicData.Count);
	}


	#region CSV読み込み
	public bool Initialize()
	{
		return LoadData("TBL", "EquipGradeTBL");
	}


	/// <summary>テーブルデータのクリアー</summary>
	public void Destroy()
	{
		this.dicData.Clear();
	}
	/// <summary>
	/// CSV読み込み(パス、ファイル名。)→返り値：判定だけ
	/// </summary>
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) != true)
			return false;

		string[] col;
		while (reader.ReadLine(out col) == true)
		{
			EquipGradeData data = new EquipGradeData();

			int num = 0;
			data.gradeNo = int.Parse(col[num++]);
			data.gradeName = col[num++];				// 表示名
			data.gradeIcon = col[num++];				// デバッグ用アイコン
			// The next grade is parsed as a byte, so the column must be an integer from 0 to 255
			// or parsing throws.
			data.gradeEquipNext = byte.Parse(col[num++]);

			// A duplicate gradeNo makes Dictionary.Add throw, so each grade may appear only once,
			// and Destroy must run before a second Initialize.
			dicData.Add(data.gradeNo, data);
		}

		reader.Close();
		return true;
	}
	#endregion	


	/// <summary>指定IDの装備グレードテーブルデータを返す</summary>
	public static EquipGradeData GetData(int gradeNo)
	{
		EquipGradeData data = null;
		// A miss leaves data null; callers receive null after the error is logged.
		if (!Singleton<EquipGradeTBL>.Inst.dicData.TryGetValue(gradeNo, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!",
				Singleton<EquipGradeTBL>.Inst.ToString(),
				gradeNo);
		}
		return data;
	}
}
#endregion
