/*
 * Loads the tutorial-completion rewards, an item id and a count per row, into a list kept in file
 * order.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// An item given when the tutorial is completed.
/// </summary>
public class TutorialCompleteRewardData {
    public int itemID;
    public int itemCount;
}

public class TutorialCompleteRewardTBL : Singleton<TutorialCompleteRewardTBL>, ITable {
    List<TutorialCompleteRewardData>	list	= new List<TutorialCompleteRewardData>();

    public override string ToString () {
        return string.Format("TutorialCompleteRewardTBL({0})", list.Count);
    }

    /// <summary>
    /// LoadData appends to the list, so calling Initialize twice without Destroy lists every reward
    /// twice.
    /// </summary>
    public bool Initialize () {
        return this.LoadData("TBL", "TutorialCompleteRewardTBL");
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
        // Each row needs at least two integer columns. Extra columns are ignored, and a non-number
        // makes int.Parse throw and ends the load.
        while (reader.ReadLine(out tokens)) {
            TutorialCompleteRewardData data = new TutorialCompleteRewardData();
            int index = 0;

            data.itemID = int.Parse(tokens[index++]);
            data.itemCount = int.Parse(tokens[index++]);

            list.Add(data);
        }
        reader.Close();
        return true;
    }
}
