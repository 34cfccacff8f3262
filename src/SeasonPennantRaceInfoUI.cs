/*
 * Summary panel for the user's pennant race. Apply reads the SeasonManager to show rank, win-loss
 * record, difficulty, progress toward the season's game count, current stamina and the award race
 * tally. Init sets the fixed captions and the stamina tooltip once. The award race area shows a
 * message for the isPlayHRDerby mode, the isPlayAllStar mode or a finished pennant race. Otherwise
 * it shows the count of top award race players on the user's team against the current opponent.
 */
using UnityEngine;

public class SeasonPennantRaceInfoUI : UIBase
{
    [SerializeField]
    UILabel label_RankInfo; // 순위 정보

    [SerializeField]
    UILabel label_MatchRecordInfo;  // 경기 기록 정보

    [SerializeField]
    UILabel label_LevelInfo;        // 난이도 정보

    [SerializeField]
    UILabel label_MatchCountMin;    // 최소 경기 수

    [SerializeField]
    UILabel label_MatchCountMax;    // 최대 경기 수

    [SerializeField]
    UIProgressBar uiProgressBar;

    [SerializeField]
    UILabel label_ActionPointTitle; // 스태미너 타이틀

    [SerializeField]
    UILabel label_ActionPointValue; // 스태미너 값

    [SerializeField]
    ToolTip tooltip_ActionPoint;    // 스태미너 툴팁

    [SerializeField]
    UILabel label_AwardRaceTitle;   // 어워드 레이스 타이틀

    [SerializeField]
    UILabel label_UserTeam;     // 유저팀

    [SerializeField]
    UILabel label_OtherTeam;    // 상대팀

    [SerializeField]
    UILabel label_AwardCount;   // 정수 수


    public override void Init()
    {
        base.Init();

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_ActionPointTitle, 911016);    // 스태미너

        UIUtil.SetLabel(label_AwardRaceTitle, 911037);      // 어워드레이스

        UIUtil.SetLabel(label_UserTeam, 911017);            // 우리 팀
        UIUtil.SetLabel(label_OtherTeam, 911018);           // 상대 팀

        // The team captions are visible by default. SetAwardRaceInfo hides them in the special
        // modes and shows them again for a normal match.
        UIUtil.SetActive(label_UserTeam, true);
        UIUtil.SetActive(label_OtherTeam, true);

        if (tooltip_ActionPoint != null)
        {
            tooltip_ActionPoint.gameObject.SetActive(true);
            tooltip_ActionPoint.SetString(Manage.Utility.GetString(911027));    // 스태미너 툴팁 문구
        }
    }

    /// <summary>
    /// 정보들 설정
    /// </summary>
    /// <param name="seasonMgr"></param>
    public void Apply(SeasonManager seasonMgr)
    {
        // Apply needs userTeam and seasonInfo to be set, and it redraws every section on each
        // call.
        Season.Team userTeam = seasonMgr.userTeam;

        this.SetRankInfo(userTeam.ranking);
        this.SetRecordInfo(userTeam.rankInfo.winCount, userTeam.rankInfo.loseCount, userTeam.rankInfo.drawCount);

        this.SetProgressInfo(seasonMgr.seasonInfo);
        this.SetActionPointInfo(seasonMgr.seasonInfo.actionPoint);
        this.SetAwardRaceInfo(seasonMgr);
    }

    /// <summary>
    /// 순위 정보 설정
    /// </summary>
    /// <param name="rank"></param>
    private void SetRankInfo(int rank)
    {
        UIUtil.SetLabel(label_RankInfo, Manage.Utility.GetStringFormat(911014, rank));
    }

    /// <summary>
    /// 경기 기록 정보
    /// </summary>
    /// <param name="winCount"></param>
    /// <param name="loseCount"></param>
    /// <param name="drawCount"></param>
    private void SetRecordInfo(int winCount, int loseCount, int drawCount)
    {
        // Under Config.isMLB the record shows wins and losses only; otherwise a three-value format
        // that includes draws is used.
        if (Config.isMLB)
            UIUtil.SetLabel(label_MatchRecordInfo, Manage.Utility.GetStringFormat(911015, winCount, loseCount));
        else
            UIUtil.SetLabel(label_MatchRecordInfo, Manage.Utility.GetStringFormat(911206, winCount, loseCount, drawCount));
    }

    /// <summary>
    /// 진행률, 난이도 정보
    /// </summary>
    /// <param name="seasonInfo"></param>
    private void SetProgressInfo(SeasonInfo seasonInfo)
    {
        // The difficulty setting for the season level supplies both the display name and
        // gameCount, which is the maximum shown at the end of the progress bar.
        SeasonSettingDifficult diffSetting = Season.Utility.GetSeasonDifficultData(seasonInfo.seasonLevel);

        string strDifficult = Manage.Utility.GetString(diffSetting.nameStringID);
        UIUtil.SetLabel(label_LevelInfo, Manage.Utility.GetStringFormat(911036, strDifficult));     // 난이도

        UIUtil.SetLabel(label_MatchCountMin, "0");                      // 최소 경기 수
        UIUtil.SetLabel(label_MatchCountMax, diffSetting.gameCount);    // 최대 경기 수

        // Example: gameCount 144 and roundNumber 36 give 36/144 = 0.25, and the float cast keeps
        // this from truncating to 0. Once isPennantRaceResult is set, the numerator becomes
        // gameCount, so the bar is full at 1.0.
        int progMatchCount = !seasonInfo.isPennantRaceResult ? seasonInfo.roundNumber : diffSetting.gameCount;
        UIUtil.SetProgressBar(uiProgressBar, (float)progMatchCount / diffSetting.gameCount, true);    // 프로그레스바
    }

    /// <summary>
    /// 스태미너 설정
    /// </summary>
    /// <param name="actionPoint"></param>
    private void SetActionPointInfo(int actionPoint)
    {
        // Stamina is formatted with the money-text helper rather than printed as a plain number.
        UIUtil.SetLabel(label_ActionPointValue, Manage.Utility.GetMoneyText(actionPoint));
    }

    /// <summary>
    /// 어워드레이스 정보
    /// </summary>
    /// <param name="seasonMgr"></param>
    private void SetAwardRaceInfo(SeasonManager seasonMgr)
    {
        // The counts default to zero, so the label reads "0 : 0" when there is no user match or
        // the match is an All-Star one.
        int otherTeamID = 0;
        int userPlayerCount = 0;
        int otherPlayerCount = 0;
        // The branch order sets the priority: isPlayHRDerby comes before isPlayAllStar, which
        // comes before the finished pennant race. Only the last branch shows the team captions.
        if (seasonMgr.isPlayHRDerby)
        {
            UIUtil.SetActive(label_UserTeam, false);
            UIUtil.SetActive(label_OtherTeam, false);
            UIUtil.SetLabel(label_AwardCount, Manage.Utility.GetString(911732), CustomColor.Color_10);
        }
        else if (seasonMgr.isPlayAllStar)
        {
            UIUtil.SetActive(label_UserTeam, false);
            UIUtil.SetActive(label_OtherTeam, false);
            UIUtil.SetLabel(label_AwardCount, Manage.Utility.GetString(911808), CustomColor.Color_10);
        }
        else if (seasonMgr.seasonInfo.isPennantRaceResult)
        {
            UIUtil.SetLabel(label_AwardCount, Manage.Utility.GetString(911089), CustomColor.Color_10);
            UIUtil.SetActive(label_UserTeam, false);
            UIUtil.SetActive(label_OtherTeam, false);
        }
        else
        {
            UIUtil.SetActive(label_UserTeam, true);
            UIUtil.SetActive(label_OtherTeam, true);

            Season.MatchPlay userMatchPlay = seasonMgr.GetUserMatchPlay();
            if (userMatchPlay != null && !userMatchPlay.isAllStar)
            {
                Season.Team homeTeam = seasonMgr.teamMgr.FindTeam(userMatchPlay.homeTeamID);
                Season.Team awayTeam = seasonMgr.teamMgr.FindTeam(userMatchPlay.awayTeamID);

                // The opponent is whichever side is not the user's team; when home is the user's
                // team, away is taken.
                if (!homeTeam.isUserTeam)
                    otherTeamID = homeTeam.teamID;
                else
                    otherTeamID = awayTeam.teamID;

                // Counts each team's players in the top 5 of the award race. The label shows the
                // user's team first, for example "3 : 1".
                userPlayerCount = Season.Utility.GetAwardRaceTopPlayerCountByTeamID(seasonMgr.userTeamID, 5);
                otherPlayerCount = Season.Utility.GetAwardRaceTopPlayerCountByTeamID(otherTeamID, 5);
            }

            UIUtil.SetLabel(label_AwardCount, string.Format("{0} : {1}", userPlayerCount, otherPlayerCount), CustomColor.Color_07);
        }
    }
}
