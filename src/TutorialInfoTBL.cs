/*
 * Loads tutorial info rows into a list in file order and looks them up by tutorial category.
 * GetData() hands back the live list itself. GetData(TYPE) scans that list from the start and
 * returns the first row of the given category, or null if there is none.
 */
using System;
using System.Collections.Generic;

public class TutorialInfoData {
	public TutorialInfoTBL.TYPE type;

	public int RewardItem;
	public int RewardItemValue;
	public int Title;
	public int AutoComplete;
}

public class TutorialInfoTBL : Singleton<TutorialInfoTBL>, ITable {
    
    //-----------------------------------------------------
    // Types
    //-----------------------------------------------------
    public enum TYPE {	
		/// <summary>
		/// NONE is never produced by the loader unless the file holds -1, because the first column
		/// is cast straight to this enum.
		/// </summary>
		NONE = -1,
		InGame = 1,
		Roaster = 2,
		Enchant = 3,
		Training = 4,
	}
	List<TutorialInfoData>	list	= new List<TutorialInfoData>();
	
	public override string ToString () {
		return string.Format("TutorialInfoTBL({0})", list.Count);
	}
	
	//-----------------------------------------------------
	// Public Functions
	//-----------------------------------------------------
	public bool Initialize () {
		return this.LoadData("TBL", "TutorialInfoTBL");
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
			TutorialInfoData data = new TutorialInfoData();
			int index = 0;
			
			// The cast does not check range, so a value such as 7 becomes an unnamed TYPE that
			// only (TYPE)7 can match.
			data.type = (TutorialInfoTBL.TYPE)int.Parse(tokens[index++]);
			data.RewardItem = int.Parse(tokens[index++]);
			data.RewardItemValue = int.Parse(tokens[index++]);
			// The file puts AutoComplete before Title, the reverse of the field order above; the
			// column layout is what counts.
			data.AutoComplete = int.Parse(tokens[index++]);
			data.Title = int.Parse(tokens[index++]);
			
			list.Add(data);
		}
		reader.Close();
		return true;
	}
	
	//-----------------------------------------------------
	// Static Functions
	//-----------------------------------------------------
	public static List<TutorialInfoData> GetData() {
		// This is the table's own list, so a caller that changes it changes the data for every
		// other user.
		return Inst.list;
	}
	
	public static TutorialInfoData GetData(TYPE type) {
		for(int i = 0; i < Inst.list.Count; ++i) {
			// If two rows share a category, the earlier row in the file wins.
			if(Inst.list[i].type == type) {
				return Inst.list[i];
			}
		}
		return null;
	}
}
