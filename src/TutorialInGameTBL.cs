/*
 * Loads the tutorial in-game setup table into a dictionary keyed by the first team ID, and answers
 * lookups through the shared singleton instance. Initialize reads the rows through TableReader,
 * and each row supplies sixteen integer columns in a fixed order. Destroy empties the dictionary.
 * GetData only finds entries after a successful Initialize; before that, every lookup logs an
 * error and returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TutorialInGameTBL : Singleton<TutorialInGameTBL>, ITable {
	Dictionary<int, TutorialInGameData>	dicData	= new Dictionary<int, TutorialInGameData>();
	
	public override string ToString () {
		return string.Format("TutorialInGameTBL({0})", dicData.Count);
	}
	
	//-----------------------------------------------------
	// Public Functions
	//-----------------------------------------------------
	public bool Initialize () {
		return this.LoadData("TBL", "TutorialInGameTBL");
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
			TutorialInGameData data = new TutorialInGameData();
			int index = 0;
			
			// Columns are read by position, so the file's column order must match this sequence. A
			// short row throws IndexOutOfRangeException, and a non-numeric cell throws
			// FormatException from int.Parse.
			data.TeamID[0] = int.Parse(tokens[index++]);
			data.TeamID[1] = int.Parse(tokens[index++]);
			data.Score[0] = int.Parse(tokens[index++]);
			data.Score[1] = int.Parse(tokens[index++]);
			data.StartInning = int.Parse(tokens[index++]);
			data.Starthalf = int.Parse(tokens[index++]);
			data.StrikeCount = int.Parse(tokens[index++]);
			data.BallCount = int.Parse(tokens[index++]);
			data.OutCount = int.Parse(tokens[index++]);
			data.Runner = int.Parse(tokens[index++]);
			data.Pitcher[0] = int.Parse(tokens[index++]);
			data.Pitcher[1] = int.Parse(tokens[index++]);
			data.Batter[0] = int.Parse(tokens[index++]);
			data.Batter[1] = int.Parse(tokens[index++]);
			data.Condition[0] = int.Parse(tokens[index++]);
			data.Condition[1] = int.Parse(tokens[index++]);
			
			// Only the first team ID forms the key. A second row with the same first team ID makes
			// Dictionary.Add throw ArgumentException, which ends the load.
			dicData.Add(data.TeamID[0], data);
		}
		reader.Close();
		return true;
	}
	
	//-----------------------------------------------------
	// Static Functions
	//-----------------------------------------------------
	public static TutorialInGameData GetData(int groupID) {
		TutorialInGameData data = null;
		// On a miss the error is logged but null is still returned, so callers must check for
		// null.
		if (!Inst.dicData.TryGetValue(groupID, out data)) {
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), groupID);
		}
		return data;
	}
	
}
