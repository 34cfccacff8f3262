/*
 * Loads player-defined kind rows into a dictionary keyed by kindID, building four LabelOptionInfo
 * blocks for each row, and offers static lookups on the shared instance. GetKindData is the single
 * lookup that the name and piece getters build on, so a missing ID is logged there and each getter
 * then falls back to "-" or 0. Initialize returns LoadData's result directly, and Destroy clears
 * the dictionary.
 */
using System.Collections.Generic;
using Manage;
using UnityEngine;

public class PlayerDefineKindTBL : Singleton<PlayerDefineKindTBL>, ITable
{
	/// <summary>
	/// A repeated kindID in the file makes Dictionary.Add throw during Initialize.
	/// </summary>
	private Dictionary<int, PlayerDefineKindData> dicData;

	public PlayerDefineKindTBL()
	{
		dicData = new Dictionary<int, PlayerDefineKindData>();
	}

	public string ToString()
	{
		return string.Format("PlayerDefineKindTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerDefineKindTBL");
	}
	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader table = new TableReader();
		if (table.Open(path, file, false) == false)
			return false;

		string[] split;
		// A row has 42 columns: 18 for IDs, joker values and image and effect names, then four
		// label blocks of six.
		while (table.ReadLine(out split))
		{
			PlayerDefineKindData data = new PlayerDefineKindData();

			int i = 0;
			data.kindID = int.Parse(split[i++]);
			data.pieceItemID = int.Parse(split[i++]);
			data.stringID = int.Parse(split[i++]);

			data.dummyName = split[i++];

			data.teamDeckYearJoker = int.Parse(split[i++]);
			data.teamDeckTeamJoker = int.Parse(split[i++]);

			data.szYearIconLarge = split[i++];
			data.szYearIconSmall = split[i++];
			data.szLargeBottomBar = split[i++];
			data.szSmallBottomBar = split[i++];

			data.frontKindDeco = split[i++];
			data.smallKindDeco = split[i++];
			data.backKindDeco = split[i++];

			data.frontBG = split[i++];
			data.smallBG = split[i++];
			data.backBG = split[i++];

			data.frontEffectPrefab = split[i++];
			data.smallEffectPrefab = split[i++];

			// 라벨옵션 변환 컬럼은 enum과 오더 맞출것
			data.frontLabel = new LabelOptionInfo();
			// Label blocks are read in the order front, back, small, list item, which differs from
			// the front, small, back order of the deco and BG columns.
			data.frontLabel.nameColorID = int.Parse(split[i++]);
			data.frontLabel.effectOption = int.Parse(split[i++]);
			data.frontLabel.effColorID = int.Parse(split[i++]);
			// Values above zero mean a gradation, so 1 turns it on and 0 leaves it off.
			data.frontLabel.isGradation = int.Parse(split[i++]) > 0 ? true : false;
			data.frontLabel.topGradationColorID = int.Parse(split[i++]);
			data.frontLabel.botGradationColorID = int.Parse(split[i++]);

			data.backLabel = new LabelOptionInfo();
			data.backLabel.nameColorID = int.Parse(split[i++]);
			data.backLabel.effectOption = int.Parse(split[i++]);
			data.backLabel.effColorID = int.Parse(split[i++]);
			data.backLabel.isGradation = int.Parse(split[i++]) > 0 ? true : false;
			data.backLabel.topGradationColorID = int.Parse(split[i++]);
			data.backLabel.botGradationColorID = int.Parse(split[i++]);

			data.smallLabel = new LabelOptionInfo();
			data.smallLabel.nameColorID = int.Parse(split[i++]);
			data.smallLabel.effectOption = int.Parse(split[i++]);
			data.smallLabel.effColorID = int.Parse(split[i++]);
			data.smallLabel.isGradation = int.Parse(split[i++]) > 0 ? true : false;
			data.smallLabel.topGradationColorID = int.Parse(split[i++]);
			data.smallLabel.botGradationColorID = int.Parse(split[i++]);

			data.listItemLabel = new LabelOptionInfo();
			data.listItemLabel.nameColorID = int.Parse(split[i++]);
			data.listItemLabel.effectOption = int.Parse(split[i++]);
			data.listItemLabel.effColorID = int.Parse(split[i++]);
			data.listItemLabel.isGradation = int.Parse(split[i++]) > 0 ? true : false;
			data.listItemLabel.topGradationColorID = int.Parse(split[i++]);
			data.listItemLabel.botGradationColorID = int.Parse(split[i++]);


			dicData.Add(data.kindID, data);
		}
		table.Close();
		return true;
	}

	public static PlayerDefineKindData GetKindData(int nID)
	{
		PlayerDefineKindData data = null;
		if (Singleton<PlayerDefineKindTBL>.Inst.dicData.TryGetValue(nID, out data) == false)
		{
			Debug.LogErrorFormat("[TBL] {0} : uID({1}) is not exists!", Singleton<PlayerDefineKindTBL>.Inst.ToString(), nID);
		}
		return data;
	}

	public static string	GetKindNameKor(int nID)
	{
		PlayerDefineKindData data = GetKindData(nID);
		// Returns the text from Manage.Utility.GetString for stringID, or "-" when the kind is
		// missing, after GetKindData has logged the miss.
		return data != null ? Manage.Utility.GetString( data.stringID ) : "-";
	}

	public static string GetKindNameEng(int nID)
	{
		PlayerDefineKindData data = GetKindData(nID);
		// dummyName is returned exactly as read from the table.
		return data != null ? data.dummyName : "-";
	}

	public static int GetPieceItemID(int nID)
	{
		PlayerDefineKindData data = GetKindData(nID);
		// Returns 0 when the kind is missing, so callers cannot tell that case apart from a row
		// whose piece item ID is 0.
		return data != null ? data.pieceItemID : 0;
	}
}
