/*
 * Shows a single description label in a bottom panel, set through SetDesc; Init and Clear only
 * defer to the base class.
 */
using Manage;
using UnityEngine;

public class PRBottomDescOnlyGroupUI : UIBase
{
    [SerializeField]
    UILabel label_Desc;

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        return true;
    }
    
    public void SetDesc(string desc)
    {
        UIUtil.SetLabel(label_Desc, desc);
    }
}
