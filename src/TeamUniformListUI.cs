/*
 * Lists the team's uniform items as TeamUniformListItem rows, with a Delete button tied to one
 * selection. Apply stores the select and delete callbacks, rebuilds the rows from the gathered
 * items and passes the equip and expiry callbacks straight to each row. Row selections come back
 * through OnSelect, which enables Delete, clears the other rows and notifies the owner.
 * OnEquipEnable then lets the owner show or hide the selected row's equip button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamUniformListUI : UIBase
{
    [SerializeField] private Unit.StringUIs stringUIs;
    [SerializeField] private UIButton button_delete;
    [SerializeField] private GameObject group_empty;
    [SerializeField] private UIScrollView uiScrollView;
    [SerializeField] private UIGrid uiGrid;
    [SerializeField] private TeamUniformListItem prefab_Item;

    private GameObjectPool goPool;
    private Action onSelect;
    private Action<int> onDelete;
    private List<ItemData> lstItems = new List<ItemData>(8);
    private List<TeamUniformListItem> lstItemUIs = new List<TeamUniformListItem>(8);

    /// <summary>
    /// 0 means no selection; row IDs are positive, as OnSelect and OnClickDelete expect.
    /// </summary>
    public int uSelectedInvenID { get; private set; } = 0;
    private ItemManager itemMgr => Singleton<ItemManager>.Inst;

    public override void Init()
    {
        base.Init();

        if (goPool == null)
            goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(this.prefab_Item)), 4, 4);

        Unit.StringUIs.SetLabel(stringUIs, 0, UIString.ID929014);
        Unit.StringUIs.SetLabel(stringUIs, 1, UIString.ID929013);
        Unit.StringUIs.SetLabel(stringUIs, 2, UIString.ID929012);
        Unit.StringUIs.SetLabel(stringUIs, 3, UIString.ID929045);
    }

    public override void Clear()
    {
        if (lstItems != null)
        {
            lstItems.Clear();
            lstItems = null;
        }

        lstItemUIs.Clear();
        base.Clear();
    }

    public void Apply(Action select, Action<int> delete, Action<int> equip, Action<ItemData> end)
    {
        onSelect = select;
        onDelete = delete;
        ClearPool();

        Manage.App.Uniform.GatherUniformItems(ref lstItems);

        UIUtil.SetButtonEnable(button_delete, false);
        UIUtil.SetLabel(button_delete.transform, "Label", UIString.ID929045, CustomColor.Color_02);
        // The empty-state group shows only when no items were gathered.
        UIUtil.SetActive(group_empty, lstItems.Count > 0 ? false : true);
        if (lstItems.Count < 1) return;

        foreach (var item in lstItems)
        {
            GameObject child = goPool.AddChild(uiGrid.gameObject);

            if (null != child)
            {
                TeamUniformListItem uiItem = child.GetComponent<TeamUniformListItem>();

                if (null != uiItem)
                {
                    // Rows report selection to OnSelect here instead of the owner's callback, so
                    // the list can update Delete first.
                    uiItem.Apply(item, OnSelect, equip, end);
                    lstItemUIs.Add(uiItem);
                }
            }
        }
        uiGrid.Reposition();
        uiScrollView.ResetPosition();
    }

    private void ClearPool()
    {
        // Row references are dropped along with the pooled objects, so later broadcasts skip the
        // returned rows.
        lstItemUIs.Clear();

        if (goPool.Remove(uiGrid.gameObject))
            uiGrid.repositionNow = true;
    }

    /// <summary>
    /// An ID below 1, sent when a row is deselected, disables Delete and does not notify the owner.
    /// A positive ID enables Delete, unselects every other row and then calls onSelect.
    /// </summary>
    private void OnSelect(int uID)
    {
        uSelectedInvenID = uID;

        if (uSelectedInvenID < 1)
        {
            UIUtil.SetButtonEnable(button_delete, false);
            UIUtil.SetLabel(button_delete.transform, "Label", UIString.ID929045, CustomColor.Color_02);
        }
        else
        {
            UIUtil.SetButtonEnable(button_delete, true);
            UIUtil.SetLabel(button_delete.transform, "Label", UIString.ID929045, CustomColor.Color_07);

            foreach (var item in lstItemUIs)
                item.OnSelectedItem(uSelectedInvenID);

            if (onSelect != null)
                onSelect();
        }
    }

    /// <summary>
    /// true sends 0, which shows the selected row's equip button; false sends the selected ID,
    /// which hides it. Example: with item 7 selected, OnEquipEnable(false) calls OnEquipedItem(7)
    /// and the button disappears.
    /// </summary>
    public void OnEquipEnable(bool value)
    {
        int idx = !value ? uSelectedInvenID : 0;
        foreach (var item in lstItemUIs)
            item.OnEquipedItem(idx);
    }

    public void OnClickDelete()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Delete expects a positive selection, which OnSelect provides when it enables the button.
        App.Utility.Assert(0 < uSelectedInvenID);
        if (onDelete != null)
            onDelete(uSelectedInvenID);
    }

    public void OnClickBuy()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        ShopPopUp.Open(4, 0);
    }
}
