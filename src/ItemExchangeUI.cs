/*
 * Panel for the item exchange list. Its combo box lets the user pick All, Package or Item, and the
 * choice is turned into an ITEM_FILTER_TYPE and passed to onFilterAction. The owning scene answers
 * by calling Apply with a filtered list, which rebuilds the pooled scroll rows. Each row's
 * exchange request is relayed through onExchangeAction without changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemExchangeUI : UIBase
{
    public enum ItemExchangeFilterType : int
    {
        /// <summary>
        /// The values start at 1 because they are passed to the combo box as a byte and compared
        /// back against the byte it reports in OnFilterSelect.
        /// </summary>
        All = 1,
        Package,
        Item,
    }

    public Action<ITEM_FILTER_TYPE> onFilterAction = null;
    public Action<ItemExchangeData, int> onExchangeAction = null;

    [SerializeField]
    private Unit.StringUIs stringUIs = null;
    [SerializeField]
    private ComboSelectBoxUI uiComboBox = null;
    [SerializeField]
    private Unit.ScrollViewUI uiScrollView = null;
    [SerializeField]
    private UIButton button_SelectType = null;

    private ItemExchangeFilterType currFilterType;

    public override void Init()
    {
        base.Init();

        this.uiScrollView.MakeGameObjectPool(10, 5);

        this.currFilterType = ItemExchangeFilterType.All;
        // The combo box is set up hidden, and its selection handler is attached here.
        this.SetItemFilterComboBox(false, this.currFilterType);
    }

    public override bool Shuts()
    {
        return(base.Shuts());
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void Start()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 981055);
        Unit.StringUIs.SetLabel(stringUIs, 1, 981056);
        Unit.StringUIs.SetLabel(stringUIs, 2, 981057);

        this.SetSelectItemType(ItemExchangeFilterType.All);
    }

    public void Apply(List<ItemExchangeData> datalist)
    {
        this.uiScrollView.RemoveAll();

		// Every call rebuilds all rows, so row state such as a count a user typed does not carry
		// over between filter changes.
		foreach (ItemExchangeData exchange in datalist) {
            ItemExchangeItemUI item = uiScrollView.AddItem<ItemExchangeItemUI>();
            // A null row from AddItem is skipped, so the list can show fewer rows than there are
            // entries.
            if(null != item) {
                item.Apply(exchange);
                item.onExchangeAction = this.OnExchangeAction;
            }
        }
		RefreshUI();
    }

    public void Refresh()
    {
        // Only rows already under the grid are refreshed. New data needs Apply.
        for (int i = 0; i < this.uiScrollView.grid.transform.childCount; ++i)
        {
            this.uiScrollView.grid.GetChild(i).GetComponent<ItemExchangeItemUI>().Refresh();
        }

        RefreshUI();
    }

    public void SetSelectItemType(ItemExchangeFilterType type)
    {
        this.currFilterType = type;
        int strID = 0;
        // A value outside the three cases leaves strID at 0.
        switch(type)
        {
        case ItemExchangeFilterType.All: strID = 981053; break;
        case ItemExchangeFilterType.Package: strID = 981010; break;
        case ItemExchangeFilterType.Item: strID = 981054; break;
        }

        UIUtil.SetButton(this.button_SelectType, true, strID);
    }

    private void SetItemFilterComboBox(bool bActive, ItemExchangeFilterType type)
    {
        if (null != this.uiComboBox)
        {
            this.uiComboBox.Apply((byte)type);
            this.uiComboBox.SetActive(bActive);
            // The handler is assigned again on every call, so opening the box repeatedly still
            // leaves a single handler in place.
            this.uiComboBox.onSelectCombo = new dgOnSelectCombo(this.OnFilterSelect);
        }
    }

    private void RefreshUI()
    {
        this.uiScrollView.repositionNow = true;
        this.uiScrollView.ResetPosition();

        // Scrolling is turned on only when there are more than 4 rows. With 4 or fewer, the view
        // stays fixed at its reset position.
        this.uiScrollView.scrollView.enabled = (this.uiScrollView.grid.transform.childCount > 4) ? true : false;
        this.uiScrollView.scrollView.panel.Refresh();
    }

    public void OnClickComboBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        this.SetItemFilterComboBox(true, this.currFilterType);
    }

    public void OnFilterSelect(byte type)
    {
        if (null != this.uiComboBox)
        {
            this.uiComboBox.SetActive(false);
        }

        // Picking the filter that is already active only closes the box, so no request reaches the
        // scene.
        if ((int)this.currFilterType == type)
        {
            return;
        }

        this.SetSelectItemType((ItemExchangeFilterType)type);
        ITEM_FILTER_TYPE itemFilter = ITEM_FILTER_TYPE.Max;
        switch ((ItemExchangeFilterType)type)
        {
            // All maps to ITEM_FILTER_TYPE.Max. The scene passes that straight to
            // ItemExchangeManager.Get as its unfiltered value.
            case ItemExchangeFilterType.All: itemFilter = ITEM_FILTER_TYPE.Max; break;
            case ItemExchangeFilterType.Package: itemFilter = ITEM_FILTER_TYPE.Package; break;
            case ItemExchangeFilterType.Item: itemFilter = ITEM_FILTER_TYPE.Item; break;
        }

        if (null != this.onFilterAction)
        {
            this.onFilterAction(itemFilter);
        }
    }

    private void OnExchangeAction(ItemExchangeData data, int count)
    {
        if (null != this.onExchangeAction)
        {
            this.onExchangeAction(data, count);
        }
    }
}
