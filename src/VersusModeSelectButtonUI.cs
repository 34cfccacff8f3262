/*
 * One mode tab button, set in the inspector to a Versus.eModeType. Apply marks it selected when
 * that type equals the current mode, then sets its name, the selected background and the label and
 * background colours through the FrameFilterSortItem base. Clicking plays a sound, runs the base
 * click handling and raises onClickMode with the type mapped to a ModeMoveType.
 */
using UnityEngine;
using System;

public class VersusModeSelectButtonUI : FrameFilterSortItem
{
    // contens command
    public System.Action<VersusMode.ModeMoveType> onClickMode;

    // property
    public VersusMode.ModeMoveType moveModeType { get { return GetModeType(); } }

    // member
    [SerializeField]
    private UISprite sprite_SelectBG;
    [SerializeField]
    private Versus.eModeType modeType;

    // constructor

    // method
    public override void Init()
    {
        base.Init();
    }

    public override void OnPressItem()
    {
        base.OnPressItem();
    }

    public override void OnReleaseItem()
    {
        base.OnReleaseItem();
    }

    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        base.OnClickItem();

        if (this.onClickMode != null)
        {
            this.onClickMode(this.moveModeType);
        }
    }

    /// <summary>
    /// Action maps to Action and Simulation to Simul. Any other type, Friendly included, falls back
    /// to Action.
    /// </summary>
    private VersusMode.ModeMoveType GetModeType()
    {
        switch (modeType)
        {
            case Versus.eModeType.Action: return VersusMode.ModeMoveType.Action; 
            case Versus.eModeType.Simulation: return VersusMode.ModeMoveType.Simul;
        }

        return VersusMode.ModeMoveType.Action;
    }

    protected override void SetColors()
    {
        // Colour table indices for the default and pressed states. The selected label uses the
        // same index as the pressed label.
        this.color_DefaultBG           = ContentsColorTBL.GetColor(5);
        this.color_PressBG             = ContentsColorTBL.GetColor(7);
        this.color_DefaultLabel        = ContentsColorTBL.GetColor(10);
        this.color_PressLabel          = ContentsColorTBL.GetColor(21);
        this.color_SelectLabel         = ContentsColorTBL.GetColor(21);
    }

    protected override UIColor GetColorByLabel(SelectType selType)
    {
        return base.GetColorByLabel(selType);
    }

    protected override UIColor GetColorBySpriteBG(SelectType selType)
    {
        return base.GetColorBySpriteBG(selType);
    }

    public void Apply(Versus.eModeType selMode)
    {
        // Both branches set the same name and differ only in currSelType. That value has to be set
        // first, because SetSelectBG and the colour lookups read it afterwards.
        if (selMode == modeType)
        {
            currSelType = SelectType.Select;
            UIUtil.SetLabel(label_Name, GetSortName());
        }
        else
        {
            currSelType = SelectType.Default;
            UIUtil.SetLabel(label_Name, GetSortName());
        }
        SetSelectBG();

        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
        UIUtil.SetColor(sprite_BG, GetColorBySpriteBG(currSelType));
    }

    private void SetSelectBG()
    {
        UIUtil.SetActive(sprite_SelectBG, (currSelType == SelectType.Select));
    }

    private string GetSortName()
    {
        // Friendly has a name here even though GetModeType does not map it, and other types get an
        // empty label.
        switch (modeType)
        {
            case Versus.eModeType.Action:     return Manage.Utility.GetString(913053);
            case Versus.eModeType.Simulation: return Manage.Utility.GetString(913052);
            case Versus.eModeType.Friendly: return Manage.Utility.GetString(913054);
        }

        return string.Empty;
    }
}
