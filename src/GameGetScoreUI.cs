/*
 * Shows both teams' info and scores while the match is in the Score state. OnEnter makes the panel
 * visible only for that state and, when it is visible, fills the away and home entries from the
 * game manager's current score each time the state is entered.
 */
using UnityEngine;

public class GameGetScoreUI : UIBase, Match.IGameStateUI
{
    [System.Serializable]
    public struct TeamScoreInfo
    {
        public Unit.TeamInfoUI unit_TeamInfo;            // 팀 정보
        public UILabel label_Score;
        
        public void Apply(Match.Team team, int score)
        {
            if (unit_TeamInfo != null)
            {
                unit_TeamInfo.Apply(team.teamInfo);
                // Applies the team's sub colour by team ID, with 0.4f passed to the tint call.
                unit_TeamInfo.SetTeamSubColorFromTeamID(team.teamInfo.teamID, 0.4f);
            }

            if (label_Score != null)
            {
                // The score is shown as plain integer text; for example, 3 becomes "3".
                UIUtil.SetLabel(label_Score, score.ToString());
            }
        }
    }

    [SerializeField] private TeamScoreInfo awayTeam;
    [SerializeField] private TeamScoreInfo homeTeam;

    //==========================================
    // 1) 게임 정보 변수 / 내부 함수
    //==========================================
    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    public void Apply()
    {
        awayTeam.Apply(gameMgr.awayTeam, gameMgr.gameInfo.gameScore.awayScore);
        homeTeam.Apply(gameMgr.homeTeam, gameMgr.gameInfo.gameScore.homeScore);
    }

    //==========================================
    // 2) 상태 함수
    //==========================================
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (this.isActive == false)
            return;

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
            case Match.StateType.Score:
                value = true;
                break;
        }
        base.SetActive(value);
    }
}
