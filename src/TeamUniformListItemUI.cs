/*
 * Draws one row of the uniform info list, either a real uniform item or a default entry that
 * ApplyDefault builds with nUniqueID 0. The owning list sets onClickSelect and onExpireItem,
 * receives the row's uID on each click, and drives the highlight through RefreshSelectedUI or
 * SetSelected. SetColorUIs swaps two color table indexes between text and background on selection
 * and shows roster markers from nEquipSlot. Update writes the time label every frame and reports
 * expiry for timed items.
 */
using System;
using UnityEngine;

public class TeamUniformListItemUI : UIBase
{
    /// <summary>
    /// Pairs a roster label with its background so both are shown, hidden and colored together.
    /// </summary>
    [Serializable]
    public class RosterInfoUI
    {
        public UILabel label_Roster;
        public UISprite sprite_Bg;

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(label_Roster, isActive);
            UIUtil.SetActive(sprite_Bg, isActive);
        }

        public void SetColor(int labelColor, int spriteColor)
        {
            UIUtil.SetColor(label_Roster, ContentsColorTBL.GetUIColor(labelColor));
            UIUtil.SetColor(sprite_Bg, ContentsColorTBL.GetUIColor(spriteColor));
        }
    }

    [SerializeField] private UISprite sprite_Bg;
    [SerializeField] private UILabel label_Time;
    [SerializeField] private UITexture texture_Uniform;
    [SerializeField] private UILabel label_Buff;
    [SerializeField] private UILabel label_Name;
    [SerializeField] private RosterInfoUI uiRosterA;
    [SerializeField] private RosterInfoUI uiRosterB;

    public bool isSelect { get; private set; }
    public ItemData itemData { get; private set; }
    /// <summary>
    /// Gives 0 when there is no data, the same ID as the default row, so the owner treats such a
    /// click as a default click.
    /// </summary>
    public int uID => itemData == null ? 0 : itemData.nUniqueID;
    public bool isValid => itemData == null ? false : true;
    /// <summary>
    /// Unused when there is no data, otherwise the uniform manager's state for the item.
    /// </summary>
    public ItemData.EquipItemState itemDataEquipState => itemData == null ? ItemData.EquipItemState.Unused : Manage.App.Uniform.GetEquipItemState(itemData);

    public Action<int> onClickSelect { get; set; }
    public Action<ItemData> onExpireItem { get; set; }

    /// <summary>
    /// Marks the default entry with the rosters that have no uniform item ID. Roster 1 alone gives
    /// A; roster 2 gives B, but only when the max roster is valid; both give All. Example: no item
    /// on roster 1 or 2 and a valid max roster yields All, while items on both yield 0. The slot
    /// value, and a flag set when it is positive, go into the placeholder ItemData.
    /// </summary>
    public void ApplyDefault()
    {
        int nSlotValue = 0;
        if (0 == Singleton<ItemManager>.Inst.GetUnifomItemIDByRosterNo(1))
        {
            nSlotValue = (int)UniformBuffData.SlotType.A;
            if (0 == Singleton<ItemManager>.Inst.GetUnifomItemIDByRosterNo(2)
                && Singleton<RosterManager>.Inst.IsValidRoster(Roster.maxRosterNo))
            {
                nSlotValue = (int)UniformBuffData.SlotType.All;
            }
        }
        else if (0 == Singleton<ItemManager>.Inst.GetUnifomItemIDByRosterNo(2)
                && Singleton<RosterManager>.Inst.IsValidRoster(Roster.maxRosterNo))
        {
            nSlotValue = (int)UniformBuffData.SlotType.B;
        }
        else
            nSlotValue = 0;

        itemData = new ItemData(0, 0, 0, 
            5, 0, 
            0, (nSlotValue > 0 ? true : false), 
            2, 0, nSlotValue
        );

        isSelect = false;
        UIUtil.SetLabel(label_Buff, UIString.ID929086);
        UIUtil.SetLabel(label_Name, UIString.ID929120);
        UIUtil.SetColor(sprite_Bg, ContentsColorTBL.GetUIColor(20));
        // The icon comes from the team table for the user's team rather than from an item ID.
        UIUtil.SetTexture(texture_Uniform, Manage.Utility.GetItemIcon(TeamListTBL.GetData(Singleton<UserBase>.Inst.TeamID).teamUniformIcon), false);

        SetColorUIs(isSelect);
    }

    public void Apply(ItemData data)
    {
        if (null == data)
        {
            App.Utility.Assert(false);
            return;
        }

        itemData = data;
        isSelect = false;
        SetUniformUI();
        SetColorUIs(isSelect);
    }

    public void RefreshSelectedUI(bool isSelected)
    {
        isSelect = isSelected;
        SetColorUIs(isSelected);
    }

    /// <summary>
    /// The default row shows a fixed string and Unused rows show their stack count. Other rows show
    /// the remaining time and report expiry on every frame in which it is detected.
    /// </summary>
    private void Update()
    {
        if (itemData.nUniqueID == 0)
        {
            UIUtil.SetLabel(label_Time, UIString.ID929003);
            return;
        }

        if (itemDataEquipState == ItemData.EquipItemState.Unused)
        {
            UIUtil.SetLabel(label_Time, Manage.Utility.GetStringFormat(UIString.ID929114, itemData.nStackCount));
        }
        else
        {
            bool isExpire = false;
            UIUtil.SetLabel(label_Time, Singleton<ItemManager>.Inst.GetRemainString(itemData.nUniqueID, out isExpire));
            if (isExpire)
                OnExpireItem();
        }
    }

    private void SetUniformUI()
    {
        UniformBuffData buffData = ManageUniformSpecTBL.GetBuffInfo(itemData.nItemEffValue);
        if (buffData != null)
        {
            UIUtil.SetTexture(texture_Uniform, Manage.Utility.GetItemIcon(itemData.nItemID), false);         
            UIUtil.SetLabel(label_Buff, Manage.Utility.GetStringFormat(buffData.isCondition ? UIString.ID929010 : UIString.ID929146, buffData.Value));
            UIUtil.SetLabel(label_Name, buffData.GetName());
            UIUtil.SetColor(sprite_Bg, ContentsColorTBL.GetUIColor(20));
        }
    }

    private void SetRosterUI(RosterInfoUI obj, int labelColor, int spriteColor, bool isActive = true)
    {
        if (obj == null)
            return;

        obj.SetColor(labelColor, spriteColor);
        obj.SetActive(isActive);
    }

    /// <summary>
    /// Selection swaps color indexes 7 and 20 between the time label and the background, and the
    /// roster markers follow the same swap. Markers stay hidden for any slot other than A, B and
    /// All.
    /// </summary>
    private void SetColorUIs(bool isSelect)
    {
        bool isRosterA = false;
        bool isRosterB = false;

        switch ((UniformBuffData.SlotType)itemData.nEquipSlot)
        {
            case UniformBuffData.SlotType.A:    isRosterA = true; break;
            case UniformBuffData.SlotType.B:    isRosterB = true; break;
            case UniformBuffData.SlotType.All:  isRosterA = isRosterB = true; break;
        }

        if (isSelect == true)
        {
            UIUtil.SetColor(label_Time, ContentsColorTBL.GetUIColor(7));
            UIUtil.SetColor(sprite_Bg, ContentsColorTBL.GetUIColor(20));
            SetRosterUI(uiRosterA, 20, 7, isRosterA);
            SetRosterUI(uiRosterB, 20, 7, isRosterB);
        }
        else
        {
            UIUtil.SetColor(label_Time, ContentsColorTBL.GetUIColor(20));
            UIUtil.SetColor(sprite_Bg, ContentsColorTBL.GetUIColor(7));
            SetRosterUI(uiRosterA, 07, 20, isRosterA);
            SetRosterUI(uiRosterB, 07, 20, isRosterB);
        }
    }

    /// <summary>
    /// Highlights the row only when curItemID equals this item's ID, so -1 unhighlights every row.
    /// </summary>
    public void SetSelected(int curItemID)
    {
        var isSelected = itemData.nUniqueID == curItemID;
        RefreshSelectedUI(isSelected);
    }

    public void OnClickUniform()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onClickSelect != null)
            onClickSelect(uID);
    }

    /// <summary>
    /// With no data nothing is reported.
    /// </summary>
    private void OnExpireItem()
    {
        if (itemData == null)
            return;

        if (onExpireItem != null)
            onExpireItem(itemData);
    }
}
