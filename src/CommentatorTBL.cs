/*
 * Loads commentator settings per situation type from TBL/CommentatorTBL, where each row holds a
 * type, a priority and ten commentator ID slots. Lookups scan the list for the first row with a
 * matching type, and log an error and return null when none is found.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// コメンテータータイプ(特定状況用)テーブルで使用するデータ
/// </summary>
public class CommentatorData
{
	
	/// <summary>最大コメンテーター所属数</summary>
	public enum Define
	{
		CommentatorListMax = 10,
	}

	public CommentatorSoundType TypeID;			/// タイプID
	public int Priority;						/// 優先度
	/// <summary>
	/// There are always ten slots, so every row must supply ten columns for them after the
	/// priority.
	/// </summary>
	public int[] CommentatorList = new int[(int)Define.CommentatorListMax];
}

/// <summary>
/// コメンテータータイプ(特定状況用)テーブルデータ
/// </summary>
public class CommentatorTBL : Singleton<CommentatorTBL>, ITable
{
	List<CommentatorData> lstData;		// テーブルデータのリスト

	///コメンテータータイプ(特定状況用)テーブルデータのコンストラクタ
	public CommentatorTBL()
	{
		lstData = new List<CommentatorData>();
	}

	//ToStringのオーバーライド
	public override string ToString()
	{
		return string.Format("CommentatorTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CommentatorTBL");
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

		string[] col;
		while (reader.ReadLine(out col) == true)
		{
			CommentatorData data = new CommentatorData();

			int num = 0;
			data.TypeID = (CommentatorSoundType)int.Parse(col[num++]);
			// The second column is skipped.
			num++;
			data.Priority = int.Parse(col[num++]);
			for (int i = 0; i < data.CommentatorList.Length;i++)
			{
				// An empty cell becomes 0. A row with fewer than 13 columns throws
				// IndexOutOfRangeException.
				if(string.IsNullOrEmpty(col[num]))
				{
					data.CommentatorList[i] = 0;
				}
				else
				{
					data.CommentatorList[i] = int.Parse(col[num]);
				}
				num++;
			}

			lstData.Add(data);
		}

		reader.Close();
		return true;
	}

	// 引数で指定したデータを取得する
	private bool TryGetValue(CommentatorSoundType type, out CommentatorData data)
	{
		data = null;
		// The first row of a given type wins when types repeat.
		for(int i=0; i< this.lstData.Count; i++)
		{
			if(type == this.lstData[i].TypeID)
			{
				data = this.lstData[i];
				return true;
			}
		}

		return false;
	}

	/// 指定タイプのコメンテーターデータを返す
	public static CommentatorData GetCommentatorData(CommentatorSoundType Situtation)
	{
		CommentatorData data = null;
		if (!Singleton<CommentatorTBL>.Inst.TryGetValue(Situtation, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : type({1}) is not exists!",
				Singleton<CommentatorTBL>.Inst.ToString(),
				Situtation);
		}
		return data;
	}
}
