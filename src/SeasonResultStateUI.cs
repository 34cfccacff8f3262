/*
 * Season-result state panel driven by SeasonStateInfoUI through IAction. Init sets the fixed
 * button and round labels. Apply writes the title and description and loads a team logo, reading
 * the manager singleton. Refresh does nothing.
 */
using UnityEngine;


public class SeasonResultStateUI : UIBase, SeasonStateInfoUI.IAction
{
    [SerializeField] 
    private UILabel label_SeasonTitle;
    [SerializeField] 
    private UILabel label_ButtonName;
    [SerializeField] 
    private UILabel label_RoundNumber;
    [SerializeField] 
    private UILabel label_Desc;
    [SerializeField] 
    private UITexture texture_TeamLogo;
    
    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_ButtonName, 911180);
        UIUtil.SetLabel(label_RoundNumber, 911044);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        SetInfo(seasonMgr.seriesType);
        SetTeamLogo(seasonMgr);
    }

    public void Refresh()
    {
    }

    private void SetInfo(SeasonSeries series)
    {
        string seasonSeriesName = string.Empty;
        if (series == SeasonSeries.PennantResult)
            seasonSeriesName = Manage.Utility.GetString(900422);//페넌트레이스
        else
            seasonSeriesName = Manage.Utility.GetString(900422);

        UIUtil.SetLabel(label_SeasonTitle, seasonSeriesName);
        // The series name is used as the title and also formatted into description string 911045.
        UIUtil.SetLabel(label_Desc, Manage.Utility.GetStringFormat(911045, seasonSeriesName));
    }

    private void SetTeamLogo(SeasonManager seasonMgr)
    {
        int teamID  = 0;
        // A pennant result shows the user's team; otherwise the team ID comes from the postseason
        // result lookup for the S series with arguments 1 and true.
        if (seasonMgr.seriesType == SeasonSeries.PennantResult)
            teamID  = seasonMgr.userTeamID;
        else
            teamID  = seasonMgr.postSeason.GetTeamIDByResult(SeasonSeries.PostSeason_S, 1, true);

        string teamLogo = null;
        TeamListData data = Manage.Utility.GetTeamListData(teamID);
        // If no team data is found, teamLogo stays null and null is what goes to
        // GetTeamEmblemTexture.
        if (data != null)
            teamLogo = data.teamLogo_Temp02;

        UIUtil.SetTexture(texture_TeamLogo, Manage.Utility.GetTeamEmblemTexture(teamLogo));
    }
}
