/*
 * Inning change panel shown during ChangeInning. It has a title with the inning number and a
 * half-inning marker, the team info of the team read through offenceTeam, and cards for three of
 * that team's batters taken in order from its current batting order. The offenceTeam property
 * returns the game manager's defenseTeam.
 */
using UnityEngine;
using System;

using Match;


public class GameSimulInningChangeUI : UIBase, IGameStateUI
{
    /// <summary>
    /// Serialized group of title widgets; Apply sets the inning number and which half-inning sprite
    /// shows.
    /// </summary>
    [Serializable]
    public class TitleGroup
    {
        public UILabel label_Inning;
        public UISprite sprite_TopInning;
        public UISprite sprite_BotInning;
        public void Apply(GameScore gameScore)
        {
            if (label_Inning != null)
            {
                // For Bottom, the label shows inning + 1 with the top sprite on, so bottom of 3
                // gives 4. For Top, it shows the inning with the bottom sprite on. Any other type
                // shows the inning with both sprites hidden.
                UIUtil.SetLabel(label_Inning, (gameScore.inningType != InningType.Bottom) ? gameScore.inning : gameScore.inning+1);
            }

            if (sprite_TopInning != null)
            {
                UIUtil.SetActive(sprite_TopInning, (gameScore.inningType == InningType.Bottom));
            }

            if (sprite_BotInning != null)
            {
                UIUtil.SetActive(sprite_BotInning, (gameScore.inningType == InningType.Top));
            }
        }
    }
    #region ########## variables ##########
    [SerializeField]
    TitleGroup titleGroup;
    [SerializeField]
    Unit.TeamInfoUI unit_TeamInfo;
    /// <summary>
    /// Every slot must hold an assigned card, because Apply calls into each element without a null
    /// check.
    /// </summary>
    [SerializeField]
    GameSimulCardItem[] item_NextBatters = new GameSimulCardItem[3];
    [SerializeField]
    Unit.StringUIs unit_Strings = new Unit.StringUIs(1);

    #region ##### GameMgr ##########################################################################################################################
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    GameScore gameScore { get { return gameMgr.gameInfo.gameScore; } }
    Team offenceTeam { get { return gameMgr.defenseTeam; } }
    #endregion ##########################################################################################################################
    #endregion ##########################################################################################################################

    #region ########## public ##########
    #region ##### UIBase ##########################################################################################################################
    public override void Init()
    {
        base.Init();

        // The static title string is set once here rather than on each Apply.
        SetStrings();
    }
    #endregion ##########################################################################################################################

    #region ##### Method ##########################################################################################################################
    public void Apply()
    {
        if (titleGroup != null)
        {
            titleGroup.Apply(gameScore);
        }

        if (unit_TeamInfo != null)
        {
            unit_TeamInfo.Apply(offenceTeam.teamInfo);
            unit_TeamInfo.SetTeamSubColorFromTeamID(offenceTeam.teamInfo.teamID, 0.4f);
        }

        if ((item_NextBatters != null) &&  0< item_NextBatters.Length)
        {
            // Starts at the team's current order index and walks forward, wrapping from index 8 to
            // 0; a start of 7 fills the three cards with batters 7, 8 and 0.
            int nextBattingOder = offenceTeam.curBattingOrder;

            for (int i = 0; i < item_NextBatters.Length; i++)
            {
                item_NextBatters[i].Apply(offenceTeam.batters[nextBattingOder], false);

                nextBattingOder ++;
                // The wrap assumes batters holds indices 0 through 8.
                if (8 < nextBattingOder) { nextBattingOder = 0; }
            }
        }

    }

    void SetStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 910074);
    }
    #endregion ##########################################################################################################################

    #region ##### IGameStateUI ##########################################################################################################################
    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (isActive == false) { return; }

        // detail
        {
            Apply();
        }
    }

    public void OnUpdate(StateType state)
    {
    }
    public void OnExit(StateType state)
    {

    }

    public void SetActive(StateType state)
    {
        bool bActive = false;

        switch (state)
        {
            // ChangeInning is the only state that shows this panel, so OnEnter calls Apply only
            // then.
            case StateType.ChangeInning:
                {
                    bActive = true;
                }
                break;
        }

        SetActive(bActive);
    }
    #endregion ##########################################################################################################################
    #endregion ##########################################################################################################################

}
