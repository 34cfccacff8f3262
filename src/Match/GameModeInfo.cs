  /*
   * Holds match data that is passed around the game: a virtual base for mode labels, a GameResult
   * snapshot, reward values with per-player experience, and an ordered log of in-game situations.
   * A GameResult holds the score, situation log, team records and decision pitchers. GameResult is
   * filled either from a live GameManager through GatherBy or by GameLoader.ApplyMatchResult.
   * GameSituation numbers each entry as it is added and deep-copies through Clone, while the
   * CopyTo methods of GameResult and GameReward share references instead of copying.
   */
  using System;
  using System.Collections.Generic;
  using UnityEngine;
  

namespace Match
{
  /// <summary>
  /// Base for mode descriptions. The string properties call the virtual getters on every read, and
  /// the defaults return Editor and empty strings, so derived classes supply real values through
  /// Apply and the overrides.
  /// </summary>
  public class GameModeInfo
  {
      public int awayValue { get; protected set; }
      public int homeValue { get; protected set; }
      
      public string modeString { get { return GetModeString(); } }
      public string awayString { get { return GetValueString(true); } }
      public string homeString { get { return GetValueString(false); } }
      
      public GameModeInfo()
      {
      }
      
      public virtual void Apply(params object[] parameters) {}
      
      public virtual GameMode GetGameMode() { return GameMode.Editor; }
      public virtual string GetModeString() { return string.Empty; }
      public virtual string GetValueString(bool isAway) { return string.Empty; }
  }
  
  public class GameResult {
      public GameScore gameScore { get; set; }
      public GameSituation gameSituation { get; set; }
      
      public TeamRecord awayTeamRecord { get; set; }
      public TeamRecord homeTeamRecord { get; set; }
      public int winPitcherUID { get; set; }
      public int losePitcherUID { get; set; }
      public int savePitcherUID { get; set; }

      /// <summary>
      /// A result counts as valid once a score exists. The score-based getters below read gameScore
      /// without a null check, so isValid is the guard to test first.
      /// </summary>
      public bool isValid
      {
          get{ return null != this.gameScore ? true : false; }
      }
      
      public int awayScore { get { return this.gameScore.awayScore; } }
      public int awayDeltaScore { get { return this.gameScore.awayScore - this.gameScore.homeScore; } }
      /// <summary>
      /// The side that trails or is tied gets losePitcherUID, and the leading side gets
      /// winPitcherUID. Example: away 5 and home 3 give away a delta of 2 and winPitcherUID, and
      /// home a delta of -2 and losePitcherUID. At 4-4 both sides get losePitcherUID.
      /// </summary>
      public int awayPitcherUID { get { return 0 >= this.awayDeltaScore ? this.losePitcherUID : this.winPitcherUID; } }

      public int homeScore { get { return this.gameScore.homeScore; } }
      public int homeDeltaScore { get { return this.gameScore.homeScore - this.gameScore.awayScore; } }
      public int homePitcherUID { get { return 0 >= this.homeDeltaScore ? this.losePitcherUID : this.winPitcherUID; } }
      
      public void Clear()
      {
          this.gameScore = null;
          this.gameSituation = null;
          this.awayTeamRecord = null;
          this.homeTeamRecord = null;
          this.winPitcherUID = 0;
          this.losePitcherUID = 0;
          this.savePitcherUID = 0;
      }

      /// <summary>
      /// Takes a snapshot of a live game: the score and situation log are cloned, the team records
      /// come from each recorder's GetTeamRecord, and the three pitcher IDs are copied. gameInfo,
      /// gameSituation, gameRecorder and both team recorders must be set.
      /// </summary>
      public void GatherBy(GameManager gameMgr)
      {
          this.gameScore = gameMgr.gameInfo.gameScore.Clone();
          this.gameSituation = gameMgr.gameSituation.Clone();
          this.awayTeamRecord = gameMgr.gameRecorder.awayTeam.GetTeamRecord();
          this.homeTeamRecord = gameMgr.gameRecorder.homeTeam.GetTeamRecord();
          this.winPitcherUID = gameMgr.gameRecorder.winPitcherUID;
          this.losePitcherUID = gameMgr.gameRecorder.losePitcherUID;
          this.savePitcherUID = gameMgr.gameRecorder.savePitcherUID;
      }
      
      /// <summary>
      /// Copies references, not contents, so the target shares the same GameScore, GameSituation
      /// and TeamRecord objects as this result.
      /// </summary>
      public void CopyTo(GameResult gRst)
      {
          gRst.gameScore = this.gameScore;
          gRst.gameSituation = this.gameSituation;
          gRst.awayTeamRecord = this.awayTeamRecord;
          gRst.homeTeamRecord = this.homeTeamRecord;
          gRst.winPitcherUID = this.winPitcherUID;
          gRst.losePitcherUID = this.losePitcherUID;
          gRst.savePitcherUID = this.savePitcherUID;
      }
  }
  
  public class GameReward {
      /// <summary>
      /// The rates are stored as fractions of a percent input: SetEventRate(150, 100) gives 1.5 and
      /// 1.0, and Clear resets both to 1.0.
      /// </summary>
      public double eventGoldRate { get; private set; }      // 이벤트 골드럴트
      public double eventExpRate { get; private set; }       // 이벤트 경험치럴트
      
      public int matchPoint { get; private set; }                // 경기 승패별 보상 획득 경험치
      public int activePoint { get; private set; }              // 경기 누적 경험치
      public int additionPoint { get; private set; }            // 추가 경험치 (1인 1경기)
      public int missionPoint { get; private set; }             // 미션포인트
      public int mvpPoint { get; private set; }                 // MVP 포인트
      /// <summary>
      /// Sum of the match, active, mission and MVP points; additionPoint is not part of this total.
      /// </summary>
      public int totalPoint
      {
          get { return this.matchPoint + this.activePoint + this.missionPoint + this.mvpPoint; }
      }
      
      //컬렉션
      public ItemUnit pickItem { get; private set; }           // 선택한 아이템
      public ItemUnits decoItems { get; private set; }         // 장식 아이템
      public ItemUnit comboItem { get; private set; }         // 조합 아이템
      public int actionPoint { get; private set; }              //조각 드랍 확률
      //일반 경험치
      public List<EXP> addExpList { get; private set; }
      
      /// <summary>
      /// Resets to neutral values: rates 1.0, points 0, default item units, and null deco and
      /// experience lists. NewDecoItems and NewPlayerExp must therefore run before AddDecoItem or
      /// AddPlayerExp.
      /// </summary>
      public void Clear()
      {
          this.eventGoldRate = 1.0;
          this.eventExpRate = 1.0;
          
          this.matchPoint = 0;
          this.activePoint = 0;
          this.additionPoint = 0;
          this.missionPoint = 0;
          this.mvpPoint = 0;
          
          this.pickItem = default(ItemUnit);
          
          this.decoItems = null;
          this.comboItem = default(ItemUnit);
          this.actionPoint = 0;
          
          this.addExpList = null;
      }
      
      /// <summary>
      /// Shallow copy: decoItems and addExpList end up as the same list objects in the source and
      /// the target.
      /// </summary>
      public void CopyTo(GameReward obj)
      {
          obj.eventGoldRate = this.eventGoldRate;
          obj.eventExpRate = this.eventExpRate;
          
          obj.matchPoint = this.matchPoint;
          obj.activePoint = this.activePoint;
          obj.additionPoint = this.additionPoint;
          obj.missionPoint = this.missionPoint;
          obj.mvpPoint = this.mvpPoint;
          
          obj.pickItem = this.pickItem;
          
          obj.decoItems = this.decoItems;
          obj.comboItem = this.comboItem;
          obj.actionPoint = this.actionPoint;
          
          obj.addExpList = this.addExpList;
      }
      
      public void SetEventRate(int goldRate, int expRate)
      {
          this.eventGoldRate = goldRate * 0.01;
          this.eventExpRate = expRate * 0.01;
      }
      
      /// <summary>
      /// Overwrites the three stored points with the given values; calling it twice keeps only the
      /// second set.
      /// </summary>
      public void AddRewardPoint(int match, int active, int addition)
      {
          this.matchPoint = match;
          this.activePoint = active;
          this.additionPoint = addition;
      }
      
      public void AddRewardPointEx(int mission, int mvp)
      {
          this.missionPoint = mission;
          this.mvpPoint = mvp;
      }
      
      public void SetPickItem(int iID, int count)
      {
          this.pickItem = new ItemUnit(iID, count);
      }

      public void NewDecoItems(int count)
      {
          this.decoItems = new ItemUnits(count);
      }
      
      /// <summary>
      /// Entries with a non-positive item ID or count are ignored.
      /// </summary>
      public void AddDecoItem(int iID, int count)
      {
          if (0 < iID && 0 < count)
          {
              this.decoItems.Add(new ItemUnit(iID, count));
          }
      }
      
      public void SetComboItem(int iID, int count)
      {
          this.comboItem = new ItemUnit(iID, count);
      }

      public void AddActionPoint(int point)
      {
          this.actionPoint = point;
      }
      
      public void NewPlayerExp(int count)
      {
          this.addExpList = new List<EXP>(count);
      }
      
      /// <summary>
      /// Appends one entry that captures the player's IDs, enchant, card kind and main position at
      /// call time; index is the key used by CompareByIndex.
      /// </summary>
      public void AddPlayerExp(PlayerBase player, int addExp, int totalExp, int index = 0) 
      {
          this.addExpList.Add(new EXP(player, addExp, totalExp, index));
      }
      
      public class EXP {
        public int uID;
          public int pID;
          public int enchant;
          public int cardKind;
          public int position;
          public int addExp;
          public int totalExp;
          public int index;
          
          public EXP(PlayerBase player, int _addExp, int _totalExp, int _index) {
            uID = player.uniqueID;
              pID = player.playerID;
              enchant = player.playerEnchant;
              cardKind = player.cardKind;
              position = (int)player.mainPosition;
              addExp = _addExp;
              totalExp = _totalExp;
              index = _index;
          }
          
          /// <summary>
          /// Ascending comparison by index, in the shape List.Sort expects.
          /// </summary>
          public static int CompareByIndex(EXP left, EXP right)
          {
              if (left.index > right.index)
                  return 1;
              else if (left.index < right.index)
                  return -1;
              return 0;
          }
      }
  }
  
  /// <summary>
  /// One logged event. sequence orders the entries within a GameSituation, and a value of 0 or less
  /// means the entry is unnumbered until Happend assigns a number.
  /// </summary>
  public class GameSituationInfo {
      public int sequence;
      public int inning;
      public InningType inningType;
      public int playerID;
      public GameSituationType situation;
      public int enchant;
      public PlayerPosition position;
      public int index;
      public int overall;
      public int extraValue;
      
      public GameSituationInfo() {
          
      }
      
      /// <summary>
      /// Field-by-field copy of all ten fields into a new instance.
      /// </summary>
      public GameSituationInfo Clone() {
          GameSituationInfo info = new GameSituationInfo();
          info.sequence = sequence;
          info.inning = inning;
          info.inningType = inningType;
          info.playerID = playerID;
          info.situation = situation;
          info.enchant = enchant;
          info.position = position;
          info.index = index;
          info.overall = overall;
          info.extraValue = extraValue;
          
          return info;
      }
      
      public string ToString() {
          return string.Format("{0} : {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}", 
                          sequence, inning, inningType, playerID, situation, enchant, position, index, overall, extraValue);
      }
      
      public static int CompareBySequence(GameSituationInfo left, GameSituationInfo right) {
          if (left.sequence > right.sequence)
              return 1;
          else if (left.sequence < right.sequence)
              return -1;
          return 0;
      }
  }
  
  /// <summary>
  /// Append-only event log with a running sequence counter. index holds the highest sequence seen,
  /// so new unnumbered entries continue after the loaded ones.
  /// </summary>
  public class GameSituation {
      private List<GameSituationInfo> lstInfo;
      private int index;
      
      public GameSituation(int cacacity = 0) {
          this.index = 0;
          // The capacity is at least 16, whatever value is requested.
          this.lstInfo = new List<GameSituationInfo>(Mathf.Max(16, cacacity));
      }

      public int count {
          get { return this.lstInfo.Count; }
      }
      
      public GameSituationInfo this[int index] {
          // An out-of-range index returns null instead of throwing.
          get { return (0 > index || index >= this.count) ? null : this.lstInfo[index]; }
      }
      
      public void Initialize() {
          this.index = 0;
          this.lstInfo.Clear();
      }
      
      public void Destroy() {
          this.index = 0;
          this.lstInfo.Clear();
      }
      
      /// <summary>
      /// Deep copy: each entry is cloned and re-added through Happend. The clones keep their
      /// positive sequences, so the counter ends at the larger of the copied index and the highest
      /// sequence.
      /// </summary>
      public GameSituation Clone() {
          GameSituation clone = new GameSituation();
          clone.index = this.index;
          
          foreach (GameSituationInfo info in this.lstInfo) {
              clone.Happend(info.Clone());
          }
          
          return clone;
      }
      
      /// <summary>
      /// Null is ignored. A positive sequence is kept and raises the counter if it is larger;
      /// otherwise the entry itself is given the next number. Example: with the counter at 4,
      /// adding sequence 7 sets it to 7, and an unnumbered entry added next gets 8. Entries stay in
      /// call order until Sort runs.
      /// </summary>
      public void Happend(GameSituationInfo info) {
          if (null == info)
              return;
          
          if (0 < info.sequence) {
              index = Mathf.Max(index, info.sequence);
          } else {
              info.sequence = ++index;
          }
          
          lstInfo.Add(info);
      }
      
      public void Sort() {
          if (1 < this.lstInfo.Count)
              this.lstInfo.Sort(GameSituationInfo.CompareBySequence);
      }
      
      /// <summary>
      /// Scans back from the most recently appended entry and returns the latest match by list
      /// position. That is the highest sequence only if the list is in sequence order.
      /// </summary>
      public GameSituationInfo FindFromDesc(int playerID, InningType inningType) {
          for (int i = count - 1; i >= 0; --i) {
              if(this.lstInfo[i].playerID == playerID && this.lstInfo[i].inningType == inningType) {
                  return this.lstInfo[i];
              }
          }
          
          return null;
      }
      
      /// <summary>
      /// Collects the entries of one half-inning sorted by sequence; returns null rather than an
      /// empty list when nothing matches.
      /// </summary>
      public List<GameSituationInfo> GetListToInning(int inning, InningType inningType) {
          List<GameSituationInfo> lst = new List<GameSituationInfo>();
          for (int i = count - 1; i >= 0; --i) {
              if (this.lstInfo[i].inning == inning && this.lstInfo[i].inningType == inningType) {
                  lst.Add(this.lstInfo[i]);
              }
          }
          
          if (0 < lst.Count)
              lst.Sort(GameSituationInfo.CompareBySequence);
          
          return 0 < lst.Count ? lst : null;
      }
      
      /// <summary>
      /// Collects one player's entries for the given half, sorted by sequence; returns null when
      /// none match.
      /// </summary>
      public List<GameSituationInfo> GetListFromPlayerID(int playerID, InningType inningType) {
          List<GameSituationInfo> lst = new List<GameSituationInfo>();
          for (int i = 0; i < this.count; ++i) {
              if (this.lstInfo[i].playerID == playerID && this.lstInfo[i].inningType == inningType) {
                  lst.Add(this.lstInfo[i]);
              }
          }
          
          if (0 < lst.Count)
              lst.Sort(GameSituationInfo.CompareBySequence);
          
          return 0 < lst.Count ? lst : null;
      }
  }
  
  public class UserInfo {
      public MatchPlayerStatus userStatus { get; set; }
      public int nowRanking { get; set; }
      public int nowRankingPoint { get; set; }
      public int nowSuccessive { get; set; }
      public int prevRanking { get; set; }

      public UserInfo() {
          
      }
  }
}
