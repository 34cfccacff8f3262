using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the tables handed to Register and loads them in the order they were registered, so a
/// table that reads another while loading finds it already loaded when it was registered first.
/// A table is registered once; registering the same instance again is ignored. Initialize loads
/// only what was registered since the last Initialize, so a scene may register more groups and
/// initialize again without reloading the tables already loaded.
/// </summary>
public class TableManager : Singleton<TableManager>
{
    List<ITable> lstTable = new List<ITable>();
    int loadedCount = 0;
    bool anyFailed = false;

    /// <summary>
    /// True once every registered table has loaded, none of them having failed since Destroy.
    /// </summary>
    public bool isValid { get; private set; }

    public override string ToString()
    {
        return string.Format("TableManager({0}/{1})", loadedCount, lstTable.Count);
    }

    public void Register(ITable table)
    {
        if (null == table || lstTable.Contains(table))
            return;

        lstTable.Add(table);
        isValid = false;
    }

    /// <summary>
    /// Loads the tables not loaded yet, in registration order. A table that fails (Initialize
    /// returns false or throws on a bad row) is logged by name, the rest still load, and the
    /// result and isValid are false.
    /// </summary>
    public bool Initialize()
    {
        bool result = true;
        for (; loadedCount < lstTable.Count; ++loadedCount)
        {
            ITable table = lstTable[loadedCount];
            bool loaded = false;
            try
            {
                loaded = table.Initialize();
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat("[TBL] {0} : {1}", table.GetType().Name, e.Message);
            }

            if (!loaded)
            {
                Debug.LogErrorFormat("[TBL] Table load failed! : {0}", table.GetType().Name);
                result = false;
                anyFailed = true;
            }
        }

        isValid = !anyFailed;
        Debug.LogFormat("[TBL] Table load complete! : {0}", ToString());
        return result;
    }

    /// <summary>
    /// Destroys every registered table and forgets them; they must be registered again before the
    /// next Initialize.
    /// </summary>
    public void Destroy()
    {
        foreach (ITable table in lstTable)
            table.Destroy();

        lstTable.Clear();
        loadedCount = 0;
        anyFailed = false;
        isValid = false;
    }
}
