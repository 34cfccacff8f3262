/*
 * Shows one reward row: a title, a value text, an optional item icon, an optional information
 * button and an optional event multiplier badge. Each ApplyItem, ApplyGold and ApplyPoint overload
 * first runs SetDefault for the shared parts. It then runs one value setter that turns its input
 * into the value label text, using "-" when there is nothing to show.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchRewardViewFrameUI : UIBase
{
    //===================================================================
    // Inspector variables
    //===================================================================
    [SerializeField] UILabel label_Title;
    [SerializeField] UILabel label_Value;
    [SerializeField] UILabel label_EventValue;
    [SerializeField] UIButton button_Information;
    [SerializeField] Unit.ItemUnitUI unit_itemIcon;
    [SerializeField] GameObject goEvent;
    //===================================================================
    // Property variables
    //===================================================================
    public dgOnUIEvent onClickInformation { get; set; }

    //===================================================================
    // Interface functions
    //===================================================================
    public void ApplyItem(int titleStringID, ItemUnit itemUnit, dgOnUIEvent onClickInfo, bool isInfo, double eventValue)
    {
        SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
        SetItemValue(itemUnit);
    }

    public void ApplyItem(int titleStringID, int itemUID, int count, dgOnUIEvent onClickInfo = null, bool isInfo = false, double eventValue = 0)
    {
        SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
        SetItemValue(itemUID, count);
    }

    public void ApplyItem(int titleStringID, List<ItemUnit> itemUnits, dgOnUIEvent onClickInfo, bool isInfo, double eventValue = 0)
    {
        SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
        SetItemValue(itemUnits);
    }

    public void ApplyItem(int titleStringID, List<int> itemUIDs, List<int> itemCounts, dgOnUIEvent onClickInfo, bool isInfo, double eventValue)
    {
        SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
        SetItemValue(itemUIDs, itemCounts);
    }

    public void ApplyGold(int titleStringID, double gold, dgOnUIEvent onClickInfo, bool isInfo, double eventValue)
    {
        SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
        // Gold is truncated to int before display, so 1234.9 shows as 1234, and zero or less shows
        // "-".
        SetItemGold((int)gold);
    }

    public void ApplyPoint(int titleStringID, int point, dgOnUIEvent onClickInfo = null, bool isInfo = false, double eventValue = 0)
    {
        SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
        SetItemPoint(point);
    }

    /// <summary>
    /// Sets the title, then the info button, then the event badge. Every Apply overload calls this
    /// before writing its value text.
    /// </summary>
    public void SetDefault(int titleStringID, dgOnUIEvent onClickInfo, bool isInfo, double eventValue = 0)
    {
        SetTitle(titleStringID);
        SetActiveBtnInfo(isInfo, onClickInfo);
        SetActiveEvent(eventValue);
    }

    public void SetTitle(int stringID)
    {
        SetTitle(Manage.Utility.GetString(stringID));
    }

    public void SetTitle(string title)
    {
        UIUtil.SetLabel(label_Title, title);
    }

    public void SetItemIcon(ItemUnit item, Unit.ItemUnitUI.ToolTip tooltip = null)
    {
        // The icon object is hidden when the item is not valid, but the tooltip and item are still
        // passed to it.
        UIUtil.SetActive(unit_itemIcon, item.isValid);

        if (null != unit_itemIcon)
        {
            unit_itemIcon.SetToolTip(tooltip, false);
            unit_itemIcon.Apply(item, false);
        }
    }

    public void SetItemIcon(ItemUnit item, UIResc rcIcon, Unit.ItemUnitUI.ToolTip tooltip = null)
    {
        UIUtil.SetActive(unit_itemIcon, item.isValid);

        if (null != unit_itemIcon)
        {
            unit_itemIcon.SetToolTip(tooltip, false);
            // The icon prefab is replaced before Apply, so the item is drawn with the new prefab.
            unit_itemIcon.SetItemIconPrefab(rcIcon, false);
            unit_itemIcon.Apply(item, false);
        }
    }

    public void SetItemValue(int stringID)
    {
        UIUtil.SetLabel(label_Value, Manage.Utility.GetString(stringID));
    }

    public void SetItemValue(ItemUnit item)
    {
        SetItemValue(item.itemID, item.itemCount);
    }

    public void SetItemValue(int itemUID, int count)
    {
        // Zero or negative item IDs show "-" instead of an item name.
        if (0 >= itemUID)
        {
            UIUtil.SetLabel(label_Value, "-");
            return;
        }

        UIUtil.SetLabel(label_Value, Manage.Utility.GetItemName(itemUID, count, true));
    }

    public void SetItemValue(List<ItemUnit> itemUnits)
    {
        if (null == itemUnits || 1 > itemUnits.Count)
        {
            UIUtil.SetLabel(label_Value, "-");
            return;
        }

        // Names are joined one per line; the first entry starts the text, so there is no leading
        // line break.
        string valueText = string.Empty;
        for (int i = 0; i < itemUnits.Count; ++i)
        {
            if (0 == i)
            {
                valueText = Manage.Utility.GetItemName(itemUnits[0].itemID, itemUnits[0].itemCount, true);
            }
            else
            {
                valueText += "\n";
                valueText += Manage.Utility.GetItemName(itemUnits[i].itemID, itemUnits[i].itemCount, true);
            }
        }

        UIUtil.SetLabel(label_Value, valueText);
    }

    public void SetItemValue(List<int> itemUIDs, List<int> itemCounts)
    {
        // itemUIDs and itemCounts are paired by index, so itemCounts needs at least as many
        // entries, and itemUIDs must not be null.
        if (1 > itemUIDs.Count)
        {
            UIUtil.SetLabel(label_Value, "-");
            return;
        }

        string valueText = string.Empty;
        for (int i = 0; i < itemUIDs.Count; ++i)
        {
            if (0 == i)
            {
                valueText = Manage.Utility.GetItemName(itemUIDs[0], itemCounts[0], true);
            }
            else
            {
                valueText += "\n";
                valueText += Manage.Utility.GetItemName(itemUIDs[i], itemCounts[i], true);
            }
        }

        UIUtil.SetLabel(label_Value, valueText);
    }

    public void SetItemValueAndCount(int stringID, int maxCount, List<ItemUnit> itemUnits)
    {
        if (null == itemUnits || 1 > itemUnits.Count)
        {
            UIUtil.SetLabel(label_Value, "-");
            return;
        }

        string valueText = string.Empty;
        int extraCount = 0;
        // Lists the first maxCount items and only counts the rest. For example, maxCount 2 with
        // five items lists items 0 and 1, counts three extra, and formats stringID with the text
        // and 3. Item 0 is always listed, so maxCount 0 with three items lists one and counts two.
        for (int i = 0; i < itemUnits.Count; ++i)
        {
            if (0 == i)
            {
                valueText = Manage.Utility.GetItemName(itemUnits[0].itemID, itemUnits[0].itemCount, true);
            }
            else if (maxCount <= i)
            {
                ++extraCount;
            }
            else
            {
                valueText += "\n";
                valueText += Manage.Utility.GetItemName(itemUnits[i].itemID, itemUnits[i].itemCount, true);
            }
        }

        // With no extra items the plain list is shown and stringID is not used.
        UIUtil.SetLabel(label_Value, 0 >= extraCount ? valueText : Manage.Utility.GetStringFormat(stringID, valueText, extraCount));
    }

    public void SetItemGold(int gold)
    {
        if (0 >= gold)
        {
            UIUtil.SetLabel(label_Value, "-");
            return;
        }

        // Positive gold and points are each formatted through their own string ID, with the amount
        // as the argument.
        UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(911319, gold));
    }

    public void SetItemPoint(int point)
    {
        if (0 >= point)
        {
            UIUtil.SetLabel(label_Value, "-");
            return;
        }

        UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(911320, point));
    }

    private void SetActiveEvent(double value)
    {
        // Only a positive multiplier shows the badge, for example 1.5 gives "X 1.5". Otherwise the
        // badge is hidden and its label is left unchanged.
        bool isActive = 0 < value ? true : false;

        UIUtil.SetActive(goEvent, isActive);
        if (true == isActive)
        {
            UIUtil.SetLabel(label_EventValue, string.Format("X {0}", value));
        }
    }

    public void SetActiveBtnInfo(bool isActive, dgOnUIEvent onClickInfo)
    {
        // The callback is stored even when the button is hidden; OnClickInformation calls it only
        // when one is set.
        onClickInformation = onClickInfo;
        UIUtil.SetActive(button_Information, isActive);
    }

    public void OnClickInformation()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickInformation)
        {
            onClickInformation();
        }
    }
}
