/*
 * Sort option entry in the roster that reuses the press and select coloring of FrameFilterSortItem
 * and adds a sort type picked in the inspector. A click plays a menu sound and passes sortType to
 * onClickSort. Apply marks the entry selected when it matches the chosen sort and refreshes the
 * label text and color. The color and Init overrides only call the base versions.
 */
using UnityEngine;

public class RosterPlayerSortItem : FrameFilterSortItem
{
    #region 내부클래스 / 변수
    public delegate void dgOnClickSort(TeamManage.Roster.PlayerSortType type);
    public dgOnClickSort onClickSort = null;

    [SerializeField]
    private TeamManage.Roster.PlayerSortType sortType = TeamManage.Roster.PlayerSortType.OldPlayer;

    #endregion
	
	public override void Init ()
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

        // The base click handler is empty, so this call adds nothing before the listener runs.
        base.OnClickItem();

        if (null != onClickSort)
        {
            onClickSort(sortType);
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

    public void Apply(TeamManage.Roster.PlayerSortType selSort)
    {
        // sort에서는 sprite를 사용하지 않는다.
        if (selSort == sortType)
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
    }

    private string GetSortName()
    {
        // Each sort type reads its name from the string table; a type with no case gets an empty
        // label.
        switch (sortType)
        {
            case TeamManage.Roster.PlayerSortType.HighOverall:
                return Manage.Utility.GetString(925231);
            case TeamManage.Roster.PlayerSortType.LowOverall:
                return Manage.Utility.GetString(925232);
            case TeamManage.Roster.PlayerSortType.NewPlayer:
                return Manage.Utility.GetString(925233);
            case TeamManage.Roster.PlayerSortType.OldPlayer:
                return Manage.Utility.GetString(925234);
            case TeamManage.Roster.PlayerSortType.Power:
                return Manage.Utility.GetString(900009);
            case TeamManage.Roster.PlayerSortType.RContact:
                return Manage.Utility.GetString(900007);
            case TeamManage.Roster.PlayerSortType.LContact:
                return Manage.Utility.GetString(900008);
            default:
                return string.Empty;
        }
    }
}
