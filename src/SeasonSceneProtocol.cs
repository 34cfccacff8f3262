using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles season packets while the season scene is active. The properties below look up singletons
/// and scene parts on each access, so nothing goes stale between scenes.
/// </summary>
public class SeasonSceneProtocol : IProtocol
{
    private SeasonScene scene { get; set; }
    private SeasonSceneUI sceneUI { get { return this.scene.sceneUI; } }
    private SeasonSceneManager sceneMgr { get { return this.scene.sceneMgr; } }
    private DataGlobalProtocol globalProtocol { get { return Singleton<DataGlobalProtocol>.Inst; } }
    private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
    private Match.DataManager matchMgr { get { return this.seasonMgr.matchDataMgr; } }
    private Match.GameResult gameResult { get { return this.seasonMgr.matchDataMgr.gameResult; } }
    private Season.HRDerbyManager hrDerbyMgr { get { return this.seasonMgr.hrDerbyMgr; } }
    private ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }
    private UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    /// <summary>
    /// Returns false and does not register for receives if the scene is not a SeasonScene. On
    /// success, all packets go to OnRecvMessage until Destroy.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        this.scene = obj as SeasonScene;
        if (null == this.scene) { Debug.LogError("[PROTOCOL] season scene object failed!"); return false; }
        this.netMgr.CallBackRecv(OnRecvMessage);
        return true;
    }

    public void Destroy()
    {
        this.scene = null;
        // Sends receives back to the global handler; the scene is cleared first, so any late
        // callback that uses scene will fail.
        this.netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }

    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_SEASON_INFO: this.OnRecv_A_SEASON_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_LIST: this.OnRecv_A_SEASON_LIST(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_START: this.OnRecv_A_SEASON_START(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_ROUND: this.OnRecv_A_SEASON_ROUND(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_RECORD_I: this.OnRecv_A_SEASON_RECORD_I(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_RECORD_AI: this.OnRecv_A_SEASON_RECORD_AI(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_CONDITION: this.OnRecv_A_SEASON_CONDITION(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_STAMINA: this.OnRecv_A_SEASON_STAMINA(reader);
                break;
            case PROTOCOL_TYPE.A_TEAMCARD_RECHARTER: this.OnRecv_A_TEAMCARD_RECHARTER(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_MATCHSTART: this.OnRecv_A_SEASON_MATCHSTART(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_ONGAME_LOAD: this.OnRecv_A_SEASON_ONGAME_LOAD(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_MATCHEND: this.OnRecv_A_SEASON_MATCHEND(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_BREAKTIME: this.OnRecv_A_SEASON_BREAKTIME(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_REWARD: this.OnRecv_A_SEASON_REWARD(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_INFO: this.OnRecv_A_SEASON_POSTSEASON_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_SIMULATION: this.OnRecv_A_SEASON_POSTSEASON_SIMULATION(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHSTART: this.OnRecv_A_SEASON_POSTSEASON_MATCHSTART(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHEND: this.OnRecv_A_SEASON_POSTSEASON_MATCHEND(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_REWARD: this.OnRecv_A_SEASON_POSTSEASON_REWARD(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_END: this.OnRecv_A_SEASON_END(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_EXIT: this.OnRecv_A_SEASON_EXIT(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_HRDERBY_INFO: this.OnRecv_A_SEASON_HRDERBY_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_HRDERBY_START: this.OnRecv_A_SEASON_HRDERBY_START(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHSTART: this.OnRecv_A_SEASON_HRDERBY_MATCHSTART(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_HRDERBY_LOAD: this.OnRecv_A_SEASON_HRDERBY_LOAD(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHEND: this.OnRecv_A_SEASON_HRDERBY_MATCHEND(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_HRDERBY_END: this.OnRecv_A_SEASON_HRDERBY_END(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_ALLSTAR_START: this.OnRecv_A_SEASON_ALLSTAR_START(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_ALLSTAR_END: this.OnRecv_A_SEASON_ALLSTAR_END(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_MISSION_LIST: this.OnRecv_A_SEASON_MISSION_LIST(reader);
                break;
            // Packet types not listed here are passed to the global handler, so shared packets
            // still work in this scene.
            default: GlobalProtocol.OnRecvMessage(pType, reader);
                break;
        }
    }

    // 시즌 정보 / 2016-04-07
    public void OnSend_R_SEASON_INFO()
    {
        Net.GProtocol.OnSend_R_SEASON_INFO();
    }

    private void OnRecv_A_SEASON_INFO(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_SEASON_INFO(reader);

        switch (result.server)
        {
            case Net.AckCode.OK:
            case Net.AckCode.SEASON_ONGAME_WAIT:
                switch (result.client)
                {
                    case ClientResultCode.Ok:
                        this.sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true);
                        break;

                    // FindSlot means there is no season to load yet, so the season list is
                    // requested, which leads to the creation screen.
                    case ClientResultCode.FindSlot: OnSend_R_SEASON_LIST();
                        break;

                    // InfoError ends the season on the server, and the A_SEASON_END reply then
                    // offers a new one.
                    case ClientResultCode.InfoError: OnSend_R_SEASON_END();
                        break;
                }
                break;
        }
    }

    // 시즌 인포 리스트 / 2016-04-07
    public void OnSend_R_SEASON_LIST()
    {
        Net.GProtocol.OnSend_R_SEASON_LIST();
    }

    private void OnRecv_A_SEASON_LIST(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_SEASON_LIST(reader);

        if (result.isOK)
        {
            this.sceneMgr.ChangeState(SeasonSubScene.Type.SeasonCreate, true);
        }
        else
        {
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_LIST error({0})", result.ToString());
        }
    }

    // 시즌 시작 / 2016-04-07
    public void OnSend_R_SEASON_START(SeasonSetInfo setInfo)
    {
        Net.GProtocol.OnSend_R_SEASON_START(setInfo);
    }

    private void OnRecv_A_SEASON_START(PacketRead reader)
    {
        if (Net.GProtocol.OnRecv_A_SEASON_START(reader).server == Net.AckCode.OK)
        {
            this.sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true);

            // The state changes before the exchange reset; the order is the same on every success
            // path.
            this.userBase.InitPrevExchange();
        }
    }

    // 시즌 라운드 진행 / 2016-04-07
    public void OnSend_R_SEASON_ROUND()
    {
        Net.GProtocol.OnSend_R_SEASON_ROUND();
    }

    private void OnRecv_A_SEASON_ROUND(PacketRead reader)
    {
        bool isOpenUserTeamOpposeUI = false;
        var result = Net.GProtocol.OnRecv_A_SEASON_ROUND(reader, out isOpenUserTeamOpposeUI);

        if (result.server == Net.AckCode.OK)
        {
            // The schedule UI is refreshed only when the reply sets the flag and the main screen
            // is the current sub-scene; otherwise the reply changes nothing on screen.
            var scene = this.sceneMgr.currentObject as SeasonMainScene;
            if (null != scene)
            {
                if (isOpenUserTeamOpposeUI)
                {
                    scene.RefreshMatchSchduleUI();
                }
            }
        }
    }

    // D-1. 시즌 시작되고 누군가(유저 또는 AI팀) 포스트시즌에 입성할 경우 (포스트시즌에 들어갈 경우)
    public void OnSend_R_SEASON_RECORD_I()
    {
        Net.GProtocol.OnSend_R_SEASON_RECORD_I();
    }

    private void OnRecv_A_SEASON_RECORD_I(PacketRead reader)
    {
        if (Net.GProtocol.OnRecv_A_SEASON_RECORD_I(reader).server == Net.AckCode.OK)
            this.sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true);
    }

    // D-2. AI팀이 포스트시즌 진행할 경우, 유저가 서버로부터 받게될 다시보기 – Post-Season
    public void OnSend_R_SEASON_RECORD_AI()
    {
        Net.GProtocol.OnSend_R_SEASON_RECORD_AI();
    }

    private void OnRecv_A_SEASON_RECORD_AI(PacketRead reader)
    {
        bool bMatchEnd = false;
        if (Net.GProtocol.OnRecv_A_SEASON_RECORD_AI(reader, out bMatchEnd).server == Net.AckCode.OK)
        {
            // The replay ends in a reload only when the server marks the match as over; otherwise
            // the client keeps waiting for more records.
            if (bMatchEnd)
                this.sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true);
        }
    }

    // 시즌 경기 선수 조건슬롯 사용 / 2015-06-03
    public void OnSend_R_SEASON_CONDITION(int itemID, List<int> uniqueIDs)
    {
        Net.GProtocol.OnSend_R_SEASON_CONDITION(itemID, uniqueIDs);
    }

    private void OnRecv_A_SEASON_CONDITION(PacketRead reader)
    {
        var usedInfo = new Net.UsedItemInfo();
        var result = Net.GProtocol.OnRecv_A_SEASON_CONDITION(reader, ref usedInfo);

        switch (result.server)
        {
            case Net.AckCode.OK:
                // A positive itemID means an item was used, so the exchange baseline is reset;
                // zero or less leaves it as it is.
                if (0 < usedInfo.itemID)
                    this.userBase.InitPrevExchange();

                // The lineup view is refreshed only if it is open, then shows the updated
                // condition of the user team.
                var uiLineUp = SeasonLineupViewBoxUI.Refresh();
                if (uiLineUp != null)
                {
                    uiLineUp.ApplyPlayers(this.seasonMgr.matchDataMgr.userTeamInfo, this.seasonMgr.userTeam);
                }

                MessageUI.Active(911195, 1.0f, true, false, null);
                break;

            // UNIQUE_INFO and NOT_THREE each get their own alert text, separate from the stamina
            // handler's.
            case Net.AckCode.UNIQUE_INFO:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911197);
                break;

            case Net.AckCode.NOT_THREE:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911198);
                break;

            default:
                Debug.LogError(string.Format("#Network : OnRecv_A_SEASON_CONDITION Error {0}", result.ToString()));
                break;
        }
    }

    // 시즌 경기 선수 스테미너 슬롯 사용 / 2015-06-03
    public void OnSend_R_SEASON_STAMINA(int itemID, List<int> uniqueIDs)
    {
        Net.GProtocol.OnSend_R_SEASON_STAMINA(itemID, uniqueIDs);
    }

    private void OnRecv_A_SEASON_STAMINA(PacketRead reader)
    {
        var usedInfo = new Net.UsedItemInfo();
        var result = Net.GProtocol.OnRecv_A_SEASON_STAMINA(reader, ref usedInfo);

        switch (result.server)
        {
            case Net.AckCode.OK:
                if (0 < usedInfo.itemID)
                    this.userBase.InitPrevExchange();

                // Same flow as the condition handler, but with stamina message IDs.
                var uiLineUp = SeasonLineupViewBoxUI.Refresh();
                if (uiLineUp != null)
                {
                    uiLineUp.ApplyPlayers(this.seasonMgr.matchDataMgr.userTeamInfo, this.seasonMgr.userTeam);
                }

                MessageUI.Active(911196, 1.0f, true, false, null);
                break;

            case Net.AckCode.UNIQUE_INFO:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911199);
                break;

            case Net.AckCode.NOT_THREE:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911200);
                break;

            default:
                Debug.LogError(string.Format("#Network : OnRecv_A_SEASON_STAMINA Error {0}", result.ToString()));
                break;
        }
    }

    // 팀카드별 에이징 선수 재계약 / 2016-01-22
    public void OnSend_R_TEAMCARD_RECHARTER(List<int> uIDs)
    {
        Net.GProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
    }

    private void OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader)
    {
        Net.RecharterResultInfo resultInfo = null;
        // The recharter reply is parsed through DataGlobalProtocol, not Net.GProtocol like the
        // other replies.
        var result = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_RECHARTER(reader, ref resultInfo);

        if (result.isOK)
        {
            MainTopUI.RefreshMyMoney();
            MessageUI.Active(912054, 1.5f);
        }
        else
        {
            // Format string 925253 gets the result object through its ToString.
            var fmt = Manage.Utility.GetString(925253);
            MessageUI.Active(string.Format(fmt, result), 1.5f);
        }
    }


    // 시즌 라운드 경기시작 / 2016-04-07
    public void OnSend_R_SEASON_MATCHSTART(int homeTeam, int awayTeam, int playRoster, Match.PlayType playType, Match.PlayStyle playStyle, int passInning, int uItemID)
    {
        Net.GProtocol.OnSend_R_SEASON_MATCHSTART(homeTeam, awayTeam, playRoster, playType, playStyle, passInning, uItemID);
    }

    private void OnRecv_A_SEASON_MATCHSTART(PacketRead reader)
    {
        int passInning = 0;
        var result = Net.GProtocol.OnRecv_A_SEASON_MATCHSTART(reader, ref passInning);

        // A failed client-side parse is checked before the server code: the message shows for 5
        // seconds, the assert fires and the server code is never looked at.
        if (false == result.isClientOK)
        {
            MessageUI.Active(911211, 5.0f, true, true, null, false);
            App.Utility.Assert(false);
            return;
        }

        switch (result.server)
        {
            case Net.AckCode.OK:
                // Reset to zero once the server accepts the start, so a match lost after this
                // point does not count toward the tutorial failure count.
                GameSetting.UpdateSetting(SettingType.FailTutorialCount, 0);    // 경기 시작하면 경기를 실패하더라도 처리해주지 않음
                this.scene.OnMatchStart();
                this.userBase.InitPrevExchange();
                break;

            case Net.AckCode.REROSTER:
                {
                    // 선수 재계약 UI로 연결 UI에서 확인 후 처리
                    int secondsLeft = 0;
                    List<PlayerBase> agingPlayers = null;
                    // The 5 passed with the play roster is forwarded as is; agingPlayers and
                    // secondsLeft are both out values filled by this call, and the branches below
                    // read them.
                    Manage.Utility.GetRecharterPlayerList(this.seasonMgr.playRoster, 5, out agingPlayers, out secondsLeft);

                    // A positive secondsLeft takes this branch and skips the recharter box set up
                    // below, so only a message is shown; the aging list is used only when
                    // secondsLeft is zero or less.
                    if (0 < secondsLeft)
                    {
                        /// 시간이 지나 갱신을 하지 못했음.
                        MessageUI.Active(912032, 3.0f, true, true);
                    }
                    else if (0 < agingPlayers.Count)
                    {
                        // 재계약 요청을 하지 않아도 UI을 띄우도록 함
                        var uiRecharter = PlayerRecharterBoxUI.Open(agingPlayers);
                        if (null != uiRecharter)
                        {
                            // Confirming the box sends the recharter through the scene; clearing
                            // onRecharterCancel means closing it sends nothing.
                            uiRecharter.onRecharterOK = this.scene.OnSendPlayerRecharter;
                            uiRecharter.onRecharterCancel = null;
                        }
                    }
                }
                break;

            case Net.AckCode.PLAY_ALREADY:
                //시즌을 종료하고 나갔다가 다시 들어온 경우 이미 종료 처리가 되므로 다시 시작해야 함
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911173);
                break;

            default:
                Debug.LogWarning(string.Format("Season : Season Start Game Error {0}", result.server));
                break;
        }
    }

    // 시즌 라운드 경기 준비 / 2016-04-07
    public void OnSend_R_SEASON_ONGAME_LOAD()
    {
        Net.GProtocol.OnSend_R_SEASON_ONGAME_LOAD();
    }

    private void OnRecv_A_SEASON_ONGAME_LOAD(PacketRead reader)
    {
        var gameLoader = new Match.GameLoader();
        var result = Net.GProtocol.OnRecv_A_SEASON_ONGAME_LOAD(reader, ref gameLoader);

        if (Net.AckCode.OK == result.server)
        {
            this.userBase.InitPrevExchange();

            // With SeasonMatchResult the match already has a result on the server, so the client
            // goes to MatchFinish and does not restart the match.
            if (result.client == ClientResultCode.SeasonMatchResult)
            {
                this.sceneMgr.ChangeState(SeasonSubScene.Type.MatchFinish, true);
                return;
            }
            this.scene.OnMatchStart();
        }
    }

    // 시즌 경기 진행 결과 요청
    public void OnSend_R_SEASON_MATCHEND()
    {
        Net.GProtocol.OnSend_R_SEASON_MATCHEND();
    }

    private void OnRecv_A_SEASON_MATCHEND(PacketRead reader)
    {
        var matchResult = new Net.SeasonMatchResult();
        var result = Net.GProtocol.OnRecv_A_SEASON_MATCHEND(reader, ref matchResult);

        if (Net.AckCode.OK == result.server)
        {
            // rewardInfo may be null when the match gives nothing. For a PlayerPiece reward,
            // itemCount is used as the player table ID, so InitPrevExchange runs only when that ID
            // resolves to a player.
            if (null != matchResult.rewardInfo)
            {
                ItemUnit item = matchResult.rewardInfo.pickItem;
                var itemData = Manage.Utility.GetItemData(item.itemID);
                if (null != itemData && itemData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerPiece)
                {
                    var player = PlayerTBL.GetData(item.itemCount);
                    if (null != player)
                    {
                        this.userBase.InitPrevExchange();
                    }
                }

            }

            //결과 보상 처리
            this.sceneMgr.ChangeState(SeasonSubScene.Type.MatchResult, true);
        }
    }

    // 시즌 휴식 요청
    public void OnSend_R_SEASON_BREAKTIME()
    {
        Net.GProtocol.OnSend_R_SEASON_BREAKTIME();
    }

    private void OnRecv_A_SEASON_BREAKTIME(PacketRead reader)
    {
        if (Net.GProtocol.OnRecv_A_SEASON_BREAKTIME(reader).server == Net.AckCode.OK)
        {
            this.sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true);
            this.scene.OnNextRound(true);
        }
    }

    // A-X. 평균시간 갱신을 위해 진행한 시간을 넘겨준다.
    public void OnSend_N_SEASON_MATCHEND(int league)
    {
        Net.GProtocol.OnSend_N_SEASON_MATCHEND(league);
    }

    // 시즌의 최종 보상 내역 / 2016-07-20
    public void OnSend_R_SEASON_REWARD()
    {
        Net.GProtocol.OnSend_R_SEASON_REWARD();
    }

    private void OnRecv_A_SEASON_REWARD(PacketRead reader)
    {
        if (Net.GProtocol.OnRecv_A_SEASON_REWARD(reader).server == Net.AckCode.OK)
            this.sceneMgr.ChangeState(SeasonSubScene.Type.SeasonResult, true);
    }

    // 포스트시즌 전적(포시전)의 대전 일시 정보 / 2016-02-24
    public void OnSend_R_SEASON_POSTSEASON_INFO()
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_INFO();
    }

    private void OnRecv_A_SEASON_POSTSEASON_INFO(PacketRead reader)
    {
        if (Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_INFO(reader).server == Net.AckCode.OK)
        {
            // False is passed here and true after breaktime and simulation; the flag goes to
            // OnNextRound unchanged.
            this.scene.OnNextRound(false);
        }
    }

    // 포스트시즌 라운드 진행 / 2016-02-24
    public void OnSend_R_SEASON_POSTSEASON_SIMULATION(SeasonSeries seriesType, int sendStartRoundIndex)
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_SIMULATION(seriesType, sendStartRoundIndex);
    }

    private void OnRecv_A_SEASON_POSTSEASON_SIMULATION(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_SIMULATION(reader);
        
        // 모의진행에 대한 결과를 받고 가져오도록 함
        if (result.server == Net.AckCode.OK)
            this.scene.OnNextRound(true);
    }

    // 포스트시즌 경기시작 / 2016-04-07
    public void OnSend_R_SEASON_POSTSEASON_MATCHSTART(int homeTeam, int awayTeam, int playRoster, Match.PlayType playType, Match.PlayStyle playStyle, int passInning, int uItemID)
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_MATCHSTART(homeTeam, awayTeam, playRoster, playType, playStyle, passInning, uItemID);
    }

    private void OnRecv_A_SEASON_POSTSEASON_MATCHSTART(PacketRead reader)
    {
        int passInning = 0;
        var result = Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_MATCHSTART(reader, ref passInning);

        if (false == result.isClientOK)
        {
            MessageUI.Active(911211, 5.0f, true, true, null, false);
            App.Utility.Assert(false);
            return;
        }

        switch (result.server)
        {
            case Net.AckCode.OK:
                this.scene.OnMatchStart();
                this.userBase.InitPrevExchange();
                break;

            case Net.AckCode.PLAY_ALREADY:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911173);
                break;

            default:
                Debug.LogError(string.Format("#Network : Post-Season Start Game Error {0}", result.server));
                break;
        }
    }

    // 포스트시즌 라운드 경기의 경기 진행 결과 요청 / 2016-02-24
    public void OnSend_R_SEASON_POSTSEASON_MATCHEND()
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_MATCHEND();
    }

    private void OnRecv_A_SEASON_POSTSEASON_MATCHEND(PacketRead reader)
    {
        var matchResult = new Net.SeasonMatchResult();
        var result = Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_MATCHEND(reader, ref matchResult);

        if (Net.AckCode.OK == result.server)
        {
            //결과 보상 처리
            this.sceneMgr.ChangeState(SeasonSubScene.Type.MatchResult, true);

            if (null != matchResult.rewardInfo)
            {
                ItemUnit item = matchResult.rewardInfo.pickItem;
                var itemData = Manage.Utility.GetItemData(item.itemID);
                if (null != itemData && itemData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerPiece)
                {
                    var player = PlayerTBL.GetData(item.itemCount);
                    if (null != player)
                    {
                        this.userBase.InitPrevExchange();
                    }
                }

            }
        }
    }

    // 포스트시즌 라운드 경기 결과 보상 요청 / 2016-02-24
    public void OnSend_R_SEASON_POSTSEASON_REWARD()
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_REWARD();
    }

    private void OnRecv_A_SEASON_POSTSEASON_REWARD(PacketRead reader)
    {
        if (Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_REWARD(reader).server == Net.AckCode.OK)
            this.sceneMgr.ChangeState(SeasonSubScene.Type.SeasonResult, true);
    }

    // 시즌 종료 요청
    public void OnSend_R_SEASON_END()
    {
        Net.GProtocol.OnSend_R_SEASON_END();
    }

    private void OnRecv_A_SEASON_END(PacketRead reader)
    {
        int result = 0;
        if (Net.GProtocol.OnRecv_A_SEASON_END(reader, out result).server == Net.AckCode.OK)
        {
            this.userBase.InitPrevExchange();

            // Only a result code of 8 clears the season manager and resets its status to None; any
            // other code logs and pauses the editor with Debug.Break. The next-season prompt below
            // opens in both cases.
            if (result == 8)
            {
                this.seasonMgr.Cleanup();
                this.seasonMgr.OnStatus(SeasonStatus.None);
            }
            else
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }

            // The OkCancel prompt calls scene.OnNextSeason on confirm, so the scene must still be
            // set when this reply arrives.
            MessageBoxUI.Open(MsgType.OkCancel, this.scene.OnNextSeason, NotiType.Question, 911089, 911090);
        }
    }

    // 시즌 도중 나가기 요청
    public void OnSend_R_SEASON_EXIT()
    {
        Net.GProtocol.OnSend_R_SEASON_EXIT();
    }

    private void OnRecv_A_SEASON_EXIT(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_SEASON_EXIT(reader);

        switch (result.server)
        {
            case Net.AckCode.OK:
                // The message ID is shown for 1.5 seconds while the main menu loads. A failure
                // opens an alert and leaves the scene as it is.
                MessageUI.Active(911143, 1.5f);   // #. 서버와의 연결이 비정상적으로 종료되어 메인화면으로 이동합니다.
                AppScene.Load(SceneType.MainMenuScene, true);
                break;

            default:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 911000, 911144);
                break;
        }
    }

    // 시즌 홈런더비정보 / 2016-08-24
    public void OnSend_R_SEASON_HRDERBY_INFO()
    {
        Net.GProtocol.OnSend_R_SEASON_HRDERBY_INFO();
    }

    private void OnRecv_A_SEASON_HRDERBY_INFO(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_SEASON_HRDERBY_INFO(reader);

        switch (result.server)
        {
            case Net.AckCode.OK:
            case Net.AckCode.SEASON_ONGAME_WAIT:
                switch (result.client)
                {
                    case ClientResultCode.Ok:
                        this.scene.OnHRDerbyOpen();
                        break;

                    case ClientResultCode.ShowResultOrReward:
                        // Unlike the other state changes in this class, this one passes false.
                        this.sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbyFinish, false);
                        break;

                    case ClientResultCode.FindSlot:
                    case ClientResultCode.SeasonMatchResult:
                        this.OnSend_R_SEASON_HRDERBY_START();
                        break;

                    case ClientResultCode.InfoError:
                        MessageUI.Active(911702, 3.0f, true, true);
                        this.sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true);
                        break;
                }
                break;

            default:
                Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_INFO error({0})", result);
                break;
        }
    }

    // 홈런더비 시작 / 2016-08-24
    public void OnSend_R_SEASON_HRDERBY_START()
    {
        Net.GProtocol.OnSend_R_SEASON_HRDERBY_START();
    }

    private void OnRecv_A_SEASON_HRDERBY_START(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_SEASON_HRDERBY_START(reader);

        if (result.isOK)
        {
            this.scene.OnHRDerbyOpen();

            // The exchange baseline is reset only when the derby has a player controlled by the
            // user.
            var player = this.hrDerbyMgr.players.FindUserControlPlayer();
            if (null != player)
            {
                this.userBase.InitPrevExchange();
            }
        }
        else
        {
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_START error({0})", result.ToString());
        }
    }

    // 시즌 홈런더비 출전정보 요청 / 2016-08-25
    public void OnSend_R_SEASON_HRDERBY_MATCHSTART()
    {
        Net.GProtocol.OnSend_R_SEASON_HRDERBY_MATCHSTART();
    }

    private void OnRecv_A_SEASON_HRDERBY_MATCHSTART(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_SEASON_HRDERBY_MATCHSTART(reader);

        if (result.isOK)
        {
            // The round's current players get their homerun counts set again, because data can
            // arrive while the round is running. round is used without a null check.
            var round = this.hrDerbyMgr.GetUserPlayRound();

            // 라운드 진행중 데이터가 들어올 수 있기 떄문에 현재 등록된 선수의 홈런 갱신.
            round.awayPlayer.SetHomerun(round.awayPlayer.simulCount , round.awayPlayer.maxDistance, 0, 0);
            round.homePlayer.SetHomerun(round.homePlayer.simulCount, round.homePlayer.maxDistance, 0, 0);
        }
        else
        {
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_MATCHSTART error({0})", result.ToString());
        }
    }

    // 시즌 홈런더비 게임 시작 로딩 / 2016-08-25
    public void OnSend_R_SEASON_HRDERBY_LOAD()
    {
        Net.GProtocol.OnSend_R_SEASON_HRDERBY_LOAD();
    }

    private void OnRecv_A_SEASON_HRDERBY_LOAD(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_SEASON_HRDERBY_LOAD(reader);

        if (result.isOK)
        {
            this.scene.OnHRDerbyStart();
        }
        else
        {
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_LOAD error({0})", result.ToString());
        }
    }

    // N-23. 홈런 더비 경기간 볼투수시 / 2016-09-01
    public void OnSend_N_SEASON_HRDERBY_THROW(int remainSecond, int concentrate)
    {
        Net.GProtocol.OnSend_N_SEASON_HRDERBY_THROW(remainSecond, concentrate);
    }

    // N-24. 홈런 더비 경기간 타격시/2016-09-04
    public void OnSend_N_SEASON_HRDERBY_HITRESULT(bool isHome, int remainSecond, int concentrate, float distance, int homerunCount)
    {
        Net.GProtocol.OnSend_N_SEASON_HRDERBY_HITRESULT(isHome, remainSecond, concentrate, distance, homerunCount);
    }

    // 홈런 더비 게임 종료 공지
    public void OnSend_R_SEASON_HRDERBY_MATCHEND() 
    {
        Net.GProtocol.OnSend_R_SEASON_HRDERBY_MATCHEND();
    }

    private void OnRecv_A_SEASON_HRDERBY_MATCHEND(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_SEASON_HRDERBY_MATCHEND(reader);

        // Success needs no client action here; only failure is logged.
        if (result.isOK)
        {
        }
        else
        {
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_MATCHEND error({0})", result.ToString());
        }
    }

    // 홈런 더비 종료 - 결과 보상 / 2016-08-25
    public void OnSend_R_SEASON_HRDERBY_END()
    {
        Net.GProtocol.OnSend_R_SEASON_HRDERBY_END();
    }

    private void OnRecv_A_SEASON_HRDERBY_END(PacketRead reader)
    {
        var rewardItems = new List<ItemUnit>();
        var result = Net.GProtocol.OnRecv_A_SEASON_HRDERBY_END(reader, ref rewardItems);

        if (result.isOK)
        {
            this.sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbyResult, true);
        }
        else
        {
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_END error({0})", result.ToString());
        }
    }

    // 올스타 경기시작 요청 / 2016-09-09
    public void OnSend_R_SEASON_ALLSTAR_START(Match.PlayType playType, Match.PlayStyle playStyle, int passInning, int uItemID)
    {
        Net.GProtocol.OnSend_R_SEASON_ALLSTAR_START(playType, playStyle, passInning, uItemID);
    }

    private void OnRecv_A_SEASON_ALLSTAR_START(PacketRead reader)
    {
        int passInning = 0;
        var result = Net.GProtocol.OnRecv_A_SEASON_ALLSTAR_START(reader, ref passInning);

        // Same client-parse guard as the season match start.
        if (false == result.isClientOK)
        {
            MessageUI.Active(911211, 5.0f, true, true, null, false);
            App.Utility.Assert(false);
            return;
        }

        if (result.isOK)
        {
            this.scene.OnMatchStart();
            this.userBase.InitPrevExchange();
        }
        else
        {
            // When the server refuses, the client goes back to the all-star break so the user is
            // not stuck waiting for a match.
            this.scene.OnAllStarBreak();
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_ALLSTAR_START error({0})", result.ToString());
        }
    }

    // 올스타 경기 결과 보상 요청 / 2016-09-09
    public void OnSend_R_SEASON_ALLSTAR_END() 
    {
        Net.GProtocol.OnSend_R_SEASON_ALLSTAR_END();
    }

    private void OnRecv_A_SEASON_ALLSTAR_END(PacketRead reader)
    {
        var matchResult = new Net.SeasonMatchResult();
        var result = Net.GProtocol.OnRecv_A_SEASON_ALLSTAR_END(reader, ref matchResult);

        if (result.isOK)
        {
            if (null != matchResult.rewardInfo)
            {
                ItemUnit item = matchResult.rewardInfo.pickItem;
                var itemData = Manage.Utility.GetItemData(item.itemID);
                if (null != itemData && itemData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerPiece)
                {
                    var player = PlayerTBL.GetData(item.itemCount);
                    if (null != player)
                    {
                        this.userBase.InitPrevExchange();
                    }
                }
            }

            //결과 보상 처리
            this.sceneMgr.ChangeState(SeasonSubScene.Type.MatchResult, true);
        }
    }

    // N-29. 시즌 올스타 경기 스킵 요청 / 2016-09-09
    public void OnSend_N_SEASON_ALLSTAR_SKIP()
    {
        Net.GProtocol.OnSend_N_SEASON_ALLSTAR_SKIP();
    }

    // 시즌 미션 정보 요청 / 2016-11-14
    public void OnSend_R_SEASON_MISSION_LIST()
    {
        // Asking again while mission data is already valid is treated as a rebuild: it logs and
        // pauses the editor, then sends the request anyway.
        if (this.seasonMgr.missionMgr.isValid)
        {
            Debug.LogError("[SEASON] mission manager is rebuild!");
            Debug.Break();
        }

        Net.GProtocol.OnSend_R_SEASON_MISSION_LIST();
    }

    private void OnRecv_A_SEASON_MISSION_LIST(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_SEASON_MISSION_LIST(reader);

        if (result.server == Net.AckCode.OK)
        {
            // 미션 관련 UI 초기화
            var seasonMainScene = this.sceneMgr.currentObject as SeasonMainScene;
            if (null != seasonMainScene)
            {
                seasonMainScene.RefreshSeasonMissionUI();
            }
        }
    }
}
