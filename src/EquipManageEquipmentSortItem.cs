/*
 * One row of the equipment sort box, bound to an EquipSortType set in the Inspector. A click plays
 * the menu sound, runs the base handling and reports the type through onClickSort. Apply
 * highlights the row when its type matches the current sort and refreshes the label.
 */
using UnityEngine;
using TeamManage.Equip;

public class EquipManageEquipmentSortItem : FrameFilterSortItem
{
    public delegate void dgOnClickSort(EquipSortType type);

    /// <summary>
    /// EquipManageEquipmentSortBoxUI assigns this; while it is null, clicks are not reported.
    /// </summary>
    public dgOnClickSort onClickSort;

    [SerializeField]
    private EquipSortType sortType;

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
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);

        base.OnClickItem();

        if (onClickSort != null)
        {
            onClickSort.Invoke(sortType);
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
    public void Apply(EquipSortType selSort)
    {
        if (selSort == sortType)
        {
            currSelType = SelectType.Select;
        }
        else
        {
            currSelType = SelectType.Default;
        }

        UIUtil.SetLabel(label_Name, GetString());
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }

    /// <summary>
    /// Latest, High and Low each map to a string id; Latest uses the same id as the player sort's
    /// Latest row.
    /// </summary>
    private string GetString()
    {
        switch(sortType)
        {
            case EquipSortType.Latest: return Manage.Utility.GetString(929026);
            case EquipSortType.High: return Manage.Utility.GetString(929027);
            case EquipSortType.Low: return Manage.Utility.GetString(929028);
        }

        // Any other value produces an empty label.
        return string.Empty;
    }
}
