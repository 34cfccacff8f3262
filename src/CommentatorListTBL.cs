/*
 * Groups commentator file entries by group ID from TBL/CommentatorListTBL so a caller can fetch
 * every entry of a group in file order. LoadData passes the last group ID and its list to AddData
 * by ref, so consecutive rows of the same group reuse the list without another dictionary lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommentatorListData
{
	public string FileName;		/// ファイル名
	public int Func;			/// 機能（値はTBL参照）
	public int Param;			/// パラメータ
}

public class CommentatorListTBL : Singleton<CommentatorListTBL>, ITable
{
	Dictionary<int, List<CommentatorListData>> dicData;

	public CommentatorListTBL()
	{
		dicData = new Dictionary<int, List<CommentatorListData>>();
	}

	//ToStringのオーバーライド
	public override string ToString()
	{
		return string.Format("CommentatorListTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CommentatorListTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	// CSV読み込み
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false)
			return false;

		int lstID = 0;
		List<CommentatorListData> lstData = null;

		string[] col;
		while (reader.ReadLine(out col) == true)
		{
			int num = 0;
			int groupID = int.Parse(col[num++]);

			CommentatorListData data = new CommentatorListData();

			data.FileName = col[num++];
			// The third column is skipped.
			num++;
			data.Func = int.Parse(col[num++]);
			data.Param = int.Parse(col[num++]);

			AddData(groupID, data, ref lstID, ref lstData);
		}

		reader.Close();
		return true;
	}

	//指定IDのテーブルにテーブルデータを１つ追加する
	private void AddData(int groupID, CommentatorListData data, ref int lstID, ref List<CommentatorListData> lstData)
	{
		// A lookup happens only when the group changes. A group that reappears later gets its
		// existing list back, so rows in group order 1,1,2,1 leave three entries under key 1 and
		// no duplicate key.
		if (null == lstData || lstID != groupID)
		{
			if (!dicData.TryGetValue(groupID, out lstData))
			{
				lstData = new List<CommentatorListData>();
				dicData.Add(groupID, lstData);
			}
		}
		if (null != lstData)
		{
			lstID = groupID;
			lstData.Add(data);
		}
	}

	/// 指定グループIDのコメンテーターリストを返す
	public static List<CommentatorListData> GetCommentatorListData(int groupID)
	{
		List<CommentatorListData> data = null;
		// An unknown group logs an error and returns null.
		if (!Singleton<CommentatorListTBL>.Inst.dicData.TryGetValue(groupID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : groupID({1}) is not exists!",
				Singleton<CommentatorListTBL>.Inst.ToString(),
				groupID);
		}
		return data;
	}
}
