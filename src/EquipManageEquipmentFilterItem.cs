/*
 * One selectable row in the equipment filter box, bound in the editor to a single EquipFilterType.
 * A click plays the menu sound, runs the base click handling, then hands its type to
 * onClickFilter, which the box assigns. Apply compares the box's current filter with this row's
 * type to choose the Select or Default state, then rewrites the label text and color. The press,
 * release and color overrides only defer to FrameFilterSortItem.
 */
using UnityEngine;
using TeamManage.Equip;

public class EquipManageEquipmentFilterItem : FrameFilterSortItem
{
    public delegate void dgOnClickEquipmnetFilterItem(EquipFilterType type);

    /// <summary>
    /// The owning box sets this during its Init. If it is null, a click still plays the sound and
    /// runs the base handling but reports nothing.
    /// </summary>
    public dgOnClickEquipmnetFilterItem onClickFilter;

    /// <summary>
    /// Serialized so each row's type is chosen in the Inspector; it decides both the label text and
    /// the filter a click reports.
    /// </summary>
    [SerializeField]
    private EquipFilterType filterType;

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
        // The sound plays before the base handling and the callback, so it plays even when no
        // listener is set.
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);

        base.OnClickItem();

        if (onClickFilter != null)
        {
            onClickFilter.Invoke(filterType);
        }
    }

    protected override void SetColors()
    {
        base.SetColors();
    }

    protected override UIColor GetColorByLabel(SelectType selType)
    {
        return base.GetColorByLabel(selType);
    }

    protected override UIColor GetColorBySpriteBG(SelectType selType)
    {
        return base.GetColorBySpriteBG(selType);
    }

    //------------------------------------------------------
    public void Apply(EquipFilterType selFilter)
    {
        if (selFilter == filterType)
        {
            currSelType = SelectType.Select;
        }
        else
        {
            currSelType = SelectType.Default;
        }

        // The color comes from GetColorByLabel for the state just set, so currSelType must be
        // assigned first.
        UIUtil.SetLabel(label_Name, GetString());
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }

    /// <summary>
    /// Maps the row's type to a localized string by table id; the group rows All, Pitcher and
    /// Batter use ids separate from the single-slot types.
    /// </summary>
    private string GetString()
    {
        switch (filterType)
        {
            case EquipFilterType.BatterGoggles: return Manage.Utility.GetString(929094);
            case EquipFilterType.Bat: return Manage.Utility.GetString(929095);
            case EquipFilterType.BatterGlove: return Manage.Utility.GetString(929096);
            case EquipFilterType.BatterDefGlove: return Manage.Utility.GetString(929097);
            case EquipFilterType.BatterGuard: return Manage.Utility.GetString(929098);
            case EquipFilterType.BatterSpikes: return Manage.Utility.GetString(929099);
            case EquipFilterType.PitcherGoggles: return Manage.Utility.GetString(929088);
            case EquipFilterType.PitcherBubblegum: return Manage.Utility.GetString(929089);
            case EquipFilterType.PitcherNecklace: return Manage.Utility.GetString(929090);
            case EquipFilterType.PitcherGlove: return Manage.Utility.GetString(929091);
            case EquipFilterType.PitcherRosinbag: return Manage.Utility.GetString(929092);
            case EquipFilterType.PitcherSpikes: return Manage.Utility.GetString(929093);
            case EquipFilterType.All: return Manage.Utility.GetString(929029);
            case EquipFilterType.Pitcher: return Manage.Utility.GetString(929030);
            case EquipFilterType.Batter: return Manage.Utility.GetString(929031);
        }

        // A type with no case above gets an empty label.
        return string.Empty;
    }
}
