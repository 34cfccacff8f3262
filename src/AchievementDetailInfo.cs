/*
 * Detail popup for one achievement, showing its tier items and the reward for the selected tier.
 * Apply stores the data and runs Refresh, which redraws every tier item and selects the current
 * tier. A click on a tier item calls OnSelectAction through the ClickAction wired in Awake.
 * OnSelectAction fills the labels and enables the reward button only for the claimable tier.
 * OnReward passes the UID and clear level to rewardAction, which the owner must assign before the
 * button is used.
 */
using UnityEngine;
using Manage;
using System;

public class AchievementDetailInfo : MonoBehaviour
{
    [SerializeField]
    UILabel[] label;
    [SerializeField]
    UILabel label_detailTitle;
    [SerializeField]
    UILabel label_detailDesc;
    [SerializeField]
    UILabel label_detailCountCurrent;
    [SerializeField]
    UILabel label_detailCountMax;
    [SerializeField]
    UILabel label_detailReward;
    [SerializeField]
    UIButton button_Reward;
    [SerializeField]
    AchievementDetail_Item[] detailItem;

    public Action<int, int> rewardAction;

    AchievementData CurrentData;

    void Awake()
    {
        UIUtil.SetLabel(label[0], 952002);
        UIUtil.SetLabel(label[1], 951005);

        // Every tier item reports its index back to OnSelectAction, which is why CurrentData must
        // be set before any item is clicked.
        for (int i = 0; i < detailItem.Length; i++)
        {
            detailItem[i].ClickAction = OnSelectAction;
        }
        // The popup starts hidden and appears only through Apply.
        gameObject.SetActive(false);
    }

    public void Apply(AchievementData data, bool bForceShow = true)
    {
        gameObject.SetActive(true);

        CurrentData = data;
        Refresh();
    }
    public void Refresh()
    {
        if (CurrentData == null)
            return;

        for (int i = 0; i < detailItem.Length; i++)
        {
            detailItem[i].Apply(CurrentData, i);
        }

        // The selection is clamped to the last tier, so a fully cleared entry at level 5 shows
        // tier 4.
        OnSelectAction(CurrentData.nClearLevel <= 4 ? CurrentData.nClearLevel : 4);       // 0 ~ 4
    }

    /// <summary>
    /// This returns true whenever the reward button is disabled, and OnSelectAction leaves it
    /// enabled only for the current, met tier.
    /// </summary>
    public bool IsAllComplete()
    {
        if (button_Reward.isEnabled == false)
            return true;

        return false;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Index selects one tier in the parallel condition, reward item and reward count arrays.
    /// </summary>
    void OnSelectAction(int index)
    {
        ItemTBLData itemData = Manage.Utility.GetItemData(CurrentData.missionAchieveData.nReward_Item[index]);

        UIUtil.SetLabel(label_detailTitle, CurrentData.missionAchieveData.szMission_Small_Name);
        UIUtil.SetLabel(label_detailDesc, Manage.Utility.GetStringFormat(CurrentData.missionAchieveData.szMission_Text, CurrentData.missionAchieveData.nMission_Condition[index].ToString()));
        UIUtil.SetLabel(label_detailReward, Manage.Utility.GetItemName(itemData.uID, CurrentData.missionAchieveData.nReward_Count[index]));

        UIUtil.SetLabel(label_detailCountCurrent, CurrentData.nProgress.ToString());
        UIUtil.SetLabel(label_detailCountMax, "/" + CurrentData.missionAchieveData.nMission_Condition[index].ToString());

        button_Reward.isEnabled = false;

        // Puts label[0] 5 units to the right of the max-count label's right edge, so it follows
        // the width of the "/N" text.
        label[0].transform.localPosition = new Vector3(5 + label_detailCountMax.transform.localPosition.x + label_detailCountMax.width, label[0].transform.localPosition.y, 0);

        // The button is enabled only when the selected tier is the current one and progress meets
        // it. With clear level 1, progress 25 and condition[1] 20, selecting tier 1 enables it,
        // and every other tier leaves it disabled.
        if (CurrentData.nClearLevel == index)
        {
            if (CurrentData.nProgress >= CurrentData.missionAchieveData.nMission_Condition[index])
                button_Reward.isEnabled = true;
        }

        for (int i = 0; i < detailItem.Length; i++)
        {
            detailItem[i].Select(index == i ? true : false);
        }
    }

    public void OnReward()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // This sends the current clear level, not the selected index, so a claim always targets
        // the next unclaimed tier.
        rewardAction(CurrentData.UID, CurrentData.nClearLevel);
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        gameObject.SetActive(false);
    }
}
