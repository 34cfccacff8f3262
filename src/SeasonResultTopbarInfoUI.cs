/*
 * Holds the three labels of a season result top bar. Apply writes a title, a series name and a
 * level name into them through UIUtil.SetLabel, and the class keeps no other state.
 */
using UnityEngine;

public class SeasonResultTopbarInfoUI : UIBase
{
    [SerializeField]    private UILabel label_Title;
    [SerializeField]    private UILabel label_SeriesName;
    [SerializeField]    private UILabel label_LevelName;

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(string title, string series, string level)
    {
        UIUtil.SetLabel(label_Title, title);
        UIUtil.SetLabel(label_SeriesName, series);
        UIUtil.SetLabel(label_LevelName, level);
    }
}
