/*
 * Shows a scrollable table of either pitcher or batter match records, chosen by the serialized
 * recordType. Init creates the row pool from a loaded prefab. Each list Apply writes the header
 * labels, returns all pooled rows, then adds one MatchPlayerRecordListItemUI per record with a
 * one-based slot number. The grid is repositioned after each row and the scroll view is reset at
 * the end. Init must run before any list Apply, since ClearPool and SetPlayerRecord use goPool.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchPlayerRecordListUI : UIBase
{
    // Enum ---------------------------------------------------- //
    public enum Type
    {
        Pitcher = 0,
        Batter,
    }

    // Field --------------------------------------------------- //
    [SerializeField] private Type recordType;
    [SerializeField] private UIScrollView sv;
    [SerializeField] private UIGrid grid;
    [SerializeField] private GameObjectPool goPool;

    [SerializeField] private UILabel label_No;
    [SerializeField] private UILabel label_Name;
    [SerializeField] private UILabel label_Enchant;
    [SerializeField] private UILabel label_Potision;
    /// <summary>
    /// Needs at least ten elements, because SetRecordTitle indexes 0 through 9.
    /// </summary>
    [SerializeField] private UILabel[] label_Records;

    // Implement ----------------------------------------------- //
    public override void Init()
    {
        base.Init();

        if (null == goPool)
        {
            // The prefab is loaded only when no pool was assigned in the inspector.
            var obj = UIManager.LoadOBJ(new UIResc("Match/MatchPlayerRecordListItem"));
            goPool = GameObjectPool.MakeComponent(
                gameObject, obj, 10, 10);
        }
    }
    public override void Clear()
    {
        base.Clear();
    }

    // Apply --------------------------------------------------- //
    public void Apply()
    {
        // Refreshes only the header labels; existing rows stay as they are.
        SetRecordTitle();
    }
    public void Apply(List<BatterRecord> records)
    {
        SetRecordTitle();

        // Rows from a previous Apply are returned first so they don't stay next to the new ones.
        ClearPool();

        int slotNo = 0;
        foreach (var record in records)
        {
            // Pre-increment makes the first record slot 1, the second slot 2, and so on.
            SetPlayerRecord(record, ++slotNo);
            grid.Reposition();
        }
        // Runs once, after every row for this call exists.
        sv.ResetPosition();
    }
    public void Apply(List<PitcherRecord> records)
    {
        SetRecordTitle();

        ClearPool();

        int slotNo = 0;
        foreach (var record in records)
        {
            SetPlayerRecord(record, ++slotNo);
            grid.Reposition();
        }
        sv.ResetPosition();
    }

    // Implement ----------------------------------------------- //
    private void SetRecordTitle()
    {
        UIUtil.SetLabel(label_Name, 900251, null);
        UIUtil.SetLabel(label_Enchant, 900252, null);
        UIUtil.SetLabel(label_Potision, 900253, null);

        // Any other recordType value sets only the three common labels above.
        switch (recordType)
        {
        case Type.Pitcher:
            UIUtil.SetLabel(label_No, 900250, null);

            UIUtil.SetLabel(label_Records[0], 900135, null);
            UIUtil.SetLabel(label_Records[1], 900133, null);
            UIUtil.SetLabel(label_Records[2], 900128, null);
            UIUtil.SetLabel(label_Records[3], 900126, null);
            UIUtil.SetLabel(label_Records[4], 900127, null);
          
            UIUtil.SetLabel(label_Records[5], 900129, null);
            UIUtil.SetLabel(label_Records[6], 900110, null);
            UIUtil.SetLabel(label_Records[7], 900111, null);
            UIUtil.SetLabel(label_Records[8], 900136, null);
            UIUtil.SetLabel(label_Records[9], 900137, null);
            break;
        case Type.Batter:
            UIUtil.SetLabel(label_No, 900254, null);

            UIUtil.SetLabel(label_Records[0], 900115, null);
            UIUtil.SetLabel(label_Records[1], 900113, null);
            UIUtil.SetLabel(label_Records[2], 900114, null);
            UIUtil.SetLabel(label_Records[3], 900106, null);
            UIUtil.SetLabel(label_Records[4], 900107, null);

            UIUtil.SetLabel(label_Records[5], 900108, null);
            UIUtil.SetLabel(label_Records[6], 900110, null);
            UIUtil.SetLabel(label_Records[7], 900112, null);
            UIUtil.SetLabel(label_Records[8], 900117, null);
            UIUtil.SetLabel(label_Records[9], 900116, null);
            break;
        }
    }
    private void SetPlayerRecord(IRecord record, int slotNo)
    {
        var obj = goPool.AddChild(grid.gameObject);
        if (null != obj)
        {
            var item = obj.GetComponent<MatchPlayerRecordListItemUI>();
            if (null != item)
            {
                item.Apply(record, (Type.Pitcher == recordType), slotNo);
            }
        }
    }
    private void ClearPool()
    {
        // The grid is re-laid out only when Remove reports true.
        if (goPool.Remove(grid.gameObject)) { grid.Reposition(); }
    }
}
