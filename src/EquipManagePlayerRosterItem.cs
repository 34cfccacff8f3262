/*
 * A roster row holding one RosterType, which is RosterA unless set in the Inspector. A click plays
 * the menu sound, runs the base handling and sends the type through onClickRoster. Apply sets
 * Select when the type matches the box's roster, otherwise Default, and refreshes the label text
 * and color.
 */
using UnityEngine;
using TeamManage.Equip;

public class EquipManagePlayerRosterItem : FrameFilterSortItem
{
    public delegate void dgOnClickRoster(RosterType type);

    public dgOnClickRoster onClickRoster;

    /// <summary>
    /// Defaults to RosterA, so a row left unset in the Inspector labels itself and reports as
    /// RosterA.
    /// </summary>
    [SerializeField]
    private RosterType rosterType = RosterType.RosterA;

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

        if (onClickRoster != null)
        {
            onClickRoster.Invoke(rosterType);
        }
    }

    public override void Clear()
    {
        base.Clear();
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
    public void Apply(RosterType type)
    {
        if (type == rosterType)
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
    /// All has its own string id, separate from the two rosters; any other value gives an empty
    /// label.
    /// </summary>
    private string GetString()
    {
        switch (rosterType)
        {
            case RosterType.RosterA: return Manage.Utility.GetString(929081);
            case RosterType.RosterB: return Manage.Utility.GetString(929082);
            case RosterType.All: return Manage.Utility.GetString(929038);
        }

        return string.Empty;
    }
}
