/*
 * A player sort row bound to one PlayerSortType, which is HighOverall unless set in the Inspector.
 * A click plays the menu sound, runs the base handling and reports the type through onClickSort.
 * Apply highlights the row when its type matches the current sort and redraws the label.
 */
using UnityEngine;
using TeamManage.Equip;

public class EquipManagePlayerSortItem : FrameFilterSortItem
{
    public delegate void dgOnClickSort(PlayerSortType type);

    public dgOnClickSort onClickSort;

    /// <summary>
    /// A row left unset acts as HighOverall, both for its label and for what a click reports.
    /// </summary>
    [SerializeField]
    private PlayerSortType sortType = PlayerSortType.HighOverall;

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
    public void Apply(PlayerSortType selSort)
    {
        if(selSort == sortType)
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
    /// Latest uses the same string id, 929026, as the equipment sort's Latest; HighOverall and
    /// LowOverall have their own ids, and any other value gives an empty label.
    /// </summary>
    private string GetString()
    {
        switch(sortType)
        {
            case PlayerSortType.Latest: return Manage.Utility.GetString(929026);
            case PlayerSortType.HighOverall: return Manage.Utility.GetString(929083);
            case PlayerSortType.LowOverall: return Manage.Utility.GetString(929084);
        }

        return string.Empty;
    }
}
