/*
 * Draws one achievement row in a tiered list and reports clicks back to its owner. Apply stores
 * the tier, data and callback and then calls Refresh, so Apply has to run before Refresh, Select
 * or OnClick can do anything useful. Refresh fills the title, completion badge and reward marker.
 * Select only recolours the row and toggles its highlight against a chosen entry. OnClick hands
 * the stored tier and data to the callback.
 */
using System;
using UnityEngine;

public class AchievementItem : UIDragScrollView
{

    #region Value
    [SerializeField]
    UILabel label_title;
    [SerializeField]
    UILabel label_completecount;

    [SerializeField]
    GameObject Complete;
    [SerializeField]
    GameObject sprite_select;
    [SerializeField]
    GameObject sprite_rewardable;
    #endregion


    #region Feild
    AchievementData data;
    /// <summary>
    /// Set by Apply; OnClick passes it this row's tier and data, and when it is null a click does
    /// nothing.
    /// </summary>
    Action<ELEMENT_ACHIEVEMENT_TYPE, AchievementData> action;
    ELEMENT_ACHIEVEMENT_TYPE type;
    #endregion



    public new void Awake()
    {
    }

    public void Apply(ELEMENT_ACHIEVEMENT_TYPE _type, AchievementData _data, Action<ELEMENT_ACHIEVEMENT_TYPE, AchievementData> _action)
    {
        data = _data;
        action = _action;
        type = _type;

        Refresh();
    }



    public void Refresh()
    {
        // Small rows read their progress straight from the data, while other tiers ask
        // AchievementManager to judge the entry as a whole.
        if (type == ELEMENT_ACHIEVEMENT_TYPE.Small)
        {
            UIUtil.SetLabel(label_title, data.missionAchieveData.szMission_Small_Name);
            Complete.SetActive(true);
            sprite_rewardable.SetActive(data.state == AchievementState.Reward ? true : false);

            // Level 5 is treated as the top and shows "Lv.5" in the finished colours. Any lower
            // level shows the next level to reach, so nClearLevel 2 reads "Lv.3".
            if (data.nClearLevel == 5)
            {
                Complete.GetComponent<UISprite>().color = CustomColor.Color_17;
                UIUtil.SetLabel(label_completecount, string.Format("Lv.{0}", data.nClearLevel));
                label_completecount.color = CustomColor.Color_07;
            }
            else
            {
                Complete.GetComponent<UISprite>().color = CustomColor.Color_09;
                UIUtil.SetLabel(label_completecount, string.Format("Lv.{0}", (data.nClearLevel + 1)));
                label_completecount.color = CustomColor.Color_11;
            }

        }
        else
        {
            if (type == ELEMENT_ACHIEVEMENT_TYPE.Large)
            {
                UIUtil.SetLabel(label_title, data.missionAchieveData.szLarge_String);
            }
            else
            {
                UIUtil.SetLabel(label_title, data.missionAchieveData.szNormal_String);
            }
            
            sprite_rewardable.SetActive(Singleton<AchievementManager>.Inst.CheckStateReward(type, data) == AchievementState.Reward ? true : false);

            // For tiers other than Small, the badge appears only when the manager reports
            // everything complete, and it then always reads "Lv.5". Otherwise the badge is hidden.
            if (Singleton<AchievementManager>.Inst.CheckStateAllComplete(type, data) == AchievementState.Complete)
            {
                Complete.SetActive(true);
                Complete.GetComponent<UISprite>().color = CustomColor.Color_17;
                UIUtil.SetLabel(label_completecount, string.Format("Lv.{0}", "5"));
                label_completecount.color = CustomColor.Color_07;
            }
            else
            {
                Complete.SetActive(false);
            }
        }
    }

    public void Select(AchievementData _data)
    {
        // The row that matches the chosen entry gets the highlight sprite and the others lose it.
        // An unselected Large row takes a different title colour from the other tiers.
        if (data == _data)
        {
            sprite_select.SetActive(true);
            label_title.color = CustomColor.Color_07;
        }
        else
        {
            sprite_select.SetActive(false);
            if (type == ELEMENT_ACHIEVEMENT_TYPE.Large)
            {
                label_title.color = CustomColor.Color_09;
            }
            else
            {
                label_title.color = CustomColor.Color_04;
            }
        }
    }



    #region Sound
    public void OnPlaySound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
    #endregion


    #region Click
    public void OnClick()
    {
        if (action != null)
            action(type, data);
    }
    #endregion
}
