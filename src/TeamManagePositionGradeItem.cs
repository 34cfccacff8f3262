/*
 * A slider row showing a player's overall rating. Apply sets the bar fill from overall against the
 * table's default stat maximum, tints the bar by rating band, and labels it with the position name
 * and the raw overall value.
 */
using UnityEngine;


//  팀 관리 - 포지션별 능력치 슬라이더 바
public class TeamManagePositionGradeItem : UIBase
{
    [SerializeField]
    private UISlider    uiSlider;
    [SerializeField]
    private UISprite    sprite_Bar;
    [SerializeField]
    private UILabel     label_Value;
    [SerializeField]
    private UILabel     label_Name;



    public override void    Init()
    {
        base.Init();
    }
    public void             Apply(PlayerBase player)
    {
        SetSlider(player);
        SetBarColor(player);
        SetPosName(player);
        SetOvarallValue(player);
    }

    // slider
    private void    SetSlider(PlayerBase player)
    {
        // The fill is overall over DefaultStatMax, with the cast giving a fractional result. For
        // example, 60 over a maximum of 120 puts the slider at 0.5.
        if (null != uiSlider)
            uiSlider.value  = (float)player.overall / GameCommonTBL.GetData(GameCommonData.DefaultStatMax);
    }

    // slider-bar color
    private void    SetBarColor(PlayerBase player)
    {
        UIUtil.SetColor(sprite_Bar, GetOverallColor(player.overall));
    }

    // position name
    private void    SetPosName(PlayerBase player)
    {
        if (true == player.isPitcher)
        {
            // Pitcher indexes 0 to 4 get a 1-based prefix, so index 2 shows "3" before the pitcher
            // name. Higher indexes show the name only.
            if (5 > player.pitcherIndex)
                UIUtil.SetLabel(label_Name, string.Format("{0}{1}", player.pitcherIndex + 1, TeamManage.Utility.GetLineupItemPitcherName(player.pitcherIndex)), CustomColor.Color_10);
            else
                UIUtil.SetLabel(label_Name, TeamManage.Utility.GetLineupItemPitcherName(player.pitcherIndex), CustomColor.Color_10);
        }
        else
        {
            UIUtil.SetLabel(label_Name, TeamManage.Utility.GetLineupItemBatterPositionName(player.batterPosition), CustomColor.Color_10);
        }
    }

    // overall value
    private void    SetOvarallValue(PlayerBase player)
    {
        UIUtil.SetLabel(label_Value, player.overall);
    }

    // color
    private UIColor GetOverallColor(int value)
    {
        // The bands are checked from the top down: 111 and above, 91 to 110, 66 to 90, and below
        // 66. For example, an overall of 100 gets Color_16.
        if (111 <= value)
            return  CustomColor.Color_15;   // 금색
        if (91 <= value)
            return  CustomColor.Color_16;   // 보라색 
        if (66 <= value)
            return  CustomColor.Color_20;   // 파랑
        return  CustomColor.Color_03;       // 녹색
    }
}
