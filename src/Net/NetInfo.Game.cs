using System;
using System.Collections.Generic;

namespace Net
{
    /// <summary>
    /// 선수 장비 장착/해제 결과
    /// </summary>
    public class PlayerEquipResultInfo
    {
        public PlayerEquipResultInfo(PlayerBase player)
        {
            this.player = player;
            this.lstUnequipItemID = new List<int>();
        }

        public PlayerBase player { get; private set; }
        public byte equipSlot { get; private set; }
        public EquipBase equip { get; private set; }
        /// <summary>
        /// An item that the equip used up, when the reply names one; null otherwise.
        /// </summary>
        public UseItemInfo useItem { get; set; }
        public List<int> lstUnequipItemID { get; private set; }

        /// <summary>
        /// The player now wears the gear in the slot of its kind.
        /// </summary>
        public void OnEquip(byte slot, EquipBase equip)
        {
            this.equipSlot = slot;
            this.equip = equip;
            player.OnEquip((EquipType)equip.equipType, equip.itemID);
        }

        /// <summary>
        /// The player takes off the gear of that kind.
        /// </summary>
        public void UnEquip(int equipType, int itemID)
        {
            this.lstUnequipItemID.Add(itemID);
            player.OnUnEquip((EquipType)equipType);
        }
    }

    /// <summary>
    /// 시즌 경기 종료 결과
    /// </summary>
    public class SeasonMatchResult
    {
        public byte result;
        public Match.GameReward rewardInfo;
        public TimeSpan playTime { get; private set; }

        /// <summary>
        /// The match's start and end as the server sends them (OLE Automation dates, as the client
        /// sends its own time at login).
        /// </summary>
        public void SetPlayTime(double begin, double end)
        {
            playTime = DateTime.FromOADate(end) - DateTime.FromOADate(begin);
        }
    }

    /// <summary>
    /// 친구 마일리지 선물 보내기/받기 결과
    /// </summary>
    public class FriendsGiftInfo
    {
        public List<FriendData> friends;
        public long remainMileage;
        public int giftCount;

        public bool isValid { get { return friends != null; } }
    }

    /// <summary>
    /// 게임 모드 로비 정보
    /// </summary>
    public class GameModeLobbyInfo
    {
        public VersusLobbyInfo versusInfo = new VersusLobbyInfo();
        public HomerunLobbyInfo homerunInfo = new HomerunLobbyInfo();
        public TurnVersusLobbyInfo turnVersusInfo = new TurnVersusLobbyInfo();
    }

    /// <summary>
    /// 선수 기록: the season, versus action and versus simulation records of one card.
    /// </summary>
    public class PlayerRecordInfo
    {
        public IRecord seasonRecord;
        public IRecord actionRecord;
        public IRecord simulRecord;
    }

    /// <summary>
    /// The hall of fame ranking that a rank reply answered for.
    /// </summary>
    public class HofRankTypeInfo
    {
        public HallofFameManager.TYPE type;
        public int subType;
    }

    /// <summary>
    /// 선수 스킬 재부여 결과
    /// </summary>
    public class PlayerSkillResultInfo
    {
    }

    /// <summary>
    /// 제시 거래 선택 결과: the offer chosen and the card that it brought.
    /// </summary>
    public class TradeSelectInfo
    {
        public byte btOfferIndex;
        public PlayerBase player;
    }
}
