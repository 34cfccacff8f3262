/*
 * Loads tutorial step definitions and groups the active ones by tutorial category. Rows whose
 * Active column is not 1 are fully parsed and then dropped, so GetData never returns them.
 * GetData(kind) returns the shared list of active steps for that category in file order, or null
 * when there are none.
 */
using System;
using System.Collections.Generic;

public class TutorialStepData {
	public TutorialInfoTBL.TYPE kind;
	public int Number;
	public int Active;
	public int nString; 
	public int type;
	public int typePosX;
	public int typePosY;
	/// <summary>
	/// Each of these two-slot arrays is filled from two separate column groups: slot 0 early in the
	/// row and slot 1 after the width and height columns.
	/// </summary>
	public int[] imageType = new int[2];
	public int[] imagePosX = new int[2];
	public int[] imagePosY = new int[2];
	public int imagewidth;
	public int imageHeight;
	public int action;
	public int anchor;
	public string spriteName;

}

public class TutorialStepTBL : Singleton<TutorialStepTBL>, ITable {
	Dictionary<TutorialInfoTBL.TYPE, List<TutorialStepData>> dicData = new Dictionary<TutorialInfoTBL.TYPE, List<TutorialStepData>>();
	
	public override string ToString () {
		return string.Format("TutorialStepTBL({0})", dicData.Count);
	}
	
	//-----------------------------------------------------
	// Public Functions
	//-----------------------------------------------------
	public bool Initialize () {
		return this.LoadData("TBL", "TutorialStepTBL");
	}
	
	public void Destroy () {
		dicData.Clear();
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
			TutorialStepData data = new TutorialStepData();
			int			index = 0;
			
			data.kind = (TutorialInfoTBL.TYPE)int.Parse(tokens[index++]);
			data.Number = int.Parse(tokens[index++]);
			data.Active = int.Parse(tokens[index++]);
			data.nString = int.Parse(tokens[index++]);
			data.type = int.Parse(tokens[index++]);
			data.typePosX = int.Parse(tokens[index++]);
			data.typePosY = int.Parse(tokens[index++]);
			// The column order interleaves the two images: type, X, Y of image 0, then one width
			// and height, then type, X, Y of image 1. The single width and height are not tied to
			// a slot.
			data.imageType[0] = int.Parse(tokens[index++]);
			data.imagePosX[0] = int.Parse(tokens[index++]);
			data.imagePosY[0] = int.Parse(tokens[index++]);
			data.imagewidth = int.Parse(tokens[index++]);
			data.imageHeight = int.Parse(tokens[index++]);
			data.imageType[1] = int.Parse(tokens[index++]);
			data.imagePosX[1] = int.Parse(tokens[index++]);
			data.imagePosY[1] = int.Parse(tokens[index++]);
			data.action = int.Parse(tokens[index++]);
			data.anchor = int.Parse(tokens[index++]);
			// The sprite name is kept as the raw token, with no parsing or escape handling.
			data.spriteName = tokens[index++];
			++index;

            // The Active filter runs after parsing, so an inactive row with a malformed number
            // still throws and stops the load.
            if (data.Active != 1) {
                continue;
            }

			// Example: active rows of kinds InGame, Enchant, InGame produce {InGame: [r1, r3],
			// Enchant: [r2]}. The lookup goes through Inst, like in TutorialRosterLineupTBL.
			List<TutorialStepData> dataL = GetData(data.kind);
			if(dataL == null) {
				dataL = new List<TutorialStepData>();
				dicData.Add(data.kind, dataL);
			}
			
			dataL.Add(data);
		}
		reader.Close();
		return true;
	}
	
	//-----------------------------------------------------
	// Static Functions
	//-----------------------------------------------------
	public static List<TutorialStepData> GetData(TutorialInfoTBL.TYPE kind) {
		List<TutorialStepData> data = null;
		Inst.dicData.TryGetValue(kind, out data);
		return data;
	}
	
}
