/*
 * Represents one member level to choose. Apply stores the level and shows its name, SetEnable
 * toggles the button, and OnClickItem reports the stored level through onAction.
 */
using System;
using UnityEngine;

public class ClubMainMemberLevelItemUI : UIBase
{
    [SerializeField]
    private UIButton button_Object;
    [SerializeField]
    private UILabel label_Name;

    public Action<ClubMemberLevel> onAction;

    private ClubMemberLevel authLevel;

    public void Apply(ClubMemberLevel level)
    {
        authLevel = level;

        if (label_Name != null)
        {
            UIUtil.SetLabel(label_Name, Club.Utility.GetAuthName(level));
        }
    }

    public void SetEnable(bool bEnable)
    {
        if (button_Object != null)
        {
            button_Object.isEnabled = bEnable;
        }
    }

    public void OnClickItem()
    {
        if (onAction != null)
        {
            onAction(authLevel);
        }
    }
}
