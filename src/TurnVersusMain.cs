/// <summary>
/// Runs the main turn-versus sub-scene. On Enter it switches the scene, activates TurnVersusMainUI,
/// hooks the UI's callbacks to the handlers here and fills the UI. On Exit it deactivates the UI
/// and drops the reference to it. The handlers turn UI clicks into confirmation boxes, scene loads
/// or protocol requests, reading the current roster and match list from TurnVersusManager. Refresh
/// lets other code redraw the UI while the sub-scene is entered.
/// </summary>
public class TurnVersusMain : TurnVersusSubScene
{
    private TurnVersusMainUI ui;
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public TurnVersusMain(TurnVersusScene root, bool bRootScene, bool bBackScene) : base(root, Type.Main, bRootScene, bBackScene)
    {
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public override void Enter()
    {
        base.Enter();
        AppScene.Change((int)sceneType);
        ui = sceneUI.ActiveUI(Type.Main) as TurnVersusMainUI;
        // The callbacks must be set before ui.Apply, because UpdateList copies OnPlay, OnInfo and
        // OnPush into each list item as it builds them. If they were set afterwards, the items
        // would keep the old delegate values.
        ui.OnLineupChange = OnClick_ChangeLineUp;
        ui.OnRoasterChange = OnClickRosterChange;
        ui.OnPlay = OnPlay;
        ui.OnInfo = OnInfo;
        ui.OnPush = OnPush;
        ui.OnMatch = OnMatch;
        ui.Apply();
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(915050));
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public override void Exit()
    {
        sceneUI.InActiveUI(Type.Main);
        // Clearing the reference makes Refresh do nothing after Exit.
        ui = null;
        base.Exit();
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void Refresh()
    {
        if (ui != null)
            ui.Apply();
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    void OnClickRosterChange(int roster)
    {
        // The requested roster number is not used; the confirmation's handler asks
        // Manage.Utility.GetChangeRoster which roster to switch to.
        MessageBoxUI.Open(MsgType.OkCancel, OnApplyPlayRoster, NotiType.Question, 911150, 911151);
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    void OnApplyPlayRoster(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            int changeRoster = Manage.Utility.GetChangeRoster(Singleton<TurnVersusManager>.Inst.playRoster);

            // The manager is updated, and the roster label redrawn, only when GetChangeRoster
            // returns a different roster.
            if (changeRoster != Singleton<TurnVersusManager>.Inst.playRoster)
            {
                Singleton<TurnVersusManager>.Inst.ApplyPlayRoster(changeRoster);
                ui.SetRoaster();
            }
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    void OnPlay(TurnVersus.MatchInfo info)
    {
        // Sends 0 as the first argument along with the chosen match's index, where OnMatch sends 1
        // and index 0.
        sceneProtocol.OnSend_R_TURNVERSUS_MATCH_PLAY(0, (byte)Singleton<TurnVersusManager>.Inst.playRoster, info.matchIDx);
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    private void OnInfo(TurnVersus.MatchInfo info)
    {
        TurnVersus.MatchInfoEx matchInfoEX = turnVsMgr.GetMatchInfoEx(info.matchIDx);

        // Without cached details nothing opens on this call; only the detail request is sent.
        if (matchInfoEX == null)       /* 상세정보 요청한다. */
        {
            sceneProtocol.OnSend_R_TURNVERSUS_MATCH_INFO(info.matchIDx);
            return;
        }

        // The user's own record always comes first: the away record leads when the user is the
        // away team, otherwise the home record does. In both cases the team infos are passed away
        // first, then home.
        if (matchInfoEX.awayTeamInfo.isUserTeam == true)          /* 내정보 어웨이인 경우 */
        {
            TurnVersusHistoryBoxUI.Open(matchInfoEX.matchResult.awayTeamRecord,
                                    matchInfoEX.matchResult.homeTeamRecord,
                                    matchInfoEX.matchResult,
                                    matchInfoEX.awayTeamInfo,
                                    matchInfoEX.homeTeamInfo,
                                    matchInfoEX.isMatchEnd);
        }
        else                                        /* 원정팀이 홈인 경우 */
        {
            TurnVersusHistoryBoxUI.Open(matchInfoEX.matchResult.homeTeamRecord,
                                        matchInfoEX.matchResult.awayTeamRecord,
                                        matchInfoEX.matchResult,
                                        matchInfoEX.awayTeamInfo,
                                        matchInfoEX.homeTeamInfo,
                                        matchInfoEX.isMatchEnd);
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void OnClick_ChangeLineUp()
    {
        MessageBoxUI.Open(MsgType.OkCancel, OnChangeLineup, NotiType.Alert, 912097, 912098);
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    private void OnChangeLineup(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            WaitingUI.Active(true);
            // Roster 1 opens the team screen with 1; any other roster value opens it with 2.
            AppScene.Load(SceneType.TeamManageScene, Singleton<TurnVersusManager>.Inst.playRoster == 1 ? 1 : 2);
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void OnMatch()
    {
        // 최대 매칭 리스트 크기에 도달하면, "매칭을 할 수 없습니다." 메시지 박스 띄움 //
        if (TurnVersusDefineTBL.GetData(TurnVersusDefineTBL.Type.Max_MyTurn) <= Singleton<TurnVersusManager>.Inst.matchList.Count)
        {
            // Example: with Max_MyTurn at 5 and five matches already in matchList, this alert
            // shows and no request is sent.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 915043);
            return;
        }

        sceneProtocol.OnSend_R_TURNVERSUS_MATCH_PLAY(1, (byte)Singleton<TurnVersusManager>.Inst.playRoster, 0);
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void OnPush(TurnVersus.MatchInfo info)
    {
        if (info == null) return;
        sceneProtocol.OnSend_R_TURNVERSUS_MATCH_PUSH(info.matchIDx, info.inningState);
        // The push type is flipped locally right after the request, Top to Bottom or Bottom to
        // Top, without waiting for a reply.
        info.pushInningType = info.pushInningType == Match.InningType.Top ? Match.InningType.Bottom : Match.InningType.Top;
    }
}
