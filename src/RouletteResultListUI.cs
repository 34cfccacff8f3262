/*
 * Shows the prizes won in a session, one icon slot per spin, filled by index and hidden all at
 * once by ClearResult.
 */
using UnityEngine;

public class RouletteResultListUI : UIBase
{
    /// <summary>
    /// Ten slots, matching the series cap of 10 spins in the control panel.
    /// </summary>
    [SerializeField] private Unit.ItemUnitUI[] slot_ResultItems = new Unit.ItemUnitUI[10];

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void ApplyResult(int index, ItemUnitEx item)
    {
        // Out-of-range indexes are ignored, such as -1 before any spin has been counted.
        Unit.ItemUnitUI itemUI = (0 <= index && index < this.slot_ResultItems.Length) ? this.slot_ResultItems[index] : null;
        if(null != itemUI)
        {
            UIUtil.SetActive(itemUI, true);
            itemUI.SetToolTip(Singleton<ItemToolTip>.Inst, false);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon42), false);
            itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
            itemUI.Apply(new ItemUnit(item.itemID, item.itemCount), false);
        }
    }

    public void ClearResult()
    {
        // Hides every slot. The gamble screen calls this in Apply and whenever a new play starts.
        foreach (Unit.ItemUnitUI itemUI in slot_ResultItems)
        {
            UIUtil.SetActive(itemUI, false);
        }
    }
}
