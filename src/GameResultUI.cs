/*
 * Builds the end-of-game screen. Apply gives each side's TeamScore panel its team, score and loss
 * flag, fills the stadium name, and shows the win, lose or draw sprite that matches JudgeWinner,
 * which judges from the side marked as the user's team. Each TeamScore looks up mode text and, in
 * Versus mode, a rank emblem for its side, then greys itself out if it lost. As a state UI it is
 * active only on GameEnd while gameMgr.isHomerun is false, and it refreshes on entering that
 * state.
 */
using UnityEngine;
using System;
using Match;
using Unit;

public class GameResultUI : UIBase, Match.IGameStateUI
{
    [Serializable]
    public class TeamScore
    {
        public TeamInfoUI unit_TeamInfo;
        public UILabel label_ModeInfo;
        public UISprite sprite_VersusRank;
        public UISprite sprite_VersusRank_S;
        public UILabel label_Score;

        private DataManager dataMgr { get { return Match.Instance.dataMgr; } }
        private GameMode gameMode { get { return Match.Instance.gameMode; } }

        public void Apply(Team team, int score, bool bLose)
        {
            if (unit_TeamInfo != null)
            {
                unit_TeamInfo.Apply(team.teamInfo);
                unit_TeamInfo.SetTeamSubColorFromTeamID(team.teamInfo.teamID, 0.4f);
            }
            if (label_ModeInfo != null)
            {
                // Hidden first so that the label stays off when there is no mode info.
                UIUtil.SetActive(label_ModeInfo, false);
                if (dataMgr.gameModeInfo != null)
                {
                    UIUtil.SetActive(label_ModeInfo, true);
                    // GetValueString receives true for the away side, so the same mode info yields
                    // each side's own text.
                    UIUtil.SetLabel(label_ModeInfo, dataMgr.gameModeInfo.GetValueString(team == Match.Instance.gameMgr.awayTeam));
                }
            }
            if (sprite_VersusRank != null)
            {
                UIUtil.SetActive(sprite_VersusRank, false);
                switch(gameMode)
                {
                    case GameMode.Versus:
                        {
                            VersusModeInfo modeInfo = dataMgr.GetGameModeInfo<VersusModeInfo>();
                            if (modeInfo != null)
                            {
                                // The side is found by reference equality with the manager's away
                                // team. That side's value, together with the mode type, keys the
                                // rank table lookup.
                                bool isAway = (Match.Instance.gameMgr.awayTeam == team);
                                int value = isAway ? modeInfo.awayValue : modeInfo.homeValue;
                                var vspointdata = VersusUserGroupPointTBL.GetData(modeInfo.modeType, value);
                                if (vspointdata != null)
                                {
                                    UIUtil.SetActive(sprite_VersusRank, true);
                                    Manage.Utility.SetGradeEmblemAtlas(sprite_VersusRank, vspointdata.classIcon, UnitEnum.IconSize.IconSize_64);
                                    Manage.Utility.SetGradeEmblemAtlas(sprite_VersusRank_S, vspointdata.classMark_S, UnitEnum.IconSize.IconSize_64);
                                }
                            }
                        }
                        break;
                }
            }
            if (label_Score != null)
            {
                UIUtil.SetLabel(label_Score, score);
            }
            if (bLose)
            {
                SetLose();
            }
        }

        void SetLose()
        {
            if (unit_TeamInfo != null)
            {
                // Overrides the colours that Apply set through unit_TeamInfo, so SetLose has to
                // run after that Apply.
                Color cSub = (Color)(CustomColor.Color_02);
                cSub.a = 0.4f;
                unit_TeamInfo.SetTeamSubColor(cSub);
                unit_TeamInfo.SetTeamColor(CustomColor.Color_02);
                unit_TeamInfo.SetTeamNameColor(CustomColor.Color_04);

            }
            if (label_Score != null)
            {
                // The score fades to Color_07 at 60% alpha.
                Color color = (Color)CustomColor.Color_07;
                color.a = 0.6f;
                label_Score.color = color;
            }
        }
    }

    [SerializeField] TeamScore awayTeam;
    [SerializeField] TeamScore homeTeam;
    [SerializeField] UILabel label_StadiumName;
    [SerializeField] UISprite sprite_Win;
    [SerializeField] UISprite sprite_Lose;
    [SerializeField] UISprite sprite_Draw;


    DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    GameScore gameScore { get { return gameMgr.gameInfo.gameScore; } }

    public void Apply()
    {
        if (awayTeam != null)
        {
            // A side counts as losing only when its score is strictly lower, so on a tie neither
            // panel is greyed.
            bool bLose = gameScore.awayScore < gameScore.homeScore;
            awayTeam.Apply(gameMgr.awayTeam, gameScore.awayScore, bLose);
        }
        if (homeTeam != null)
        {
            bool bLose = gameScore.homeScore < gameScore.awayScore;
            homeTeam.Apply(gameMgr.homeTeam, gameScore.homeScore, bLose);
        }

        if (label_StadiumName != null)
        {
            StadiumData stadiumData = Manage.Utility.GetStadiumData(dataMgr.setInfo.stadiumID);
            if (stadiumData != null)
            {
                UIUtil.SetLabel(label_StadiumName, stadiumData.name);
            }
        }


        int gameresult = JudgeWinner();  // 1 : win, -1 : lose, 0 : draw

        if (sprite_Win != null)
            UIUtil.SetActive(sprite_Win, gameresult == 1);
        if (sprite_Lose != null)
            UIUtil.SetActive(sprite_Lose, gameresult == -1);
        if (sprite_Draw != null)
            UIUtil.SetActive(sprite_Draw, gameresult == 0);

    }

    /// <summary>
    /// Returns the result for the user's side. For example, with away 3 and home 5 and the user as
    /// home, the result is 1. If neither team has isMyTeam set, or the scores are equal, it stays
    /// 0. If both teams were marked, the home check runs last and decides.
    /// </summary>
    int JudgeWinner()
    {
        int gameresult = 0;

        if (gameMgr.awayTeam.isMyTeam)
        {
            if (gameScore.awayScore < gameScore.homeScore)
                gameresult = -1;
            else if (gameScore.awayScore > gameScore.homeScore)
                gameresult = 1;
        }
        if (gameMgr.homeTeam.isMyTeam)
        {
            if (gameScore.awayScore < gameScore.homeScore)
                gameresult = 1;
            else if (gameScore.awayScore > gameScore.homeScore)
                gameresult = -1;
        }
        return gameresult;
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (!isActive) return;
        Apply();
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        bool value = false;
        switch (state)
        {
            case StateType.GameEnd:
                // Home-run games skip this result screen.
                value = ((gameMgr.isHomerun == false) ? true : false);
                break;
        }
        SetActive(value);
    }
}
