/*
 * Shows one prize row in the roulette prize list and reports clicks back to the list. Apply stores
 * the item ID and draws a large icon with the count; OnClickItemDetail passes the stored ID to
 * onClickItemDetail.
 */
using System;
using UnityEngine;

public class RouletteItemListPopupItemUI : UIBase
{
    //----------------------------------------------------------------------------------------------------------------//
    // Field.

    [SerializeField] private Unit.ItemUnitUI itemUI;

    private int currItemID
    {
        get;
        set;
    }

    //----------------------------------------------------------------------------------------------------------------//
    // Delegate.

    public delegate void dgOnClickItemDetail(int itemID);
    public dgOnClickItemDetail onClickItemDetail = null;

    public void Apply(ItemUnitEx itemData)
    {
        // A null item leaves both the row and the stored ID as they were.
        if(null == itemData)
        {
            return;
        }

        this.currItemID = itemData.itemID;
        this.SetMainItemGroup(itemData);
    }

    // 메인 선물 아이템.
    private void SetMainItemGroup(ItemUnitEx data)
    {
        if (null == data)
        {
            return;
        }

        if (null != this.itemUI)
        {
            this.itemUI.SetToolTip(null, false);
            // Large icon with no tooltip.
            this.itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(false, true));
            this.itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128), false);
            this.itemUI.Apply(new ItemUnit(data.itemID, data.itemCount), false);
        }
    }

    private bool CheckMoneyType(ItemUnitEx data)
    {
        if (data.itemData.effectCategory == ITEM_EFFECT_CATEGORY.Cash ||
            data.itemData.effectCategory == ITEM_EFFECT_CATEGORY.Mileage ||
            data.itemData.effectCategory == ITEM_EFFECT_CATEGORY.GameMoney )
        {
            return true;
        }

        return false;
    }

    public void OnClickItemDetail()
    {
        // Nothing happens when no handler is set.
        if(null != this.onClickItemDetail)
            this.onClickItemDetail(this.currItemID);
    }
}
