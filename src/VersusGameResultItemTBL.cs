/*
 * Maps match outcomes to reward item lists. Each row's mode, inning and result columns are packed
 * into one int key, with mode from bit 16 up, inning in bits 8–15 and result in the low 8 bits.
 * The row's item is appended to that key's list. GetRewardItems packs the caller's mode type,
 * inning type, play type and win flag the same way to find the list. One overload draws a random
 * subset from it, leaving out a given item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Debug = UnityEngine.Debug;

public class VersusGameResultItemTBL : Singleton<VersusGameResultItemTBL>, ITable {
    Dictionary<int, List<ItemUnit>>	dicData;
    public VersusGameResultItemTBL() { dicData = new Dictionary<int, List<ItemUnit>>(); }
	
	public override string ToString () {
		return string.Format("VersusGameResultItemTBL({0})", dicData.Count);
	}
	
	//-----------------------------------------------------
	// Public Functions
	//-----------------------------------------------------
	public bool Initialize () {
		return this.LoadData("TBL", "VersusGameResultItemTBL");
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

        // lstKey and lstItem cache the list written last, so consecutive rows with the same key
        // skip the dictionary lookup. A null lstItem forces a lookup on the first row, even when
        // its key happens to be 0.
        int lstKey = 0;
        List<ItemUnit> lstItem = null;

        string[] tokens;
        while (reader.ReadLine(out tokens)) {
			int index = 0;
			int g_mode		= int.Parse(tokens[index++]);
			int g_inning	= int.Parse(tokens[index++]);
			// g_mailType is parsed but not used in the key; the result column fills the low
			// slot.
			int g_result	= int.Parse(tokens[index++]);
			int.Parse(tokens[index++]); // g_mailType
            int g_itemUID = int.Parse(tokens[index++]);
			// The two columns between item UID and item value are skipped without parsing, so they
			// may hold any text.
			index++;	index++; 
            int g_itemValue = int.Parse(tokens[index++]);

            AddRewardItem(MakeKey(g_mode, g_inning, g_result), new ItemUnit(g_itemUID, g_itemValue), ref lstKey, ref lstItem);
		}
		reader.Close();
		return true;
	}

    private void AddRewardItem(int key, ItemUnit reward, ref int lstKey, ref List<ItemUnit> lstItem)
    {
        // When the key changes back to one seen earlier, TryGetValue finds the existing list, so
        // rows for one key merge even when they are not adjacent.
        if (lstItem == null || key != lstKey)
        {
            lstKey = key;
            if (!dicData.TryGetValue(lstKey, out lstItem))
            {
                lstItem = new List<ItemUnit>();
                dicData.Add(lstKey, lstItem);
            }
        }
        lstItem.Add(reward);
    }

    private static int MakeKey(int mode, int inning, int result)
    {
        // Example: mode 2, inning 3, result 1 gives 131072 + 768 + 1 = 131841. An inning or result
        // above 255 would spill into the field above it.
        return ((mode << 16) + (inning << 8) + result);
    }
    private static int MakeKey(Versus.eModeType modeType, Versus.eInningType inningType, Match.PlayType playType, bool isWinGame)
    {
        // Action maps to 1, Simulation to 2, and Friendly with PlayType.Simul to 3. Every other
        // combination leaves mode at 0.
        int mode = 0;
        switch (modeType)
        {
            case Versus.eModeType.Action:
                mode = 1;
                break;
            case Versus.eModeType.Simulation:
                mode = 2;
                break;
            case Versus.eModeType.Friendly:
                if (playType == Match.PlayType.Simul)
	                mode = 3;
	            else if (playType == Match.PlayType.Simul)
	                mode = 4;
                break;
        }
        // A win packs result 1 and a loss result 2, and the inning type contributes its enum
        // integer value. These must match the result column values in the file.
        return MakeKey(mode, (int)inningType, isWinGame ? 1 : 2);
    }

	//-----------------------------------------------------
	// Static Functions
	//-----------------------------------------------------
    public static List<ItemUnit> GetRewardItems(Versus.eModeType modeType, Versus.eInningType inningType, Match.PlayType playType, bool isWinGame)
    {
        int hashKey = MakeKey(modeType, inningType, playType, isWinGame);
        List<ItemUnit> data = null;
        // A miss logs the readable inputs rather than the packed key, and returns null.
        if (!Inst.dicData.TryGetValue(hashKey, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : reward({1},{2},{3},{4}) is not exists!", Inst.ToString(), modeType, inningType, playType, isWinGame ? "win" : "lose");
        }
        return data;
    }

    public static List<ItemUnit> GetRewardItems(Versus.eModeType modeType, Versus.eInningType inningType, Match.PlayType playType, bool isWinGame, int count, ItemUnit skipItem)
    {
        List<ItemUnit> list = GetRewardItems(modeType, inningType, playType, isWinGame);
        if (list == null) return null;

        // Capacity is set to count, since at most count items are returned.
        List<ItemUnit> lstItem = new List<ItemUnit>(count);

        // Ordering by a fresh Guid per element shuffles the list. Taking count + 1 leaves one
        // spare, so dropping an item equal to skipItem still leaves count items. Example: 5
        // rewards and count 2 take 3; if the first is skipItem, the next two are kept.
        List<ItemUnit> select = list.OrderBy((arg) => { return System.Guid.NewGuid();}).Take(count + 1).ToList();

        foreach (ItemUnit unit in select)
        {
            if(!skipItem.IsEqual(unit))
                lstItem.Add(unit);

            // The loop stops once count items are kept. If the source list is short, the result
            // can hold fewer than count.
            if (count <= lstItem.Count) break;
        }
        return lstItem;
    }
	
}
