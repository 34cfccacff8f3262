/*
 * Builds the number pad used to type an auction price. Each RegistPadInfo wraps one toggle and
 * remembers a value and a Type; when clicked, it plays a sound and sends both to its onClickPad.
 * AuctionRegistPadUI holds nine digit pads, a zero pad and Low and High pads, routes its OnClick_
 * handlers to them and can switch every toggle off.
 */
using System;
using UnityEngine;

[Serializable]
public class RegistPadInfo
{
    /// <summary>
    /// Number pads send their digit; Low and High only signal which bound to jump to.
    /// </summary>
    public enum Type { None = -1, Number, Low, High };

    public UIToggle toggle;
    public UILabel label_Value;
    public UILabel label_SelectValue;

    public dgAuctionRegistPadValue onClickPad { get; set; }

    /// <summary>
    /// None until Apply or SetToggleType sets it.
    /// </summary>
    Type type = Type.None;
    /// <summary>
    /// Value sent with each click; set by Apply or SetToggleNo.
    /// </summary>
    int toggleNo { get; set; }

    public void Apply(int value, string name, Type type)
    {
        toggleNo = value;
        this.type = type;

        UIUtil.SetLabel(label_Value, name);
        UIUtil.SetLabel(label_SelectValue, name);
    }

    public void SetToggleNo(int value)
    {
        toggleNo = value;
    }

    public void SetToggleType(Type type)
    {
        this.type = type;
    }

    public void SetToggleName(string name)
    {
        toggle.name = name;
    }

    public void OnClickToggle()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickPad != null)
            onClickPad(toggleNo, type);
    }
}

public class AuctionRegistPadUI : UIBase
{
    /// <summary>
    /// Digit pads in index order; OnClick_1 to OnClick_9 use indexes 0 to 8, so the array needs at
    /// least nine entries.
    /// </summary>
    public RegistPadInfo[] padInfo;
    public RegistPadInfo padZero;
    public RegistPadInfo padLow;
    public RegistPadInfo padHigh;

    #region Init

    public void SetPadInfo(int index, int value, RegistPadInfo.Type type, dgAuctionRegistPadValue onClick)
    {
        padInfo[index].Apply(value, value.ToString(), type);
        padInfo[index].onClickPad = onClick;
    }

    public void SetPadInfo(dgAuctionRegistPadValue onClick)
    {
        // Low and High carry a string ID as their value; AuctionRegistBoxUI.OnClickPad ignores the
        // value for these types.
        padLow.Apply(933067, Manage.Utility.GetString(933067), RegistPadInfo.Type.Low);
        padLow.onClickPad = onClick;

        // Zero is a Number pad with value 0, so it appends a digit like the others.
        padZero.Apply(0, "0", RegistPadInfo.Type.Number);
        padZero.onClickPad = onClick;

        padHigh.Apply(933068, Manage.Utility.GetString(933068), RegistPadInfo.Type.High);
        padHigh.onClickPad = onClick;
    }

    public void RefreshPad()
    {
        for (int i = 0; i < padInfo.Length; i++)
        {
            // Every toggle goes off, so no key looks pressed when the pad is set up.
            padInfo[i].toggle.Set(false, true);
        }

        padZero.toggle.Set(false, true);
        padLow.toggle.Set(false, true);
        padHigh.toggle.Set(false, true);
    }

    #endregion Init

    #region OnClick

    void OnClickPadNo(int index)
    {
        padInfo[index].OnClickToggle();
    }

    public void OnClick_1() { OnClickPadNo(0); }
    public void OnClick_2() { OnClickPadNo(1); }
    public void OnClick_3() { OnClickPadNo(2); }
    public void OnClick_4() { OnClickPadNo(3); }
    public void OnClick_5() { OnClickPadNo(4); }
    public void OnClick_6() { OnClickPadNo(5); }
    public void OnClick_7() { OnClickPadNo(6); }
    public void OnClick_8() { OnClickPadNo(7); }
    public void OnClick_9() { OnClickPadNo(8); }
    public void OnClick_0() { padZero.OnClickToggle(); }

    public void OnClick_Low() { padLow.OnClickToggle(); }
    public void OnClick_High() { padHigh.OnClickToggle(); }
    #endregion OnClick
}
