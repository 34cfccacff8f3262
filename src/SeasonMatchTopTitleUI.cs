/*
 * Sets the title bar shown over the season match result pages. Init builds the MatchTopTitleUI
 * child and Clear drops the reference, so each title method returns early when the child is
 * missing. Apply uses the growth title for the ResultGrow page and the result title for every
 * other page.
 */
using UnityEngine;

/**
 * @brief   Match top title UI
 */
public class SeasonMatchTopTitleUI : UIBase
{
    [SerializeField]
    private GameObject  root_title;
    [SerializeField]
    private MatchTopTitleUI  prefab_title;

    public MatchTopTitleUI  uiTitle { get; private set; }


    //-------------------------------------------------------------------------------------------------
    //! @brief  Init	
    public override void    Init()
    {
        base.Init();

        // The title child is created on each Init and kept in uiTitle for later Apply calls.
        this.uiTitle = MakeUI<MatchTopTitleUI>(
            root_title, new UIResc("Match/MatchTopTitleUI", prefab_title), true, false);
    }

    public override void    Clear()
    {
        this.uiTitle = null;

        base.Clear();
    }

    public void     Apply(SeasonManager sMgr, SeasonMatchResultScene.Page page)
    {
        switch (page)
        {
        case SeasonMatchResultScene.Page.ResultView:    SetResultTitle(sMgr);   break;
        case SeasonMatchResultScene.Page.RewardPick:    SetResultTitle(sMgr);   break;
        case SeasonMatchResultScene.Page.RewardView:    SetResultTitle(sMgr);   break;
        case SeasonMatchResultScene.Page.ResultGrow:    SetGrowthTitle(sMgr);   break;
        default:                                        SetResultTitle(sMgr);   break;
        }
    }

    private void    SetResultTitle(SeasonManager sMgr)
    {
        if (null == uiTitle)    return;

        // In the pennant race, the main title is the all-star name when the user's match play is
        // an all-star game, otherwise the round name for the user's match number; postseason uses
        // the series name.
        if (sMgr.isPennantRace)
        {
            string roundTitle = string.Empty;
            Season.MatchPlay play = sMgr.GetUserMatchPlay();
            if (play != null && play.isAllStar)
                roundTitle = Manage.Utility.GetString(911810/*올스타전*/);
            else
                roundTitle = Season.App.Utility.GetSeasonRoundName(sMgr.GetUserMatchNo());

            uiTitle.ApplyMainTitle(roundTitle, null);
            uiTitle.ApplySubTitle(Manage.Utility.GetString(900422), 
                    Manage.Utility.GetString(GetStringIDByPlayType(sMgr)));
        }
        else
        {
            uiTitle.ApplyMainTitle(Season.App.Utility.GetSeasonSeriesName(sMgr.seriesType), null);
            uiTitle.ApplySubTitle(Manage.Utility.GetString(900423), 
                    Manage.Utility.GetString(GetStringIDByPlayType(sMgr)));
        }
    }

    private void    SetGrowthTitle(SeasonManager sMgr)
    {
        if (null == uiTitle)    return;

        uiTitle.ApplyMainTitle( Manage.Utility.GetString(910924), null);
        // The sub title text differs only when playRoster equals 1; every other value gets the
        // same text.
        uiTitle.ApplySubTitle(  Manage.Utility.GetString(sMgr.playRoster == 1 ? 910926 : 910927),
                                Manage.Utility.GetString(GetStringIDByPlayType(sMgr)));
    }

    private int     GetStringIDByPlayType(SeasonManager sMgr)
    {
        // playQuick is checked first, so a quick game gets the quick ID whatever its playType; any
        // play type other than Simul falls back to the same ID as Play.
        if (sMgr.playQuick)                         return 910950;  // 퀵모드
        if (sMgr.playType == Match.PlayType.Play) return 910951;  // 일반모드
        if (sMgr.playType == Match.PlayType.Simul)  return 910952;  // 시뮬모드
        return  910951;
    }
}
