/*
 * Loads a flat list of tutorial training items, each an item UID with a count, kept in file order.
 * GetData returns the internal list itself, so it is empty before Initialize and after Destroy,
 * and a caller's edits change the table for everyone.
 */
using System;
using System.Collections.Generic;

public class TutorialTrainingItemData {
	public int ItemUID;
	public int count;
}

public class TutorialTrainingItemTBL : Singleton<TutorialTrainingItemTBL>, ITable {
    List<TutorialTrainingItemData>	list	= new List<TutorialTrainingItemData>();
	
	public override string ToString () {
		return string.Format("TutorialTrainingItemTBL({0})", list.Count);
	}
	
	//-----------------------------------------------------
	// Public Functions
	//-----------------------------------------------------
	public bool Initialize () {
		return this.LoadData("TBL", "TutorialTrainingItemTBL");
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
			TutorialTrainingItemData data = new TutorialTrainingItemData();
			int index = 0;
			
			// Only the first two columns are read; the rest of the row is not parsed, so it can
			// hold any text.
			data.ItemUID = int.Parse(tokens[index++]);
			data.count = int.Parse(tokens[index++]);
			++index;
			
			// Rows are not de-duplicated, so the same ItemUID appears once per row.
			list.Add(data);
		}
		reader.Close();
		return true;
	}
	
	//-----------------------------------------------------
	// Static Functions
	//-----------------------------------------------------
	public static List<TutorialTrainingItemData> GetData() {
		return Inst.list;
	}
	
}
