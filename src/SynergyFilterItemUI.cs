/// <summary>
/// A single year option in the synergy filter list. Apply stores its year number, marks it selected
/// when that number equals the current filter, and writes its label. A click plays the select sound
/// and reports the year through onFilter. Year number 0 is the entry that shows every year, so it
/// gets a localized label instead of a digit.
/// </summary>
public class SynergyFilterItemUI : FrameFilterSortItem
{
    public dgOnUIEventArg1 onFilter;

    public int yearNo;

    #region Init, Release...

    public SynergyFilterItemUI()
    {
    }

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
        // The year is reported after the base click handling, so the listener sees the item in its
        // post-click state; nothing is raised when no listener is attached.
        if (onFilter != null)
            onFilter(yearNo);
    }

    protected override void SetColors()
    {
        base.SetColors();
    }

    protected override UIColor GetColorByLabel(FrameFilterSortItem.SelectType selType)
    {
        return base.GetColorByLabel(selType);
    }

    protected override UIColor GetColorBySpriteBG(FrameFilterSortItem.SelectType selType)
    {
        return base.GetColorBySpriteBG(selType);
    }

    #endregion Init, Release...

    /// <summary>
    /// Sets the selection state before coloring the label, because GetColorByLabel reads
    /// currSelType; for example with _yearNo 3 and _curFilter 3 the label takes the Select color.
    /// </summary>
    public void Apply(int _yearNo, int _curFilter)
    {
        yearNo = _yearNo;

        if(yearNo == _curFilter)
            currSelType = FrameFilterSortItem.SelectType.Select;
        else
            currSelType = FrameFilterSortItem.SelectType.Default;

        UIUtil.SetLabel(label_Name, GetFilterName(), null);

        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }

    /// <summary>
    /// Year number 0 returns a localized string; any other value, such as 5, is shown as its
    /// digits, "5".
    /// </summary>
    private string GetFilterName()
    {
        switch(yearNo)
        {
            case 0:
                return Manage.Utility.GetString(925426);//전체
            default:
                return yearNo.ToString();
        }
    }
}
