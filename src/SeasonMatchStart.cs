/*
 * Drives the steps between the user asking to start a season match and the match-start request
 * being sent. Apply stores the scene, and sceneProtocol and seasonMgr are read through it, so the
 * other methods must run only after Apply and before Clear. OnCheckPlayerRecharter checks the user
 * team's players. A player that cannot be re-signed blocks the start; players needing re-signing
 * open a box whose OK goes to the scene and whose cancel goes to OnStopPlayerRecharter; otherwise
 * OnStartMatchEx runs. OnStartMatchEx then branches into multi-game simulation, a quick-ticket
 * lookup, and a pennant or postseason start request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Match;

/**
 * @brief Season Match Start
 */
public class SeasonMatchStart
{
    //-------------------------------------------------------------------------------------------------

    //! @brief  Apply
    public void     Apply(SeasonScene scene)
    {
        this.scene = scene;

        seasonMgr.ApplyMatchStart();
    }

    public void     Clear()
    {
        // After this, any member that reads sceneProtocol or seasonMgr would dereference a null
        // scene.
        this.scene = null;
    }


    //-------------------------------------------------------------------------------------------------

    //! @brief  OnCheckPlayerRecharter
    public void     OnCheckPlayerRecharter()
    {
        TeamInfo userTeamInfo = seasonMgr.matchDataMgr.userTeamInfo;
        if (userTeamInfo != null)
        {
            // Status is refreshed first, so the lists below are computed from refreshed player
            // data.
            TeamFactory.RefreshMyTeamPlayerStatus(userTeamInfo);

            int countContractedAway;
            List<PlayerBase> needStatChangePlayerList;

            Manage.Utility.GetRecharterPlayerList(userTeamInfo, 
                    5, 
                    out needStatChangePlayerList, out countContractedAway);

            // A contracted-away count takes priority: the message is shown and nothing else
            // happens, even if other players need re-signing.
            if (0 < countContractedAway)
            {
                MessageUI.Active(912032/*재계약할 수 없는 선수가 포함되어 게임을 시작할 수 없습니다.*/, 
						3.0f, true, true, null, true);
            }
            else if (0 < needStatChangePlayerList.Count)
            {
                PlayerRecharterBoxUI uiBox = PlayerRecharterBoxUI.Open(needStatChangePlayerList);
                if (null != uiBox)
                {
                    uiBox.onRecharterOK = scene.OnSendPlayerRecharter;
                    uiBox.onRecharterCancel = OnStopPlayerRecharter;
                }
            }
            else
            {
                OnStartMatchEx();
            }
        }
    }

    private void    OnStopPlayerRecharter()
    {
        TeamInfo userTeamInfo = seasonMgr.matchDataMgr.userTeamInfo;
        // When no contract-end player remains, the user may still start after confirming;
        // otherwise only an alert is shown and the match does not start.
        if (userTeamInfo != null && false == Manage.Utility.IsExistsContractEndPlayer(userTeamInfo))
        {
            MessageBoxUI.Open(MsgType.OkCancel, 
                    this.OnCheckMatchStart, 
                    NotiType.Question, 
                    911094/*경기 시작*/, 
                    911095/*계약 만료일이 등록된 선수가 있습니다.\n재계약 을 진행하시겠습니까?*/);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, 
                    null, 
                    NotiType.Alert, 
                    911096/*경기 시작*/, 
                    911097/*시즌 진행을 위해서는 사용자팀의 모든 선수가\n재계약이 원활하게 완료 된 후 진행이 가능합니다.*/);
        }
    }

    private void    OnCheckMatchStart(MsgID id)
    {
        // Only the OK button continues to the start; any other answer leaves the flow stopped.
        if (id == MsgID.Ok)
            OnStartMatchEx();
    }

    private void    OnQuickMatchStart()
    {
        // A failure here is only logged; no message reaches the user.
        if (false == SeasonAutoTool.AutoPlaying(seasonMgr.autoPlayCount))
        {
            Debug.LogError("~~~~~~~~~~~~~~~~ AUTO MODE FAILED ~~~~~~~~~~~~~~~~");
        }
    }

    //! @brief  OnStartMatchEx
    private void    OnStartMatchEx()
    {
        // 퀵 시뮬 모드인 경우
        if (seasonMgr.playType == Match.PlayType.Simul && 1 < seasonMgr.autoPlayCount)
        {
            // Simulation with an auto-play count above 1 hands off to the auto tool through
            // OnQuickMatchStart once this message is done, and sends no single start request.
            MessageUI.Active(  911176/*시뮬레이션을 시작합니다.\n시뮬레이션을 중지하고 싶으신 경우 닫기 버튼을 눌러주세요.*/, 
                    2.0f, true, false, this.OnQuickMatchStart, true);
            return;
        }

        // 경기 시작
        DataManager dataMgr = seasonMgr.matchDataMgr;
        // Item ID 0 is sent when no quick ticket is used.
        int         itemID = 0;
        if (false == SeasonAutoTool.isTest && seasonMgr.playQuick)
        {
            List<ItemData> itemList = Manage.Utility.GetMyItemList(ITEM_EFFECT_CATEGORY.QuickTicket);
            if (0 < itemList.Count)
            {
                // The first quick ticket in the list supplies the item ID sent with the request.
                itemID = itemList[0].nUniqueID;
            }
            else
            {
                // Quick play without a ticket stops here with a message and sends no request.
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 911066, 911068);
                return;
            }
        }

        // Both requests take the same arguments and differ only by pennant race versus postseason.
        if (seasonMgr.isPennantRace)
        {
            sceneProtocol.OnSend_R_SEASON_MATCHSTART(dataMgr.homeTeamID, dataMgr.awayTeamID, 
                    seasonMgr.playRoster, seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, itemID);
        }
        else
        {
            sceneProtocol.OnSend_R_SEASON_POSTSEASON_MATCHSTART(dataMgr.homeTeamID, dataMgr.awayTeamID, 
                    seasonMgr.playRoster, seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, itemID);
        }
    }

    private SeasonScene         scene   { get; set; }
    private SeasonSceneProtocol sceneProtocol   { get { return scene.sceneProtocol; } }
    private SeasonManager       seasonMgr       { get { return scene.seasonMgr; } }
}
