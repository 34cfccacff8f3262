  /*
   * Restores a saved match in two ways: ApplyMatchGame pushes the stored team, player, record,
   * inning, runner and situation values into a live GameManager, and ApplyMatchResult builds a
   * GameResult inside a DataManager from the same fields without a running game. The caller fills
   * the public fields before either call, and this class only reads them, except that
   * SetPlayerOrder rewrites the batter and pitcher order fields on the xPlayerData entries. In net
   * mode only stamina, substitutions, pitch count, batting order and season records are applied.
   * Otherwise the inning and score, runners, situation log and pitcher decisions follow in that
   * order, and the game state is chosen last.
   */
  using System;
  using System.Collections.Generic;
  using UnityEngine;
  
  using Match;

namespace Match
{
  public class GameLoader
  {
      /// <summary>
      /// When true, ApplyMatchGame stops after player and season data and leaves the inning,
      /// runners, records and game state untouched.
      /// </summary>
      public bool isNetMode;
      /// <summary>
      /// Picks the resume state in ApplyGameState: true resumes at PitchAndSteal and false restarts
      /// from MatchInfo, unless the game is over or the inning has three outs.
      /// </summary>
      public bool isContinue;
      public bool playQuick;
      
      public PlayType playType;
      /// <summary>
      /// The inning the game resumes in; IsGameEnd treats any value below 9 as a game that is not
      /// over.
      /// </summary>
      public int playInning;
      public InningType playInningType;
      /// <summary>
      /// These counts are restored into gameInfo by ApplyGameInning; an outCount above 2 makes
      /// ApplyGameState switch to ChangeInning.
      /// </summary>
      public int outCount;
      public int ballCount;
      public int strikeCount;
      
      /// <summary>
      /// Win, loss and save pitcher IDs, handed to the game recorder in a live load or copied
      /// unchanged into the GameResult.
      /// </summary>
      public int winPitcherID;
      public int losePitcherID;
      public int savePitcherID;
      
      public xTeamLoadInfo awayTeamInfo = new xTeamLoadInfo();
      public xTeamLoadInfo homeTeamInfo = new xTeamLoadInfo();
      /// <summary>
      /// A playerID of 0, as built here by default, means the base is empty and ApplyGameRunner
      /// creates no runner.
      /// </summary>
      public xRunnerData runner_01base = new xRunnerData(0, 0);
      public xRunnerData runner_02base = new xRunnerData(0, 0);
      public xRunnerData runner_03base = new xRunnerData(0, 0);

      /// <summary>
      /// The saved situation log, replayed into the live game or handed over as-is to the
      /// GameResult; when it is null both ApplyGameSituation overloads return false.
      /// </summary>
      public GameSituation gameSituation;
      
      public GameLoader()
      {
          
      }

      // 경기용
      public bool ApplyMatchGame(GameManager gameMgr, bool isSimul = false)
      {
          GameRecorder.OnGameStart();
          // Roster changes for both teams come first, and the record steps below then look players
          // up by ID on these same Team objects.
          ApplyTeamPlayer(gameMgr.awayTeam, this.awayTeamInfo);
          ApplyTeamPlayer(gameMgr.homeTeam, this.homeTeamInfo);
          ApplySeasonRecord(gameMgr.awayTeam, this.awayTeamInfo);
          ApplySeasonRecord(gameMgr.homeTeam, this.homeTeamInfo);
          
          if (!this.isNetMode)
          {
            ApplyTeamRecord(gameMgr.awayTeam, this.awayTeamInfo);
            ApplyTeamRecord(gameMgr.homeTeam, this.homeTeamInfo);
            // ChangeInning runs inside this call, before the runner steps below read
            // gameMgr.attackTeam and defenseTeam.
            ApplyGameInning(gameMgr, isSimul);
            
            ApplyGameRunner(gameMgr, this.runner_01base, E_PLAYER_POSITION.ePP_RUNNER_1B);
            ApplyGameRunner(gameMgr, this.runner_02base, E_PLAYER_POSITION.ePP_RUNNER_2B);
            ApplyGameRunner(gameMgr, this.runner_03base, E_PLAYER_POSITION.ePP_RUNNER_3B);
            
            // The situation log is replayed before ApplyGameRecord, and each of the two steps ends
            // by resetting gameKeeper when one exists.
            ApplyGameSituation(gameMgr);
            // The holdCondition values are passed home first, then away, which matches the
            // parameter order of ApplyGameRecord.
            ApplyGameRecord(gameMgr, this.winPitcherID, this.losePitcherID, this.savePitcherID, this.homeTeamInfo.holdCondition, this.awayTeamInfo.holdCondition);
            // The state is chosen last because ApplyGameState reads the end-of-game check and the
            // out count, and both are only correct once the score and counts are restored.
            ApplyGameState(gameMgr);
          }

          Debug.Log("[LOADER] Match(...) game loading success!");
          // Always returns true; the results of the helper calls are not checked.
          return true;
      }
      
      
      /// <summary>
      /// Rebuilds the scoreboard by replaying each team's runs inning by inning. Away runs go under
      /// Top and home runs under Bottom, and entries of zero or less are skipped. Example: away
      /// inningScore {inning 1: 0, inning 2: 3} skips inning 1, then sets inning 2 and adds 3 at
      /// Top. Afterwards the current inning, half and counts are restored and ChangeInning is
      /// called. Outside simulation the on-field players are then cleared and recreated.
      /// </summary>
      private bool ApplyGameInning(GameManager gameMgr, bool isSimul)
      {
          GameScore gScore = gameMgr.gameInfo.gameScore;
          gScore.SetInningType(InningType.Top);
          foreach (xInningScore inningScore in this.awayTeamInfo.inningScore)
          {
              if (0 >= inningScore.score)
                  continue;
              
              gScore.SetInning(inningScore.inning);
              gScore.AddScore(inningScore.score);
          }
          
          gScore.SetInningType(InningType.Bottom);
          foreach (xInningScore inningScore in this.homeTeamInfo.inningScore)
          {
              if (0 >= inningScore.score)
                  continue;
              
              gScore.SetInning(inningScore.inning);
              gScore.AddScore(inningScore.score);
          }
          
          // The inning and half are set again after the replay because the loops leave the board
          // on the last home inning that had runs.
          gScore.SetInning(this.playInning);
          gScore.SetInningType(this.playInningType);
          
          gameMgr.gameInfo.SetOutCount(this.outCount);
          gameMgr.gameInfo.SetBallCount(this.ballCount);
          gameMgr.gameInfo.SetStrikeCount(this.strikeCount);
        
          gameMgr.ChangeInning(this.playInningType, isSimul);
          
          // Simulated loads skip building pitcher, batter and fielder objects. In play, both
          // teams' players and the runners are cleared first, so the recreated set replaces any
          // earlier one.
          if (!isSimul)
          {
              gameMgr.attackTeam.ClearPlayer();
              gameMgr.defenseTeam.ClearPlayer();
              gameMgr.playerMgr.ClearRunner();
              gameMgr.playerMgr.CreatePitcher();
              gameMgr.playerMgr.CreateBatter();
              gameMgr.playerMgr.CreateDefender();
              gameMgr.defenseAIMgr.SetDefensePlayer();
          }
          
          return true;
      }
      
      /// <summary>
      /// Copies stamina to each listed player found on the team and skips unknown IDs. Then it
      /// replays the substitutions in list order, sets the pitch count on team.pitcher as it stands
      /// after those changes, and restores the batting order. changeList is cleared after the
      /// replay, so none of the replayed substitutions stay in it.
      /// </summary>
      private bool ApplyTeamPlayer(Team team, xTeamLoadInfo teamData)
      {
          if (null != teamData.players)
          {
              foreach (xPlayerData playerData in teamData.players)
              {
                  Player player = team.FindPlayer(playerData.playerID);
                  if (null != player)
                  {
                      player.StaminaRate = playerData.staminaRate;
                  }
              }
          }
          
          if (null != teamData.changeDatas)
          {
              foreach (xChangeData changeData in teamData.changeDatas)
              {
                  team.ChangePlayer(changeData.outPlayerID, changeData.inPlayerID);
              }
          }
          
          team.pitcher.playerBase.pitchCount = teamData.pitchCount;
          team.changeList.Clear();
          team.SetBattingOrder(teamData.batterIndex);
          return true;
      }
      
      /// <summary>
      /// Writes saved batter, pitcher and streak values into each player's recorder. Entries are
      /// expected to be grouped by player: the last found player is reused while consecutive
      /// entries share its ID, and a new lookup happens only when the ID changes. The cached player
      /// carries over between the three lists, so a first pitcher entry with the same ID as the
      /// last batter entry reuses that player. Entries for unknown players or players without a
      /// recorder are dropped.
      /// </summary>
      private bool ApplyTeamRecord(Team team, xTeamLoadInfo teamData)
      {
          Player player = null;
          
          if (null != teamData.batterRecords)
          {
              foreach (xPlayerRecord playerRecord in teamData.batterRecords)
              {
                  if (null == player || player.playerID != playerRecord.playerID)
                  {
                      player = team.FindBatter(playerRecord.playerID);
                  }
                  if (null != player && null != player.recorder)
                  {
                      player.recorder.SetRecord((BatterRecord.Type)playerRecord.recordType, playerRecord.recordValue);
                  }
              }
          }

          if (null != teamData.pitcherRecords)
          {
              foreach (xPlayerRecord playerRecord in teamData.pitcherRecords)
              {
                  if (null == player || player.playerID != playerRecord.playerID)
                  {
                      player = team.FindPitcher(playerRecord.playerID);
                  }
                  if (null != player && null != player.recorder)
                  {
                      player.recorder.SetRecord((PitcherRecord.Type)playerRecord.recordType, playerRecord.recordValue, false);
                  }
              }
          }
          
          if (null != teamData.streakRecords)
          {
              foreach (xStreakRecord playerRecord in teamData.streakRecords)
              {
                  if (null == player || player.playerID != playerRecord.playerID)
                  {
                      player = team.FindPlayer(playerRecord.playerID);
                  }
                  if (null != player && null != player.recorder)
                  {
                      player.recorder.SetRecord((StreakRecord.Type)playerRecord.recordType, playerRecord.recordValue, false);
                  }
              }
          }
          return true;
      }
      
      /// <summary>
      /// Creates a runner only for a positive playerID. The batter is looked up on the attacking
      /// team and the pitcher on the defending team by pitcherID. OnEnterAtBat is recorded only
      /// when the batter is found, and the pitcher passed to it may be null.
      /// </summary>
      private bool ApplyGameRunner(GameManager gameMgr, xRunnerData data, E_PLAYER_POSITION pos)
      {
          if (0 < data.playerID)
          {
              gameMgr.playerMgr.CreateRunner(pos, data.playerID);
              Player batter = gameMgr.attackTeam.FindBatter(data.playerID);
              Player pitcher = gameMgr.defenseTeam.FindPitcher(data.pitcherID);
              if (null != batter)
              {
                  GameRecorder.OnEnterAtBat(batter, pitcher);
              }
          }
          return true;
      }
      
      /// <summary>
      /// Refreshes both team recorders, then hands the win, loss and save pitcher IDs and the hold
      /// conditions to the game recorder, and finally resets gameKeeper; each step is skipped when
      /// its object is null.
      /// </summary>
      private bool ApplyGameRecord(GameManager gameMgr, int winPID, int losePID, int savePID, int homeHC, int awayHC)
      {
          if (null != gameMgr.gameRecorder)
          {
              TeamRecorder awayTeamRecorder = gameMgr.gameRecorder.awayTeam;
              if (null != awayTeamRecorder)
              {
                  awayTeamRecorder.RefreshRecords();       // 복귀경기 시 비정상 로스터 순서에 따른 기록 수정
              }
              
              TeamRecorder homeTeamRecorder = gameMgr.gameRecorder.homeTeam;
              if (null != homeTeamRecorder)
              {
                  homeTeamRecorder.RefreshRecords();       // 복귀경기 시 비정상 로스터 순서에 따른 기록 수정
              }
                
            gameMgr.gameRecorder.ApplyPitchers(winPID, losePID, savePID, homeHC, awayHC);
          }
          
          if (null != gameMgr.gameKeeper)
          {
            gameMgr.gameKeeper.Reset();
          }
          
          return true;
      }
      
      /// <summary>
      /// Replays each saved situation in list order through Happend, which keeps positive sequence
      /// numbers, so the live log continues numbering after the highest loaded one. Returns false
      /// and applies nothing when there is no saved log.
      /// </summary>
      private bool ApplyGameSituation(GameManager gameMgr)
      {
          if (null == this.gameSituation)
              return false;
          
          for (int i = 0; i < this.gameSituation.count; ++i)
          {
              gameMgr.gameSituation.Happend(this.gameSituation[i]);
          }

          if (null != gameMgr.gameKeeper)
          {
              gameMgr.gameKeeper.LOG_GameSituations();
              gameMgr.gameKeeper.Reset();
          }
          
          return true;
      }
      
      /// <summary>
      /// Checked in priority order: a finished game, then three or more outs (inning change), then
      /// a resume at the pitch (PitchAndSteal) or a fresh start from the match info (MatchInfo).
      /// </summary>
      private bool ApplyGameState(GameManager gameMgr)
      {
          if (gameMgr.gameInfo.IsGameEnd())
          {
              gameMgr.SetGameState(StateType.GameEnd);
          }
          else if (2 < gameMgr.gameInfo.outCount)
          {
              gameMgr.SetGameState(StateType.ChangeInning);
          }
          else if (gameMgr.isTurnVersus)
          {
              gameMgr.SetGameState(this.isContinue ? StateType.PitchAndSteal : StateType.MatchInfo);
          }
          else if (gameMgr.isTutorial)
          {
              gameMgr.SetGameState(this.isContinue ? StateType.PitchAndSteal : StateType.MatchInfo);
          }
          else
          {
              gameMgr.SetGameState(this.isContinue ? StateType.PitchAndSteal : StateType.MatchInfo);
          }
          return true;
      }
      
      /// <summary>
      /// Hands each season record to the player whose ID equals its subID. Returns false only when
      /// the list itself is null; records for unknown players are skipped.
      /// </summary>
      private bool ApplySeasonRecord(Team team, xTeamLoadInfo teamData)
      {
          if (null == teamData.seasonRecords)
              return false;
              
          foreach (IRecord iRecord in teamData.seasonRecords)
          {
            Player player = team.FindPlayer(iRecord.subID);
            if (null != player && null != player.recorder)
            {
                player.recorder.SetSeasonRecord(iRecord);
            }
          }
          return true;
      }  
      
      /// <summary>
      /// Decides from the loaded fields alone whether the saved game is already over, with 9 as the
      /// first inning that can end it. In the top half the game ends only when home leads with
      /// three or more outs. In the bottom half it ends as soon as away trails, or at three outs
      /// with no tie. Example: 9th bottom, away 2 and home 3, returns true at once; 9th bottom, 4-4
      /// with 3 outs, returns false.
      /// </summary>
      public bool IsGameEnd()
      {
          int awayScore = this.awayTeamInfo.score;
          int homeScore = this.homeTeamInfo.score;
          if (this.playInning < 9)
              return false;
          
          if (InningType.Top == this.playInningType)
          {
              if (awayScore < homeScore)
              {
                  if (2 < this.outCount)
                      return true;
              }
          }
          else
          {
              if (awayScore < homeScore)
              {
                  return true;
              }
              else if (2 < this.outCount && awayScore != homeScore)
              {
                  return true;
              }
          }
          
          return false;
      }
      
      // 결과하기 위해 세이브
      public bool ApplyMatchResult(DataManager dataMgr)
      {
          // The target is cleared first so no field from an earlier result survives. The score
          // must be built before ApplyTeamRecord, which writes hits, balls and errors into
          // gResult.gameScore.
          dataMgr.gameResult.Clear();
          ApplyGameScore(dataMgr.gameResult);
          ApplyTeamRecord(dataMgr.gameResult);
          ApplyGameRecord(dataMgr.gameResult);
          ApplyGameSituation(dataMgr.gameResult);
          return true;
      }
      
      /// <summary>
      /// Builds a fresh GameScore covering innings 1 to Config.gameMaxInning and replays the runs
      /// per inning the same way ApplyGameInning does. It also copies each side's hit, ball and
      /// error totals, which ApplyTeamRecord may overwrite later.
      /// </summary>
      private bool ApplyGameScore(GameResult gResult)
      {
          GameScore gScore = (gResult.gameScore = new GameScore());
          gScore.Reset(1, Config.gameMaxInning);
          gScore.SetInningType(InningType.Top);
          
          gScore.awayRecord.hits = this.awayTeamInfo.hitCount;
          gScore.awayRecord.balls = this.awayTeamInfo.ballCount;
          gScore.awayRecord.errors = this.awayTeamInfo.errorCount;
          foreach (xInningScore inningScore in this.awayTeamInfo.inningScore)
          {
              if (0 >= inningScore.score)
                  continue;
              
              gScore.SetInning(inningScore.inning);
              gScore.AddScore(inningScore.score);
          }

          gScore.SetInningType(InningType.Bottom);
          
          gScore.homeRecord.hits = this.homeTeamInfo.hitCount;
          gScore.homeRecord.balls = this.homeTeamInfo.ballCount;
          gScore.homeRecord.errors = this.homeTeamInfo.errorCount;
          foreach (xInningScore inningScore in this.homeTeamInfo.inningScore)
          {
              if (0 >= inningScore.score)
                  continue;
              
              gScore.SetInning(inningScore.inning);
              gScore.AddScore(inningScore.score);
          }
          
          gScore.SetInning(this.playInning);
          gScore.SetInningType(this.playInningType);
          
          return true;
      }
      
      /// <summary>
      /// Builds both team records. When a team's batter and pitcher totals both exist, the
      /// scoreboard's hits and balls are replaced with the batter HIT and BSD values, and errors
      /// with batter BError plus pitcher PError. Example: BError 1 and PError 2 give 3 errors.
      /// </summary>
      private bool ApplyTeamRecord(GameResult gResult)
      {
          TeamRecord teamRcd = null;
          if (ApplyTeamRecord(out teamRcd, this.awayTeamInfo))
          {
              gResult.awayTeamRecord = teamRcd;
              
              BatterRecord batterRcd = teamRcd.GetTeamBatterRecord();
              PitcherRecord pitcherRcd = teamRcd.GetTeamPitcherRecord();
              if (null != batterRcd && null != pitcherRcd)
              {
                  gResult.gameScore.awayRecord.SetHits(batterRcd.HIT);
                  gResult.gameScore.awayRecord.SetBalls(batterRcd.BSD);
                  gResult.gameScore.awayRecord.SetErrors(batterRcd.GetRecord(BatterRecord.Type.BError) + pitcherRcd.GetRecord(PitcherRecord.Type.PError));
              }
          }
          

          if (ApplyTeamRecord(out teamRcd, this.homeTeamInfo))
          {
              gResult.homeTeamRecord = teamRcd;
              
              BatterRecord batterRcd = teamRcd.GetTeamBatterRecord();
              PitcherRecord pitcherRcd = teamRcd.GetTeamPitcherRecord();
              if (null != batterRcd && null != pitcherRcd)
              {
                  gResult.gameScore.homeRecord.SetHits(batterRcd.HIT);
                  gResult.gameScore.homeRecord.SetBalls(batterRcd.BSD);
                  gResult.gameScore.homeRecord.SetErrors(batterRcd.GetRecord(BatterRecord.Type.BError) + pitcherRcd.GetRecord(PitcherRecord.Type.PError));
              }
          }
          
          return true;
      }
      
      /// <summary>
      /// Builds a TeamRecord from the load data in four passes. First come batter records for every
      /// lineup slot, each replacement in that slot following in order. Next come pitcher records
      /// in order of appearance, with the first marked SPITCHER and later ones RPITCHER. Then the
      /// saved stat values are written, and finally streak records are made when any exist. The
      /// stat lists use the same reuse-while-unchanged lookup as the live version, and unmatched
      /// IDs are logged as errors.
      /// </summary>
      private bool ApplyTeamRecord(out TeamRecord teamRecord, xTeamLoadInfo teamData)
      {
          bool isStreakRecord = null != teamData.streakRecords ? true : false; 
          teamRecord = new TeamRecord(teamData.userID, teamData.teamID, isStreakRecord);
          
          // SetPlayerOrder must run first because GetBatter and GetPitcher pick players by the
          // order fields it fills in.
          SetPlayerOrder(teamData);
          
          for (int i = 0; i < GameDefine.BATTING_ORDER_MAX; ++i) // idx
          {
              // Order 1 is the starter of slot i, and each pass of the loop looks for the next
              // order number, stopping at the first gap. Example: a starter with order 1 and a
              // substitute with order 2 give two records for slot i.
              int order = 1;
              xPlayerData data = GetBatter(i, order, teamData.players);
              while (null != data)
              {
                  BatterRecord batterRcd = teamRecord.MakeBatterRecord(data.uniqueID, data.playerID, teamData.teamID);
                  batterRcd.SetGamePlay(i, order);
                  batterRcd.SetBaseInfo(data.enchant, data.batter_pos);
                  
                  data = GetBatter(i, ++order, teamData.players);
              }
          }
          
          int pitchOrder = 1;
          xPlayerData pitcher = GetPitcher(pitchOrder, teamData.players);
          while (null != pitcher)
          {
              PitcherRecord pitcherRcd = teamRecord.MakePitcherRecord(pitcher.uniqueID, pitcher.playerID, teamData.teamID);
              PlayerPosition pstn = 1 == pitchOrder ? PlayerPosition.SPITCHER : PlayerPosition.RPITCHER; 
              pitcherRcd.SetGamePlay(pitchOrder);
              pitcherRcd.SetBaseInfo(pitcher.enchant, (int)pstn);

              pitcher = GetPitcher(++pitchOrder, teamData.players);
          }
          
          BatterRecord bRcd = null;
          foreach (xPlayerRecord playerRcd in teamData.batterRecords)
          {
              if (null == bRcd || bRcd.playerUID != playerRcd.playerID)
              {
                  bRcd = teamRecord.FindBatterRecord(0, playerRcd.playerID);
              }
              if (null != bRcd)
              {
                  bRcd.SetRecord((BatterRecord.Type)playerRcd.recordType, playerRcd.recordValue);
              }
              else
              {
                  Debug.LogErrorFormat("[RECORD] batter.({0}) find is failed!", playerRcd.playerID);      
              }
          }

          PitcherRecord pRcd = null;
          foreach (xPlayerRecord playerRcd in teamData.pitcherRecords)
          {
              if (null == pRcd || pRcd.playerUID != playerRcd.playerID)
              {
                  pRcd = teamRecord.FindPitcherRecord(0, playerRcd.playerID);
              }
              if (null != pRcd)
              {
                  pRcd.SetRecord((PitcherRecord.Type)playerRcd.recordType, playerRcd.recordValue);
              }
              else
              {
                  Debug.LogErrorFormat("[RECORD] pitcher.({0}) find is failed!", playerRcd.playerID);      
              }
          }
          
          if (null != teamData.streakRecords)
          {
              // Streak records are created for every player in the list, not only for lineup
              // players, before the saved streak values are written.
              foreach (xPlayerData playerData in teamData.players)
              {
                  teamRecord.MakeStreakRecord(playerData.uniqueID, playerData.playerID, teamData.teamID);
              }
              
              StreakRecord sRcd = null;
              foreach (xStreakRecord playerRcd in teamData.streakRecords)
              {
                  if (null == sRcd || sRcd.playerUID != playerRcd.playerID)
                  {
                      sRcd = teamRecord.FindStreakRecord(0, playerRcd.playerID);
                  }
                  if (null != sRcd)
                  {
                      sRcd.SetRecord((StreakRecord.Type)playerRcd.recordType, playerRcd.recordValue);
                  }
                  else
                  {
                      Debug.LogErrorFormat("[RECORD] streak.({0}) find is failed!", playerRcd.playerID);      
                  }
              }
          }
          return true;
      }

      private bool ApplyGameRecord(GameResult gResult)
      {
          gResult.winPitcherUID = this.winPitcherID;
          gResult.losePitcherUID = this.losePitcherID;
          gResult.savePitcherUID = this.savePitcherID;
          
          return true;
      }
      
      private bool ApplyGameSituation(GameResult gResult)
      {
          if (null == this.gameSituation)
          {
              gResult = new GameResult();
              Debug.Break();
              return false;
          }

          gResult.gameSituation = this.gameSituation;
   
          return true;
      }
      
      /// <summary>
      /// Marks starters and chains substitutes into order numbers. A batter_idx below 9 or a
      /// pitcher_idx below 5 gets order 1. Each substitution whose incoming player has no order yet
      /// gives that player the outgoing player's slot and position, with an order one higher.
      /// Example: starter order 1 replaced by A gives A order 2, and A replaced by B gives B order
      /// 3. changeDatas must list substitutions in the order they happened; a player whose
      /// predecessor has no order yet keeps order 0.
      /// </summary>
      private bool SetPlayerOrder(xTeamLoadInfo teamInfo)
      {
          if (null == teamInfo.players)
          {
              Debug.LogError("!!!--ERROR--!!!");
              Debug.Break();
              return false;
          }
          
          foreach (xPlayerData data in teamInfo.players)
          {
              if (9 > data.batter_idx)
                  data.batter_order = 1;
              if (5 > data.pitcher_idx)
                  data.pitcher_order = 1;
          }
          
          if (null != teamInfo.changeDatas)
          {
              foreach (xChangeData change in teamInfo.changeDatas)
              {
                  xPlayerData inPlayer = GetPlayer(change.inPlayerID, teamInfo.players);
                  xPlayerData outPlayer = GetPlayer(change.outPlayerID, teamInfo.players);
                  if (null != inPlayer && null != outPlayer)
                  {
                      if (0 < outPlayer.batter_order && 0 == inPlayer.batter_order)
                      {
                          inPlayer.batter_idx = outPlayer.batter_idx;
                          inPlayer.batter_pos = outPlayer.batter_pos; 
                          inPlayer.batter_order = outPlayer.batter_order + 1;
                      }
                      if (0 < outPlayer.pitcher_order && 0 == inPlayer.pitcher_order)
                      {
                          inPlayer.pitcher_idx = outPlayer.pitcher_idx;
                          inPlayer.pitcher_pos = outPlayer.pitcher_pos; 
                          inPlayer.pitcher_order = outPlayer.pitcher_order + 1;
                      }
                  }
              }
          }
        
          return true;
      }
      
      /// <summary>
      /// Linear search for the first player with the given ID; returns null when none matches.
      /// </summary>
      private xPlayerData GetPlayer(int playerID, List<xPlayerData> players)
      {
          foreach (xPlayerData data in players)
          {
              if (playerID == data.playerID)
                  return data;
          }
          
          return null;
      }
      
      /// <summary>
      /// Returns the first player in the given lineup slot with the given order, or null. A null
      /// result ends the substitute chain in ApplyTeamRecord.
      /// </summary>
      private xPlayerData GetBatter(int lineup, int order, List<xPlayerData> players)
      {
          foreach (xPlayerData data in players)
          {
              if (data.batter_idx == lineup && data.batter_order == order)
              {
                  return data;
              }
          }
          
          return null;
      }
      
      /// <summary>
      /// Matches on pitcher_order alone and returns the first hit; when several players share an
      /// order, only the first in the list is ever returned.
      /// </summary>
      private xPlayerData GetPitcher(int order, List<xPlayerData> players)
      {
          foreach (xPlayerData data in players)
          {
              if (data.pitcher_order == order)
                  return data;
          }
          
          return null;
      }
      
    public void LOG_GameInfo()
    {
    }

    public void LOG_TeamInfo()
    {
    }

    public void LOG_RunnerInfo()
    {
    }
    
    public void LOG_GameRecords()
    {
    }
    
    public void LOG_TeamRecords(FieldType type, xTeamLoadInfo teamData)
    {
    }

  }
}
