/*
 * Holds the client's auction state as one singleton. Initialize creates every state object, Clear
 * empties their contents while keeping the instances, and Destroy resets the counters and nulls
 * most of them. Because of this, Clear, IsFavoriteCountMax and FindRegistPlayerByTradeNo need
 * Initialize to have run first. Favorites are a RecruitInfo whose size limit comes from
 * GameCommonTBL. The Compare methods are comparison delegates for List.Sort: registered entries
 * order by state descending and then by remaining time ascending, and trade entries order by
 * enchant and then by price ascending.
 */
using Auction;

public class AuctionManager : Singleton<AuctionManager>
{
    public int registCount { get; set; }
    public int registCountMax { get; set; }
    public int registUID { get; set; }

    public Auction.LobbyInfo lobbyInfo { get; set; }
    public Auction.SearchInfo searchInfo { get; set; }
    public Auction.RecruitInfo recruitInfo { get; set; }
    public Auction.RegistInfo registInfo { get; set; }
    public Auction.RecruitInfo favoriteInfo { get; set; }
    public Auction.WeeklyPriceInfo weeklyPriceInfo { get; set; }
    public Auction.RecruitRecord recruitRecord { get; set; }
    public Auction.RegistRecord registRecord { get; set; }
    public Auction.RegistReward registReward { get; set; }

    public int favoriteCountMax
    {
        get { return GameCommonTBL.GetData(GameCommonData.Auction_FavoriteCountMax); }
    }

    public void Initialize()
    {
        registCount = 0;
        registCountMax = 0;
        registUID = 0;
        
        lobbyInfo = new Auction.LobbyInfo();

        searchInfo = new Auction.SearchInfo();
        // 255 and 50 are only the initial list capacities for recruitInfo and favoriteInfo;
        // neither value is a limit.
        recruitInfo = new Auction.RecruitInfo(255);
        registInfo = new Auction.RegistInfo();
        favoriteInfo = new Auction.RecruitInfo(50);
        weeklyPriceInfo = new Auction.WeeklyPriceInfo();

        recruitRecord = new Auction.RecruitRecord();
        registRecord = new Auction.RegistRecord();
        registReward = new Auction.RegistReward();
    }

    public void Destroy()
    {
        registCount = 0;
        registCountMax = 0;
        registUID = 0;
        
        lobbyInfo = null;

        searchInfo = null;
        recruitInfo = null;
        registInfo = null;
        favoriteInfo = null;
        weeklyPriceInfo = null;

        recruitRecord = null;
        registRecord = null;
        registRecord = null;
    }

    public void Clear()
    {
        // Leaves registInfo untouched, as well as the player-id lists and selectInfo of
        // recruitInfo and favoriteInfo; only the entry lists, records, reward and search state are
        // emptied.
        lobbyInfo.Clear();

        searchInfo.Clear();
        recruitInfo.ClearListDefInfo();
        favoriteInfo.ClearListDefInfo();
        weeklyPriceInfo.Clear();

        recruitRecord.Clear();
        registRecord.Clear();
        registReward.Clear();
    }

    public bool IsFavorite(int playerID)
    {
        if (null != favoriteInfo)
            return favoriteInfo.IsPlayerID(playerID);
        return false;
    }

    public void AddFavorite(int playerID)
    {
        // The bool returned by AddListPlayerID is dropped, and neither IsFavoriteCountMax nor
        // duplicates are checked here.
        if (null != favoriteInfo)
            favoriteInfo.AddListPlayerID(playerID);
    }

    public void RemoveFavorite(int playerID)
    {
        if (null != favoriteInfo)
            favoriteInfo.RemovePlayerID(playerID);
    }

    public bool IsFavoriteCountMax()
    {
        // The limit is read from GameCommonTBL on every call; with a limit of 50, storing a 50th
        // id makes this true.
        if (favoriteCountMax <= favoriteInfo.lstPlayerID.Count)
            return true;
        return false;
    }

    public bool IsRegistCountMax()
    {
        // Both values are 0 after Initialize, so this stays true until registCountMax is set above
        // registCount.
        if (registCountMax <= registCount)
            return true;
        return false;
    }

    public int MultyCompareByRegist(DefaultRegistInfo left, DefaultRegistInfo right)
    {
        // Higher state first, then the entry with less remaining time first; for example, states 2
        // and 1 put the 2 first whatever the timers say.
        int number = CompareByState(left, right);

        if (0 == number)
            number = CompareByRemainTime(left, right);

        return number;
    }

    public int MultyCompareByEnchantPrice(DefaultInfo left, DefaultInfo right)
    {
        // Lower enchant first and, within one enchant, the cheaper entry first.
        int number = CompareByEnchant(left, right);

        if (0 == number)
            number = CompareByPrice_Up(left, right);
        return number;
    }

    public int CompareByState(DefaultRegistInfo left, DefaultRegistInfo right)
    {
        // Returns -1 for the larger state, so List.Sort puts higher states before lower ones.
        if ((int)left.stat > (int)right.stat)
            return -1;
        if ((int)left.stat < (int)right.stat)
            return 1;
        return 0;
    }

    public int CompareByPrice_Down(DefaultInfo left, DefaultInfo right)
    {
        if (left.price > right.price)
            return -1;
        if (left.price < right.price)
            return 1;
        return 0;
    }

    public int CompareByRemainTime(DefaultRegistInfo left, DefaultRegistInfo right)
    {
        // Ascending order: the entry closer to expiring sorts first.
        if (left.remainTime > right.remainTime)
            return 1;
        if (left.remainTime < right.remainTime)
            return -1;
        return 0;
    }

    public int CompareByEnchant(DefaultInfo left, DefaultInfo right)
    {
        if (left.enchant > right.enchant)
            return 1;
        if (left.enchant < right.enchant)
            return -1;
        return 0;
    }

    public int CompareByPrice_Up(DefaultInfo left, DefaultInfo right)
    {
        if (left.price > right.price)
            return 1;
        if (left.price < right.price)
            return -1;
        return 0;
    }

    public PlayerBase FindRegistPlayerByTradeNo(long tradeNo)
    {
        if (registRecord.lstRecordInfo.Count < 1)
            return null;
        for (int count = 0; count < registRecord.lstRecordInfo.Count; count++)
        {
            // Stops at the first record with this tradeNo; if BuildNewCard returns null, the loop
            // breaks and null is returned without checking later records.
            if (registRecord.lstRecordInfo[count].defInfo.tradeNo == tradeNo)
            {
                DefaultRegistInfo registInfo = registRecord.lstRecordInfo[count];
                PlayerBase player = PlayerFactory.BuildNewCard(registInfo.defInfo.playerID, registInfo.defInfo.enchant, 0);
                if (null != player)
                {
                    // The card gets the registered price rather than whatever price it was built
                    // with.
                    player.price = registInfo.defInfo.price;
                    return player;
                }
                break;
            }
        }
        return null;
    }
}
