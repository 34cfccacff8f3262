/*
 * Loads versus-game buff definitions keyed by BuffID, each row holding twenty columns in a fixed
 * order. The third column, the name, is the only string; the others are parsed as integers. The
 * fourteen columns from Stamina through Eye each map to a same-named integer field. GetData looks
 * a buff up by ID, logging an error and returning null when it is absent. Destroy empties the
 * dictionary, which keeps the same instance for a later Initialize.
 */
using System;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

public class VersusGameBuffData {
    public int BuffID;
    public int BuffGroup;
    public string BuffName = string.Empty;
    public int Covered;
    public int BuffMoney;
    public int BuffCash;
    public int Stamina;
    public int Recovery;
    public int Spirits;
    public int Control;
    public int P_Speed;
    public int Movement;
    public int P_Power;
    public int Lcontact;
    public int Rcontact;
    public int Power;
    public int Throw;
    public int Speed;
    public int Defense;
    public int Eye;
}

public class VersusGameBuffTBL : Singleton<VersusGameBuffTBL>, ITable {
    Dictionary<int, VersusGameBuffData>	dicData;
    public VersusGameBuffTBL() {dicData = new Dictionary<int, VersusGameBuffData>();}

	public override string ToString () {
		return string.Format("VersusGameBuffTBL({0})", dicData.Count);
	}
	
	//-----------------------------------------------------
	// Public Functions
	//-----------------------------------------------------
	public bool Initialize () {
		return this.LoadData("TBL", "VersusGameBuffTBL");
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
            VersusGameBuffData data = new VersusGameBuffData();
			int index = 0;
			
            data.BuffID = int.Parse(tokens[index++]);
            data.BuffGroup = int.Parse(tokens[index++]);
            // The name is stored as the raw token; unlike the emoticon table, backslash-n
            // sequences are not converted to newlines.
            data.BuffName = tokens[index++];
            data.Covered = int.Parse(tokens[index++]);
            data.BuffMoney = int.Parse(tokens[index++]);
            data.BuffCash = int.Parse(tokens[index++]);
            // These fourteen columns must appear in exactly this order, and any non-numeric cell
            // throws FormatException from int.Parse.
            data.Stamina = int.Parse(tokens[index++]);
            data.Recovery = int.Parse(tokens[index++]);
            data.Spirits = int.Parse(tokens[index++]);
            data.Control = int.Parse(tokens[index++]);
            data.P_Speed = int.Parse(tokens[index++]);
            data.Movement = int.Parse(tokens[index++]);
            data.P_Power = int.Parse(tokens[index++]);
            data.Lcontact = int.Parse(tokens[index++]);
            data.Rcontact = int.Parse(tokens[index++]);
            data.Power = int.Parse(tokens[index++]);
            data.Throw = int.Parse(tokens[index++]);
            data.Speed = int.Parse(tokens[index++]);
            data.Defense = int.Parse(tokens[index++]);
            data.Eye = int.Parse(tokens[index++]);
			
			// BuffID is the only key, so a repeated ID throws ArgumentException. BuffGroup is
			// stored but not indexed, and no lookup by group exists in this class.
			dicData.Add(data.BuffID, data);
		}
		reader.Close();
		return true;
	}
	
	//-----------------------------------------------------
	// Static Functions
	//-----------------------------------------------------
	public static VersusGameBuffData GetData(int uID) {
		VersusGameBuffData data = null;
		// A miss is logged with the requested ID and null is returned, so callers must check.
		if (!Inst.dicData.TryGetValue(uID, out data)) {
			Debug.LogErrorFormat("[TBL] {0} : buff({1}) is not exists!", Inst.ToString(), uID);
		}
		return data;
	}
}
