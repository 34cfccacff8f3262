/*
 * Draws one uniform row that has its own equip button: icon, buff text, roster A/B markers, a
 * state color and a time or count label. Apply stores the item, fills the UI and keeps the select,
 * equip and expiry callbacks that the list passes in. Selection is toggled on the row and reported
 * upward. The list then calls OnSelectedItem and OnEquipedItem on every row to clear other
 * selections and to show or hide the equip button. Update redraws the remaining time every frame
 * for equipped and kept items.
 */
using System;
using UnityEngine;

public class TeamUniformListItem : UIBase
{
    [SerializeField] private GameObject selectImage;
    [SerializeField] private UISprite stateImage;
    [SerializeField] private UILabel timeText;
    [SerializeField] private UITexture uniformTexture;
    [SerializeField] private UILabel uniformName;
    [SerializeField] private UILabel uniformValue;
    [SerializeField] private GameObject rosterA;
    [SerializeField] private GameObject rosterB;
    [SerializeField] private GameObject equipButton;
    [SerializeField] private UILabel equipText;

    private Action<int> onSelectID;
    private Action<int> onEquipID;
    private Action<ItemData> onEndItem;
    private bool isSelect = false;
    private ItemData itemData;
    /// <summary>
    /// Read by Update; SetEquipStateUI overwrites the value that Apply gets from the uniform
    /// manager.
    /// </summary>
    private ItemData.EquipItemState equipState = ItemData.EquipItemState.Unused;

    private void Awake()
    {
        UIUtil.SetLabel(equipText, UIString.ID929009);
    }

    /// <summary>
    /// On null it logs, returns false and keeps the previous data and callbacks.
    /// </summary>
    public bool Apply(ItemData data, Action<int> select, Action<int> equip, Action<ItemData> end)
    {
        if (data == null)
        {
            Debug.LogError("[UniformItem] Init Error");
            return false;
        }

        itemData = data;
        equipState = Manage.App.Uniform.GetEquipItemState(data);
        SetSelectUI(false);
        SetUniformUI();
        SetRosterUI();
        SetEquipStateUI();

        onSelectID = select;
        onEquipID = equip;
        onEndItem = end;

        return true;
    }

    public void Refresh()
    {
        SetSelectUI(false);
        SetRosterUI();
        SetEquipStateUI();
    }

    /// <summary>
    /// Deselecting also hides the equip button, so the button can show only on the selected row.
    /// </summary>
    private void SetSelectUI(bool value)
    {
        isSelect = value;
        UIUtil.SetActive(selectImage, isSelect);

        if (isSelect == false)
            UIUtil.SetActive(equipButton, false);
    }

    private void SetUniformUI()
    {
        UniformBuffData buffData = ManageUniformSpecTBL.GetBuffInfo(itemData.nItemEffValue);

        if (buffData != null)
        {
            UIUtil.SetLabel(uniformName, buffData.GetName());
            UIUtil.SetTexture(uniformTexture, Manage.Utility.GetItemIcon(itemData.nItemID), false);
            UIUtil.SetLabel(uniformValue, Manage.Utility.GetStringFormat(buffData.isCondition ? UIString.ID929010 : UIString.ID929146, buffData.Value));
        }
    }

    private void SetRosterUI()
    {
        bool isRosterA = false;
        bool isRosterB = false;

        // Slot A or B shows one marker, All shows both, and any other value hides both.
        if (itemData.nEquipSlot == (int)UniformBuffData.SlotType.A)
            isRosterA = true;
        else if (itemData.nEquipSlot == (int)UniformBuffData.SlotType.B)
            isRosterB = true;
        else if (itemData.nEquipSlot == (int)UniformBuffData.SlotType.All)
        {
            isRosterA = true;
            isRosterB = true;
        }

        rosterA.SetActive(isRosterA);
        rosterB.SetActive(isRosterB);
    }

    private void SetEquipStateUI()
    {
        // The state comes from the item itself: any equip slot means Equip, otherwise a nonzero
        // expire time means Keep, otherwise Unused. Each state writes the stack-count label with
        // its own pair of colors.
        if (itemData.nEquipSlot != 0)
            equipState = ItemData.EquipItemState.Equip;
        else
            equipState = itemData.nExpireTime != 0 ? ItemData.EquipItemState.Keep : ItemData.EquipItemState.Unused;

        switch (equipState)
        {
            case ItemData.EquipItemState.Unused:
                UIUtil.SetColor(stateImage, CustomColor.Color_08);
                UIUtil.SetLabel(timeText, Manage.Utility.GetStringFormat(UIString.ID929005, itemData.nStackCount), CustomColor.Color_03);
                break;

            case ItemData.EquipItemState.Equip:
                UIUtil.SetColor(stateImage, CustomColor.Color_07);
                UIUtil.SetLabel(timeText, Manage.Utility.GetStringFormat(UIString.ID929005, itemData.nStackCount), CustomColor.Color_20);
                break;

            case ItemData.EquipItemState.Keep:
                UIUtil.SetColor(stateImage, CustomColor.Color_20);
                UIUtil.SetLabel(timeText, Manage.Utility.GetStringFormat(UIString.ID929005, itemData.nStackCount), CustomColor.Color_07);
                break;
        }
    }

    /// <summary>
    /// Unused rows keep their stack-count label, and other rows replace it every frame with the
    /// remaining-time string. The expiry callback fires on every frame in which GetRemainString
    /// reports expiry, not just once.
    /// </summary>
    private void Update()
    {
        if (equipState == ItemData.EquipItemState.Unused)
            return;

        bool isExpire = false;

        if (equipState == ItemData.EquipItemState.Keep)
            UIUtil.SetLabel(timeText, Singleton<ItemManager>.Inst.GetRemainString(itemData.nUniqueID, out isExpire), Color.white);
        else
            UIUtil.SetLabel(timeText, Singleton<ItemManager>.Inst.GetRemainString(itemData.nUniqueID, out isExpire), new Color(0, 162/255f, 237/255f));

        if (isExpire == true)
            if (onEndItem != null)
                onEndItem(itemData);
    }

    public void OnClickSelect()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // Toggles the selection and reports the item's ID when selected, or 0 when deselected,
        // which the list reads as no selection.
        SetSelectUI(!isSelect);

        if (onSelectID != null)
            onSelectID(isSelect ? itemData.nUniqueID : 0);
    }

    public void OnClickEquip()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onEquipID != null)
            onEquipID(itemData.nUniqueID);
    }

    /// <summary>
    /// Unselects this row when a different item has become selected.
    /// </summary>
    public void OnSelectedItem(int uID)
    {
        if (itemData.nUniqueID != uID)
            SetSelectUI(false);
    }

    /// <summary>
    /// Acts only on the selected row: the equip button is hidden when uID matches this item and
    /// shown otherwise, so passing 0 shows it.
    /// </summary>
    public void OnEquipedItem(int uID)
    {
        if (isSelect == false)
            return;

        UIUtil.SetActive(equipButton, (itemData.nUniqueID == uID ? false : true));
    }
}
