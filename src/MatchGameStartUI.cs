/*
 * Fills a pre-game match information screen for both teams and the stadium, and shows it only
 * while the match is in its MatchInfo state. Init passes the shared game mode and each team into a
 * serializable TeamInfo block. Each block sets the team banner, an optional mode text and, in
 * Versus games, a rank emblem. OnEnter, called by the match state flow, decides visibility through
 * SetActive, and the other state callbacks do nothing. All game data comes from the Match.Instance
 * managers, read on each access.
 */
using UnityEngine;

public class MatchGameStartUI : UIBase, Match.IGameStateUI
{
    [System.Serializable]
    public struct TeamInfo
    {
        public Unit.TeamInfoUI unit_teamInfo;
        public UILabel label_ModeInfo;
        public UISprite sprite_VersusRank;
        public UISprite sprite_VersusRank_S;

        /// <summary>
        /// Read through Match.Instance on every access, so Apply works only once the match managers
        /// exist.
        /// </summary>
        private Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }
        private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

        public void Apply(Match.GameMode gameMode, Match.Team team)
        {
            // TEAM
            if (unit_teamInfo != null)
            {
                unit_teamInfo.Apply(team.teamInfo);
                unit_teamInfo.SetTeamSubColorFromTeamID(team.teamInfo.teamID, 0.4f);
            }

            // MODEINFO
            if(label_ModeInfo != null)
            {
                // Hidden first so the label stays off when there is no mode info or the game is
                // all-star. The bool passed to GetValueString is true for the away team.
                UIUtil.SetActive(label_ModeInfo, false);
                if(dataMgr.gameModeInfo != null && false == gameMgr.isAllStar   )
                {
                    var awayInfo = team == Match.Instance.gameMgr.awayTeam;
                    UIUtil.SetActive(label_ModeInfo, true);
                    UIUtil.SetLabel(label_ModeInfo, dataMgr.gameModeInfo.GetValueString(awayInfo));
                }
            }
            
            // VERSUS RANK
            if (sprite_VersusRank != null)
            {
                // Shown only when all three hold: Versus mode, a VersusModeInfo in the data
                // manager, and a table row for the team's value. The away team reads awayValue and
                // the home team reads homeValue.
                UIUtil.SetActive(sprite_VersusRank, false);
                if (gameMode == Match.GameMode.Versus)
                {
                    var versusInfo = dataMgr.GetGameModeInfo<VersusModeInfo>();
                    if (versusInfo != null)
                    {
                        var awayInfo = team == Match.Instance.gameMgr.awayTeam;
                        var value = awayInfo ? versusInfo.awayValue : versusInfo.homeValue;
                        var data = VersusUserGroupPointTBL.GetData(versusInfo.modeType, value);
                        if (data != null)
                        {
                            UIUtil.SetActive(sprite_VersusRank, true);
                            Manage.Utility.SetGradeEmblemAtlas(sprite_VersusRank, data.classIcon, UnitEnum.IconSize.IconSize_64);
                            Manage.Utility.SetGradeEmblemAtlas(sprite_VersusRank_S, data.classMark_S, UnitEnum.IconSize.IconSize_64);
                        }
                    }
                }
            }
        }
    }

    // UI COMPONENTS
    [SerializeField] private TeamInfo ui_AwayTeam;
    [SerializeField] private TeamInfo ui_HomeTeam;
    [SerializeField] private UILabel label_StadiumName;

    // INTERFACE
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }

    public override void Init()
    {
        base.Init();
        // Both blocks get the same game mode; the team passed in decides which away or home value
        // each block reads.
        ui_AwayTeam.Apply(dataMgr.gameMode, gameMgr.awayTeam);
        ui_HomeTeam.Apply(dataMgr.gameMode, gameMgr.homeTeam);

        // 경기장
        if(label_StadiumName != null)
        {
            // The label is left unchanged when no stadium data is found for the set's stadium ID.
            var stadium = Manage.Utility.GetStadiumData(dataMgr.setInfo.stadiumID);
            if(stadium != null)
            {
                UIUtil.SetLabel(label_StadiumName, stadium.name);
            }
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void OnEnter(Match.StateType state) { SetActive(state); }
    public void OnUpdate(Match.StateType state) { }
    public void OnExit(Match.StateType state) { }

    public void SetActive(Match.StateType state)
    {
        // Every state other than MatchInfo hides the screen.
        var active = false;
        switch(state)
        {
            case Match.StateType.MatchInfo:
                active = true;

                // 연전은 건너띄기
                if (gameMgr.isTurnVersus && dataMgr.isContinuGame)
                    active = false;

                // 홈런더비는 연출이 별도로 있기에 건너띄기
                if (gameMgr.isHomerun)
                    active = false;

                break;
        }

        SetActive(active);
    }
}
