/*
 * Shows a persistent wait message during the Wait state, only in network games. Apply names one
 * team and its action, defending or attacking, formats this with the inning and the top or bottom
 * half, and shows it through MessageUI. Leaving Wait closes it with MessageUI.Break.
 */
using UnityEngine;
using Match;

public class GameWaitUI : UIBase, IGameStateUI
{
    GameManager gameMgr { get { return Instance.gameMgr; } }
    GameScore gameScore { get { return gameMgr.gameInfo.gameScore; } }
    Team offenceTeam { get { return gameMgr.attackTeam; } }
    Team defenceTeam { get { return gameMgr.defenseTeam; } }


    public void Apply()
    {
        var team = defenceTeam;
        var bWhat = false;

        // When the user's team is batting, the message names the defending team with the defend
        // text. Otherwise it names the batting team with the attack text.
        if (offenceTeam.isMyTeam)
        {
            team = defenceTeam;
            bWhat = false; //지키기
        }
        else
        {
            team = offenceTeam;
            bWhat = true; //공격하기
        }


        string message = Manage.Utility.GetStringFormat(910330, new object[]{
                        team.teamInfo.teamName,
                        gameScore.inning,
                        Manage.Utility.GetString(gameScore.inningType == InningType.Top ? 910020 : 910021),
                        Manage.Utility.GetString(bWhat == false ? 910073 : 910072) });
        // A float.MaxValue duration keeps the message up until OnExit breaks it.
        MessageUI.Active(message, float.MaxValue);
    }

    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (!isActive) return;
        Apply();
    }

    public void OnUpdate(StateType state)
    {
    }

    public void OnExit(StateType state)
    {
        if (state == StateType.Wait) MessageUI.Break();
    }

    public void SetActive(StateType state)
    {
        bool value = false;
        switch (state)
        {
            case StateType.Wait: value = gameMgr.isNetworkGame; break;
        }
        SetActive(value);
    }
}
