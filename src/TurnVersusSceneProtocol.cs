/*
 * Network handler for the turn-versus scene. Initialize installs OnRecvMessage as the receive
 * callback, and Destroy restores the global handler. Each incoming packet is first parsed by
 * Net.GProtocol; on success the handlers here open boxes, refresh the Main sub-scene or change
 * state. The send methods wrap Net.GProtocol requests and keep TurnVersusManager's cached match
 * info in step.
 */
using System;    
using Match;    
using Manage; 
using Debug = UnityEngine.Debug;


//TurnVersusScene protocol process------------------------------------
public class TurnVersusSceneProtocol : IProtocol
{
    private TurnVersusScene scene { get; set; }
    private TurnVersusSceneUI sceneUI { get { return scene.sceneUI; } }
    private TurnVersusSceneManager sceneMgr { get { return scene.sceneMgr; } }
    private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    private DataGlobalProtocol globalProtocol { get { return Singleton<DataGlobalProtocol>.Inst; } }
    private static TurnVersusManager turnVsMgr { get { return Singleton<TurnVersusManager>.Inst; } }

    //prefunction---------------------------------------------------
    public bool Initialize(IScene obj)
    {
        scene = obj as TurnVersusScene;
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] Turnversus scene object failed!");
            return false;
        }
        //create protocol event 
        netMgr.CallBackRecv(OnRecvMessage);

        return true;
    }

    //release
    public void Destroy()
    {
        scene = null;

        // Hands reception back to the global handler, so packets that arrive after this scene
        // closes are still processed.
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }

    //----------------------------------------------------------------------
    //System Event 
    //----------------------------------------------------------------------
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {     
        switch (pType)
        {
            //A
            case PROTOCOL_TYPE.A_TURNVERSUS_USER_INFO: OnRecv_A_TURNVERSUS_USER_INFO(reader); break;

            //E
            case PROTOCOL_TYPE.E_TURNVERSUS_REWARD: OnRecv_E_TURNVERSUS_REWARD(reader); break;

            //A
            case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INFO: OnRecv_A_TURNVERSUS_MATCH_INFO(reader); break;
            case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAY: OnRecv_A_TURNVERSUS_MATCH_PLAY(reader); break;
            case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PUSH: OnRecv_A_TURNVERSUS_MATCH_PUSH(reader); break;

            // Packet types not listed here go to the global handler, so common messages keep
            // working while this scene owns the callback.
            default: GlobalProtocol.OnRecvMessage(pType, reader); break;
        }
    }

    public void OnSend_R_TURNVERSUS_USER_INFO()
    {
        // The cached extended match info is cleared before the user info request is sent.
        turnVsMgr.ClearMatchInfoEx();
        Net.GProtocol.OnSend_R_TURNVERSUS_USER_INFO();
    }

    public void OnRecv_A_TURNVERSUS_USER_INFO(PacketRead reader)
    {
        // The Main sub-scene is refreshed only when parsing succeeds.
        if (Net.GProtocol.OnRecv_A_TURNVERSUS_USER_INFO(reader).isOK)
        {
            (scene.sceneMgr.Find(TurnVersusSubScene.Type.Main) as TurnVersusMain).Refresh();
        }
    }

    public void OnRecv_E_TURNVERSUS_REWARD(PacketRead reader)
    {
        if (Net.GProtocol.OnRecv_E_TURNVERSUS_REWARD(reader).isOK)
        {
            TurnVersusGradeResultBoxUI.Open();
        }

        // The money shown in the top bar is refreshed whether or not the reward packet parsed.
        MainTopUI.RefreshMyMoney();
    }

    public void OnSend_R_TURNVERSUS_MATCH_INFO(uint matchIDx)
    {
        Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_INFO(matchIDx);
    }

    public void OnRecv_A_TURNVERSUS_MATCH_INFO(PacketRead reader)
    {        
        // The parser writes the match index it read into matchidx, which is then used to look up
        // the cached info.
        uint matchidx = 0;   
        
        Net.Result rst = Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_INFO(reader, ref matchidx);
        if(rst.isOK)
        {
            TurnVersus.MatchInfoEx matchInfo = turnVsMgr.GetMatchInfoEx(matchidx);
            if (matchInfo != null)
            {
                // The user's own record is passed first: the away record when the user is the away
                // team, the home record otherwise. The team infos are always passed away first,
                // then home.
                if (matchInfo.awayTeamInfo.isUserTeam)
                {
                    TurnVersusHistoryBoxUI.Open(matchInfo.matchResult.awayTeamRecord,
                                                matchInfo.matchResult.homeTeamRecord,
                                                matchInfo.matchResult,
                                                matchInfo.awayTeamInfo,
                                                matchInfo.homeTeamInfo,
                                                matchInfo.isMatchEnd);
                }
                else
                {
                    TurnVersusHistoryBoxUI.Open(matchInfo.matchResult.homeTeamRecord,
                                                matchInfo.matchResult.awayTeamRecord,
                                                matchInfo.matchResult,
                                                matchInfo.awayTeamInfo,
                                                matchInfo.homeTeamInfo,
                                                matchInfo.isMatchEnd);
                }
            }
            else
            {
                // A successful answer with no cached info logs an error and pauses the editor
                // through Debug.Break.
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }
        }
    }

    public void OnSend_R_TURNVERSUS_MATCH_PLAY(byte btIsMatching, byte btRosterNo, uint matchID)
    {
        Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_PLAY(btIsMatching, btRosterNo, matchID);

        // After a play request is sent, any cached extended info for that match is dropped.
        TurnVersus.MatchInfoEx exinfo = turnVsMgr.GetMatchInfoEx(matchID);
        if(exinfo != null)
        {
            turnVsMgr.RemoveMatchInfoEx(matchID);
        }
    }

    public void OnRecv_A_TURNVERSUS_MATCH_PLAY(PacketRead reader)
    {
        uint nMatchidx = 0;

        Net.Result rst = Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_PLAY(reader, ref nMatchidx);
        if (rst.isOK)
        {
            // With no match info for the returned index the MatchStart sub-scene opens; when info
            // is present the gameplay scene loads directly.
            TurnVersus.MatchInfo matchinfo = turnVsMgr.GetMatchInfo(nMatchidx);
            Singleton<UserBase>.Inst.InitPrevExchange();
            if (matchinfo == null)
                scene.StateChange(TurnVersusSubScene.Type.MatchStart);
            else
                scene.OnMatchStart();            
        }
        else
        {
            // Each listed join-fail reason code shows an alert with its own text ID; any other
            // code shows nothing.
            switch (rst.code)
            {
                case (int)ClientDefineFU.TurnVersusJoinFailReason.NOT_BEING_PERFORMED:
                    {
                        MessageBoxUI.Open(
                        MsgType.Ok, null, NotiType.Alert,
                        0, TextID.TurnVersus_915042,
                        0, 0);
                    }                    

                    break;

                case (int)ClientDefineFU.TurnVersusJoinFailReason.FULL:
                    {
                        MessageBoxUI.Open(
                        MsgType.Ok, null, NotiType.Alert,
                        0, TextID.TurnVersus_915043,
                        0, 0);
                    }
                    break;

                case (int)ClientDefineFU.TurnVersusJoinFailReason.OVERLAPPED:
                    {
                        MessageBoxUI.Open(
                        MsgType.Ok, null, NotiType.Alert,
                        0, TextID.TurnVersus_915042,
                        0, 0);
                    }
                    break;

                case (int)ClientDefineFU.TurnVersusJoinFailReason.INVENTORY:
                    {
                        MessageBoxUI.Open(
                        MsgType.Ok, null, NotiType.Alert,
                        0, TextID.TurnVersus_915044,
                        0, 0);
                    }
                    break;

                case (int)ClientDefineFU.TurnVersusJoinFailReason.HAVE_TO_INJURED_APP:
                    {
                        MessageBoxUI.Open(
                        MsgType.Ok, null, NotiType.Alert,
                        0, TextID.TurnVersus_915045,
                        0, 0);
                    }
                    break;

                case (int)ClientDefineFU.TurnVersusJoinFailReason.INVENTORY_IS_DIFFERENT:
                    {
                        MessageBoxUI.Open(
                        MsgType.Ok, null, NotiType.Alert,
                        0, TextID.TurnVersus_915046,
                        0, 0);
                    }
                    break;

            }
        }
    }

    public void OnSend_R_TURNVERSUS_MATCH_PUSH(uint matchID, int inningState)
    {
        Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_PUSH(matchID, inningState);
    }

    public void OnRecv_A_TURNVERSUS_MATCH_PUSH(PacketRead reader)
    {
        Net.Result rst = Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_PUSH(reader);
        // The push reason arrives in rst.server. Home ready and away ready each show a message and
        // refresh Main, and any other reason is ignored.
        if (rst.server == (int)ClientDefineFU.TurnVersusPushReason.HOME_READY)
        {
            MessageUI.Active(Msg.FstString.TURNVERSUS_915088_HOME_READY, -1.0f, true, false, null, true);
            (scene.sceneMgr.Find(TurnVersusSubScene.Type.Main) as TurnVersusMain).Refresh();
        }
        else if (rst.server == (int)ClientDefineFU.TurnVersusPushReason.AWAY_READY)
        {
            MessageUI.Active(Msg.FstString.TURNVERSUS_915089_AWAY_READY, -1.0f, true, false, null, true);
            (scene.sceneMgr.Find(TurnVersusSubScene.Type.Main) as TurnVersusMain).Refresh();
        }
        	
    }     
}
