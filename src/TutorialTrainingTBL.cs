/*
 * Loads tutorial training setup rows into a list in file order. Each row holds a player ID,
 * regular and DH batting order and position, enchant material and points, and a SelectPlayer
 * value. GetData returns that list itself, with no lookup or validation, so callers index or
 * iterate it directly. The list is empty before Initialize and after Destroy.
 */
using System;
using System.Collections.Generic;

public class TutorialTrainingData {
	public int PlayerID;
	public int DHBattingOrder;
	public int DHPosition;
	public int BattingOrder;
	public int Position;
	public int EnchantMaterial;
	public int EnchantPoint;
	public int SelectPlayer;
}

public class TutorialTrainingTBL : Singleton<TutorialTrainingTBL>, ITable {
    List<TutorialTrainingData>	list	= new List<TutorialTrainingData>();
	
	public override string ToString () {
		return string.Format("TutorialTrainingTBL({0})", list.Count);
	}
	
	//-----------------------------------------------------
	// Public Functions
	//-----------------------------------------------------
	public bool Initialize () {
		return this.LoadData("TBL", "TutorialTrainingTBL");
	}
	
	public void Destroy () {
		list.Clear();
	}
	
	//-----------------------------------------------------
	// Private Functions
	//-----------------------------------------------------
	bool LoadData(string path, string file) {
		TableReader reader = new TableReader();
		if (!reader.Open(path, file)) {
			return false;
		}
		
		string[] tokens;
		while (reader.ReadLine(out tokens)) {
			TutorialTrainingData data = new TutorialTrainingData();
			int index = 0;
			
			// Eight integer columns are read in this fixed order; a shorter row throws, and a
			// non-numeric cell throws FormatException.
			data.PlayerID = int.Parse(tokens[index++]);
			data.DHBattingOrder = int.Parse(tokens[index++]);
			data.DHPosition = int.Parse(tokens[index++]);
			data.BattingOrder = int.Parse(tokens[index++]);
			data.Position = int.Parse(tokens[index++]);
			data.EnchantMaterial = int.Parse(tokens[index++]);
			data.EnchantPoint = int.Parse(tokens[index++]);
			data.SelectPlayer = int.Parse(tokens[index++]);
			
			// No key is built, so duplicate player IDs are all kept as separate entries.
			list.Add(data);
		}
		reader.Close();
		return true;
	}
	
	//-----------------------------------------------------
	// Static Functions
	//-----------------------------------------------------
	public static List<TutorialTrainingData> GetData() {
		return Inst.list;
	}
	
}
