/*
 * Parses camera presets from TBL/CameraDataTBL into one list and lets callers gather every preset
 * of a camera type whose level is at or below a given level. LoadData refuses a file whose version
 * row is higher than the dataVersion field. Each row then fills one CameraData in a fixed column
 * order.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// カメラデータのテーブルデータ
/// </summary>
public class CameraDataTBL : Singleton<CameraDataTBL>, ITable
{
	//--------------------テーブルデータを書き換えたら下の値をインクリメント！------------------------------
	List<CameraData> lstData;		// テーブルデータのリスト

	/// <summary>
	/// The highest file version accepted: a file that reports a larger number fails to load, while
	/// equal or lower versions load.
	/// </summary>
	int dataVersion = 1;		/// データバージョン

	//カメラデータテーブル
	public CameraDataTBL()
	{
		lstData = new List<CameraData>();
	}

	//ToStringのオーバーライド
	public override string ToString()
	{
		return string.Format("CameraDataTBL({0})", lstData.Count);
	}

    public bool Initialize()
    {
        return LoadData("TBL", "CameraDataTBL");
    }

	public void Destroy()
	{
		this.lstData.Clear();
	}

	// CSV読み込み
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false)
			return false;

		// This local hides the field, and this.dataVersion is the limit. When ReadVersion returns
		// false, no check is made and loading continues.
		int dataVersion = 1;
		if (reader.ReadVersion(out dataVersion) && this.dataVersion < dataVersion)
		{
			Debug.LogErrorFormat("[TBL] {0} data version({1}) error!", ToString(), dataVersion);
			return false;
		}

		string[] col;
		while (reader.ReadLine(out col) == true)
		{
			CameraData data = new CameraData();

			int num = 0;
			data.no = int.Parse(col[num++]);
			data.name = col[num++];
			// Enum.Parse takes a member name or a numeric string and is case-sensitive; an unknown
			// name throws ArgumentException.
			data.action = (CameraActionType)System.Enum.Parse(typeof(CameraActionType), col[num++]);
			data.type = (CameraType)System.Enum.Parse(typeof(CameraType), col[num++]);
			data.level = (CameraLevel)System.Enum.Parse(typeof(CameraLevel), col[num++]);

			data.position.x = float.Parse(col[num++], CultureInfo.InvariantCulture);
			data.position.y = float.Parse(col[num++], CultureInfo.InvariantCulture);
			data.position.z = float.Parse(col[num++], CultureInfo.InvariantCulture);

			data.rotation.x = float.Parse(col[num++], CultureInfo.InvariantCulture);
			data.rotation.y = float.Parse(col[num++], CultureInfo.InvariantCulture);
			data.rotation.z = float.Parse(col[num++], CultureInfo.InvariantCulture);

			// 視野角
			data.fov = float.Parse(col[num++], CultureInfo.InvariantCulture);

			// Clipping
			data.near = float.Parse(col[num++], CultureInfo.InvariantCulture);
			data.far = float.Parse(col[num++], CultureInfo.InvariantCulture);

			// アクティブ状態
			data.activeName = bool.Parse(col[num++]);
			data.activeCatcherArm = bool.Parse(col[num++]);

			// アニメーションクリップ
			data.animationClip = col[num++];
			// "-" in the column means no clip and is stored as null.
			if (data.animationClip == "-")
			{
				data.animationClip = null;
			}

            // オフセット
            data.offset.x = float.Parse(col[num++], CultureInfo.InvariantCulture);
            data.offset.y = float.Parse(col[num++], CultureInfo.InvariantCulture);
            data.offset.z = float.Parse(col[num++], CultureInfo.InvariantCulture);

			data.damping = float.Parse(col[num++], CultureInfo.InvariantCulture);
			lstData.Add(data);
		}

		reader.Close();
		return true;
	}

	// 引数で指定したカメラタイプにマッチするカメラデータを設定する
	public static bool GatherFromTBL(CameraType camType, CameraLevel camLevel, List<CameraData> datList)
	{
		// The caller's list is cleared first, so afterwards it holds only this call's matches.
		datList.Clear();
		List<CameraData> camList = Singleton<CameraDataTBL>.Inst.lstData;
		foreach (var no in camList)
		{
			if (camType != no.type)
				continue;

			// Levels are compared as integers: when camLevel's value is 2, presets with level
			// values 0 to 2 are kept and a preset with value 3 is skipped.
			if ((int)no.level > (int)camLevel)
			{
				continue;
			}

			datList.Add(no);
		}
		// Returns true only when at least one preset matched.
		return (0 >= datList.Count) ? false : true;
	}
}
