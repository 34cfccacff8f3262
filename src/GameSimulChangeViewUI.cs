/*
 * Player change panel shown during ChangePlayer. Apply uses the defense team's change list if it
 * has entries, otherwise the offense team's, and shows only the first change in it: team info, the
 * leaving player and the entering player. The title string and card layout depend on whether that
 * change brings in a pitcher (defense) or a batter (offense).
 */
using UnityEngine;
using System;

using Match;


public class GameSimulChangeViewUI : UIBase, IGameStateUI
{
    #region ########## variables ##########
    [SerializeField]
    UILabel label_Title = null;
    [SerializeField]
    Unit.TeamInfoUI unit_TeamInfo;
    [SerializeField]
    GameSimulCardItem item_OutPlayer;
    [SerializeField]
    GameSimulCardItem item_InPlayer;
    [SerializeField]
    Unit.StringUIs unit_Strings = new Unit.StringUIs(3);

    #region ##### GameMgr ##########################################################################################################################
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    Team defenceTeam { get { return gameMgr.defenseTeam; } }
    Team offenceTeam { get { return gameMgr.attackTeam; } }
    #endregion ##########################################################################################################################
    #endregion ##########################################################################################################################

    #region ########## public ##########
    #region ##### Method ##########################################################################################################################
    public void Apply()
    {
        // Defense changes take priority when both teams have changes; the offense list is shown
        // only when the defense list is null or empty.
        if (defenceTeam.changeList != null && 0 < defenceTeam.changeList.Count)
        {
            ApplyForDefence();
        }
        else if (offenceTeam.changeList != null && 0 < offenceTeam.changeList.Count)
        {
            ApplyForOffence();
        }
    }

    void ApplyForDefence()
    {
        // This repeats the caller's check so the method never indexes an empty list if called on
        // its own.
        if ((defenceTeam.changeList == null) || 0 >= defenceTeam.changeList.Count){ return; }

        // Only the first change entry is shown; later entries in the list are ignored here.
        bool isPitcher = defenceTeam.changeList[0].inPlayer.isPitcher;

        if (label_Title != null)
        {
            int labelText = isPitcher ? 910077 : 910080;
            UIUtil.SetLabel(label_Title, labelText);
        }

        if (unit_TeamInfo != null)
        {
            unit_TeamInfo.Apply(defenceTeam.teamInfo);
            unit_TeamInfo.SetTeamSubColorFromTeamID(defenceTeam.teamInfo.teamID, 0.4f);
        }

        if (item_OutPlayer != null)
        {
            // For a pitcher change, each card gets only its own player. For other changes, each
            // card also gets the opposite player; the out card receives (outPlayer, inPlayer) and
            // the in card receives (inPlayer, outPlayer).
            if (isPitcher)
            {
                item_OutPlayer.Apply(defenceTeam.changeList[0].outPlayer, isPitcher);
            }
            else
            {
                item_OutPlayer.Apply(defenceTeam.changeList[0].outPlayer, defenceTeam.changeList[0].inPlayer, isPitcher);
            }
        }

        if (item_InPlayer != null)
        {
            if (isPitcher)
            {
                item_InPlayer.Apply(defenceTeam.changeList[0].inPlayer, isPitcher);
            }
            else
            {
                item_InPlayer.Apply(defenceTeam.changeList[0].inPlayer, defenceTeam.changeList[0].outPlayer, isPitcher);
            }
        }
    }

    void ApplyForOffence()
    {
        if ((offenceTeam.changeList == null) || 0 >= offenceTeam.changeList.Count) { return; }

        if (label_Title != null)
        {
            // Offense uses 910078 when the entering player is a batter and 910080 otherwise, the
            // same ID as a non-pitcher defense change.
            int labelText = (offenceTeam.changeList[0].inPlayer.isBatter) ? 910078 : 910080;
            UIUtil.SetLabel(label_Title, labelText);
        }

        if (unit_TeamInfo != null)
        {
            unit_TeamInfo.Apply(offenceTeam.teamInfo);
            unit_TeamInfo.SetTeamSubColorFromTeamID(offenceTeam.teamInfo.teamID, 0.4f);
        }

        if (item_OutPlayer != null)
        {
            // Offense changes always use the two-player card form with the pitcher flag false.
            item_OutPlayer.Apply(offenceTeam.changeList[0].outPlayer, offenceTeam.changeList[0].inPlayer, false);
        }

        if (item_InPlayer != null)
        {
            item_InPlayer.Apply(offenceTeam.changeList[0].inPlayer, offenceTeam.changeList[0].outPlayer, false);
        }
    }

    void SetStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 910016);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 910017);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 910081);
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
            // ChangePlayer is the only state that shows this panel, so OnEnter calls Apply only
            // then.
            case StateType.ChangePlayer:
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
