/*
 * Draws one pooled inventory row. Apply stores the item and a click callback and draws the icon,
 * and OnClick hands the stored item back through that callback. InventoryGroupUI passes its
 * OnSelect as the callback, then calls CheckSelect on every row so only the matching row shows its
 * marker.
 */
using UnityEngine;

/// <summary>
/// 카테고리별 보여줌
/// </summary>
public class InventoryListItem : UIDragScrollView
{
    [SerializeField] private Unit.ItemUnitUI itemUI;
    [SerializeField] private GameObject select;

    public System.Action<ItemData> ClickAciton;
    private ItemData data;

    public void Apply(ItemData _data, System.Action<ItemData> action)
    {
        data = _data;
        ClickAciton = action;

        ItemTBLData itemTable = ItemTBL.GetData(data.nItemID);
        // The data and callback are stored before this check, so a row whose table entry is
        // missing still reports clicks.
        if (itemTable == null)
        {
            Debug.LogError(string.Format("아이템이 없습니다.{0}", data.nItemID.ToString()));
            return;
        }

        if (null != itemUI)
        {
            itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(true, true, 0f));
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK64));
            itemUI.Apply(new ItemUnit(_data.nItemID, _data.nStackCount), true);
        }
    }

    public void OnClick()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        ClickAciton(data);
    }

    public void CheckSelect(ItemData _data)
    {
        // Compares with ==, so the marker shows only for an entry equal to this row's data under
        // that operator.
        select.SetActive(data == _data);
    }
}
