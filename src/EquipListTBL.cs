/*
 * Loads the equipment catalog from TBL/EquipListTBL into a dictionary keyed by uniqueID. For rows
 * with a positive setID it also records the member IDs of each set. Queries read these
 * dictionaries through the singleton: lookup by ID, a filter by equip type, grade and bonus stat,
 * a check of whether an item fits a pitcher or batter slot, and the member list of a set. Missing
 * IDs log an error; lookups then return null, and IsMatchType returns false.
 */
using System.Collections.Generic;
using UnityEngine;


#region プレイヤー装備データ
/// <summary>
/// プレイヤー装備データ
/// </summary>
public class PlayerEquipData
{
	public int uniqueID;					// 一意のアイテムタイプID
	public int equipType;					// 装備部位
	public int grade;						// グレードキー
	public int position;					// ポジションキー
	public int showing;						// モーションキー
	public int AIshowing;					// (AI)モーションキー

	public int partsItemLeft;				// 使用パーツ(左)
	public int partsItemRight;				// 使用パーツ(右)
	public int partsItemLeft_Guard;			// 使用パーツ(左)ガード時
	public int partsItemRight_Guard;		// 使用パーツ(右)ガード時

	public AddStatData[] addStat;			// 追加ステータス
	public int transcendItemID;				// 超越前アイテム

	public int setID;						// セットID
	public string gradeIcon;


	public PlayerEquipData()
	{
		// Three bonus-stat slots, and LoadData fills each of them from a pair of columns.
		addStat = new AddStatData[3];
	}

	/// <summary>
	/// 打者装備かのチェック
	/// </summary>
	public bool isBatter { get { return (equipType / 10) == 1; } }

	/// <summary>
	/// 投手装備かのチェック
	/// </summary>
	public bool isPitcher { get { return (equipType / 10) == 2; } }

	/// <summary>
	/// A plain cast with no range check, so a value with no matching EquipType name is still
	/// returned.
	/// </summary>
	public EquipType enum_EquipType
	{
		get
		{
			return (EquipType)this.equipType;
		}
	}

	public bool isSetEquip
	{
		// A setID of 0 or below means the item belongs to no set.
		get { return (setID > 0)? true : false; }
	}
}
#endregion


#region テーブル(EquipListTBL)(TBL/EquipListTBL)
/// <summary>
/// テーブル(EquipListTBL)(TBL/EquipListTBL)
/// CSVのあるデータから、引数で指定したデータを取得することではないかと
/// </summary>
public class EquipListTBL : Singleton<EquipListTBL>, ITable
{
	Dictionary<int, PlayerEquipData> dicData;						// テーブルデータのリスト
	Dictionary<int, List<int>> dicSetData;							// セットデータのリスト


	/// <summary>コンストラクタ</summary>
	public EquipListTBL()
	{
		dicData = new Dictionary<int, PlayerEquipData>();
		dicSetData = new Dictionary<int, List<int>>();
	}

	//ToStringのオーバーライド
	public override string ToString()
	{
		return string.Format("EquipListTBL({0})", dicData.Count);
	}

	#region CSV読み込み
	public bool Initialize()
	{
		return LoadData("TBL", "EquipListTBL");
	}

	/// <summary>テーブルデータのクリアー</summary>
	public void Destroy()
	{
		this.dicData.Clear();
	}

	// CSV読み込み
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) != true)
			return false;

		string[] col;
		while (reader.ReadLine(out col) == true)
		{
			PlayerEquipData data = new PlayerEquipData();

			int num = 0;
			data.uniqueID = int.Parse(col[num++]);
			// The second column is skipped.
			num++;														// ItemNo
			data.equipType = int.Parse(col[num++]);
			data.grade = int.Parse(col[num++]);
			data.position = int.Parse(col[num++]);
			data.showing = int.Parse(col[num++]);
			data.AIshowing = int.Parse(col[num++]);

			data.partsItemLeft = int.Parse(col[num++]);
			data.partsItemRight = int.Parse(col[num++]);
			data.partsItemLeft_Guard = int.Parse(col[num++]);
			data.partsItemRight_Guard = int.Parse(col[num++]);
			// Reads three statType/value column pairs, so these take six columns.
			for (int i = 0; i < data.addStat.Length; i++)
			{
				int statType = int.Parse(col[num++]);					// ステータスタイプ
				int value = int.Parse(col[num++]);						// ステータス値
				data.addStat[i] = new AddStatData((AddStatType)statType, value);
			}
			data.transcendItemID = int.Parse( col[num++]);				// 超越前アイテム
			data.setID = int.Parse(col[num++]);
			data.gradeIcon = col[num++];


			if(0 < data.setID)
			{
				List<int> lstSetItem;
				if (!dicSetData.TryGetValue(data.setID, out lstSetItem))
				{
					lstSetItem = new List<int>();
					dicSetData.Add(data.setID, lstSetItem);
				}

				// BinarySearch returns a negative number when the ID is absent, so each ID is
				// added once. The search relies on the list being in ascending order, which holds
				// when rows of a set arrive in ascending uniqueID order.
				if (0 > lstSetItem.BinarySearch(data.uniqueID))
				{
					lstSetItem.Add(data.uniqueID);
				}
			}

			// Add throws on a duplicate uniqueID; by then the set list has already been updated
			// for that row.
			dicData.Add(data.uniqueID, data);
		}

		reader.Close();
		return true;
	}
	#endregion

	/// <summary>指定IDの装備テーブルデータを返す</summary>
	public static PlayerEquipData GetData(int equipUID)
	{
		PlayerEquipData data = null;
		if (!Singleton<EquipListTBL>.Inst.dicData.TryGetValue(equipUID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!",
				Singleton<EquipListTBL>.Inst.ToString(),
				equipUID);
		}
		return data;
	}

	/// <summary>
	/// Converts the enum to its integer value and reuses the int lookup.
	/// </summary>
	public static PlayerEquipData GetData(EQUIP_ITEM_ID equipUID)
	{
		return GetData((int)equipUID);
	}


	/// <summary>ガチャチェック用の条件データリストを取得</summary>
	public static List<PlayerEquipData> GetDataList(int equipType, int grade, int statType)
	{
		List<PlayerEquipData> lstData = new List<PlayerEquipData>();
		foreach (var data in Singleton<EquipListTBL>.Inst.dicData.Values)
		{
			if ((data.equipType == equipType)
				&& (data.grade == grade))
			{
				// A row is added once per matching slot, so an item carrying the stat in two slots
				// appears twice in the result.
				for (int i = 0; i < data.addStat.Length; i++)
				{
					if (data.addStat[i].statType == (AddStatType)statType)
					{
						lstData.Add(data);
					}
				}
			}
		}
		return lstData;
	}


	/// <summary>指定IDの装備が指定部位タイプに一致するかを返す</summary>
	public static bool IsMatchType(int type, int equipUID)
	{
		PlayerEquipData data = null;
		if (!Singleton<EquipListTBL>.Inst.dicData.TryGetValue(equipUID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!",
				Singleton<EquipListTBL>.Inst.ToString(),
				equipUID);
			return false;
		}

		// isPitcher is true when equipType / 10 is 2; for example, 23 gives 2. Every other item,
		// batter or not, is checked against the batter slots.
		if(data.isPitcher)
		{
			switch ((PitcherEquipType)type)
			{
				case PitcherEquipType.goggle:
					if (data.equipType == (int)EquipType.Goggles) return true;
					break;
				case PitcherEquipType.necklace:
					if (data.equipType == (int)EquipType.Necklace) return true;
					break;
				case PitcherEquipType.glove:
					if (data.equipType == (int)EquipType.Glove) return true;
					break;
				case PitcherEquipType.rosinbag:
					if (data.equipType == (int)EquipType.RosinBag) return true;
					break;
				case PitcherEquipType.spike:
					if (data.equipType == (int)EquipType.Spike) return true;
					break;
				case PitcherEquipType.bubbleGum:
					if (data.equipType == (int)EquipType.Breabub) return true;
					break;
			}
		}
		else
		{
			switch ((BatterEquipType)type)
			{
				case BatterEquipType.goggle:
					if (data.equipType == (int)EquipType.Hostor) return true;
					break;
				case BatterEquipType.battingglove:
					if (data.equipType == (int)EquipType.BattingGlove) return true;
					break;
				case BatterEquipType.glove:
					if (data.equipType == (int)EquipType.Socks) return true;
					break;
				case BatterEquipType.bat:
					if (data.equipType == (int)EquipType.Bat) return true;
					break;
				case BatterEquipType.guard:
					// The guard slot accepts any of three equipment types.
					if (data.equipType == (int)EquipType.Mask
						|| data.equipType == (int)EquipType.Protector
						|| data.equipType == (int)EquipType.Instep)
						return true;
					break;
				case BatterEquipType.spike:
					if (data.equipType == (int)EquipType.Lash) return true;
					break;
			}
		}

		// Reached when the slot is not listed or the item's type does not fit it.
		return false;
	}


	/// <summary>セットアイテムのリスト</summary>
	public static List<int> GetData_SetItemList(int setItemUID)
	{
		List<int> lstData = null;
		// An unknown set ID logs an error and returns null.
		if (!Singleton<EquipListTBL>.Inst.dicSetData.TryGetValue(setItemUID, out lstData))
		{
			Debug.LogErrorFormat("[TBL] {0} : set data({1}) is not exists!",
				Singleton<EquipListTBL>.Inst.ToString(),
				setItemUID);
		}
		return lstData;
	}
}
#endregion
