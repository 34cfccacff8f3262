/*
 * A position filter row. It holds one PlayerFilterType chosen in the Inspector and reports it
 * through onClickFilter on click, after the menu sound and the base handling. On Apply it switches
 * between Select and Default by comparing its type with the box's current filter, then resets its
 * label text and color. The other overrides pass straight to FrameFilterSortItem.
 */
using UnityEngine;
using TeamManage.Equip;

public class EquipManagePlayerFilterItem : FrameFilterSortItem
{
    public delegate void dgOnClickFilter(PlayerFilterType type);

    public dgOnClickFilter onClickFilter;

    /// <summary>
    /// Chosen per row in the Inspector; it picks the label string and the value a click reports.
    /// </summary>
    [SerializeField]
    private PlayerFilterType filterType;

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
        // The sound plays even when onClickFilter is null.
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

    //-----------------------------------------------------------
    public void Apply(PlayerFilterType selFilter)
    {
        if (selFilter == filterType)
        {
            currSelType = SelectType.Select;
        }
        else
        {
            currSelType = SelectType.Default;
        }

        // The label text is set on each Apply, not once at Init, so it is refreshed every time the
        // box opens.
        UIUtil.SetLabel(label_Name, GetString());
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }

    /// <summary>
    /// Each position from PosAll to PosLF has its own table id, running 929100 to 929112 in case
    /// order.
    /// </summary>
    private string GetString()
    {
        switch (filterType)
        {
            case PlayerFilterType.PosAll: return Manage.Utility.GetString(929100);
            case PlayerFilterType.PosSP: return Manage.Utility.GetString(929101);
            case PlayerFilterType.PosRP: return Manage.Utility.GetString(929102);
            case PlayerFilterType.PosCP: return Manage.Utility.GetString(929103);
            case PlayerFilterType.Pos1B: return Manage.Utility.GetString(929104);
            case PlayerFilterType.Pos2B: return Manage.Utility.GetString(929105);
            case PlayerFilterType.Pos3B: return Manage.Utility.GetString(929106);
            case PlayerFilterType.PosC: return Manage.Utility.GetString(929107);
            case PlayerFilterType.PosDH: return Manage.Utility.GetString(929108);
            case PlayerFilterType.PosSS: return Manage.Utility.GetString(929109);
            case PlayerFilterType.PosRF: return Manage.Utility.GetString(929110);
            case PlayerFilterType.PosCF: return Manage.Utility.GetString(929111);
            case PlayerFilterType.PosLF: return Manage.Utility.GetString(929112);
        }

        // An unlisted type shows an empty label.
        return string.Empty;
    }
}
