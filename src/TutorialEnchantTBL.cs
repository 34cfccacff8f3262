/*
 * Loads the players for the enchant tutorial, each a player id and an enchant value from the first
 * two columns, into a list that GetData hands out in file order.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A player shown in the enchant tutorial and the enchant level he comes with.
/// </summary>
public class TutorialEnchantData {
    public int PlayerID;
    public int EnchantMaterial;
}

public class TutorialEnchantTBL : Singleton<TutorialEnchantTBL>, ITable {
    List<TutorialEnchantData>	list	= new List<TutorialEnchantData>();

    public override string ToString () {
        return string.Format("TutorialEnchantTBL({0})", list.Count);
    }

    public bool Initialize () {
        // LoadData appends, so only Destroy between two calls keeps the rows from being listed
        // twice.
        return this.LoadData("TBL", "TutorialEnchantTBL");
    }

    public void Destroy () {
        list.Clear();
    }

    bool LoadData(string path, string file) {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file)) {
            return false;
        }

        string[] tokens;
        // Rows are kept exactly as listed, duplicates included; the list is neither sorted nor
        // keyed by player.
        while (reader.ReadLine(out tokens)) {
            TutorialEnchantData data = new TutorialEnchantData();
            int index = 0;

            data.PlayerID = int.Parse(tokens[index++]);
            data.EnchantMaterial = int.Parse(tokens[index++]);

            list.Add(data);
        }
        reader.Close();
        return true;
    }

    public static List<TutorialEnchantData> GetData() {
        // Returns the table's own list, so a caller's changes stay until Destroy clears it.
        return Inst.list;
    }
}
