/*
 * Drives the friendly-match lobby sub-scene. Enter binds the lobby UI's callbacks to the handlers
 * here, then builds the UI and the bottom bar. Each handler plays a UI sound and turns the
 * player's choice (roster, starting pitcher, stadium, mode or start) into an exercise packet
 * through sceneProtocol, reading and sometimes writing the shared VersusManager match settings.
 * Refresh only redraws the UI from that shared data. Leaving goes through OnBack, which sends an
 * exit request, or through outPlayer, whose notice box ends in AppScene.Back.
 */
using UnityEngine;
using Match;
using Msg;
using System;

public class FriendShipMatchMain : VersusSubScene
{
    private FriendShipMatchMainUI ui;

    public FriendShipMatchMain(VersusScene root)
        : base(root, VersusSubScene.Type.FriendShipMain)
    {
    }

    //-------------------------------------------------------------------
    //State interface
    //-------------------------------------------------------------------
    public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)sceneType);

        ui = sceneUI.ActiveFriendMainUI();
        // The callbacks must be assigned before ui.Apply runs, because Apply copies the current
        // onRoasterChange value into the bottom panel; a delegate assigned later would not reach
        // that panel.
        ui.onRoasterChange = OnClickRosterChange;
        ui.onMatchStart = OnMatchStart;
        ui.onSpChange = OnClickSpChange;
        ui.onGroundChange = OnGroundChange;
        ui.onModeChange = OnModeChange;

        ui.Apply();
        MainBottomUI.Active(MainBottomUI.Type.Default,
                Manage.Utility.GetString(TextID.VERSUS_912201_FriendShipMatch), null, -1);
    }

    public override void Exit()
    {
        sceneUI.InactiveFriendMainUI();
        // Once ui is cleared here, Refresh must only be called between Enter and Exit.
        ui = null;
        base.Exit();
    }

    public override bool OnBack()
    {
        // Returning true marks the back press as handled; the scene itself stays put and only the
        // exit request goes out.
        sceneProtocol.OnSend_R_EXERCISE_PLAYER_EXIT();
        AppSound.PlayUISound(UIEffectSound.Cancel);

        return true;
    }

    public void Refresh()
    {
        ui.Refresh();
    }

    public void outPlayer()
    {
        // The box's callback, OnMsg, ignores which button was pressed and always leaves the scene.
        MessageBoxUI.Open(MsgType.Ok, OnMsg, NotiType.Notification,
            0, TextID.VERSUS_912217_FRIEND_OUT_NOTIFICATE,
            0, 0);
    }
    public void OnMsg(MsgID id)
    {
        OnExit();
    }
    public void OnExit()
    {
        AppScene.Back();
    }
    //-------------------------------------------------------------------
    //FriendShipMainUI function
    //-------------------------------------------------------------------
    private void OnClickRosterChange()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        MessageBoxUI.Open( MsgType.OkCancel, OnApplyPlayRoster, NotiType.Question ,
             TextID.Versus_911150_RosterChange_Title, TextID.Versus_911151_RosterChange_Message,
            0, 0  );

    }

    private void OnClickSpChange(int starter)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (Singleton<VersusManager>.Inst.vsFriendly.vsMatchInfo.awayTeam.isPlayTeam)
        {
            sceneProtocol.OnSend_N_EXERCISE_PLAYER_INFO((byte)Singleton<VersusManager>.Inst.vsFriendly.playRoster, starter);
        }
        else
        {
            sceneProtocol.OnSend_N_EXERCISE_PLAYER_INFO((byte)Singleton<VersusManager>.Inst.vsFriendly.playRoster, starter);
        }
    }

    /// <summary>
    /// Runs when the roster-change question box closes, and any answer other than Ok changes
    /// nothing. The player's side is the away team when its isPlayTeam flag is set and the home
    /// team otherwise. The new roster number is derived from that side's current roster, then the
    /// player info is resent with that side's starter.
    /// </summary>
    private void OnApplyPlayRoster(MsgID id)
    {

        if (id == MsgID.Ok)
        {

            VersusInfo vsInfo = Singleton<VersusManager>.Inst.vsCurrent;
            Versus.MatchInfo info = Singleton<VersusManager>.Inst.vsCurrent.vsMatchInfo;

            if (info.awayTeam.isPlayTeam)
            {
                vsInfo.setInfo.btRosterNum = (byte)Manage.Utility.GetChangeRoster(info.awayTeam.roster);

                sceneProtocol.OnSend_N_EXERCISE_PLAYER_INFO((byte)vsInfo.playRoster, vsInfo.vsMatchInfo.awayTeam.starter);
            }
            else
            {
                vsInfo.setInfo.btRosterNum = (byte)Manage.Utility.GetChangeRoster(info.homeTeam.roster);

                sceneProtocol.OnSend_N_EXERCISE_PLAYER_INFO((byte)vsInfo.playRoster, vsInfo.vsMatchInfo.homeTeam.starter);
            }

        }
    }
    private void OnGroundChange(int index)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // The chosen stadium is stored locally before the request goes out, and the other match
        // settings are resent from setInfo.
        Singleton<VersusManager>.Inst.vsFriendly.setInfo.nStadiumID = index;
        sceneProtocol.OnSend_N_EXERCISE_MATCH_INFO(
            index,
            Singleton<VersusManager>.Inst.vsFriendly.setInfo.btVersusType,
            Singleton<VersusManager>.Inst.vsFriendly.setInfo.btActionType,
            Singleton<VersusManager>.Inst.vsFriendly.setInfo.btMatchInning );
    }

    private void OnModeChange( int inning, int rule, int playtype)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        sceneProtocol.OnSend_N_EXERCISE_MATCH_INFO(
            Singleton<VersusManager>.Inst.vsFriendly.setInfo.stadiumID,
            (byte)playtype,
            (byte)rule,
            (byte)inning);

    }

    /// <summary>
    /// The host starts the match directly, while a guest only reports ready with the value 1.
    /// </summary>
    private void OnMatchStart(bool IsHost)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (IsHost)
            sceneProtocol.OnSend_N_EXERCISE_START();
        else
            sceneProtocol.OnSend_N_EXERCISE_READY(1);
    }
}
