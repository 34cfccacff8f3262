/*
 * Exchanges turn-versus, tutorial, opponent-lineup and versus ranking packets with the server,
 * with one method to write each request and one to read each reply. Each request method takes a
 * protocol token through Packet.Lock, shows the waiting UI, serializes its fields through a
 * PacketWriter from netMgr and sends. The matching reply method releases that token, hides the UI
 * and reads fields strictly in wire order. The reply methods write the results into singleton
 * managers, reached through static properties that look the singleton up on every access. The E_
 * handlers and the N_ turn-end send use no token and no waiting UI.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
  public static partial class GProtocol
  {
    /// <summary>
    /// [TURN VERSUS] 하프이닝 종료. 
    /// </summary>
    public static Result OnSend_N_TURNVERSUS_MATCH_TURN_END(Match.GameKeeper gKeeper)
    {
      // A null keeper logs an error and pauses the editor through Debug.Break. It returns an
      // INGAME_ERROR result built with a zero first argument, and nothing is sent.
      if (gKeeper == null) { Debug.LogError("!!!--ERROR--!!!"); Debug.Break(); return new Result(0, (ushort)eResult.INGAME_ERROR); }

      // packetWriter 생성
      PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.N_TURNVERSUS_MATCH_TURN_END, PACKET_ENCRYPT_TYPE.pET_NONE);

      // 이닝 점수
      pw.Serialize((byte)gKeeper.playInningScore);
      // 투수 스테미너
      pw.Serialize((byte)gKeeper.pitcherStamina);
      // 투구 수 
      pw.Serialize(gKeeper.pitchCount);
      // 타석 순서 
      pw.Serialize((byte)gKeeper.batterIndex);

      // Record
      OnPack_N_TURNVERSUS_MATCH_RECORD(pw, gKeeper.awayTeamData.pitcherRecords);
      // Counting the away pitcher list just before, the four record lists go out in a fixed order:
      // away pitchers, away batters, home pitchers, home batters. Each list carries its own count
      // prefix, so the receiver can only split them correctly if this order is kept.
      OnPack_N_TURNVERSUS_MATCH_RECORD(pw, gKeeper.awayTeamData.batterRecords);
      OnPack_N_TURNVERSUS_MATCH_RECORD(pw, gKeeper.homeTeamData.pitcherRecords);
      OnPack_N_TURNVERSUS_MATCH_RECORD(pw, gKeeper.homeTeamData.batterRecords);

      // Situation
      OnPack_N_SEASON_INGAME_SITUATION(pw, gKeeper);

      // The keeper is touched only after a successful send. A failed send leaves this
      // half-inning's records and situations in the keeper for another attempt.
      if (pw.SendPacketEx() == true)
      {
        // Logging runs before Reset, so LOG_GameSituations still sees the situations that were
        // just sent.
        gKeeper.LOG_GameSituations();
        gKeeper.Reset();
        return Result.OK;
      }

      // This method took no protocol token, so on failure there is nothing to unlock.
      Debug.LogError("[INGAME] OnSend_N_TURNVERSUS_MATCH_TURN_END error!");
      return Result.Failed;
    }

    /// <summary>
    /// 기록 정보 패킹 
    /// </summary>
    static void OnPack_N_TURNVERSUS_MATCH_RECORD(PacketWriter pw, List<Match.xPlayerRecord> records)
    {
      // The count goes out as one byte, but every record in the list is still written after it. A
      // list of 256 records sends a count of 0 followed by 256 entries. recordType and recordValue
      // are also cut down to a byte each.
      pw.Serialize((byte)records.Count);
      foreach (Match.xPlayerRecord record in records)
      {
        pw.Serialize(record.playerID);
        pw.Serialize((byte)record.recordType);
        pw.Serialize((byte)record.recordValue);
      }
    }

    /// <summary>
    /// Writes a situation count byte, then nine fields for each situation fetched by index from the
    /// keeper with GetSituation.
    /// </summary>
    static void OnPack_N_TURNVERSUS_MATCH_SITUATION(PacketWriter pw, Match.GameKeeper gKeeper)
    {
      // The loop is bounded by the byte-cast count, not the keeper's int. Situations past index
      // 254 are therefore never written, and the written count always matches the entries that
      // follow it.
      byte situationCount = (byte)gKeeper.situationCount;
      pw.Serialize(situationCount);
      for (int i = 0; i < situationCount; ++i)
      {
        Match.GameSituationInfo situationInfo = gKeeper.GetSituation(i);
        if (situationInfo == null) { Debug.LogError("!!!--ERROR--!!!"); Debug.Break(); }
        // playerID is written at its own width; the other eight fields are each cast to one byte.
        pw.Serialize(situationInfo.playerID);
        pw.Serialize((byte)situationInfo.inning);
        pw.Serialize((byte)situationInfo.inningType);
        pw.Serialize((byte)situationInfo.situation);
        pw.Serialize((byte)situationInfo.enchant);
        pw.Serialize((byte)situationInfo.position);
        pw.Serialize((byte)situationInfo.index);
        pw.Serialize((byte)situationInfo.overall);
        pw.Serialize((byte)situationInfo.extraValue);
      }
    }


    /// <summary>
    /// [TURN VERSUS] 매치 종료. 
    /// </summary>
    public static Result OnSend_R_TURNVERSUS_MATCH_INNING_END(uint matchID, Match.GameManager gameMgr)
    {
      // If Packet.Lock refuses the token for this protocol, Locked is returned before the UI or
      // the packet are touched. OnRecv_A_TURNVERSUS_MATCH_INNING_END releases this token.
      if (Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END) == false)
      {
        return Result.Locked;
      }
      // The waiting UI stays up until the reply handler hides it.
      WaitingUI.Active(true, null);

      // packetWriter 생성
      PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END, PACKET_ENCRYPT_TYPE.pET_NONE);

      // 전송할 변수 초기화 
      pw.Serialize((uint)gameMgr.gameKeeper.gameNo);
      // The game number is taken from gameMgr.gameKeeper.
      pw.Serialize((byte)(gameMgr.gameInfo.IsGameEnd() ? 1 : 0)); // 매치 종료 여부 
      // The three pitcher IDs follow at their own width, in the order win, lose, save.
      pw.Serialize(gameMgr.gameKeeper.winPitcherID); // 승리 투수
      pw.Serialize(gameMgr.gameKeeper.losePitcherID); // 패전 투수
      pw.Serialize(gameMgr.gameKeeper.savePitcherID); // 세이브 투수  

      if (pw.SendPacketEx() == true) return Result.OK;

      return Result.Failed;
    }

    /// <summary>
    /// The token is released, the waiting UI hidden and the inning change unpaused before the
    /// result byte is read, so all three happen even when the server reports failure. matchReward
    /// is assigned only on OK; otherwise the caller's value is left as it was.
    /// </summary>
    public static Result OnRecv_A_TURNVERSUS_MATCH_INNING_END(PacketRead reader, ref TurnVersus.MatchReward matchReward)
    {
      Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END);
      WaitingUI.Active(false, null);
      Match.GameKeeper.UnPauseInningChange();

      byte pr = reader.ReadByte();
      if (pr == (byte)eResult.OK)
      {
        // The layout after the result byte is one state byte, twelve Int32 values, an Int64
        // sumPoint and a final Int32 eventRatio. Each read has to stay in this order.
        int matchState = reader.ReadByte();
        int addActivePoint = reader.ReadInt32();
        int addWin = reader.ReadInt32();
        int addLose = reader.ReadInt32();
        int addDraw = reader.ReadInt32();
        int addHomerun = reader.ReadInt32();
        int addStrikeOut = reader.ReadInt32();
        int addBlock = reader.ReadInt32();
        int addMiss = reader.ReadInt32();
        int addHeavyPitch = reader.ReadInt32();
        int addMpReg = reader.ReadInt32();
        int addTutorialCount = reader.ReadInt32();
        int addPointReward = reader.ReadInt32();
        long sumPoint = reader.ReadInt64();
        int eventRatio = reader.ReadInt32();

        // InitPrevExchange is called before Point_Change, which receives the server's sumPoint
        // exactly as read.
        userBase.InitPrevExchange();
        userBase.Point_Change(sumPoint);

        // gradePoint accumulates while curInningPoint is overwritten. With gradePoint 100 and
        // addActivePoint 15, gradePoint becomes 115 and curInningPoint becomes 15.
        turnVsMgr.gradePoint += addActivePoint;
        turnVsMgr.curInningPoint = addActivePoint;
        // Each weekly counter is indexed by its TurnVersusWeeklyState value cast to int, and the
        // server's value is added to it as a delta.
        turnVsMgr.weeklyInfo.weeklyRecord[(int)TurnVersus.TurnVersusWeeklyState.WIN] += addWin;
        turnVsMgr.weeklyInfo.weeklyRecord[(int)TurnVersus.TurnVersusWeeklyState.LOSE] += addLose;
        turnVsMgr.weeklyInfo.weeklyRecord[(int)TurnVersus.TurnVersusWeeklyState.DRAW] += addDraw;
        turnVsMgr.weeklyInfo.weeklyRecord[(int)TurnVersus.TurnVersusWeeklyState.HOMERUN] += addHomerun;
        turnVsMgr.weeklyInfo.weeklyRecord[(int)TurnVersus.TurnVersusWeeklyState.STRIKE_OUT] += addStrikeOut;
        turnVsMgr.weeklyInfo.weeklyRecord[(int)TurnVersus.TurnVersusWeeklyState.BLOCK] += addBlock;
        turnVsMgr.weeklyInfo.weeklyRecord[(int)TurnVersus.TurnVersusWeeklyState.MISS] += addMiss;
        turnVsMgr.weeklyInfo.weeklyRecord[(int)TurnVersus.TurnVersusWeeklyState.HEAVY_PITCH] += addHeavyPitch;

        // A new reward object replaces whatever the caller passed in. matchIDx is fixed at 0, and
        // any nonzero state byte sets isMatchEnd.
        matchReward = new TurnVersus.MatchReward();
        matchReward.matchIDx = 0;
        matchReward.isMatchEnd = (matchState > 0 ? true : false);
        matchReward.addActivePoint = addActivePoint;
        // sumActivePoint is read after the += above, so it already includes this inning's points
        // (115 in the example above).
        matchReward.sumActivePoint = turnVsMgr.gradePoint;
        matchReward.eventRatio = eventRatio;
        matchReward.SetReward(addMpReg, addTutorialCount, addPointReward);
      }

      return new Result(pr);
    }

    /// <summary>
    /// [TURN VERSUS] 자동 경기 
    /// </summary>
    public static Result OnSend_R_TURNVERSUS_MATCH_PUSH(uint matchIDx, int inningState)
    {
      // Follows the same lock and waiting-UI pattern as the other requests; the token is released
      // in OnRecv_A_TURNVERSUS_MATCH_PUSH.
      if (Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH) == false)
      {
        return Result.Locked;
      }
      WaitingUI.Active(true, null);

      PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH, PACKET_ENCRYPT_TYPE.pET_NONE);

      // matchIDx goes out at full width, followed by inningState truncated to one byte.
      pw.Serialize(matchIDx);
      pw.Serialize((byte)inningState);

      if (pw.SendPacketEx() == true) return Result.OK;

      return Result.Failed;
    }

    /// <summary>
    /// The reply carries only a result byte, which is wrapped in a Result and returned to the
    /// caller.
    /// </summary>
    public static Result OnRecv_A_TURNVERSUS_MATCH_PUSH(PacketRead reader)
    {
      Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH);
      WaitingUI.Active(false, null);

      byte pr = reader.ReadByte();

      return new Result(pr);
    }

    /// <summary>
    /// 튜토리얼 진행 사항 요청
    /// </summary>
    public static Result OnSend_R_TUTORIAL_USER_INFO()
    {
      // Besides the protocol type, this request carries no payload.
      if (Packet.Lock(PROTOCOL_TYPE.R_TUTORIAL_USER_INFO) == false)
      {
        return Result.Locked;
      }
      WaitingUI.Active(true, null);

      PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_TUTORIAL_USER_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

      if (pw.SendPacketEx() == true) return Result.OK;

      return Result.Failed;
    }

    /// <summary>
    /// 튜토리얼 진행 사항 응답
    /// </summary>
    public static Result OnRecv_A_TUTORIAL_USER_INFO(PacketRead reader)
    {
      // This reply has no result byte; the first byte read is the count of completed tutorial
      // keys.
      Packet.Unlock(PROTOCOL_TYPE.R_TUTORIAL_USER_INFO);
      WaitingUI.Active(false, null);

      byte _count = reader.ReadByte();
      // Every key is passed to ApplyComplete before the count is compared against MaxCount.
      for (int i = 0; i < _count; i++)
      {
        byte _key = reader.ReadByte();
        Singleton<TutorialManager>.Inst.ApplyComplete(_key);
      }

      // When the count exceeds MaxCount, Failed is returned and the keys applied above stay
      // applied, but CompleteCount is not updated. With MaxCount 10 and a count of 12, all 12 keys
      // are applied and the method fails.
      if (Singleton<TutorialManager>.Inst.MaxCount < _count) //! 완료한것보다 적을경우 에러처리
        return Result.Failed;
      else
        Singleton<TutorialManager>.Inst.CompleteCount = _count;

      return Result.OK;
    }

    /// <summary>
    /// 튜토리얼 완료 요청
    /// </summary>
    public static Result OnSend_R_TUTORIAL_COMPLETE(byte tutorialID)
    {
      if (Packet.Lock(PROTOCOL_TYPE.R_TUTORIAL_COMPLETE) == false)
      {
        return Result.Locked;
      }
      WaitingUI.Active(true, null);

      PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_TUTORIAL_COMPLETE, PACKET_ENCRYPT_TYPE.pET_NONE);
      // The tutorial ID is sent as a single byte.
      pw.Serialize(tutorialID);

      if (pw.SendPacketEx() == true) return Result.OK;

      return Result.Failed;
    }

    /// <summary>
    /// 튜토리얼 완료 응답
    /// </summary>
    public static Result OnRecv_A_TUTORIAL_COMPLETE(PacketRead reader)
    {
      // On OK, the tutorial ID echoed back by the server is read and applied, not the ID that was
      // sent.
      Packet.Unlock(PROTOCOL_TYPE.R_TUTORIAL_COMPLETE);
      WaitingUI.Active(false, null);

      byte pr = reader.ReadByte();
      if (pr == (byte)eResult.OK)
      {
        byte tutorialID = reader.ReadByte();
        Singleton<TutorialManager>.Inst.ApplyComplete(tutorialID);
      }

      return new Result(pr);
    }

    /// <summary>
    /// 상대 팀 라인업 정보 요청
    /// </summary>
    public static Result OnSend_R_USER_LINEUP(int userIndex, byte userDivision)
    {
      if (Packet.Lock(PROTOCOL_TYPE.R_USER_LINEUP) == false)
      {
        return Result.Locked;
      }
      WaitingUI.Active(true, null);

      // Fetches the same singleton that netMgr returns, but directly.
      PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_USER_LINEUP, PACKET_ENCRYPT_TYPE.pET_NONE);
      // The division byte goes out before the index, whereas the reply reads the index first.
      pw.Serialize(userDivision);
      pw.Serialize(userIndex);

      if (pw.SendPacketEx() == true) return Result.OK;

      return Result.Failed;
    }

    /// <summary>
    /// 상대 팀 라인업 정보 응답
    /// </summary>
    public static Result OnRecv_A_USER_LINEUP(PacketRead reader, ref UserTeamInfo userTeamInfo)
    {
      // Reads the opponent in a fixed order: header, rosters, cards, lineup entries, then per-mode
      // rank data. Any early return leaves the rest of the reader unread.
      Packet.Unlock(PROTOCOL_TYPE.R_USER_LINEUP);
      WaitingUI.Active(false, null);

      // The header is an Int32 index, a division byte, the team name string, a national byte and a
      // win-streak byte.
      int userIndex = reader.ReadInt32();
      byte userDivision = reader.ReadByte();
      string userTeamName = reader.ReadString();
      int userNational = reader.ReadByte();
      byte winStreak = reader.ReadByte();

      // A zero index or an empty team name fails with NET_LOGIC_ERROR before any roster is built,
      // and userTeamInfo is left unassigned.
      if (userIndex == 0 || string.IsNullOrEmpty(userTeamName) == true)
      {
        Debug.LogError("#Network A_USER_LINEUP failed!");
        return new Result(0, (ushort)eResult.NET_LOGIC_ERROR);
      }

      // A server byte of 0 becomes division 1. Because the value is a byte, 255 wraps to 0.
      userDivision += 1;      // 서버에서 범위가 -1이다.
      UserRosterInfo rInfo = new UserRosterInfo(userIndex, userDivision, userTeamName, userNational, winStreak);

      // cInfo collects the cards built below so that lineup entries can look them up by unique ID.
      UserCardInfo cInfo = new UserCardInfo();
      // Each roster has a number byte and a uniform Int32. BuildRoster creates the roster inside
      // rInfo first, then its deck IDs are read into it by OnRead_TEAMDECK.
      byte rosterCount = reader.ReadByte();
      for (int r = 0; r < rosterCount; ++r)
      {
        // 로스터 번호
        int rosterNo = reader.ReadByte();
        // 유니폼정보
        int teamUniform = reader.ReadInt32();
        Roster roster = rInfo.BuildRoster(rosterNo);
        OnRead_TEAMDECK(reader, ref roster.teamDeckIDs);
        roster.ApplyTeamUniform(teamUniform);
      }
      byte teamCardCount = reader.ReadByte();
      for (int i = 0; i < teamCardCount; ++i)
      {
        // Each card has a fixed layout: uniqueID, playerID, an enchant byte, exp, a rental byte,
        // six Int32 item IDs and fourteen stat bytes. All of it is read even when no card is
        // built, which keeps the stream aligned.
        Match.xPlayerData xData = new Match.xPlayerData();
        xData.uniqueID = reader.ReadInt32();
        xData.playerID = reader.ReadInt32();
        xData.enchant = reader.ReadByte();
        xData.exp = reader.ReadInt32();
        xData.isRental = reader.ReadByte() > 0 ? true : false;
        xData.equipItemIDs = new int[6];
        for (int itemIndex = 0; itemIndex < 6; ++itemIndex)
        {
          xData.equipItemIDs[itemIndex] = reader.ReadInt32();
        }
        for (int grp = 0; grp < 14; ++grp)
        {
          xData.SetAddStat(grp, reader.ReadByte());
        }
        // Card fields are copied only when both BuildPlayer and BuildCard return objects.
        // Otherwise no card exists for that unique ID, and a later lineup entry referring to it is
        // skipped.
        PlayerBase playerBase = xData.BuildPlayer();
        if (playerBase != null)
        {
          var cardBase = cInfo.BuildCard(playerBase.uniqueID, playerBase.playerID, playerBase.playerEnchant);
          if (cardBase != null)
          {
            cardBase.trainingEXP = playerBase.trainingEXP;
            cardBase.trainingPoint = playerBase.trainingPoint;
            cardBase.remainRecharter = playerBase.remainRecharter;
            cardBase.SetRentalState((byte)(playerBase.isRentalCard ? 1 : 0));
            cardBase.isLock = playerBase.isLock;
            cardBase.skillUID = playerBase.skillUID;
            cardBase.price = playerBase.price;
            // isRentalCard is set from the packet flag after SetRentalState has used playerBase,
            // so the packet value is the one that remains.
            cardBase.isRentalCard = xData.isRental;
            cardBase.playerEnchantPoint = playerBase.playerEnchantPoint;
          }
        }
      }

      // curRoster is cached across entries and FindRoster runs only when the roster number
      // changes. Entries for rosters 1, 1, 2 cause two lookups.
      Roster curRoster = null;
      byte lineupCount = reader.ReadByte();
      for (int i = 0; i < lineupCount; ++i)
      {
        int _rosterNo = reader.ReadByte();
        int _pos = reader.ReadByte();
        int _atOrder = reader.ReadByte();
        int _cardUID = reader.ReadInt32();
        bool _isRental = reader.ReadByte() > 0 ? true : false;

        if (curRoster == null || curRoster.rosterNo != _rosterNo)
          curRoster = rInfo.FindRoster(_rosterNo);

        // An unknown roster is logged and the entry skipped. Its bytes were already read, so the
        // next entry still lines up.
        if (curRoster == null)
        {
          Debug.LogErrorFormat("[LOAD] roster({0}) find is failed!", _rosterNo);
          Debug.DebugBreak();
          continue;
        }

        PlayerBase player = null;
        // A card UID of zero or less marks an empty slot, and ApplyLineup receives a null player.
        // A positive UID that cInfo cannot find skips the entry.
        if (_cardUID > 0)
        {
          player = cInfo.FindCard(_cardUID);
          if (player == null)
          {
            Debug.LogErrorFormat("[LOAD] card({0}) find is failed!", _cardUID);
            Debug.DebugBreak();
            continue;
          }
        }

        // The position byte is cast straight to PlayerPosition.
        curRoster.ApplyLineup(_atOrder, (PlayerPosition)_pos, player, _isRental);
      }

      #region 랭크 정보 부분
      UserVsRankInfo vsinfo = new UserVsRankInfo(userIndex, userTeamName);

      // For each of the two modes, the mode type comes from the loop index through GetModeType;
      // only the six Int32 values are read from the packet.
      for (int i = 0; i < 2 /* VsMOD Count*/; i++)
      {
        VsModeRankInfo modeRank = new VsModeRankInfo();
        modeRank.modeType = Versus.Utility.GetModeType((byte)i);
        modeRank.rankPoint = reader.ReadInt32();
        modeRank.lastRanking = reader.ReadInt32();
        modeRank.winCount = reader.ReadInt32();
        modeRank.drawCount = reader.ReadInt32();
        modeRank.loseCount = reader.ReadInt32();
        modeRank.maxWinContinue = reader.ReadInt32();

        vsinfo.AddModeRankInfo(modeRank, false);
      }
      #endregion

      // Make combines the roster and rank info. A null result fails with LOADING_LIMIT after the
      // whole packet has been read, and userTeamInfo is then null.
      userTeamInfo = UserTeamInfo.Make(rInfo, vsinfo);

      if (userTeamInfo == null)
        return new Result(0, (ushort)eResult.LOADING_LIMIT);

      return Result.OK;
    }
    #region IsValid, Manager Instance

    /// <summary>
    /// These properties keep no field and resolve the singleton on each access, so the instance
    /// current at the time of the call is used.
    /// </summary>
    static NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    static UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    static DailyData dailyData { get { return Singleton<UserBase>.Inst.dailyData; } }
    static NewDailyData newDailyData { get { return Singleton<UserBase>.Inst.newDailyData; } }
    static ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }
    static EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }
    static CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
    static RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }
    static GoodsManager goodsMgr { get { return Singleton<GoodsManager>.Inst; } }
    static FriendManager friendMgr { get { return Singleton<FriendManager>.Inst; } }
    static TrainingManager trainingMgr { get { return Singleton<TrainingManager>.Inst; } }
    static MissionPackageManager missionPackageMgr { get { return Singleton<MissionPackageManager>.Inst; } }
    static MissionDailyManager missionDailyMgr { get { return Singleton<MissionDailyManager>.Inst; } }
    static AchievementManager achievementMgr { get { return Singleton<AchievementManager>.Inst; } }
    static HallofFameManager halloffameMgr { get { return Singleton<HallofFameManager>.Inst; } }
    static CollectionManager collectionMgr { get { return Singleton<CollectionManager>.Inst; } }
    static BroadCastManager broadCastMgr { get { return Singleton<BroadCastManager>.Inst; } }
    static NoticeMarkManager noticeMarkMgr { get { return Singleton<NoticeMarkManager>.Inst; } }
    static DynamicEventManager dyncEventMgr { get { return Singleton<DynamicEventManager>.Inst; } }
    static RouletteManager rouletteMgr { get { return Singleton<RouletteManager>.Inst; } }
    static HomerunManager homerunMgr { get { return Singleton<HomerunManager>.Inst; } }
    static SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
    /// <summary>
    /// Reached through seasonMgr, so it depends on that manager's hrDerbyMgr field.
    /// </summary>
    static Season.HRDerbyManager sHRDerbyMgr { get { return seasonMgr.hrDerbyMgr; } }
    static AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }
    static ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }
    static PlayerPieceManager playerPieceMgr { get { return Singleton<PlayerPieceManager>.Inst; } }
    static VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }
    static TurnVersusManager turnVsMgr { get { return Singleton<TurnVersusManager>.Inst; } }
    static ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
    #endregion



    /// <summary>
    /// Casts the enum to a byte and forwards it, so both overloads send the same single mode byte.
    /// </summary>
    public static Result OnSend_R_VERSUS_INFO(Versus.eModeType modeType)
    {
      return OnSend_R_VERSUS_INFO((byte)modeType);
    }
    public static Result OnSend_R_VERSUS_INFO(byte modeType)
    {
      // 토큰 차지
      if (Packet.Lock(PROTOCOL_TYPE.R_VERSUS_INFO) == false)
      {
        return Result.Locked;
      }
      WaitingUI.Active(true, null);

      // packetWriter 생성
      PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
      // 전송할 변수 초기화 
      pw.Serialize(modeType);

      // 패킷 전송
      if (pw.SendPacketEx() == true) return Result.OK;

      return Result.Failed;
    }

    /// <summary>
    /// The layout is a mode byte and four Int32 description values, followed by the mode's stats
    /// and ranker list.
    /// </summary>
    public static Result OnRecv_A_VERSUS_INFO(PacketRead reader)
    {
      // 토큰삭제
      Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_INFO);
      WaitingUI.Active(false, null);

      //누적경기, 시즌일, 시즌번호, 현시즌 경기시간
      byte modeType = reader.ReadByte();
      int nContinueDays = reader.ReadInt32();
      int nSeasonDays = reader.ReadInt32();
      int nSeasonNumber = reader.ReadInt32();
      int playTime = reader.ReadInt32();

      // The description values are stored with 0 as the first argument.
      versusMgr.SetVersusDescInfo(0, nContinueDays, nSeasonDays, nSeasonNumber, playTime);

      VersusInfo vInfo = versusMgr.GetVersusInfo(Versus.Utility.GetModeType(modeType));
      // For an unknown mode, the error is logged, the editor paused and the remaining bytes left
      // unread. OK is still returned.
      if (vInfo == null)
      {
        Debug.LogErrorFormat("[VERSUS] versusType({0}) is error!", modeType);
        Debug.Break();
      }
      else
      {
        // 이번 시즌 전적
        vInfo.rateInfo.currSeasonCurrPoint = reader.ReadInt32();
        vInfo.rateInfo.currRankRecord.userRank = reader.ReadInt32();
        vInfo.rateInfo.currRankRecord.successive = reader.ReadInt32();
        vInfo.rateInfo.currRankRecord.homerun = reader.ReadInt32();
        vInfo.rateInfo.currRankRecord.strikeOut = reader.ReadInt32();
        // 전 시즌 전적
        vInfo.rateInfo.prevRankRecord.userRank = reader.ReadInt32();
        vInfo.rateInfo.prevRankRecord.successive = reader.ReadInt32();
        vInfo.rateInfo.prevRankRecord.homerun = reader.ReadInt32();
        vInfo.rateInfo.prevRankRecord.strikeOut = reader.ReadInt32();
        // 승,패,무,현재연승,최고연승,홈런,탈삼진
        vInfo.rateInfo.nWinCount = reader.ReadInt32();
        vInfo.rateInfo.nDrawCount = reader.ReadInt32();
        vInfo.rateInfo.nLoseCount = reader.ReadInt32();
        vInfo.rateInfo.nNowSuccessiveCount = reader.ReadInt32();
        vInfo.rateInfo.nMaxSuccessiveCount = reader.ReadInt32();
        vInfo.rateInfo.nBatterHomerunCount = reader.ReadInt32();
        vInfo.rateInfo.nPitcherStrikeOutCount = reader.ReadInt32();

        // A negative current streak from the server is stored as 0.
        if(vInfo.rateInfo.nNowSuccessiveCount < 0)
        {
          vInfo.rateInfo.nNowSuccessiveCount = 0;
        }

        vInfo.penaltyPoint = reader.ReadInt32();

        // The ranker list is replaced rather than appended to; up to 255 entries follow the count
        // byte.
        vInfo.rankerInfos.Clear();
        byte rankCount = reader.ReadByte();

        for (int i = 0; i < rankCount; ++i)
        {
          Versus.UserRankInfo rInfo = new Versus.UserRankInfo();

          /* 유저유니크, 홈팀명, 액션랭킹포인트, 액션랭킹, 이전액션랭킹, 홈팀번호, 국가코드 */
          rInfo.ranking = reader.ReadInt32();
          rInfo.rankPoint = reader.ReadInt32();
          rInfo.prevRanking = reader.ReadInt32();
          rInfo.userIndex = reader.ReadInt32();
          rInfo.userDevision = reader.ReadByte();
          rInfo.userTeamNo = reader.ReadByte();
          rInfo.userNational = reader.ReadByte();
          rInfo.userTeamName = reader.ReadString();

          vInfo.rankerInfos.Add(rInfo);
        }

        // After loading, the list is re-sorted by UserRankInfo's own comparison, so the server's
        // order is not kept.
        vInfo.rankerInfos.Sort();
        
        // The goal manager is cleaned up after every successful load of a known mode.
        vInfo.vsGoalMgr.Cleanup();
      }

      return Result.OK;
    }

    /// <summary>
    /// [VERSUS] 위클리 전적 조회
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    public static Result OnRecv_E_VERSUS_WEEKLY_REWARD(PacketRead reader, out Versus.eModeType modeType)
    {
      // This handler takes no token and shows no waiting UI. modeType is assigned from the state
      // byte even when seasonNo is 0 or less.
      int seasonNo = reader.ReadInt32();
      byte state = reader.ReadByte();

      int actionPoint = reader.ReadInt32();
      int winCount = reader.ReadInt32();
      // The draw count is read and discarded to keep the following fields aligned.
      reader.ReadInt32(); // drawCount
      int loseCount = reader.ReadInt32();
      int currSuccessive = reader.ReadInt32();
      int homerunCount = reader.ReadInt32();
      int strikeoutCount = reader.ReadInt32();

      modeType = Versus.Utility.GetModeType(state);

      // A season result is applied only for a positive season number, but the reward list and
      // point below are read in every case.
      if (0 < seasonNo)
      {
        VersusInfo vsInfo = versusMgr.GetVersusInfo(modeType);
        if (vsInfo == null)
        {
          Debug.LogErrorFormat("[VERSUS] versusType({0}) is error!", state);
          Debug.Break();
        }
        else
        {
          Versus.ResultInfo resultInfo = new Versus.ResultInfo();
          resultInfo.seasonNo = seasonNo;
          resultInfo.playCount = winCount;
          resultInfo.rankPoint = actionPoint;
          resultInfo.rank_Point = loseCount;
          resultInfo.rank_Successive = currSuccessive;
          resultInfo.rank_HomeRun = homerunCount;
          resultInfo.rank_StrikeOut = strikeoutCount;

          // A fresh empty RewardInfo is installed here, and the loop below fills it.
          vsInfo.ApplyResultInfo(resultInfo);
          vsInfo.ApplyRewardInfo(new Versus.RewardInfo());

          // The flag is set when winCount is at least 5: a winCount of 4 gives false and 5 gives
          // true.
          vsInfo.SetPrevResult(winCount >= 5);
        }
      }

      // Each reward is an Int32 item, an Int32 count and a type byte. All are read even when no
      // VersusInfo exists, and entries whose isValid is false are dropped.
      byte rewardCount = reader.ReadByte();
      for (int i = 0; i < rewardCount; ++i)
      {
        int itemID = reader.ReadInt32();
        int count = reader.ReadInt32();
        byte nType = reader.ReadByte();      

        VersusInfo vsInfo = versusMgr.GetVersusInfo(Versus.Utility.GetModeType(state));
        if (vsInfo != null && vsInfo.rewardInfo != null)
        {
          Versus.RewardInfo.RewardItemEx rewardItem =
            new Versus.RewardInfo.RewardItemEx((Versus.RewardInfo.Type)nType, itemID, count);

          if (rewardItem.isValid)
          {
            vsInfo.rewardInfo.rewardItems.Add(rewardItem);
          }
        }
      }

      // A trailing Int64 is passed to Point_Change after all rewards are read.
      long point = reader.ReadInt64();         // 포인트
      userBase.Point_Change(point);

      return Result.OK;
    }

    /// <summary>
    /// [VERSUS] 선수별 기록 조회
    /// </summary>
    /// <returns></returns>
    public static Result OnSend_R_VERSUS_PLAYER_RECORD()
    {
      // 토큰 차지
      if (Packet.Lock(PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD) == false)
      {
        return Result.Locked;
      }
      WaitingUI.Active(true, null);

      // packetWriter 생성
      PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD, PACKET_ENCRYPT_TYPE.pET_NONE);

      // 패킷 전송
      if (pw.SendPacketEx() == true) return Result.OK;

      return Result.Failed;
    }

    /// <summary>
    /// [VERSUS] 선수별 기록 조회
    /// </summary>
    /// <returns></returns>
    public static Result OnRecv_A_VERSUS_PLAYER_RECORD(PacketRead reader)
    {
      // The waiting UI is hidden before the token is released, and all player records are reset
      // before any new ones are read.
      WaitingUI.Active(false, null);

      // 토큰삭제
      Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD);
      versusMgr.ResetPlayerRecords();

      VersusInfo versus = null;
      int teamID = Versus.Utility.userTeamID;
      // One buffer is reused for every batter and pitcher entry. Each Int16 read from the packet
      // is widened to int.
      int[] recordValueBuffer = new int[18];

      byte batterCount = reader.ReadByte();
      
      Debug.Log("##Versus PlayerRecord batter : " + batterCount);

      for (int i = 0; i < batterCount; ++i)
      {
        int playerID = reader.ReadInt32();
        byte versusType = reader.ReadByte();
        for (int j = 0; j < BatterRecord.Count; ++j)
        {
          recordValueBuffer[j] = reader.ReadInt16();
        }

        var modeType = Versus.Utility.GetModeType(versusType);
        // The VersusInfo lookup is cached and redone only when the mode changes, so entries with
        // modes A, A, B cause two lookups. The cache carries over into the pitcher loop.
        if (versus == null || versus.modeType != modeType)
        {
          versus = versusMgr.GetVersusInfo(modeType);
        }

        // If no player card matches the ID, the values have still been consumed, but no record is
        // created.
        var player = Manage.Utility.FindPlayerCard(playerID);
        if (player != null && versus != null)
        {
          var record = versus.MakeBatterRecord(player.uniqueID, player.playerID, teamID);
          // Each buffered value is stored under the record type with the same index.
          for (int ri = 0; ri < (int)BatterRecord.Type.COUNT; ++ri)
          {
            record.SetRecord((BatterRecord.Type)ri, recordValueBuffer[ri]);
          }
          record.SetBaseInfo(player.playerEnchant, (int)player.mainPosition);
        }
      }

      // Pitcher entries use the same layout as batters, with PitcherRecord.Count values each.
      byte pitcherCount = reader.ReadByte();

      Debug.Log("##Versus PlayerRecord pitcher : " + pitcherCount);

      for (int i = 0; i < pitcherCount; ++i)
      {
        int playerID = reader.ReadInt32();
        byte versusType = reader.ReadByte();
        for (int j = 0; j < PitcherRecord.Count; ++j)
        {
          recordValueBuffer[j] = reader.ReadInt16();
        }

        var modeType = Versus.Utility.GetModeType(versusType);
        if (versus == null || versus.modeType != modeType)
        {
          versus = versusMgr.GetVersusInfo(modeType);
        }

        var player = Manage.Utility.FindPlayerCard(playerID);
        if (player != null && versus != null)
        {
          var record = versus.MakePitcherRecord(player.uniqueID, player.playerID, teamID);
          for (int ri = 0; ri < (int)PitcherRecord.Type.COUNT; ++ri)
          {
            record.SetRecord((PitcherRecord.Type)ri, recordValueBuffer[ri]);
          }
          record.SetBaseInfo(player.playerEnchant, (int)player.mainPosition);
        }
      }

      return Result.OK;
    }

    /// <summary>
    /// [VERSUS] 보상 받기 후 최신 전적 정보.
    /// </summary>
    public static Result OnRecv_E_VERSUS_REWARD_RESULT(PacketRead reader)
    {
      // Season results are reset first. Exactly two mode blocks follow, each a mode byte and six
      // Int32 values.
      versusMgr.ResetSeasonResults();

      int seasonNo = reader.ReadInt32();

      for (int i = 0; i < 2; ++i)
      {
        byte modeType = reader.ReadByte();
        int playCount = reader.ReadInt32();
        int actionPoint = reader.ReadInt32();
        int rankingPoint = reader.ReadInt32();
        int rankingSuccessive = reader.ReadInt32();
        int rankingHomerun = reader.ReadInt32();
        int rankingStrikeOut = reader.ReadInt32();
        
        // Blocks with a nonpositive season number are still read, which keeps the reward list
        // aligned.
        if (0 < seasonNo)
        {
          VersusInfo vsInfo = versusMgr.GetVersusInfo(Versus.Utility.GetModeType(modeType));
          if (vsInfo == null)
          {
            Debug.LogErrorFormat("[VERSUS] versusType({0}) is error!", modeType);
            Debug.Break();
          }
          else
          {
            Versus.ResultInfo resultInfo = new Versus.ResultInfo();
            resultInfo.seasonNo = seasonNo;
            resultInfo.playCount = playCount;
            resultInfo.rankPoint = actionPoint;
            resultInfo.rank_Point = rankingPoint;
            resultInfo.rank_Successive = rankingSuccessive;
            resultInfo.rank_HomeRun = rankingHomerun;
            resultInfo.rank_StrikeOut = rankingStrikeOut;

            vsInfo.ApplyResultInfo(resultInfo);
            vsInfo.ApplyRewardInfo(new Versus.RewardInfo());

            // The previous-result flag is set when playCount is at least 5.
            vsInfo.SetPrevResult(playCount >= 5);
          }
        }
      }

      // Unlike the weekly reward handler, each entry here carries its own mode byte, and its
      // reward index is used as the RewardInfo.Type.
      byte rewardCount = reader.ReadByte();
      for (int i = 0; i < rewardCount; ++i)
      {
        byte modeType = reader.ReadByte();
        byte rewardIndex = reader.ReadByte();
        int itemID = reader.ReadInt32();
        int count = reader.ReadInt32();

        VersusInfo vsInfo = versusMgr.GetVersusInfo(Versus.Utility.GetModeType(modeType));
        if (vsInfo != null && vsInfo.rewardInfo != null)
        {
          Versus.RewardInfo.RewardItemEx rewardItem =
            new Versus.RewardInfo.RewardItemEx((Versus.RewardInfo.Type)rewardIndex, itemID, count);

          if (rewardItem.isValid)
          {
            vsInfo.rewardInfo.rewardItems.Add(rewardItem);
          }
        }
      }

      // The trailing Int64 is passed to Point_Change after all rewards are read.
      long point = reader.ReadInt64();         // 포인트
      userBase.Point_Change(point);

      return Result.OK;
    }

    /// <summary>
    /// 대결 입장권 조정.
    /// </summary>
    public static Result OnSene_R_VERSUS_TICKET(int currentTickCount)
    {
      // 토큰 차지
      if (Packet.Lock(PROTOCOL_TYPE.R_VERSUS_TICKET) == false)
      {
        return Result.Locked;
      }
      // currentTickCount goes out as a full Int32.
      WaitingUI.Active(true, null);

      // packetWriter 생성
      PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_TICKET, PACKET_ENCRYPT_TYPE.pET_NONE);
      // 전송할 변수 초기화 
      pw.Serialize(currentTickCount);

      // 패킷 전송
      if (pw.SendPacketEx() == true) return Result.OK;

      return Result.Failed;
    }

    /// <summary>
    /// 대결 입장권 알림.
    /// </summary>
    public static Result OnRecv_A_VERSUS_TICKET(PacketRead reader)
    {
      // 토큰삭제
      Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_TICKET);
      WaitingUI.Active(false, null);

      // The result byte is logged as a warning on every reply; the season number and count are
      // read only on OK.
      byte result = reader.ReadByte();

      Debug.LogWarning(string.Format("A_VERSUS_TICKET {0}", result));

      if (result == (byte)eResult.OK)
      {
        int nSeasonNumber = reader.ReadInt32();
        int nTasskCount = reader.ReadInt32();

        versusMgr.SetVersusTicketInfo(nSeasonNumber, nTasskCount);
      }

      return new Result(result);
    }

    /// <summary>
    /// [VERSUS] 랭킹 정보.
    /// </summary>
    public static Result OnSene_R_VERSUS_RANKING_USER(Match.PlayType playType, Versus.eRankType rankType)
    {
      // 토큰 차지
      if (Packet.Lock(PROTOCOL_TYPE.R_VERSUS_RANKING_USER) == false)
      {
        return Result.Locked;
      }
      WaitingUI.Active(true, null);

      // The requested rank type is stored before sending so the reply handler can fall back to it.
      versusMgr.tempRankTypeIdx = (byte)rankType;

      // packetWriter 생성
      PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_RANKING_USER, PACKET_ENCRYPT_TYPE.pET_NONE);
      // 전송할 변수 초기화 
      pw.Serialize(Versus.Utility.GetVersusType(playType));
      // The play type is converted with GetVersusType and the rank type with
      // ConvertToRankTypeByByte before being written.
      pw.Serialize(Versus.Utility.ConvertToRankTypeByByte(rankType));

      // 패킷 전송
      if (pw.SendPacketEx() == true) return Result.OK;

      return Result.Failed;
    }

    /// <summary>
    /// [VERSUS] 랭킹 정보.
    /// </summary>
    public static Result OnRecv_A_VERSUS_RANKING_USER(PacketRead reader, out Versus.UserRankList rankInfos)
    {
      // 토큰삭제
      Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_RANKING_USER);
      WaitingUI.Active(false, null);

      byte playType = reader.ReadByte();
      byte rankTypePacket = reader.ReadByte();
      int page = 1;
      byte requestUserCount = reader.ReadByte();

      // page is always 1. A rank type byte of 0 from the server means the stored tempRankTypeIdx
      // is used; any other byte is converted. Server 0 with a stored 2 gives (eRankType)2.
      rankInfos = new Versus.UserRankList(Versus.Utility.GetModeType(playType), rankTypePacket == 0 ? (Versus.eRankType)versusMgr.tempRankTypeIdx : Versus.Utility.ConvertToByteByRankType(rankTypePacket), page, requestUserCount);

      // Each entry uses the same field layout as the ranker entries in OnRecv_A_VERSUS_INFO, and
      // rankInfos receives them in server order.
      for (int i = 0; i < requestUserCount; ++i)
      {
        //유저유니크, 홈팀명, 액션랭킹포인트, 액션랭킹, 이전액션랭킹, 홈팀번호, 국가코드 
        Versus.UserRankInfo rInfo = new Versus.UserRankInfo();
        rInfo.ranking = reader.ReadInt32();
        rInfo.rankPoint = reader.ReadInt32();
        rInfo.prevRanking = reader.ReadInt32();
        rInfo.userIndex = reader.ReadInt32();
        rInfo.userDevision = reader.ReadByte();
        rInfo.userTeamNo = reader.ReadByte();
        rInfo.userNational = reader.ReadByte();
        rInfo.userTeamName = reader.ReadString();
        rankInfos.AddUserRankInfo(rInfo);
      }

      return Result.OK;
    }
  }
}
