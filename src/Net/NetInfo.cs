using System.Collections.Generic;

namespace Net
{
    /// <summary>
    /// 사용 아이템 정보: the item that a season condition or stamina reply used up.
    /// </summary>
    public class UsedItemInfo
    {
        public int uID;
        public int itemID;
        public int effectCategory;
        public int usedCount;
        public int remainCount;
    }

    /// <summary>
    /// 아이템 사용/삭제 결과
    /// </summary>
    public class ItemUseInfo
    {
        public int useItemID;
        public int useCount;
        public int remainCount;

        public bool isValid { get { return 0 < useItemID; } }
    }

    /// <summary>
    /// 유니폼 장착/해제 결과: the inventory item and the roster it went to or came off.
    /// </summary>
    public class EquipInfo
    {
        public EquipInfo(int invenID, byte rosterNo)
        {
            this.invenID = invenID;
            this.rosterNo = rosterNo;
        }

        public int invenID { get; private set; }
        public byte rosterNo { get; private set; }
    }

    /// <summary>
    /// 상점 구매 결과
    /// </summary>
    public class GoodsBuyData
    {
        public int goodsID;
        public int itemUID;
        public int itemInvenUID;
        public int expireTime;
        public long remainCash;
        public long remainPoint;
        public long remainMileage;
    }

    /// <summary>
    /// 아이템 교환 정보: the exchange table's current counts and the event exchanges.
    /// </summary>
    public class ExchangeInfo
    {
        public List<ExchangeItemInfo> Itemlist = new List<ExchangeItemInfo>();
        public List<ExchangeEventItemInfo> eventItemlist = new List<ExchangeEventItemInfo>();
    }
    public class ExchangeItemInfo
    {
        public int nExchangeUID;
        public int nCount;
    }

    /// <summary>
    /// An event exchange; it always carries four material slots.
    /// </summary>
    public class ExchangeEventItemInfo
    {
        public int nSeq;
        public int nRemainSecond;
        public int nRewardItem;
        public int nMaxCount;
        public int nCost;
        public int nCount;
        public int[] nMatItemUID = new int[4];
        public int[] nMatItemCount = new int[4];
    }

    /// <summary>
    /// 아이템 교환 결과, with up to four materials used.
    /// </summary>
    public class ExchangeResultInfo
    {
        public int nExchangeUID;
        public int nExchangeCount;
        public int nRewardItemUID;
        public long nRemainGold;
        public int[] nMatItemUID = new int[4];
        public int[] nMatItemCount = new int[4];
        public int[] nMatItemInvenID = new int[4];
    }
}
