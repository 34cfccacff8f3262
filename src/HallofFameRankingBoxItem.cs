/*
 * Draws one row in a hall of fame ranking box. Refresh shows the rank, the name, the record count
 * as money text and the team symbol. It highlights the row whose name equals the user's team name
 * and gives ranks 1 to 3 their own colours. The nation icon appears only in the MLB project.
 * OnClickLineupView passes the row's user key and division to onClick.
 */
using System;
using UnityEngine;

public class HallofFameRankingBoxItem : UIDragScrollView
{
    [SerializeField]
    private UILabel label_rank;

    [SerializeField]
    private UILabel label_name;

    [SerializeField]
    private UILabel label_record;

    [SerializeField]
    private UISprite sprite_logo;

    [SerializeField]
    private UISprite sprite_nation;

    [SerializeField]
    private UISprite sprite_rank;

    [SerializeField]
    private UISprite sprite_myrank;

    private HallofFameRankingData data;

    /// <summary>
    /// Receives the row's user key and division; it may be left null.
    /// </summary>
    public Action<int, byte> onClick;

    public void Refresh(HallofFameRankingData _data, int index = -1)
    {
        data = _data;

        UIUtil.SetLabel(label_rank, data.rank);
        UIUtil.SetLabel(label_name, data.Name);
        UIUtil.SetLabel(label_record, Manage.Utility.GetMoneyText(data.count));
        Manage.Utility.SetTeamSymbol(sprite_logo, Manage.Utility.GetTeamIDFromTeamNO(data.team));

        // The user's own row is found by comparing names, not user keys.
        if (data.Name == Singleton<UserBase>.Inst.TeamName)
        {
            sprite_myrank.color = CustomColor.Color_20;
        }
        else
        {
            sprite_myrank.color = CustomColor.Color_09;
        }

        // Ranks 1, 2 and 3 each get their own colour; every other rank uses Color_08.
        if (data.rank == 1)
        {
            sprite_rank.color = new Color(0.666666666666667f, 0.552941176470588f, 0.32549019607843f);
        }
        else if (data.rank == 2)
        {
            sprite_rank.color = CustomColor.Color_04;
        }
        else if (data.rank == 3)
        {
            sprite_rank.color = new Color(0.517647058823529f, 0.266666666666667f, 0.207843137254902f);
        }
        else
        {
            sprite_rank.color = CustomColor.Color_08;
        }

        if (Config.project == Config.ProjectType.MLB)
        {
            Manage.Utility.SetNationIcon(sprite_nation, data.nation);
        }
        else
        {
            sprite_nation.gameObject.SetActive(false);
        }
    }

    public void OnClickLineupView()
    {
        // Rows with user key -1 do nothing when clicked.
        if (data.userkey == -1)
            return;

        if (onClick != null)
        {
            onClick(data.userkey, (byte)data.Division);
        }
    }
}
