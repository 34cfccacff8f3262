using System;
using System.Collections.Generic;

namespace Net
{
    /// <summary>
    /// 대결 모드: which side of a versus match the joining user takes (0 away, 1 home).
    /// </summary>
    public enum VersusModeType : byte
    {
        Away = 0,
        Home = 1,
    }

    /// <summary>
    /// 메일 리스트: one page of the mail box and the total count the server holds.
    /// </summary>
    public class MailRecvInfo
    {
        public int totalCount { get; private set; }
        public List<MailData> lstMail { get; private set; }

        public MailRecvInfo(int totalCount, int capacity)
        {
            this.totalCount = totalCount;
            lstMail = new List<MailData>(capacity);
        }

        public void Add(MailData data)
        {
            lstMail.Add(data);
        }
    }

    /// <summary>
    /// 대전 로비 정보: the action and simulation ranks, rank points and event flags, and the mode
    /// of a match in progress.
    /// </summary>
    public class VersusLobbyInfo
    {
        public bool isPlaying;
        public Versus.eModeType modeType;
        public int actionRanking;
        public int simulRanking;
        public int nActionRankPoint;
        public int nSimulRankPoint;
        public byte isActionEvent;
        public byte isSimulEvent;
    }

    /// <summary>
    /// 홈런더비 로비 정보: rank (0 when unranked), point and event flag.
    /// </summary>
    public class HomerunLobbyInfo
    {
        public int nRank;
        public long nPoint;
        public byte isEvent;
    }

    /// <summary>
    /// 턴대전 로비 정보: turns played, active point and event flag.
    /// </summary>
    public class TurnVersusLobbyInfo
    {
        public byte btTurnCount;
        public int nActivePoint;
        public byte isEvent;
    }

    /// <summary>
    /// 스카우트 영입 결과 (A_SCOUT_RECRUIT): the scout slot, the card it gave and the points left.
    /// IsFullInven is 1 when the player inventory was full.
    /// </summary>
    public class ScoutPlayerInfo
    {
        public byte btScoutKind;
        public byte btPlayerIndex;
        public long nRemainPoint;
        public byte IsFullInven;
        public int nUniqueID;
        public int nPlayerUID;
        public byte btEnchant;
        public byte btRecharter;
        public int nSkillUID;
        public long nPlayerPrice;
        public byte btRecharterAble;
    }

    /// <summary>
    /// 룰렛 결과 (A_ROULETTE_RECV): the item spent (0 for a free spin), the roulette and slot hit,
    /// and the free spins left.
    /// </summary>
    public class RouletteResultInfo
    {
        public int usedItemID;
        public int rouletteIndex;
        public byte rouletteType;
        public byte rouletteSlotIndex;
        public byte freeRouletteCount;
    }
}
