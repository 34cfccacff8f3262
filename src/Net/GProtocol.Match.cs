/*
 * Decodes the versus-match server packets and sends the few match notices the client owes it. The
 * join reply is read in a fixed wire order into a DataLoader and a GameLoader. They are then
 * applied to the versus manager's match DataManager, with per-team ranking info added afterwards.
 * The game-result packet rebuilds the final score, records, rewards and ranking the same way, then
 * closes the match connection. Every helper reader consumes a count-prefixed block from the shared
 * PacketRead, so its call order must match the packet layout exactly. A second part of the class
 * declares small result holders for club, equipment and member data.
 */
namespace Net {
  using System;
  using System.Collections.Generic;

  using Versus;

  using Match;
  using Manage;
  using Debug = UnityEngine.Debug;

  using LitJson;

  public static partial class GProtocol {
    #region Recv

    #region Join
    /// <summary>
    /// Unlocks the join request and hides the waiting UI before reading anything, so every reply
    /// clears the UI whatever its result. Only Ready and Disconnect have handling; any other result
    /// code is just returned.
    /// </summary>
    public static Result OnRecv_A_USER_JOIN(PacketRead reader) {
      Packet.Unlock(PROTOCOL_TYPE_AX.R_USER_JOIN);
      WaitingUI.Active(false);

      // The first byte is the join result; the rest of the body is read only in the Ready case.
      var result = (R_USER_JOIN)reader.ReadByte();
      Debug.LogWarning(string.Format("A_USER_JOIN {0}", (byte)result));
      switch (result) {
        #region public enum R_USER_JOIN - 유저 참가 결과
        case R_USER_JOIN.Ready:
        {
          // 대결 모드 
          VersusModeType    modeType  = (VersusModeType)reader.ReadByte(); 
          // Kept raw here and cast to MatchStatus when stored on the versus manager below.
          byte              matchCode = reader.ReadByte();
          // play type
          byte              byPlayMode  = reader.ReadByte();
          GameRule          gameRule  = (GameRule)reader.ReadByte();
          byte              byPlayType  = reader.ReadByte();          
          // user stadium
          int               userStadiumID = reader.ReadInt32();
          // vs mode
          Versus.eModeType  vsmMode     = Versus.Utility.GetModeType(byPlayMode, byPlayType);
          // play type setting
          Match.PlayType    playType    = Versus.Utility.GetPlayType(byPlayMode);
          
          // The mode type and match status go on versusMgr before loading, because GetVersusInfo
          // and the mode info built later read from this manager.
          versusMgr.SetModeType(vsmMode);
          versusMgr.SetMatchStatus((MatchStatus)matchCode);
          Debug.LogErrorFormat("Versus ({0}) : join >> match status : {1}", vsmMode.ToString(), matchCode);
          // DataLoader carries team data applied through ApplyMatchData; GameLoader carries
          // in-game state applied only when that call returns true.
          DataLoader  dataLoader = new DataLoader();        
          GameLoader  gameLoader = new GameLoader();
          
          #region loading
          gameLoader.isNetMode      = true;
          gameLoader.isContinue     = true;

          // The game number comes from the current matchID, which E_MATCH_RECREATE can replace
          // before a join.
          dataLoader.gameNo         = (int)versusMgr.matchID;

          gameLoader.playType       = playType;

          dataLoader.gameRule       = gameRule;
          // The level is fixed to Normal; nothing in the packet sets it.
          dataLoader.gameLevel      = Match.GameLevel.Normal;
          
          // AWAY TEAM
          dataLoader.awayTeamData.userID             = reader.ReadInt32();
          dataLoader.awayTeamData.teamName           = reader.ReadString();
          dataLoader.awayTeamData.teamID             = reader.ReadInt32();
          // The deck sits between teamID and the uniform ID on the wire, so it must be read at
          // this point to keep later fields aligned.
          OnRead_TEAMDECK(reader, ref dataLoader.awayTeamData.teamDeckIDs);
          {
            int uniformID = reader.ReadInt32();
            // The raw uniform ID is mapped to a spec ID, and the away game uniform is derived from
            // that spec. The home block mirrors this with FieldType.Home and homeUniformID.
            dataLoader.awayTeamData.teamUniformID = Manage.Utility.GetUniformSpecID(uniformID);
            dataLoader.awayTeamData.awayUniformID = Manage.Utility.GetGameUniformID(FieldType.Away, dataLoader.awayTeamData.teamUniformID);
          }          
          dataLoader.awayTeamData.countryCode        = reader.ReadByte();
          dataLoader.awayTeamData.starter            = reader.ReadByte();

          // The away team is the local user's when modeType is 0 and the home team when it is 1.
          // Any other value marks neither team as the user's.
          dataLoader.awayTeamData.isUserTeam          = (0x00 == modeType ? true : false);
          gameLoader.awayTeamInfo.userID              = dataLoader.awayTeamData.userID;
          gameLoader.awayTeamInfo.teamID              = dataLoader.awayTeamData.teamID;

          // Ranking
          int       awCurrRanking = reader.ReadInt32();
          // Ranking point
          int       awRankPoint   = reader.ReadInt32();
          // Success
          int       awSuccessive  = reader.ReadInt32();
          // No previous ranking is read from the packet; 0 is stored later as
          // userInfo.prevRanking.
          int       awPrevRanking = 0;
          // user status
          byte      awStatus      = reader.ReadByte();

          
          // HOME TEAM
          dataLoader.homeTeamData.userID             = reader.ReadInt32();
          // The home block repeats the away layout field for field. Both must stay in the same
          // order as the packet.
          dataLoader.homeTeamData.teamName           = reader.ReadString();
          dataLoader.homeTeamData.teamID             = reader.ReadInt32();
          OnRead_TEAMDECK(reader, ref dataLoader.homeTeamData.teamDeckIDs);
          {
            int uniformID = reader.ReadInt32();
            dataLoader.homeTeamData.teamUniformID = Manage.Utility.GetUniformSpecID(uniformID);
            dataLoader.homeTeamData.homeUniformID = Manage.Utility.GetGameUniformID(FieldType.Home, dataLoader.homeTeamData.teamUniformID);
          }
          dataLoader.homeTeamData.countryCode        = reader.ReadByte();
          dataLoader.homeTeamData.starter            = reader.ReadByte();

          dataLoader.homeTeamData.isUserTeam          = (0x01 == (byte)modeType ? true : false);
          gameLoader.homeTeamInfo.userID              = dataLoader.homeTeamData.userID;
          gameLoader.homeTeamInfo.teamID              = dataLoader.homeTeamData.teamID;

          // Ranking
          int       hmCurrRanking = reader.ReadInt32();
          // Ranking point
          int       hmRankPoint   = reader.ReadInt32();
          // Success
          int       hmSuccessive  = reader.ReadInt32();
          int       hmPrevRanking = 0;
          // user status
          byte      hmStatus      = reader.ReadByte();

          Debug.LogWarningFormat("A_USER_JOIN : Match({0}), Team({1}, {2})", versusMgr.matchStatus, dataLoader.awayTeamData.teamName, dataLoader.homeTeamData.teamName);
          // Player
          OnRead_A_USER_JOIN_P_LIST(reader, out dataLoader.awayTeamData.players);
          // After both team headers, the lists arrive in away/home pairs: players, then
          // substitutions, then synergies, then season records.
          OnRead_A_USER_JOIN_P_LIST(reader, out dataLoader.homeTeamData.players);
          // Change
          OnRead_A_USER_JOIN_P_CHANGE(reader, out gameLoader.awayTeamInfo.changeDatas);
          OnRead_A_USER_JOIN_P_CHANGE(reader, out gameLoader.homeTeamInfo.changeDatas);
          // Synergy
          OnRead_A_USER_JOIN_SYNERGY(reader, ref dataLoader.awayTeamData.synergyIDs);
          OnRead_A_USER_JOIN_SYNERGY(reader, ref dataLoader.homeTeamData.synergyIDs);
          // Season record
          OnRead_A_USER_JOIN_SEASON_RECORD(reader, ref gameLoader.awayTeamInfo);
          OnRead_A_USER_JOIN_SEASON_RECORD(reader, ref gameLoader.homeTeamInfo);
          
          #endregion
                   
          // GetVersusInfo can return null. In that case the stadium, inning count and start inning
          // are left at their defaults and the penalty check is skipped.
          VersusInfo versus = versusMgr.GetVersusInfo(vsmMode);

          // Non-friendly modes look up the stadium from the home team's teamID, while friendly
          // matches use userStadiumID from the packet. Play always starts at the top of inning 1.
          if (versus != null)
          {
            // 친선경기는 상대 구장으로
            dataLoader.stadiumID        = (vsmMode != Versus.eModeType.Friendly ? Manage.Utility.GetStadiumIDFromTeamID(gameLoader.homeTeamInfo.teamID) : userStadiumID);
            dataLoader.gameInning       = (int)versus.inningType;
            gameLoader.playInning       = 1;
            gameLoader.playInningType   = InningType.Top;
          }

          DataManager dataMgr = versusMgr.matchDataMgr;
          // A penalized user is switched to View for both the local playType and the loader. The
          // local value feeds the module type set at the end.
          if (versus != null)
          {
            // 패널티 인 경우는 관전만
            if (versus.isPenalty)
            {
              playType            = PlayType.View;
              gameLoader.playType = PlayType.View;
              dataMgr.isPanelty   = true;
            }
          }

          // If ApplyMatchData fails, the game loader, per-team user info and mode info are all
          // skipped. The game mode and module type are still set below.
          if (dataLoader.ApplyMatchData(dataMgr))
          {
            dataMgr.ApplyGameLoader(gameLoader);
            TeamInfo info = dataMgr.teamMgr.awayTeam;
            if (info != null)
            {
              info.userInfo                 = new Match.UserInfo();
              info.userInfo.userStatus      = (MatchPlayerStatus)awStatus;
              info.userInfo.nowRanking      = awCurrRanking;
              info.userInfo.nowRankingPoint = awRankPoint;
              // A negative streak is clamped, so -3 is stored as 0 while 5 stays 5. The home block
              // applies the same rule.
              info.userInfo.nowSuccessive   = (0 <= awSuccessive ? awSuccessive : 0);
              info.userInfo.prevRanking     = awPrevRanking;
            }
            info = dataMgr.teamMgr.homeTeam;
            if (info != null)
            {
              info.userInfo                 = new Match.UserInfo();
              info.userInfo.userStatus      = (MatchPlayerStatus)hmStatus;
              info.userInfo.nowRanking      = hmCurrRanking;
              info.userInfo.nowRankingPoint = hmRankPoint;
              info.userInfo.nowSuccessive   = (0 <= hmSuccessive ? hmSuccessive : 0);
              info.userInfo.prevRanking     = hmPrevRanking;
            }
            
            // 그외 정보
            Match.GameModeInfo gameModeInfo = VersusModeInfo.MakeModeInfo(versusMgr);            
            dataMgr.ApplyGameModeInfo(gameModeInfo);
          }

          Debug.LogFormat("[VERSUS] match status : {0}", versusMgr.matchStatus);

          // These run for every Ready reply. The module type comes from the final playType, which
          // is View when a penalty applies.
          GameData.OnMatchMode(Match.GameMode.Versus);
          dataMgr.SetModuleType(Versus.Utility.GetModuleType(playType));
        }
        break;

        case R_USER_JOIN.Disconnect:
          // A Disconnect result only closes the match-server connection; nothing is loaded.
          netMgr.Disconnect(SERVER_TYPE.ASERVER);
        break;
        #endregion
      }
      // The raw result byte is returned as the Result code for both handled and unhandled results.
      return new Result((int)result);      
    }

    /// <summary>
    /// Reads a byte count and then one fixed-layout record per player, so at most 255 players per
    /// team. Each record holds IDs and growth fields, four position/order bytes, 14 add-stat bytes
    /// and 6 equipment item IDs.
    /// </summary>
    static void OnRead_A_USER_JOIN_P_LIST(PacketRead reader, out List<xPlayerData> list) {
      int playersSize = reader.ReadByte();
      list = new List<xPlayerData>(playersSize);
			
      for (int i = 0; i < playersSize; ++i) {
        xPlayerData e = new xPlayerData();
				
        e.uniqueID = reader.ReadInt32();
        e.playerID = reader.ReadInt32();
        e.enchant = reader.ReadByte();
        e.skillID = reader.ReadInt32();
        e.exp = reader.ReadInt32();
        // Any nonzero byte marks the player as rental.
        e.isRental = (0 < reader.ReadByte()) ? true : false;
        e.staminaScaling = reader.ReadUInt16();
        e.condition = reader.ReadByte();

        e.pitcher_pos = reader.ReadByte();
        e.pitcher_idx = reader.ReadByte();
        e.batter_pos = reader.ReadByte();
        e.batter_idx = reader.ReadByte();
				
        // Stat indexes 0 through 13 are passed to SetAddStat in wire order.
        for (int stat = 0; stat < 14; ++stat)
          e.SetAddStat(stat, reader.ReadByte());
				
        e.equipItemIDs = new int[6];
        for (int idx = 0; idx < 6; ++idx)
          e.equipItemIDs[idx] = reader.ReadInt32();
				
        list.Add(e);
      }
    }
    /// <summary>
    /// Each substitution is three ints. With two or more entries the list is sorted with
    /// xChangeData.Compare, so callers receive it in that order rather than in wire order.
    /// </summary>
    static void OnRead_A_USER_JOIN_P_CHANGE(PacketRead reader, out List<Match.xChangeData> list) {
      int changesSize = reader.ReadByte();
      list = new List<xChangeData>(changesSize);
      for (int i = 0; i < changesSize; ++i) {
        xChangeData e = new xChangeData();

        e.seqNO = reader.ReadInt32();
        e.outPlayerID = reader.ReadInt32();
        e.inPlayerID = reader.ReadInt32();
        list.Add(e);
      }
      if (1 < changesSize) list.Sort(Match.xChangeData.Compare);
    }
    /// <summary>
    /// Appends to the IDs passed by ref without clearing them, so any existing entries are kept
    /// ahead of the new ones.
    /// </summary>
    static void OnRead_A_USER_JOIN_SYNERGY(PacketRead reader, ref Synergy.IDs data) {
			
      int count = reader.ReadByte();
      for (int i = 0; i < count; ++i) {
        data.Add(reader.ReadInt32());
      }
    }
    /// <summary>
    /// Each situation entry is recorded through Happend, and the collection is sorted once after
    /// all entries are read.
    /// </summary>
    static void OnRead_A_USER_JOIN_SITUATION(PacketRead reader, out GameSituation data) {
      int size = reader.ReadByte();
      data = new GameSituation(size);
      for (int i = 0; i < size; ++i) {
        GameSituationInfo e = new GameSituationInfo();
        e.sequence    = reader.ReadInt32();
        e.playerID    = reader.ReadInt32();
        e.inning      = reader.ReadByte();
        e.inningType  = (InningType)reader.ReadByte();
        e.situation   = (GameSituationType)reader.ReadByte();
        e.enchant     = reader.ReadByte();
        e.position    = (PlayerPosition)reader.ReadByte();
        e.index       = reader.ReadByte();
        e.overall     = reader.ReadByte();
        e.extraValue  = reader.ReadByte();

        data.Happend(e);
      }
      data.Sort();
    }

    /// <summary>
    /// Replaces seasonRecords with a new list: first a count-prefixed block of batter records, then
    /// one of pitcher records. The region labels name 15 and 8, but the loop counts come from the
    /// packet.
    /// </summary>
    static void OnRead_A_USER_JOIN_SEASON_RECORD(PacketRead reader, ref xTeamLoadInfo team) {
  
      // 시즌 기록 추가

      team.seasonRecords = new List<IRecord>(32);
      #region 15 Batters

      BatterRecord batterRecord = null;
      // The count byte is read once, in the loop initializer, and held in i.
      for (int i = reader.ReadByte(), idx = 0; idx < i; idx++) {
        int playerID = reader.ReadInt32();
        // The playerID fills both leading constructor arguments. Each record then takes 18 Int16
        // values through its indexer, slots 0 to 17.
        batterRecord = new BatterRecord(playerID, playerID, team.teamID);

        for (int m = 0; m < 18; m++)
          batterRecord[m] = reader.ReadInt16();

        team.seasonRecords.Add(batterRecord);
      }
      #endregion
      #region 8 Pitchers
      PitcherRecord pitcherRecord = null;
      for (int i = reader.ReadByte(), idx = 0; idx < i; idx++) {
        int playerID = reader.ReadInt32();
        pitcherRecord = new PitcherRecord(playerID, playerID, team.teamID);

        for (int m = 0; m < 18; m++)
          pitcherRecord[m] = reader.ReadInt16();

        team.seasonRecords.Add(pitcherRecord);
      }
      #endregion
    }

    #endregion

    #region Recreate
    /// <summary>
    /// Releases the join lock but shows the waiting UI. It stores the new matchID while keeping the
    /// current IP and port, so the next join uses the new ID as gameNo.
    /// </summary>
    public static Result OnRecv_E_MATCH_RECREATE(PacketRead reader) {
      Packet.Unlock(PROTOCOL_TYPE_AX.R_USER_JOIN);
      WaitingUI.Active(true);

      uint matchID = reader.ReadUInt32();
      versusMgr.SetMatchInfo(matchID, versusMgr.matchNetIP, versusMgr.matchNetPort);

      return Result.OK;
    }
    #endregion

    #region Changed Status
    /// <summary>
    /// Always reads exactly two (player ID, status byte) pairs and forwards each to
    /// VersusManager.UpdateUserStatus.
    /// </summary>
    public static Result OnRecv_E_PLAYER_STATUS(PacketRead reader) {
      for (int i = 0; i < 2; ++i) {
        int playerID = reader.ReadInt32();
        byte status = reader.ReadByte();

        VersusManager vsMgr = Singleton<VersusManager>.Inst;
        vsMgr.UpdateUserStatus(playerID, (MatchPlayerStatus)status);
      }

      return Result.OK;
    }

    // 메치 상태 보내기
    public static Result OnSend_N_MATCH_STATUS(MatchStatus matchStatusType) {      
      // Versus Setting
      versusMgr.SetMatchStatus(matchStatusType);

      // The local status is set before sending, so it stays changed even when SendPacketAx fails
      // and Failed is returned.
      PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_STATUS);
      writer.Serialize((byte)matchStatusType);

      return (writer.SendPacketAx(false) ? Result.OK : Result.Failed);
    }
    #endregion

    #region Start

    // 게임을 시작 상태 처리합니다.
    public static Result OnRecv_E_MATCH_STATUS(PacketRead reader, out MatchStatus status) {
      // Any status is handed back to the caller through status, but only Buff and Ready are
      // written to versusMgr here.
      status = (MatchStatus)reader.ReadByte();
      Debug.LogWarningFormat("E_MATCH_STATUS {0}", status);

      // 아이템 사용중으로 전환
      switch (status) {
        case MatchStatus.Buff: versusMgr.SetMatchStatus(MatchStatus.Buff); break;
        case MatchStatus.Ready: versusMgr.SetMatchStatus(MatchStatus.Ready); break;
      }

      return Result.OK;
    }

    #region Match Buff Gameplay Item
    /// <summary>
    /// Switches the local status to Buff, then sends a notice with no body.
    /// </summary>
    public static Result OnSend_N_MATCH_BUFFITEM() {
      versusMgr.SetMatchStatus(MatchStatus.Buff);

      PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_BUFFITEM);

      return (writer.SendPacketAx(false) ? Result.OK : Result.Failed);
    }

    #endregion
    #endregion

    #region Latency

    // 지연시간 확인.
    public static Result OnRecv_E_MATCH_LATENCY(PacketRead reader,
                                  out uint uTime,
                                  out uint uLatencyGap)  // 대전 타임 아우시 체크시 반영.
    {

      // Both values are passed back as read; the caller decides how to apply them.
      uTime = reader.ReadUInt32();
      uLatencyGap = reader.ReadUInt32();   
      
      return Result.OK;
    }

    /// <summary>
    /// Sends back the given time value as the whole body.
    /// </summary>
    public static Result OnSend_N_MATCH_LATENCY(uint uTime) {
      PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_LATENCY);
      writer.Serialize(uTime);

      return (writer.SendPacketAx(false) ? Result.OK : Result.Failed);
    }
    /// <summary>
    /// Builds the final match state into a fresh GameLoader, fills info and updates the versus
    /// ranking, then disconnects. It needs the join to have filled dataMgr.teamMgr, because the
    /// home and away teams' userCode are read directly.
    /// </summary>
    public static Result OnRecv_E_MATCH_GAME_RESULT(PacketRead reader, ref VersusMatchResult info) {

      Debug.LogFormat("Recv - {0}", PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT);

      byte    byRultType        = reader.ReadByte();
      
      // play type
      byte    byPlayMode        = reader.ReadByte();
      byte    byPlayType        = reader.ReadByte();          
      byte    reuslt            = reader.ReadByte();

      // vs mode
      Versus.eModeType  vsmMode = Versus.Utility.GetModeType(byPlayMode, byPlayType);
      // play type setting
      Match.PlayType    playType= Versus.Utility.GetPlayType(byPlayMode);
       
      //________________________________________

      reader.ReadByte();
      // These two bytes are read only to keep the reader aligned; their values are dropped.
      reader.ReadByte();
      byte  bInningType = reader.ReadByte();
      byte  bInning     = reader.ReadByte();

      // The ranking values and reward fields are held until the reward object and versus info are
      // built further down.
      int   rankPoints  = reader.ReadInt32();
      int   currRank    = reader.ReadInt32();
      int   currStreak  = reader.ReadInt32();

      int   rewardPoint1 = reader.ReadInt32();
      int   rewardPoint2 = reader.ReadInt32();
      int   rewardPoint3 = reader.ReadInt32();
      int   pickItem1    = reader.ReadInt32();
      int   pickItem2    = reader.ReadInt32();
      int   eventRate1   = reader.ReadInt32();
      int   eventRate2   = reader.ReadInt32();

      DataManager dataMgr   = versusMgr.matchDataMgr;
      GameLoader  gameLoader= new GameLoader();

      gameLoader.isNetMode  = true;
      gameLoader.isContinue = true;
      gameLoader.playType   = playType;

      gameLoader.homeTeamInfo.teamID       = dataMgr.homeTeamID;
      gameLoader.homeTeamInfo.userID       = dataMgr.teamMgr.homeTeam.userCode;
      gameLoader.awayTeamInfo.teamID       = dataMgr.awayTeamID;
      gameLoader.awayTeamInfo.userID       = dataMgr.teamMgr.awayTeam.userCode;      

      gameLoader.playInning       = bInning;
      gameLoader.playInningType   = (InningType)bInningType;

      int   score;
      byte  bInngNo;
      byte  bOffEnsive;
      int   inning_idx;
      //================================================
      //  INNING SCORE DATA(Short:9Inning)
      //================================================
      inning_idx= reader.ReadInt16();
      // An Int16 count is followed by (inning, side, Int16 score) entries. Top goes to the away
      // team and Bottom to the home team; other side values are dropped. For example, (3, Top, 2)
      // adds xInningScore(3, 2) to away.
      for (int idx = 0; idx < inning_idx; ++idx) {

        bInngNo     = reader.ReadByte();
        bOffEnsive  = reader.ReadByte();
        score       = reader.ReadInt16();

        switch ((InningType)bOffEnsive)
        {
          case InningType.Top : gameLoader.awayTeamInfo.inningScore.Add(new xInningScore(bInngNo, score)); break;
          case InningType.Bottom: gameLoader.homeTeamInfo.inningScore.Add(new xInningScore(bInngNo, score)); break;
        }
      }
      
      //================================================
      //  PLAYER RECORD
      //================================================
      OnRead_E_MATCH_GAME_RESULT_P_LIST(reader, out gameLoader.awayTeamInfo.players);
      // Players and substitutions come as away/home pairs, like in the join packet.
      OnRead_E_MATCH_GAME_RESULT_P_LIST(reader, out gameLoader.homeTeamInfo.players);
      OnRead_E_MATCH_GAME_RESULT_CHANGE_LIST(reader, out gameLoader.awayTeamInfo.changeDatas);
      OnRead_E_MATCH_GAME_RESULT_CHANGE_LIST(reader, out gameLoader.homeTeamInfo.changeDatas);
      //================================================
      //  PERSONAL RECORD
      //================================================
      OnRead_E_MATCH_GAME_RESULT_RECORD(reader, out gameLoader.homeTeamInfo.pitcherRecords);
      OnRead_E_MATCH_GAME_RESULT_RECORD(reader, out gameLoader.homeTeamInfo.batterRecords);
      OnRead_E_MATCH_GAME_RESULT_RECORD(reader, out gameLoader.awayTeamInfo.pitcherRecords);
      OnRead_E_MATCH_GAME_RESULT_RECORD(reader, out gameLoader.awayTeamInfo.batterRecords);
      //================================================
      //  WIN/LOSE/SAVE Pitchers
      //================================================
      gameLoader.winPitcherID    = reader.ReadInt32();
      gameLoader.losePitcherID   = reader.ReadInt32();
      gameLoader.savePitcherID   = reader.ReadInt32();
      //================================================
      //  REWARD
      //================================================
      byte playerSize     = reader.ReadByte();
      
      // The reward takes the pick items, event rates and three reward points read earlier. Its
      // player-exp list is sized by the player count.
      GameReward reward = new GameReward();    
      reward.SetPickItem(pickItem1, pickItem2);
      reward.SetEventRate(eventRate1, eventRate2);
      reward.AddRewardPoint(rewardPoint1, rewardPoint2, rewardPoint3);
      reward.NewPlayerExp(playerSize);

      // Each entry is read in full even when no card matches, which keeps the reader aligned.
      for (int idx = 0; idx < playerSize; ++idx) {
        int         playerID= reader.ReadInt32();
        byte        level   = reader.ReadByte();
        int         exp     = reader.ReadInt32();
        int         tPoint  = reader.ReadInt32();

        //=======================================
        // 기존 유저 
        //=======================================
        PlayerBase player = Manage.Utility.FindPlayerCard(playerID);
        if (player != null)
        {
          // The gain is the server exp minus the card's stored exp. For example, stored 1200 and
          // received 1500 gives 300 with the level. The card is updated either way, but only a
          // positive gain is added to the reward.
          int addExp = exp - player.trainingEXP;

          player.trainingEXP    = exp;
          player.trainingPoint  = tPoint;

          if (0 < addExp)
            reward.AddPlayerExp(player, addExp, player.trainingEXP, level);
        }
      }

      //================================================
      //  SITUATION
      //================================================
      OnRead_E_MATCH_GAME_RESULT_SITUATION(reader, out gameLoader.gameSituation);

      //================================================
      //  PLAY TIME
      //================================================
      double initTime   = reader.ReadDouble();
      // Both times go to info.SetPlayTime; the log below prints the resulting duration in minutes.
      double finishTime = reader.ReadDouble();      
      
      //================================================
      //  VERSUS INNING
      //================================================
      byte bMatchInning = reader.ReadByte();

      //================================================
      //  REWARD ADD DECO
      //================================================
      byte deco_size    = reader.ReadByte();        
      // A byte count is followed by (itemID, value) pairs, each added to the reward as a deco
      // item.
      reward.NewDecoItems(deco_size);
      for (int idx = 0; idx < deco_size; ++idx) {
        int itemID = reader.ReadInt32();
        int value = reader.ReadInt32();          
        
        reward.AddDecoItem(itemID, value);
      }

      // info holds this reward object, which later steps change in place through CheckingCard and
      // copy into dataMgr.gameReward.
      info.rewardInfo     = reward;


      //================================================
      // 대전 정보
      //================================================
     
      // Versus Setting
      VersusInfo versus = versusMgr.GetVersusInfo(vsmMode);
      // With no versus info the ranking update is skipped, and info.vsInfo ends up null.
      if (versus != null)
      {
        versusMgr.SetModeType(vsmMode);

        //================================================        
        //  Ranking Point
        //================================================
        versus.setInfo.btVersusType    = byPlayMode;
        versus.setInfo.btMatchInning   = bMatchInning;
        // The current rank record shifts to the previous one before being overwritten. rankPoints
        // goes to currRankRecord.userRank and currRank to currSeasonCurrPoint.
        versus.rateInfo.prevRankRecord.userRank = versus.rateInfo.currRankRecord.userRank;
        versus.rateInfo.currRankRecord.userRank = rankPoints;
        versus.rateInfo.currSeasonCurrPoint     = currRank;
        versus.rateInfo.nNowSuccessiveCount     = currStreak;
        versus.noneResult         = byRultType;
      }

      // The collection check runs on the reward before the result is applied to the DataManager.
      Singleton<CollectionManager>.Inst.CheckingCard(reward);

      // The result is applied before the reward is copied, so dataMgr.gameReward holds the reward
      // after CheckingCard has run.
      gameLoader.ApplyMatchResult(dataMgr);
      reward.CopyTo(dataMgr.gameReward);

      info.result       = reuslt;
      info.vsInfo       = versus;
      info.SetPlayTime(initTime, finishTime);

      Debug.LogWarningFormat("Reguler Season : playTime minute {0}", info.playTime.TotalMinutes);
      // The MatchResult status is raised first, then the match-server connection is closed; the
      // server sends no further match packets after this one.
      versusMgr.OnStatus(Versus.eStatus.MatchResult);
      netMgr.Disconnect(SERVER_TYPE.ASERVER);
      
      return Result.OK;
    }
    #endregion Start

    #region Game Result
    /// <summary>
    /// This layout is shorter than the join player list. One ID fills both uniqueID and playerID,
    /// followed by enchant, exp and the four position/order bytes, with no stats or equipment.
    /// </summary>
    private static void OnRead_E_MATCH_GAME_RESULT_P_LIST(PacketRead reader, out List<xPlayerData> list) {
      int playersSize = reader.ReadByte();
      list = new List<xPlayerData>(playersSize);

      for (int i = 0; i < playersSize; ++i) {
        xPlayerData e = new xPlayerData();
        e.uniqueID = e.playerID = reader.ReadInt32();
        e.enchant = reader.ReadByte();
        e.exp = reader.ReadInt32();
        e.pitcher_pos = reader.ReadByte();
        e.pitcher_idx = reader.ReadByte();
        e.batter_pos = reader.ReadByte();
        e.batter_idx = reader.ReadByte();
        list.Add(e);
      }
    }
    /// <summary>
    /// Same substitution layout and sorting rule as the join reader.
    /// </summary>
    private static void OnRead_E_MATCH_GAME_RESULT_CHANGE_LIST(PacketRead reader, out List<xChangeData> list) {
      int changesSize = reader.ReadByte();
      list = new List<xChangeData>(changesSize);
      for (int i = 0; i < changesSize; ++i) {
        xChangeData e = new xChangeData();

        e.seqNO = reader.ReadInt32();
        e.outPlayerID = reader.ReadInt32();
        e.inPlayerID = reader.ReadInt32();
        list.Add(e);
      }
      if (1 < changesSize) list.Sort(xChangeData.Compare);
    }
    /// <summary>
    /// Each record is a player ID with one type byte and one value byte, so values range 0 to 255.
    /// The zeroed constructor values are overwritten.
    /// </summary>
    private static void OnRead_E_MATCH_GAME_RESULT_RECORD(PacketRead reader, out List<xPlayerRecord> list) {
      int size = reader.ReadByte();
      list = new List<xPlayerRecord>(size);
      for (int i = 0; i < size; ++i) {
        xPlayerRecord e = new xPlayerRecord(0, 0, 0);
        e.playerID = reader.ReadInt32();
        e.recordType = reader.ReadByte();
        e.recordValue = reader.ReadByte();
        list.Add(e);
      }
    }
    /// <summary>
    /// Same entry layout and Happend-then-Sort flow as the join situation reader.
    /// </summary>
    private static void OnRead_E_MATCH_GAME_RESULT_SITUATION(PacketRead reader, out GameSituation data) {
      int size = reader.ReadByte();
      data = new GameSituation(size);
      for (int i = 0; i < size; ++i) {
        GameSituationInfo e = new GameSituationInfo();
        e.sequence    = reader.ReadInt32();
        e.playerID    = reader.ReadInt32();
        e.inning      = reader.ReadByte();
        e.inningType  = (InningType)reader.ReadByte();
        e.situation   = (GameSituationType)reader.ReadByte();
        e.enchant     = reader.ReadByte();
        e.position    = (PlayerPosition)reader.ReadByte();
        e.index       = reader.ReadByte();
        e.overall     = reader.ReadByte();
        e.extraValue  = reader.ReadByte();

        data.Happend(e);
      }
      data.Sort();
    }
    #endregion
    #endregion
  }
}

namespace Net {
  using System.Collections.Generic;

  using Versus;
  using Match;
  using Manage;

  using LitJson;

  public static partial class GProtocol {

    #region Class
    public class SearchResultInfo {
      public List<Club.ClubSearch> lstSearch;
      public int joinSendCount;
      public int inviteColunt;
    }
    public class ClubDonateInfo {
      public long clubMoney;
      public long clubExp;
      public long donateAccPoint;
      public long donateAccCash;
      public int donateDailyPoint;
      public int donateDailyCash;
    }
    public class ClubDonateRewardInfo {
      public int usePoint;
      public int useCash;
      public int rewardClubPoint;
      public int rewardClubExp;
    }
    public class Top100Info {
      public List<Club.ClubRank> lstRank;
      public int myClubRanking;
    }
    public class MemberWeeklyInfo {
      /// <summary>
      /// date is a decimal-packed year, month and day. The year is date / 10000, the month is the
      /// middle two digits and the day is the last two.
      /// </summary>
      public class DayInfo {
        public int date { get; set; }

        public int year { get { return date / 10000; } }
        public int month { get { return (date % 10000) / 100; } }
        public int day { get { return (date % 100); } }
        /// <summary>
        /// The DateTime constructor throws ArgumentOutOfRangeException when the packed parts do not
        /// form a valid date.
        /// </summary>
        public System.DateTime dateTime { get { return new System.DateTime(this.year, this.month, this.day); } }
        public void SetDate(int _date) { this.date = _date; }
      }

      public int weekNo;
      /// <summary>
      /// Write-only. It stores the packed date, then builds and discards a DateTime, so an invalid
      /// date throws here at assignment.
      /// </summary>
      public int dateIndex {
        set {
          this.dayInfo.SetDate(value);
          new System.DateTime(this.dayInfo.year, this.dayInfo.month, this.dayInfo.day);
        }
      }
      public System.DateTime dateTime { get { return this.dayInfo.dateTime; } }
      public System.DayOfWeek dayOfWeek { get { return this.dateTime.DayOfWeek; } }
      public long accExp;
      public long donate;
      public DayInfo dayInfo = new DayInfo();
    }

    public class MemberWeeklyInfos {
      public int weekNo;
      public Club.User user;
      public List<MemberWeeklyInfo> currWeeklyInfo;
      public List<MemberWeeklyInfo> prevWeeklyInfo;

      /// <summary>
      /// Entries whose weekNo matches this week number go to currWeeklyInfo; all others go to
      /// prevWeeklyInfo.
      /// </summary>
      public MemberWeeklyInfos(int _weekNo) {
        this.weekNo = _weekNo;
        this.user = new Club.User();
        this.currWeeklyInfo = new List<MemberWeeklyInfo>();
        this.prevWeeklyInfo = new List<MemberWeeklyInfo>();
      }
      public void AddData(MemberWeeklyInfo info) {
        // Null entries are ignored.
        if (info == null) return;
        if (this.weekNo == info.weekNo) this.currWeeklyInfo.Add(info);
        else this.prevWeeklyInfo.Add(info);
      }
    }
    public class MemberListInfo {
      public int clubKey;
      public List<Club.User> users;
    }
    public class OccupyRegistInfo {
      public int staduimID;
      public int useClubMoney;
      public System.Int64 remainClubMoney;
    }
    public class UseMoneyInfo {
      public int useGold;
      public int useCash;
      public int useClubMoney;
      public System.Int64 remainGold;
      public System.Int64 remainCash;
      public System.Int64 remainClubMoney;
    }

    /// <summary>
    /// 장비[ItemID]를 경험치로 사용하여 경험치 을/를 획득하였습니다. 의 결과 정보
    /// </summary>
    public class EquipExpUpResultInfo {
      /// <summary>
      /// The result is valid only after SetEquipBase and at least one AddDelItemID call, because
      /// the ID list is created on first add. remainExp is 0 until a base is set.
      /// </summary>
      public EquipBase eqBase { get; private set; }
      public List<int> delItemIDs { get; private set; }
      public int rewardExp;
      
      public int remainExp {
        get { return eqBase == null ? 0 : eqBase.exp; }
      }

      /// <summary>
      /// 결과 정보가 유효한지 체크
      /// </summary>
      public bool isValid {
        get { return (this.eqBase == null || this.delItemIDs == null ? false : true); }
      }

      public void SetEquipBase(EquipBase _eqBase) {
        this.eqBase = _eqBase;
      }
      public void AddDelItemID(int itemID) {
        if (this.delItemIDs == null) this.delItemIDs = new List<int>();

        this.delItemIDs.Add(itemID);
      }
    }

    public class DeleteItemInfo {
      public DeleteItemInfo(int _itemID, int _count) {
        this.itemID = _itemID;
        this.count = _count;
      }

      public int itemID;
      public int count;
    }

    /// <summary>
    /// 장비 강화 결과 정보
    /// </summary>
    public class EquipTranscendResultInfo {
      /// <summary>
      /// Any nonzero value counts as success in isSuccess.
      /// </summary>
      public byte enchantResult; // 0x0(실패), 0x1(성공)
      public EquipBase eqBase { get; private set; }
      public List<DeleteItemInfo> delItemInfos;

      public bool isSuccess {
        get { return (0x0 < this.enchantResult ? true : false); }
      }
      public int orgItemID = 0;
      /// <summary>
      /// Reads 0 until SetEquipBase is called.
      /// </summary>
      public int resultItemID {
        get { return (this.eqBase == null ? 0 : this.eqBase.itemID); }
      }

      /// <summary>
      /// 결과 정보가 유효한지 체크
      /// </summary>
      public bool isValid {
        // Like the exp-up result, this needs a base and at least one deleted-item entry, since the
        // list is created on first add.
        get { return (this.eqBase == null || this.delItemInfos == null ? false : true); }
      }

      public void SetEquipBase(EquipBase _eqBase) {
        this.eqBase = _eqBase;
      }
      /// <summary>
      /// Wraps the pair in a DeleteItemInfo and adds it through the overload below.
      /// </summary>
      public void AddDelItemID(int itemID, int itemCount) {
        AddDelItemID(new DeleteItemInfo(itemID, itemCount));
      }
      public void AddDelItemID(DeleteItemInfo addItem) {
        if (this.delItemInfos == null) this.delItemInfos = new List<DeleteItemInfo>();

        this.delItemInfos.Add(addItem);
      }
    }

    public class TranscendItemInfo {
      public int uID;
      public int itemID;
      public int count;
    }

    public struct QuitUserInfo {
      public byte btExile;
      public int userKey;
      public string userName;
    }
    #endregion
  }
}
