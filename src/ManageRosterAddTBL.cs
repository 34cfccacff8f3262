/*
 * Loads roster-add rows from TBL/ManageRosterAddTBL into a dictionary keyed by rosterId, each row
 * holding a money and a cash amount. GetData returns the row for an id through Inst.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManageRosterAddData
{
    public int rosterId;
    public int rosterAddMoney;
    public int rosterAddCash;
}

public class ManageRosterAddTBL : Singleton<ManageRosterAddTBL>, ITable
{
    private Dictionary<int, ManageRosterAddData> dicData;

    public ManageRosterAddTBL()
    {
        dicData = new Dictionary<int, ManageRosterAddData>();
    }

    public new string ToString()
    {
        return string.Format("ManageRosterAddTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageRosterAddTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
            return false;
        while (tableReader.ReadLine(out string[] field))
        {
            var managementRosterAddData = new ManageRosterAddData();
            var num = 0;
            // Columns are read in fixed order (id, money, cash), and each must parse as int.
            managementRosterAddData.rosterId = int.Parse(field[num++]);
            managementRosterAddData.rosterAddMoney = int.Parse(field[num++]);
            managementRosterAddData.rosterAddCash = int.Parse(field[num++]);
            // Dictionary.Add throws ArgumentException on a repeated rosterId, which stops the load
            // partway and propagates out of Initialize.
            dicData.Add(managementRosterAddData.rosterId, managementRosterAddData);
        }
        tableReader.Close();
        return true;
    }

    public static ManageRosterAddData GetData(int rosterAddID)
    {
        ManageRosterAddData managementRosterAddData;
        // On a miss the error is logged and null is returned, so callers must check before reading
        // the amounts.
        if (!Inst.dicData.TryGetValue(rosterAddID, out managementRosterAddData))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), rosterAddID);
        return managementRosterAddData;
    }
}
