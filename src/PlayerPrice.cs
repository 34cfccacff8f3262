/*
 * Caches player card prices keyed by player ID and enchant level, each with a timer that expires
 * it. Add inserts or refreshes an entry and Get reads a price. Checking trims a request list down
 * to the keys that have no live cached price. Before that it prunes expired entries once the cache
 * reaches 500, and empties the cache if it is still that full.
 */
using System;
using System.Collections.Generic;


public struct PriceKey
{
    public int playerID;
    public int enchant;

    public PriceKey(int playerID, int enchant)
    {
        this.playerID = playerID;
        this.enchant = enchant;
    }

    public void Set(int playerID, int enchant)
    {
        this.playerID = playerID;
        this.enchant = enchant;
    }
}

public class PlayerPrice
{
    public int playerID;
    public int enchant;
    public long price;
    public ExpireTimer expireTimer = new ExpireTimer();

    public PlayerPrice(int playerID, int enchant, long price, int remainSec)
    {
        Set(playerID, enchant, price, remainSec);
    }

    public void Set(int playerID, int enchant, long price, int remainSec)
    {
        this.playerID = playerID;
        this.enchant  = enchant;
        this.price    = price;

        // Restarts the timer on each Set, so a refreshed price gets a new remaining time.
        this.expireTimer.Active(remainSec);
    }
    
    public void Set(PlayerPrice price)
    {
        Set(price.playerID, price.enchant, price.price, price.expireTimer.seconds);
    }
}



public class PlayerPriceManager : Singleton<PlayerPriceManager>
{
    public Dictionary<PriceKey, PlayerPrice> dicPrices = new Dictionary<PriceKey, PlayerPrice>( new PriceComparer() );

    public class PriceComparer : IEqualityComparer<PriceKey>
    {
        bool IEqualityComparer<PriceKey>.Equals(PriceKey lhs, PriceKey rhs)
        {
            return ( lhs.playerID == rhs.playerID && lhs.enchant == rhs.enchant );
        }

        int IEqualityComparer<PriceKey>.GetHashCode(PriceKey obj) 
        {
            // Example: playerID 5 with enchant 3 hashes to 6, and so does 6 with 0; Equals then
            // tells such keys apart.
            return ( obj.playerID ^ obj.enchant ).GetHashCode();
        }
    }



    private int cleanCount { get { return 500; } }

    public void Add(PlayerPrice priceInfo)
    {
        PriceKey key = new PriceKey(priceInfo.playerID, priceInfo.enchant);

        if(!dicPrices.ContainsKey(key)) 
        {
            dicPrices.Add(key, priceInfo);
        }
        else
        {
            // An existing key keeps its stored object and copies the new fields and remaining
            // seconds into it; the passed instance is not stored.
            dicPrices[key].Set(priceInfo);
        }
    }

    public long Get(PriceKey key)
    {
        // Returns 0 for any key not cached; an expired entry still returns its price until Clean
        // removes it.
        if(0 >= dicPrices.Count)
            return 0;
        if(!dicPrices.ContainsKey(key))
            return 0;

        return dicPrices[key].price;
    }

    public long Get(int playerID, byte enchant)
    {
        PriceKey key = new PriceKey(playerID, enchant);
        
        return Get(key);
    }

    public static List<PriceKey> MakeKeyList(CollectionData data)
    {
        List<CollectionListItemData> cardInfos = data == null ? null : data.GetCardInfo();
        if(cardInfos == null)
            return null;

        List<PriceKey> reqList = new List<PriceKey>(cardInfos.Count);
        for(int i = 0 ; i < cardInfos.Count ; i++)
        {
            // CardUID fills the playerID slot of each key.
            reqList.Add(new PriceKey(cardInfos[i].CardUID, cardInfos[i].CardEnchantValue));
        }

        return reqList;
    }
    
    // 시간 경과한 가격 정보는 삭제 시킨다.
    public void Clean()
    {
        // Expired keys are gathered first because removing from a dictionary while enumerating it
        // throws.
        List<PriceKey> expiredKeys = new List<PriceKey>();
        foreach(var itr in dicPrices)
        {
            if(!itr.Value.expireTimer.isExpire)
                continue;
            
            expiredKeys.Add(itr.Key);        
        }

        for(int i = 0 ; i < expiredKeys.Count ; i++)
        {
            dicPrices.Remove(expiredKeys[i]);
        }
        
        // If 500 or more live entries remain, the whole cache is dropped.
        if(cleanCount <= dicPrices.Count)
        {
            Clear();
        }
    }
    
    public void Clear()
    {
        dicPrices.Clear();    
    }

    /// <summary>
    /// Strips already-cached keys from lstReq and returns true when nothing remains to request. A
    /// null lstReq counts as nothing to request.
    /// </summary>
    public bool Checking(ref List<PriceKey> lstReq)
    {
        if(cleanCount <= dicPrices.Count)
        {
            Clean();        
        }
        
        if(null != lstReq)
        { 
            // Walks backward so RemoveAt doesn't shift entries not yet checked.
            for(int i = lstReq.Count - 1 ; 0 <= i; i--)
            {
                if ( dicPrices.ContainsKey(lstReq[i]) && !dicPrices[lstReq[i]].expireTimer.isExpire )
                {
                    lstReq.RemoveAt(i);
                }
            }
        }

        return null == lstReq || 0 >= lstReq.Count;
    }
}
