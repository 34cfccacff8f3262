/*
 * Draws one theme tile for a collection in the selected group. Apply stores the data and the click
 * callback, then draws through Refresh, which can be called again to redraw the same data. The
 * tile shows the series name, the reward item and count, a player photo, owned and total counts,
 * progress, and a complete marker. It uses one of two background sprite sets depending on
 * isSpecial. Select marks the tile whose data is the same reference.
 */
using System;
using UnityEngine;

public class CollectionThemaItem : UIDragScrollView
{
    [SerializeField]
    private UILabel label_title;

    [SerializeField]
    private UILabel label_value;

    [SerializeField]
    private UILabel label_desc;

    [SerializeField]
    private UISlider slider_value;

    [SerializeField]
    private UITexture texture_player;

    [SerializeField]
    private GameObject complete;

    [SerializeField]
    private GameObject select;

    [SerializeField]
    private UISprite sprite_Bg;

    [SerializeField]
    private UISprite sprite_BgTop;

    [SerializeField]
    private UISprite sprite_BgBottom;


    [SerializeField]
    private UILabel label_maxValue;

    [SerializeField]
    private UILabel label_curValue;

    /// <summary>
    /// Receives this tile's collection when the tile is clicked.
    /// </summary>
    private Action<CollectionData> clickAction;

    private CollectionData Data;

    public void Apply(CollectionData _Data, Action<CollectionData> _clickAction)
    {
        clickAction = _clickAction;
        Data = _Data;

        Refresh();
    }

    public void Refresh()
    {
        UIUtil.SetLabel(label_title, Data.GetBasicInfo().Name);
        // Formats as "{item name} x{count}", so a reward count of 3 ends in "x3".
        UIUtil.SetLabel(label_desc, string.Format("{0} x{1}",Manage.Utility.GetString(Manage.Utility.GetItemData(Data.GetBasicInfo().RewardItemID).itemName), Data.GetBasicInfo().RewardItemCount));

        Card.Utility.SetPlayerPhoto(texture_player, UnitEnum.Size.Large, Data.GetBasicInfo().Image);

        int nHaveCardCount = 0;
        float fProgressBarValue = 0;

        // Uses the same count and progress call as the detail popup's gauge.
        nHaveCardCount = Data.HaveCardCount2Collection(out fProgressBarValue);

        if (null != label_maxValue)
        {
            UIUtil.SetLabel(label_maxValue, Data.CardListCount);
        }

        if (null != label_curValue)
        {
            UIUtil.SetLabel(label_curValue, nHaveCardCount);
        }

        // Progress is divided by 100, so 50 gives a slider value of 0.5.
        slider_value.value = fProgressBarValue / 100;
        // Only Complete shows the marker; NeedReward does not.
        complete.SetActive(Data.State == CollectionSeriesData.State.Complete);

        // A special series swaps all three background sprites from the 001 set to the 002 set.
        UIUtil.SetSprite(sprite_Bg, !Data.GetBasicInfo().isSpecial ? "MISSION_BOX_001" : "MISSION_BOX_002");
        UIUtil.SetSprite(sprite_BgTop, !Data.GetBasicInfo().isSpecial ? "MISSION_BOX_001_TOP" : "MISSION_BOX_002_TOP");
        UIUtil.SetSprite(sprite_BgBottom, !Data.GetBasicInfo().isSpecial ? "MISSION_BOX_001_BOTTOM" : "MISSION_BOX_002_BOTTOM");

        // Every Refresh clears the selection mark, so redrawing through CollectionUI.Refresh
        // removes the current highlight.
        select.SetActive(false);
    }

    public void OnPlaySound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    public void OnClickItem()
    {
        clickAction.Invoke(Data);
    }
    
    public void Select(CollectionData _Data)
    {
        select.SetActive(Data == _Data);
    }

}
