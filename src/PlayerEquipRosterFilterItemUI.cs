/*
 * One roster filter button whose roster type is set in the inspector. A click reports that type
 * through onClickFilter. Apply marks the button selected or not against the chosen roster and
 * recolors its label and background.
 */
using System.Linq;
using UnityEngine;

public class PlayerEquipRosterFilterItemUI : FrameFilterSortItem
{
    public dgOnClickFilter onClickFilter;

    #region member

    [SerializeField]
    TeamManage.Equip.RosterType filterType = TeamManage.Equip.RosterType.RosterA;

    #endregion member

    public delegate void dgOnClickFilter(TeamManage.Equip.RosterType type);

    #region public - method
    public override void Init()
    {
        base.Init();
    }

    public override void OnPressItem()
    {
        base.OnPressItem();
    }

    /// <summary>
    /// Restores colors from currSelType rather than calling the base handler.
    /// </summary>
    public override void OnReleaseItem()
    {
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
        UIUtil.SetColor(sprite_BG, currSelType == SelectType.Select ? color_PressBG : color_DefaultBG);
    }

    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        base.OnClickItem();

        if (onClickFilter != null)
        {
            // Sent after the base click handling runs, carrying this button's own type.
            onClickFilter(filterType);
        }
    }

    protected override void SetColors()
    {
        color_DefaultBG = CustomColor.Color_05;
        color_PressBG = CustomColor.Color_07;

        color_DefaultLabel = CustomColor.Color_10;
        color_PressLabel = CustomColor.Color_20;
        // Pressed and selected labels share one color.
        color_SelectLabel = CustomColor.Color_20;
    }

    protected override UIColor GetColorByLabel(SelectType selType)
    {
        return base.GetColorByLabel(selType);
    }

    /// <summary>
    /// Press and Select share the pressed background; every other state uses the default.
    /// </summary>
    protected override UIColor GetColorBySpriteBG(SelectType selType)
    {
        if (selType == SelectType.Press || selType == SelectType.Select)
        {
            return color_PressBG;
        }

        return color_DefaultBG;
    }

    /// <summary>
    /// The label text is the same in both branches; only the selection state differs. Example:
    /// Apply(RosterB) on a RosterA button sets Default and uses the default colors.
    /// </summary>
    public void Apply(TeamManage.Equip.RosterType selFilter)
    {
        if (selFilter == filterType)
        {
            currSelType = SelectType.Select;
            UIUtil.SetLabel(label_Name, GetSortName());
        }
        else
        {
            currSelType = SelectType.Default;
            UIUtil.SetLabel(label_Name, GetSortName());
        }

        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
        UIUtil.SetColor(sprite_BG, GetColorBySpriteBG(currSelType));
    }

    #region helper

    private string GetSortName()
    {
        switch (filterType)
        {
            case TeamManage.Equip.RosterType.RosterA:
                return Manage.Utility.GetString(929139);
            case TeamManage.Equip.RosterType.RosterB:
                return Manage.Utility.GetString(929140);
            case TeamManage.Equip.RosterType.SelectRoster:
                return Manage.Utility.GetString(929141);
        }
        // Roster types without a case get an empty label.
        return string.Empty;
    }
    #endregion helper
    #endregion public - method
}
