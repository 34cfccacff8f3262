/*
 * One tier cell in the achievement detail popup. Apply records the tier index, shows the level,
 * the condition count and the reward icon, and colours the cell by comparing the tier with the
 * achievement's clear level and progress. A click reports the stored index through ClickAction,
 * and the owning popup calls Select to show or hide the highlight.
 */
using UnityEngine;
using Manage;
using System;
using Unit;

public class AchievementDetail_Item : MonoBehaviour
{
    [SerializeField]
    UILabel label_level;
    [SerializeField]
    UILabel label_count;

    [SerializeField]
    UISprite[] sprite_state;
    [SerializeField]
    UISprite sprite_select;
    [SerializeField]
    UISprite sprite_complete;

    [SerializeField]
    ItemUnitUI itemUI;

    public Action<int> ClickAction;
    /// <summary>
    /// Zero-based tier index. It is shown as Lv.(index+1) and sent back on click.
    /// </summary>
    int index = 0;

    public void Apply(AchievementData data, int _index)
    {
        index = _index;

        UIUtil.SetLabel(label_level, "Lv." + (index+1).ToString());
        UIUtil.SetLabel(label_count, Manage.Utility.GetStringFormat(954009, data.missionAchieveData.nMission_Condition[index].ToString()));

        ItemTBLData itemData = Manage.Utility.GetItemData(data.missionAchieveData.nReward_Item[index]);

        if (null != itemUI)
        {
            itemUI.SetToolTip(null);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
            // The reward icon is built with a count of 0, so only the item is shown and not the
            // reward amount.
            itemUI.Apply(new ItemUnit(itemData.uID, 0));
        }

        // Tiers below the clear level are already claimed and show the complete mark.
        if (data.nClearLevel > _index)
        {
            sprite_state[0].color = CustomColor.Color_17;       // Color.white 
            sprite_state[1].color = CustomColor.Color_17;       // Color.white 
            label_level.color = CustomColor.Color_07;           // Color.black
            label_count.color = CustomColor.Color_07;           // Color.black

            sprite_complete.gameObject.SetActive(true);
        }
        else if (data.nClearLevel == _index)
        {
            // On the current tier the colour shows whether progress already meets the condition,
            // that is, whether it can be claimed.
            if (data.nProgress >= data.missionAchieveData.nMission_Condition[index])
            {
                sprite_state[0].color = CustomColor.Color_17;   // Color.white
                sprite_state[1].color = CustomColor.Color_17;   // Color.white
            }
            else
            {
                sprite_state[0].color = CustomColor.Color_21;   // Color.green
                sprite_state[1].color = CustomColor.Color_21;   // Color.green
            }

            label_level.color = CustomColor.Color_07;       // Color.black
            label_count.color = CustomColor.Color_07;       // Color.black

            sprite_complete.gameObject.SetActive(false);
        }
        else
        {
            sprite_state[0].color = CustomColor.Color_09;   // Color.gray
            sprite_state[1].color = CustomColor.Color_09;   // Color.gray
            label_level.color = CustomColor.Color_10;       // Color.white 80%
            label_count.color = CustomColor.Color_10;       // Color.white 80%

            sprite_complete.gameObject.SetActive(false);
        }
    }

    void OnClick()
    {
        // ClickAction is assigned by the detail popup's Awake and has no null check here.
        ClickAction(index);
    }

    public void Select(bool bSelect)
    {
        sprite_select.gameObject.SetActive(bSelect);
    }
}
