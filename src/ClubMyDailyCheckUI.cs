/*
 * Shows today's club daily check-in gift. Init sets the fixed label, clears the guide and prepares
 * the item slots with tooltip, icon prefab and viewer. Apply writes the guide with the player's
 * team name and shows the reward item and the exp item from the table row for the current local
 * month and day.
 */
using System;
using UnityEngine;

public class ClubMyDailyCheckUI : UIBase
{
    [SerializeField]
    private UILabel label_Guide;
    [SerializeField]
    private UILabel label_MyCheck;
    [SerializeField]
    private Unit.ItemUnitUI[] itemUIs;

    
    /// <summary>
    /// Every read of this property repeats the table lookup, so Apply_Item performs several
    /// lookups.
    /// </summary>
    private ClubDailyGiftData giftData
    {
        get
        {
            return GetGiftData();
        }
    }

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_MyCheck, Manage.Utility.GetString(970409));
        UIUtil.SetLabel(label_Guide, string.Empty);
        Init_Item();
    }

    private void Init_Item()
    {
        if (itemUIs == null)
            return;

        for (int i = 0; i < itemUIs.Length; i++)
        {
            itemUIs[i].SetToolTip(Singleton<ItemToolTip>.Inst);
            itemUIs[i].SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
            itemUIs[i].SetViewer(new Unit.ItemUnitUI.Viewer());
        }
    }

    public void Apply()
    {
        UIUtil.SetLabel(label_Guide, string.Format(Manage.Utility.GetString(970406), Singleton<UserBase>.Inst.TeamName));

        Apply_Item();
    }

    /// <summary>
    /// If there is no row for today, the slots are left unchanged. Otherwise itemUIs needs at least
    /// two entries, with index 0 for the reward item and index 1 for exp.
    /// </summary>
    private void Apply_Item()
    {
        if (giftData == null)
            return;

        itemUIs[0].Apply(new ItemUnit(giftData.rewardItem, giftData.rewardItemCount));
        itemUIs[1].Apply(new ItemUnit(giftData.expUID, giftData.expCount));
    }

    private ClubDailyGiftData GetGiftData()
    {
        // DateTime.Now is the device's local time, so the day boundary follows the device clock
        // and time zone.
        DateTime getTime = DateTime.Now;
        return ClubDailyGiftTBL.GetReward(getTime.Month, getTime.Day);
    }
}
