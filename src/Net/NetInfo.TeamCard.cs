/*
 * Holds the results of player-card operations. Several holders also write the new values into the
 * passed PlayerBase and keep the old ones for display. RecharterResultInfo, PlayerStatResultInfo
 * and PlayerExpResultInfo each change the player when their update methods are called.
 */
using System.Collections.Generic;

namespace Net {
  /// <summary>
  /// 업적 완료 체크 정보
  /// </summary>
  public class AchievementCheckInfo {
    public int uID;
    public int count;
    public int level;
  }

  public class RecharterResultInfo {
    public struct PlayerInfo {
      public PlayerInfo(PlayerBase player, int oldValue) {
        this.player = player;
        this.oldValue = oldValue;
      }

      public PlayerBase player;
      public int oldValue;
    }
    public RecharterResultInfo(int capacity) {
      this.lstResult = new List<PlayerInfo>(capacity);
    }

    public List<PlayerInfo> lstResult { get; private set; }
    /// <summary>
    /// Reads the current remainRecharter before overwriting it, then stores the player together
    /// with that old value.
    /// </summary>
    public void Add(PlayerBase player, int newValue) {
      int oldValue = player.remainRecharter;
      
      player.remainRecharter = newValue;
      this.lstResult.Add(new PlayerInfo(player, oldValue));
    }
    public void Clear() { this.lstResult.Clear(); }
  }

  /// <summary>
  /// 선수를 강화하여 능력치 ??이/가 상승하였습니다. (+00)의 결과 정보
  /// </summary>
  public class PlayerStatResultInfo {
    public PlayerStatResultInfo(PlayerBase player) {
      this.player = player;
      // The clone is a snapshot taken at construction, so it reflects the player before any
      // AddStat or SetStat call.
      this.oldPlayer = player.Clone();
      this.addStat = new byte[(int)PlayerAddStat.Max];
    }

    public PlayerBase player { get; private set; }
    public PlayerBase oldPlayer { get; private set; }
    public byte[] addStat { get; private set; }

    public void AddStat(byte statType, byte addValue) {
      // Stat types at or beyond PlayerAddStat.Max are ignored. The value is stored in addStat and
      // passed on to trainingStatus; AddStat uses Add and SetStat uses Set.
      if ((int)PlayerAddStat.Max <= statType) return;

      this.player.trainingStatus.Add((PlayerAddStat)statType, this.addStat[statType] = addValue);
    }
    public void SetStat(byte statType, byte setValue) {
      if ((int)PlayerAddStat.Max <= statType) return;

      this.player.trainingStatus.Set((PlayerAddStat)statType, this.addStat[statType] = setValue);
    }
    public void SetTrainingPoint(int value) {
      this.player.trainingPoint = value;
    }
  }

  /// <summary>
  /// 아이템 사용 정보
  /// </summary>
  public class UseItemInfo {
    public UseItemInfo(ItemData itemData, int useCount) {
      this.itemData = itemData;
      this.useCount = useCount;
    }

    public ItemData itemData { get; private set; }
    public int useCount { get; private set; }
  }

  /// <summary>
  /// 선수를 강화하여 경험치 획득하였습니다. 의 결과 정보
  /// </summary>
  public class PlayerExpResultInfo {
    public PlayerExpResultInfo(PlayerBase player, int itemCapacity) {
      this.player = player;
      this.useItems = new List<UseItemInfo>(itemCapacity);
    }

    public PlayerBase player { get; private set; }
    public List<UseItemInfo> useItems { get; private set; }
    public int oldExp { get; private set; }
    public int oldLevel { get; private set; }

    public void AddUseItem(ItemData itemData, int useCount) {
      // Null items and counts of zero or less are skipped.
      if (itemData == null || 0 >= useCount) return;

      this.useItems.Add(new UseItemInfo(itemData, useCount));
    }
    /// <summary>
    /// [서버데이터] 선수 경험치와 트레이닝 포인트 갱신.
    /// </summary>
    public void SetExpData(int exp, int trainingPoint) {
      // With no player nothing changes, and oldExp and oldLevel stay 0. Otherwise they are
      // captured before the server values overwrite the player.
      if (this.player == null) return;
      
      this.oldExp = this.player.trainingEXP;
      this.oldLevel = this.player.playerLevel;

      this.player.trainingEXP = exp;
      this.player.trainingPoint = trainingPoint;
    }
  }

}
