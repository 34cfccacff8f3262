/*
 * Shows both teams' lineups during a simulated game; each team has a pitcher row with a stamina
 * bar and a list of batter rows. Init sets up the tooltips, then Apply loads the team data and
 * Refresh marks who is active. The defending team's pitcher is marked, and on the attacking team
 * the batter whose index matches the current batting order. On entering a game state the panel
 * shows only in play states and only while the lineup setting is on, and it refreshes only while
 * shown.
 */
using System;
using UnityEngine;

public class GameSimulLineupUI : UIBase, Match.IGameStateUI
{
    [Serializable]
    public class PitcherLineup
    {
        public GameLineupItem item_lineup;
        public UIProgressBar progress_Stamina;

        public void Apply(Match.Player pitcher)
        {
            if (item_lineup != null) item_lineup.Apply(pitcher, pitcher.sPitcherRec);
            // Stamina is set on every Apply, so a pitcher change also updates the bar.
            RefreshStamina(pitcher);
        }

        public void RefreshStamina(Match.Player pitcher)
        {
            if (progress_Stamina != null)
                UIUtil.SetProgressBar(progress_Stamina, pitcher.StaminaRate, true);
        }

        public void SetSelect(bool bSelect)
        {
            item_lineup.SetSelected(bSelect);
        }
    }

    [Serializable]
    public class BatterLineup
    {
        public GameLineupItem item_lineup;
        public TweenPosition tween_Pos;
        
        public void Apply(Match.Player batter)
        {
            if (item_lineup != null) item_lineup.Apply(batter, batter.sBatterRec, true);
            if(tween_Pos != null)
            {
                // Playing the tween back and then disabling it puts the row in its unselected
                // place and holds it there until SetSelect enables the tween again.
                tween_Pos.PlayReverse();
                tween_Pos.enabled = false;
            }
        }

        public void SetSelect(bool bSelect)
        {
            // Re-enables the tween that Apply disabled. Deselecting plays it back only when the
            // selection actually changes; selecting always plays it forward, so a selected row
            // returns to its selected position after Apply.
            if (tween_Pos != null) tween_Pos.enabled = true;
            if (tween_Pos != null && !bSelect && item_lineup.isSelected)
                tween_Pos.PlayReverse();
            if (tween_Pos != null && bSelect)
                tween_Pos.PlayForward();
            item_lineup.SetSelected(bSelect);
        }
    }

    [Serializable]
    public class Team
    {
        public Unit.TeamInfoUI unit_TeamInfo;
        public GameSimulToolTipItem item_ToolTip;
        public PitcherLineup item_Pitcher;
        public BatterLineup[] item_Batters;

        public void Init()
        {
            if (item_ToolTip != null)
                item_ToolTip.Init();
        }

        public void Apply(Match.Team team)
        {
            if (unit_TeamInfo != null)
            {
                unit_TeamInfo.Apply(team.teamInfo);
                // The user name color depends on whether this is the player's own team.
                unit_TeamInfo.SetUserNameColor(team.isMyTeam ? CustomColor.Color_07 : CustomColor.Color_11);
            }
            if(item_ToolTip != null)
            {
                // In all-star games the tooltip is hidden and left unfilled.
                if (Match.Instance.gameMgr.isAllStar)
                    item_ToolTip.SetActive(false);
                else
                {
                    item_ToolTip.SetActive(true);
                    item_ToolTip.Apply(team);
                }                    
            }
            if (item_Pitcher != null) item_Pitcher.Apply(team.pitcher);
            if (item_Batters != null)
            {
                // Only rows that exist in both the UI and the team are filled; for example, nine
                // rows with eight batters leave the ninth row unchanged.
                int count = Mathf.Min(item_Batters.Length, team.batters.Length);
                for (int i = 0; i < count; ++i)
                {
                    if (item_Batters[i] == null || team.batters[i] == null)
                        continue;
                    item_Batters[i].Apply(team.batters[i]);
                }
            }                
        }

        /// <summary>
        /// Reapplies every row before setting the selection, so the rows show both the current data
        /// and the current turn.
        /// </summary>
        public void Refresh(Match.Team team, bool bAttack)
        {
            if (item_Pitcher != null)
            {
                item_Pitcher.Apply(team.pitcher);
                // The pitcher is highlighted while the team is fielding.
                item_Pitcher.SetSelect(!bAttack);
            }
            if (item_Batters != null)
            {
                int count = Mathf.Min(item_Batters.Length, team.batters.Length);
                for (int i = 0; i < count; ++i)
                {
                    if (item_Batters[i] == null || team.batters[i] == null)
                        continue;
                    item_Batters[i].Apply(team.batters[i]);
                    // At most the one attacking row whose batterIdx equals curBattingOrder is
                    // selected, and every batter row on the fielding team is deselected.
                    item_Batters[i].SetSelect((bAttack && (team.batters[i].batterIdx == team.curBattingOrder)));
                }
            }                
        }
    }

    [SerializeField]
    private Team awayTeam;
    [SerializeField]
    private Team homeTeam;


    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }
    public override void Init()
    {
        base.Init();
        if (awayTeam != null) awayTeam.Init();
        if (homeTeam != null) homeTeam.Init();
        // Loads the data and then the selection state, so the panel is complete on first show.
        Apply();
        Refresh();
    }

    public void Apply()
    {
        if (awayTeam != null) awayTeam.Apply(gameMgr.awayTeam);
        if (homeTeam != null) homeTeam.Apply(gameMgr.homeTeam);
    }

    public void Refresh()
    {
        // A side counts as attacking when it is the same object as the manager's attackTeam.
        if (awayTeam != null) awayTeam.Refresh(gameMgr.awayTeam, (gameMgr.awayTeam == gameMgr.attackTeam));
        if (homeTeam != null) homeTeam.Refresh(gameMgr.homeTeam, (gameMgr.homeTeam == gameMgr.attackTeam));

    }

    #region Match.IGameState

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (isActive == false)
            return;
        Refresh();
    }

    public void OnUpdate(Match.StateType state)
    {

    }

    public void OnExit(Match.StateType state)
    {

    }
    #endregion

    #region Match.IGameStateUI
    public void SetActive(Match.StateType state)
    {
        bool bActive = false;
        switch(state)
        {
            case Match.StateType.PitcherAdmission:
            case Match.StateType.BatterAdmission:
            case Match.StateType.PlayerStatusView:
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.Hit:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.TurnEnd:
            case Match.StateType.HomeRun:
            case Match.StateType.Score:
                // In these states the panel shows only while the lineup setting is on; every other
                // state hides it.
                bActive = (GameUISetting.isSimulLineup == true) ? true : false;
                break;
        }
        SetActive(bActive);
    }
    #endregion
}
