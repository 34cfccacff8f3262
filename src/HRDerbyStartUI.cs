/*
 * Shows the homerun-derby start screen for the player's round, during MatchInfo and only when
 * gameMgr.isHomerun is set. It fills team emblem, name, colors and the user mark, with the user
 * player on the away side and the AI player on the home side. It then builds a player card under
 * each side's card root from the card prefab and writes the round number. The stadium name label
 * is set once at Init from the match setup.
 */
using UnityEngine;

/** @brief  홈런 더비 시작 화면
 */
public class HRDerbyStartUI : UIBase, Match.IGameStateUI
{
    [SerializeField] TeamInfo              ui_AwayTeam;
    [SerializeField] TeamInfo              ui_HomeTeam;

    [SerializeField] GameObject            goAwayCardRoot;   // 어웨이팀 선수 공통카드
    [SerializeField] GameObject            goHomeCardRoot;   // 홈팀 선수 공통카드
    [SerializeField] GameObject            goCardPrefab;     // 선수 공통카드
 
    CardUI                                 awayCard;         // 어웨이팀 선수 공통카드
    CardUI                                 homeCard;         // 홈팀 선수 공통카드

    [SerializeField] private UILabel label_RoundNo;

    [SerializeField] private UISprite sprite_Vs;

    /// <summary>
    /// Serializable so the team widget can be assigned in the inspector; Apply fills it from a team
    /// id alone.
    /// </summary>
    [System.Serializable]
    public struct TeamInfo
    {
        public Unit.TeamInfoUI  unit_teamInfo;
        Match.DataManager dataMgr
        {
            get { return Match.Instance.dataMgr; }
        }

        /// <summary>
        /// 적용
        /// </summary>
        /// <param name="teamID"></param>
        /// <param name="bUserTeam"></param>
        public void Apply(int teamID, bool bUserTeam)
        {
            // With no team widget assigned, Apply does nothing.
            if (unit_teamInfo != null)
            {
                // 엠블렘
                unit_teamInfo.SetTeamEmblemFromTeamID(teamID, UnitEnum.TeamEmblem.Emblem_Primart);

                // 명칭
                unit_teamInfo.SetTeamNameFromTeamID(teamID, UnitEnum.Language.Korean, UnitEnum.Length.Full);

                // 배색
                unit_teamInfo.SetTeamColorFromTeamID(teamID, 1.0f);
                unit_teamInfo.SetTeamSubColorFromTeamID(teamID, 0.4f);

                // 유저팀의 경우 표식 사용
                unit_teamInfo.SetIsUserTeam(bUserTeam);
            }
        }
    }

    #region 오버라이드

    public override void Init()
    {
        base.Init();
        SetStaticUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// 갱신
    /// </summary>
    public void Apply()
    {
        // Without a player round, only MarkAsChanged runs, and teams, cards and the round label
        // keep their earlier values.
        var pRound = dataMgr.hrDerby.GetPlayerRound();
        if (null != pRound)
        {
            SetTeams(pRound);
            SetPlayers(pRound);

            UIUtil.SetLabel(label_RoundNo, Manage.Utility.GetStringFormat(910105, pRound.noRound));
        }

        UIUtil.MarkAsChanged(this);
    }

    #endregion

    #region 컨텐츠 로직

    /// <summary>
    /// 스테틱 텍스트 세팅
    /// </summary>
    void SetStaticUI()
    {
        UIUtil.SetLabel(this.transform, "Label_ScoreText", Manage.Utility.GetStadiumName(dataMgr.setInfo.stadiumID));
    }

    void SetTeams(Match.HRDerbyRound roundInfo)
    {
        var awayPlayer = roundInfo.GetUserPlayer();
        var homePlayer = roundInfo.GetAIPlayer();

        // The user player always goes to the away widget and the AI player to the home widget.
        ui_AwayTeam.Apply(awayPlayer.player.teamID, true);
        ui_HomeTeam.Apply(homePlayer.player.teamID, false);
    }

    /// <summary>
    /// 선수 카드 세팅
    /// </summary>
    /// <param name="roundInfo"></param>
    void SetPlayers(Match.HRDerbyRound roundInfo)
    {
        var awayPlayer = roundInfo.GetUserPlayer();
        var homePlayer = roundInfo.GetAIPlayer();
        // Match players are looked up by id in the game manager's away and home teams, on the same
        // sides as the team widgets. A missing derby player leaves null, and no card is built for
        // that side.
        var awayMatch = ( awayPlayer == null ) ? null : this.gameMgr.awayTeam.FindPlayer(awayPlayer.player.playerID);
        var homeMatch = ( homePlayer == null ) ? null : this.gameMgr.homeTeam.FindPlayer(homePlayer.player.playerID);

        SetPlayer(goAwayCardRoot, awayMatch);
        SetPlayer(goHomeCardRoot, homeMatch);
    }

    /// <summary>
    /// 선수데이터를 카드 세팅
    /// </summary>
    void SetPlayer(GameObject root, Match.Player player)
    {
        // A null match player leaves that side's card root untouched.
        if (player != null)
        {
            SetCard(root, player);
        }
    }

    /// <summary>
    /// 선수 공통카드 세팅
    /// </summary>
    CardUI SetCard(GameObject root, Match.Player player)
    {
        if (root == null || player == null)
        {
            return null;
        }
        
        CardUI ui = UIUtil.GetPrefab<CardUI>(root, goCardPrefab, false);
        if (null != ui)
        {
            ui.Apply(player);
            // Cards are shown with their condition display switched on.
            ui.SetConditionActive(true);
        }

        return ui;
    }
    #endregion

    #region 게임 상태


    // 인터페이스 데이터
    public Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    public Match.DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (!isActive)
        {
            return;
        }
        
        Apply();
    }

    public void OnUpdate(Match.StateType state)
    {}

    public void OnExit(Match.StateType state)
    {}

    public void SetActive(Match.StateType state)
    {
        // Passes the result of IsActiveState to the UIBase bool overload.
        SetActive(IsActiveState(state));
    }

    bool IsActiveState(Match.StateType state)
    {
        switch(state)
        {
            case Match.StateType.MatchInfo:
            {
                // The screen is visible only in MatchInfo and only when gameMgr.isHomerun is true;
                // every other state hides it.
                return gameMgr.isHomerun;
            }
        }

        return false;
    }

    #endregion
}
