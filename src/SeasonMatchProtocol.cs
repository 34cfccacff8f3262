/*
 * Thin static wrappers around GProtocol for in-game pennant-race messages, each reducing the
 * returned result to a bool through isOK. Send methods pass the current game's keeper, the
 * caller's arguments or values read from the game recorder. Receive methods hand the packet reader
 * to GProtocol, log the result and return false when it is not OK. A successful player-change
 * reply also triggers a hold-condition update for the side named in that reply.
 */
using System.Collections.Generic;
using Net;
using Match;
using Debug = UnityEngine.Debug;

public static class SeasonMatchProtocol
{
    /// <summary>
    /// Resolved on every access, so each call works on whichever game manager Instance holds at
    /// that moment.
    /// </summary>
    static private GameManager gameMgr { get { return Instance.gameMgr; } }

    /// <summary>
    /// [보낸답변][페넌트레이스] 턴이 종료되었음을 알림
    /// </summary>
    static public bool OnSend_N_SEASON_INGAME_TURNEND()
    {
        return GProtocol.OnSend_N_SEASON_INGAME_TURNEND(gameMgr.gameKeeper).isOK;
    }

    /// <summary>
    /// [보낸요청][페넌트레이스] 이닝 교대
    /// </summary>
    static public bool OnSend_R_SEASON_INGAME_INNING_CHANGE()
    {
        return GProtocol.OnSend_R_SEASON_INGAME_INNING_CHANGE(gameMgr.gameKeeper).isOK;
    }

    /// <summary>
    /// [받은답변][페넌트레이스] 이닝 교대
    /// </summary>
    static public bool OnRecv_A_SEASON_INGAME_INNING_CHANGE(PacketRead reader)
    {        
        Result result = GProtocol.OnRecv_A_SEASON_INGAME_INNING_CHANGE(reader, gameMgr.gameKeeper);    
        if (result.isOK == false)
        {
            Debug.LogErrorFormat("[INGAME] OnRecv_A_SEASON_INGAME_INNING_CHANGE :: ReturnNo = {0}", result.ToString());
            return false;
        }
        return true;
    }

    /// <summary>
    /// [보낸요청][페넌트레이스] 선수 교체
    /// </summary>
    static public bool OnSend_R_SEASON_INGAME_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
    {
        return GProtocol.OnSend_R_SEASON_INGAME_PLAYER_CHANGE(isAway, changeList).isOK;
    }    

    /// <summary>
    /// [받은답변][페넌트레이스] 선수 교체
    /// </summary>
    static public bool OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(PacketRead reader)
    {
        // The initial value is always replaced, because the out argument must be assigned by the
        // called method.
        FieldType ft = FieldType.Max;
        Result result = GProtocol.OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(reader, gameMgr, out ft);
        if (result.isOK == false)
        {
            Debug.LogErrorFormat("[INGAME] OnRecv_A_SEASON_INGAME_PLAYER_CHANGE :: ReturnNo = {0}", result.ToString());
            return false;
        }

        // The field type from the reply picks the side: Away sends the away team's value, and any
        // other value sends the home team's. The result of this send is not checked, so the method
        // still returns true after a successful reply.
        OnSend_N_SEASON_UPDATE_HOLD_CONDITION(ft == FieldType.Away);

        return true;
    }

    /// <summary>
    /// [보낸답변][페넌트레이스] 홀드 콘디션 업데이트
    /// </summary>
    static public bool OnSend_N_SEASON_UPDATE_HOLD_CONDITION(bool isAway)
    {
        FieldType type = (isAway == true) ? FieldType.Away : FieldType.Home;
        // The hold condition is read from the recorder when the update is sent, not taken from the
        // reply packet.
        int cond = (isAway == true) ? gameMgr.gameRecorder.awayTeam.holdCondition : gameMgr.gameRecorder.homeTeam.holdCondition;
        return GProtocol.OnSend_N_SEASON_UPDATE_HOLD_CONDITION(type, cond).isOK;
    }

    /// <summary>
    /// [보낸답변][--------] PlayType
    /// </summary>
    static public bool OnSend_N_SEASON_PLAYTYPE(PlayType type)
    {
        return GProtocol.OnSend_N_SEASON_PLAYTYPE(type).isOK;
    }
}
