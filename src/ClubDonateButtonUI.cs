/*
 * Shows one currency's donation panel. It has a label with the pending amount or a limit message,
 * plus slots filled from the donation table that pass clicks back to the owner. The owner sets
 * onClickSlot and onClickRefresh, calls Apply to reset the label and load the slots, then calls
 * Refresh after each change. For gold, amounts of 10000 or more are divided by 10000 for display;
 * cash is shown as is.
 */
using Manage;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubDonateButtonUI : UIBase
{
    [SerializeField]
    private UILabel label_Up;
    [SerializeField]
    private SlotUI[] uiSlots;

    /// <summary>
    /// The dialog assigns these. A slot click passes that slot's table row, and nothing happens
    /// while they are unassigned.
    /// </summary>
    public Action<ClubDonateData> onClickSlot;
    public Action onClickRefresh;

    #region base
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    #endregion

    public void Apply(bool isGold)
    {
        SetCurrDonate(0, isGold);
        SetSlot(isGold);
    }

    public void Refresh(int currDonate, bool isGold)
    {
        SetCurrDonate(currDonate, isGold);
    }

    public void SetMaxDonate()
    {
        UIUtil.SetLabel(label_Up, 970247, ContentsColorTBL.GetColor(15));
    }

    /// <summary>
    /// Example: a gold amount of 35000 shows 3, while a cash amount of 35000 shows 35000.
    /// </summary>
    private void SetCurrDonate(int currDonate, bool isGold)
    {
        UIUtil.SetLabel(label_Up, Utility.GetStringFormat(isGold ? 970220 : 970221, isGold ? Utility.GetMoneyText(ConvertMoney(currDonate)) : Utility.GetMoneyText(currDonate)));
    }

    private int ConvertMoney(int _money)
    {
        int convertedMoney = _money;

        int unit = 10000;

        if (0 < convertedMoney && unit <= convertedMoney)
        {
            convertedMoney = convertedMoney / unit;
        }

        return convertedMoney;
    }

    /// <summary>
    /// Gold loads table list 2 and cash loads list 1. A null list leaves the slots as they were.
    /// </summary>
    private void SetSlot(bool isGold)
    {
        if (isGold)
        {
            List<ClubDonateData> lst = ClubDonateTBL.GetMoneyList(2);

            if (lst != null)
            {
                SetSlotLabel(lst);
            }
        }
        else
        {
            List<ClubDonateData> lst = ClubDonateTBL.GetMoneyList(1);

            if (lst != null)
            {
                SetSlotLabel(lst);
            }
        }
    }

    /// <summary>
    /// Slots beyond the list length, or whose row is null, are not updated. A slot that never got
    /// data is ignored by OnClickSlot.
    /// </summary>
    private void SetSlotLabel(List<ClubDonateData> lst)
    {
        for (int i = 0; i < uiSlots.Length; i++)
        {
            if (lst.Count <= i) continue;

            ClubDonateData data = lst[i];

            if (data == null) continue;

            uiSlots[i].Apply(data);
        }
    }

    /// <summary>
    /// Ignores indexes past the array, null slot entries and slots without data.
    /// </summary>
    private void OnClickSlot(int idx)
    {
        if (uiSlots.Length <= idx) return;

        if (uiSlots[idx] == null) return;

        if (uiSlots[idx].GetData() == null) return;

        if (onClickSlot != null)
        {
            onClickSlot(uiSlots[idx].GetData());
        }
    }

    #region On...
    /// <summary>
    /// Fixed entry points for the first three slots, indexes 0 to 2.
    /// </summary>
    public void OnClickSlot_1()
    {
        OnClickSlot(0);
    }
    public void OnClickSlot_2()
    {
        OnClickSlot(1);
    }
    public void OnClickSlot_3()
    {
        OnClickSlot(2);
    }

    public void OnClickRefresh()
    {
        if (onClickRefresh != null)
        {
            onClickRefresh();
        }
    }

    public void OnOkSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    #endregion

    #region Sub_Class
    [Serializable]
    public class SlotUI
    {
        public UILabel label_Slot;
        
        private ClubDonateData data;
        private int unit;

        /// <summary>
        /// Expects a non-null row, which SetSlotLabel ensures. The row is kept for GetData, and its
        /// unitDesc becomes the label.
        /// </summary>
        public void Apply(ClubDonateData _data)
        {
            this.data = _data;

            UIUtil.SetLabel(label_Slot, data.unitDesc);
        }

        public ClubDonateData GetData()
        {
            return data;
        }
    }
    #endregion
}
