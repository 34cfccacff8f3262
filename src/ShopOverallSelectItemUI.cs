/*
 * A selectable option row. Apply stores an index and text and shows the text, and a tap reports
 * the stored index through onSelectOption. Press and release switch the background and label
 * between two color sets.
 */
using UnityEngine;
using System;

public class ShopOverallSelectItemUI : UIBase
{
    public Action<int> onSelectOption;

    [SerializeField] UILabel    label_Option;
    [SerializeField] UISprite   sprite_Option;

    bool isSelected;

    int index;
    string text = string.Empty;

    public int INDEX 
    { 
        get 
        {
            return index;
        } 
    }

    public string TEXT
    {
        get 
        {
            return text;
        }
    }

    public void Apply(int index, string text)
    {
        this.index = index;
        this.text = text;

        UIUtil.SetLabel(label_Option, text);
    }

    public void OnSelectOverall()
    {
        if(onSelectOption != null)
        {
            onSelectOption(this.index);
        }

        this.isSelected = true;
    }

    public void OnPressAction()
    {
        OnSelectOption(true);
    }

    public void OnReleaseAction()
    {
        OnSelectOption(false);
    }

    public void OnSelectOption(bool isActive)
    {
        sprite_Option.color = (isActive) ? CustomColor.Color_07 : CustomColor.Color_05;
        // The released label color is an explicit RGB value, with each channel divided by 255 into
        // the 0 to 1 range.
        label_Option.color  = (isActive) ? CustomColor.Color_20 : new UIColor((float)(125.0f / 255.0f), (float)(135.0f / 255.0f), (float)(153.0f / 255.0f));
    }
}
