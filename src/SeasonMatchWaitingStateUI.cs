/*
 * Shows the waiting screen before a season match. Init finds both team panels and writes the fixed
 * captions once. Apply then fills in the series title, the round number, both teams, the
 * inter-league notice and the match mission from the SeasonManager singleton. Each side is drawn
 * by a SeasonMatchWaitingTeamInfo wrapper, which finds its child widgets by name and renders the
 * starting pitcher card, team color, field type and the team's season stats. ApplyTeamInfo stores
 * each side's league in fields that SetActiveInterLeagueInfo compares afterwards, so the team
 * panels must be applied before the notice is toggled. Refresh redraws only the two team panels.
 */
using UnityEngine;

public class SeasonMatchWaitingStateUI : UIBase, SeasonStateInfoUI.IAction
{
    /// <summary>
    /// A plain wrapper, not a component, around one side's panel. Its widget lookups happen once in
    /// the constructor, so later ApplyTeamInfo calls reuse the same references.
    /// </summary>
    public class SeasonMatchWaitingTeamInfo
    {
        public GameObject gameObject { get; private set; }
        public Transform transform
        {
            get
            {
                if (gameObject != null) return gameObject.transform;
                else return null;
            }
        }

        public dgOnUIEventArg1 onPlayerDetail = null;

        Unit.TeamInfoUI uiTeamInfo;

        UILabel label_FieldType;
        UISprite sprite_TeamColor;
        UILabel label_Rank;
        UILabel label_BA;
        UILabel label_HR;
        UILabel label_ERA;

        CardUI uiCardItem;
        Match.TeamInfo teamInfo;

        public SeasonMatchWaitingTeamInfo(GameObject root, GameObject uiPrefab)
        {
            gameObject = root;

            // uiPrefab is the card prefab placed under the "SmallCard" child. If that child is
            // absent, no card is created and ApplyTeamInfo skips the pitcher card.
            var goCard = GameObjectUtil.FindChildByName(gameObject, "SmallCard");
            if (null != goCard)
                uiCardItem = UIUtil.GetPrefab<CardUI>(goCard, uiPrefab, false);

            uiTeamInfo = GameObjectUtil.FindChildComponentByName<Unit.TeamInfoUI>(transform, "TeamGroup");
            label_FieldType = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_FieldType");
            sprite_TeamColor = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_TeamColor");
            label_Rank = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_Rank");
            label_BA = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_BA");
            label_HR = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_HR");
            label_ERA = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_ERA");
        }

        /// <summary>
        /// Stores teamInfo so the card's press handler can later open the same starting pitcher.
        /// team may be null, and then the four record labels keep whatever they showed before.
        /// </summary>
        public void ApplyTeamInfo(Match.TeamInfo teamInfo, Season.Team team)
        {
            this.teamInfo = teamInfo;

            if (null != uiCardItem)
            {
                uiCardItem.Apply(teamInfo.startPitcher);
                // Pressing the card calls OnPlayerDetail, which ignores its id argument and opens
                // the pitcher kept in teamInfo.
                uiCardItem.onPressEvent = OnPlayerDetail;
            }

            if (null != uiTeamInfo)
                uiTeamInfo.Apply(teamInfo);

            SetTeamColor(teamInfo.teamNo);
            SetTeamRecordInfo(team);

            UIUtil.SetLabel(label_FieldType, GetFieldType(teamInfo.fieldType));
        }

        /// <summary>
        /// Only Away and Home have localized names; any other FieldType value shows a dash.
        /// </summary>
        private string GetFieldType(FieldType eField)
        {
            switch (eField)
            {
                case FieldType.Away: return Manage.Utility.GetString(900412);   // 원정
                case FieldType.Home: return Manage.Utility.GetString(900413);   // 홈
                default: return "-";
            }
        }

        /// <summary>
        /// Takes the symbol key from the team list data and sets the matching emblem texture. For
        /// an unknown teamID the key stays null and is still passed to the emblem lookup. With no
        /// widget it returns null at once.
        /// </summary>
        private UITexture SetTeamEmblem(UITexture ui, int teamID)
        {
            if (null == ui) return null;

            string textureKey = null;
            var data = Manage.Utility.GetTeamListData(teamID);

            if (data != null)
                textureKey = data.teamSymbol;

            return UIUtil.SetTexture(ui, Manage.Utility.GetTeamEmblemTexture(textureKey));
        }

        /// <summary>
        /// The color takes two table lookups: the group row for teamNo gives teamMainColorId, which
        /// indexes the color table. If no color row is found, the sprite keeps its current color.
        /// </summary>
        private void SetTeamColor(int teamNo)
        {
            var data2 = TeamGroupTBL.GetData(teamNo);
            TeamColorData data3 = TeamColorTBL.GetData(data2.teamMainColorId);
            if (data3 != null)
                sprite_TeamColor.color = data3.color;
        }

        private void SetTeamRecordInfo(Season.Team team)
        {
            if (null != team)
            {
                // The user's own team gets Color_12 and every other team gets Color_07, on all
                // four stat labels.
                UIColor rankColor = team.isUserTeam ? CustomColor.Color_12 : CustomColor.Color_07;

                team.recordInfo.ApplyTeamRecord();

                var batRecord = team.recordInfo.totalRecord.batterRecords;
                var pitcherRecord = team.recordInfo.totalRecord.pitcherRecords;

                // Batting average shows three decimals (0.3 becomes "0.300") and ERA shows two
                // (3.5 becomes "3.50"). Home runs print as a plain integer.
                UIUtil.SetLabel(label_BA, batRecord.AVG.ToString("0.000"), rankColor);
                UIUtil.SetLabel(label_HR, batRecord.GetRecord(BatterRecord.Type.Homerun).ToString(), rankColor);
                UIUtil.SetLabel(label_ERA, pitcherRecord.ERA.ToString("F2"), rankColor);
                UIUtil.SetLabel(label_Rank, team.ranking, rankColor);
            }
        }

        void OnPlayerDetail(int id)
        {
            PlayerDetailBoxUI.OpenDetail(teamInfo.startPitcher, PlayerDetailBoxUI.Type.DefaltOnly, 63);
        }
    }

    [SerializeField]
    UILabel label_SeasonTitle;     // 시리즈 타이틀
    [SerializeField]
    UILabel label_ButtonName;   // 이벤트 버튼 이름
    [SerializeField]
    UILabel label_RoundNumber;  // 경기 횟수
    [SerializeField]
    UILabel label_CompareTitle; // 비교 정보 타이틀
    [SerializeField]
    UILabel[] label_CommonRecordTitle;  // 정보 테이블
    [SerializeField]
    GameObject prefab_CardItem;
    [SerializeField]
    GameObject go_InterLeagueInfo;  // 교류전 문구
    [SerializeField]
    UILabel label_InterLeague;
    [SerializeField]
    SeasonMatchMissionUI uiMatchMission;

    ToolTip uiAwayToolTip;
    ToolTip uiHomeToolTip;

    /// <summary>
    /// Read through the singleton on every access rather than cached in a field.
    /// </summary>
    SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
    /// <summary>
    /// 원정 팀 정보
    /// </summary>
    public SeasonMatchWaitingTeamInfo uiAwayTeam { get; private set; }
    /// <summary>
    /// 홈 팀 정보
    /// </summary>
    public SeasonMatchWaitingTeamInfo uiHomeTeam { get; private set; }


    /// <summary>
    /// Both team panels share prefab_CardItem for their pitcher card. If a named root is missing,
    /// that side's panel stays null and ApplyTeamInfo returns early for it.
    /// </summary>
    public override void Init()
    {
        base.Init();

        var awayTeamInfo = GameObjectUtil.FindChildByName(this.gameObject, "AwayTeamInfo");
        if (null != awayTeamInfo)
        {
            uiAwayTeam = new SeasonMatchWaitingTeamInfo(awayTeamInfo, this.prefab_CardItem);
        }

        var homeTeamInfo = GameObjectUtil.FindChildByName(this.gameObject, "HomeTeamInfo");
        if (null != homeTeamInfo)
        {
            uiHomeTeam = new SeasonMatchWaitingTeamInfo(homeTeamInfo, this.prefab_CardItem);
        }

        uiAwayToolTip = GameObjectUtil.FindChildComponentByName<ToolTip>(transform, "AwayToolTip");
        uiHomeToolTip = GameObjectUtil.FindChildComponentByName<ToolTip>(transform, "HomeToolTip");

        // SetDefaultUI writes only fixed localized captions, so it runs once here rather than on
        // every Apply.
        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    void SetDefaultUI()
    {
        if (go_InterLeagueInfo != null)
        {
            // The inter-league caption is written only when its container exists;
            // SetActiveInterLeagueInfo decides later whether the container is shown.
            UIUtil.SetLabel(label_InterLeague, 911022);
        }
        UIUtil.SetLabel(label_ButtonName, 911025);

        UIUtil.SetLabel(label_CompareTitle, 911023);    // 상대 팀 전력 비교

        // label_CommonRecordTitle needs at least four entries, ordered as rank, batting average,
        // home runs and ERA to match each panel's stat labels.
        UIUtil.SetLabel(label_CommonRecordTitle[0], 900151);    // 순위
        UIUtil.SetLabel(label_CommonRecordTitle[1], 900115);    // 타율
        UIUtil.SetLabel(label_CommonRecordTitle[2], 900106);    // 홈런
        UIUtil.SetLabel(label_CommonRecordTitle[3], 900135);    // 방어율
    }

    /// <summary>
    /// UI에 정보 설정하기
    /// </summary>
    public void Apply()
    {
        SetSeriesName(seasonMgr.seriesType);
        // During the pennant race the counter shows the user's match number from the manager;
        // otherwise it shows roundNumber.
        SetRoundNumber(!seasonMgr.isPennantRace ? seasonMgr.roundNumber : seasonMgr.GetUserMatchNo());

        // Away and then Home must run before SetActiveInterLeagueInfo, because these calls store
        // the two leagues it compares.
        ApplyTeamInfo(this.uiAwayTeam, FieldType.Away, this.seasonMgr);
        ApplyTeamInfo(this.uiHomeTeam, FieldType.Home, this.seasonMgr);
        SetActiveInterLeagueInfo();

        SetMatchMission();
    }

    /// <summary>
    /// 팀 정보 갱신.
    /// </summary>
    public void Refresh()
    {
        // Refresh skips the title, round, inter-league notice and mission, but these calls still
        // update the stored leagues.
        ApplyTeamInfo(uiAwayTeam, FieldType.Away, this.seasonMgr);
        ApplyTeamInfo(uiHomeTeam, FieldType.Home, this.seasonMgr);
    }




    private void SetSeriesName(SeasonSeries series)
    {
        string name = Season.App.Utility.GetSeasonSeriesName(series);
        UIUtil.SetLabel(label_SeasonTitle, name);
    }

    private void SetRoundNumber(int roundNo)
    {
        UIUtil.SetLabel(label_RoundNumber, Manage.Utility.GetStringFormat(911021, roundNo));
    }

    private bool ApplyTeamInfo(SeasonMatchWaitingTeamInfo uiTeam, FieldType type, SeasonManager seasonMgr)
    {
        // Returns false and changes nothing when the panel is missing or the match has no team for
        // that side. Neither Apply nor Refresh reads the result.
        if (uiTeam == null) return false;


        // Match-side data (starting pitcher, team number, play flag) comes from the match data
        // manager. Season standings and records come from the season team manager, looked up by
        // the same teamID.
        var info = seasonMgr.matchDataMgr.teamMgr.GetTeam(type);
        if (info == null) return false;
        var team = seasonMgr.teamMgr.FindTeam(info.teamID);
        uiTeam.ApplyTeamInfo(info, seasonMgr.teamMgr.FindTeam(info.teamID));

        // info.bPlay is passed as isUser. The tooltip is hidden for the side that has this flag
        // set, and it is always hidden under Config.isMLB.
        ApplyToolTip(type, info.bPlay);      // 툴팁

        // If the season team is not found, the stored league for this side keeps its previous
        // value, which is zero before any successful lookup.
        if (team != null)
        {
            if (type == FieldType.Away) awayTeamLeague = team.league;
            else homeTeamLeague = team.league;
        }

        return true;
    }

    private void ApplyToolTip(FieldType type, bool isUser)
    {
        switch (type)
        {
            case FieldType.Away:
                if (null != uiAwayToolTip)
                {
                    // Both sides share the same tooltip text; only visibility is decided per side.
                    UIUtil.SetActive(uiAwayToolTip, !Config.isMLB && !isUser);
                    uiAwayToolTip.SetString(Manage.Utility.GetString(911212));
                }
                break;
            case FieldType.Home:
                if (null != uiHomeToolTip)
                {
                    UIUtil.SetActive(uiHomeToolTip, !Config.isMLB && !isUser);
                    uiHomeToolTip.SetString(Manage.Utility.GetString(911212));
                }
                break;
        }
    }

    /// <summary>
    /// Written by ApplyTeamInfo and compared by SetActiveInterLeagueInfo; both start at zero.
    /// </summary>
    int awayTeamLeague;
    int homeTeamLeague;

    private void SetMatchMission()
    {
        uiMatchMission.Apply(this.seasonMgr.matchMission);
    }

    void SetActiveInterLeagueInfo()
    {
        // Example: away league 1 and home league 2 show the inter-league notice. Equal leagues,
        // including both still at zero, hide it.
        if (awayTeamLeague != homeTeamLeague)
        {
            UIUtil.SetActive(this.go_InterLeagueInfo, true);
        }
        else
        {
            UIUtil.SetActive(this.go_InterLeagueInfo, false);
        }
    }

    public void OnClickMatchMission()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Opens the mission box in view mode with the current match mission and season level, both
        // taken from the manager.
        SeasonMatchMissionBoxUI.Open(SeasonMatchMissionBoxUI.Type.View, seasonMgr.matchMission, seasonMgr.seasonLevel);
    }
}
