/*
 * Keeps the shop's goods catalogue and connects it to the in-app purchase layer. GoodsData holds
 * one product; its byte and int setters turn packed server fields into enums, flags and expiry
 * timers. GoodsManager keeps the catalogue list, which exists only between Initialize and Destroy.
 * It also stores the categories and callbacks for the shop-open flow and tracks the purchase count
 * and timer of a chained offer. Purchase, product lookup and restore calls all go to the IIAP
 * instance set through InitIAP.
 */
using System;
using System.Collections.Generic;
using Garlania;
using Garlania.IAP;

public class GoodsSlotData
{
    public int saleCount;	// 판매량
	public int salePrice;	// 판매 가격(원)
	public int realPrice;	// 할인 가격(원)
	public int bonusItemUID;// 보너스 아이템 UID(안쓴다)
	public int bonusCount;  // 보너스 아이템 개수(안쓴다)
}

public class GoodsData
{
	public int goodsID;
	public GoodsCategory category = GoodsCategory.Max;
	public int subCategory = -1;
	public GoodsBuyMethod buyMethod;
	public int itemUID;
	public int chargeID;
	public int chargeTag;
	public GoodsTagType tagType;
	public bool isBackground;
    public byte backGroundType;
	public int order;
	public string tagText = string.Empty;
	public string tagTitle = string.Empty;
	public GoodsEventType eventType;
	public int limitCount; // 수량 제한
    public ExpireTimer expireTimer;         // 무료 구매 - 만료시간
    public int limitNowCount;   // 수량 제한용 현재 구매 개수
	public bool isGroupPurchase;
    public bool isPurchase;
	public int selSlotIndex;
	public bool isShowDate;
    public int clubLevel;

	// Int->byte로 변경
	//------------------
	public byte btGoodsCategory { set { category = (GoodsCategory)value; } }
	public byte btBuyMethod		{ set { buyMethod = (GoodsBuyMethod)value; }}
	public byte btTag			{ set { tagType = (GoodsTagType)value; } }
	/// <summary>
	/// Any nonzero byte turns the background on, and the raw value is kept as its type.
	/// </summary>
	public byte btBackGround	{ set { isBackground = (value > 0) ; backGroundType = value; } }
	public byte btGoodsEventType	{ set { eventType = (GoodsEventType)value; } }
	public byte btGroupPurchase	{ set { isGroupPurchase = (value > 0); } }

	// 만료시간
	public int nEndSaleTime { set { expireTimer.Active( value ); } }
	// 연간 리그 표시
	public byte btShowData {set { isShowDate = (value > 0); } }
	// 1일1회 구매 가능 리스트
	public byte btPurchase {set { isPurchase = (value > 0); } }

	/// <summary>
	/// The static slotMaxCount is already 3 when instances are created, so each list starts with a
	/// capacity of 3; it is not a limit on the count.
	/// </summary>
	public List<GoodsSlotData> slotData = new List<GoodsSlotData>(slotMaxCount);
	public static int slotMaxCount = 3;
	public byte[] selOption = new byte[] { 0, 0, 0, 1 };



    /// <summary>
    /// Ascending by order, so a lower order value is listed first.
    /// </summary>
    public static int CompareByOrder(GoodsData left, GoodsData right)
    {
        if (left.order > right.order) return 1;
        if (left.order < right.order) return -1;

        return 0;
    }


	public bool IsFree() { return ( eventType == GoodsEventType.FreeLuxury || eventType== GoodsEventType.FreeNormal ); }
	/// <summary>
	/// True only while free uses remain and the timer has run out. For example, limitCount 1,
	/// limitNowCount 0 and 0 seconds left give true; once limitNowCount reaches 1, the result is
	/// false.
	/// </summary>
	public bool GetFreeState()
	{
		if ( limitCount <= limitNowCount )
			return false;

		if ( expireTimer.remainTime.TotalSeconds > 0d )
			return false;

		return true;
	}
}

public class GoodsManager : Singleton<GoodsManager>
{
	public delegate void OnOpen(int m, int s);

	List<GoodsData> goodsList;
	public ExpireTimer mileageRemainTime;

	// 습관성..카테고리 정보.
	int mainCategory;
	int subCategory;
	OnOpen openCallback;
	public Action openFailCallBack;

    struct ChainGoodsData
    {
        public int              purchaseCount;      // 현재 구매 횟수
        public ExpireTimer      expireTimer;

    }
    ChainGoodsData      chainGoods;
    public int          chainGoodsPurchaseCount { get { return chainGoods.purchaseCount; } }
    /// <summary>
    /// One-based number of the next purchase: after 2 purchases this is 3.
    /// </summary>
    public int          chainGoodsPurchaseOrger { get { return ( chainGoods.purchaseCount + 1 ); } }
    public TimeSpan     chainGoodsRemainTime { get { return chainGoods.expireTimer.remainTime; } }

    public IIAP appIAP { get; private set; }

    public GoodsManager()
	{
		// A default Iap is installed at construction; InitIAP can swap in another IIAP.
		InitIAP(new Iap());
	}

	// 만료시간
	public int nMileageRemainTime { set { mileageRemainTime.Active( value ); } }

	/// <summary>
	/// Has to run before AddGoods, RemoveGoods, GetGoodsData or GetGoodsList, which all use
	/// goodsList directly.
	/// </summary>
	public void Initialize()
	{
		goodsList = new List<GoodsData>();
	}

	/// <summary>
	/// Iap.cs 생성을 위해서 꼭 해줘야됨.
	/// </summary>
    public void InitIAP(IIAP iap)
	{
		appIAP = iap;
	}

    public bool IsInitializedIAP()
    {
        return ( appIAP != null && appIAP.IsInitializedIAP() );
    }

	/// <summary>
	/// 다이아몬드/골드 상점에 들어갈 때 호출한다.
	/// </summary>
    public void ShopOpen(OnOpen cb, Action failcb = null, int mc = 0, int sc = 0)
	{
		mainCategory	= mc;
		subCategory		= sc;
		openCallback	= cb;
		openFailCallBack = failcb;

        if ( appIAP != null )
            appIAP.GetProducts( OnShopOpen );
	}
    /// <summary>
    /// On success the stored main and sub categories are passed to the open callback; on failure
    /// only the fail callback runs.
    /// </summary>
    void OnShopOpen(Result result, List<Product> lstProduct)
    {
        if ( result.IsSuccess() )
        {
            // 인앱결제 정보 얻어온 후 상점 입장
            if ( openCallback != null )
                openCallback( mainCategory, subCategory );
        }
        else
        {
            if( openFailCallBack != null ) openFailCallBack();
        }
    }

	public void Destroy()
	{
        if ( goodsList != null )
        {
            goodsList.Clear();
            goodsList = null;
        }
	}

    public void Cleanup()
    {
        if ( goodsList != null )
            goodsList.Clear();
    }



    /// <summary>
    /// Any entry with the same goodsID is removed before appending, so an updated product goes to
    /// the end until SortGoods runs.
    /// </summary>
    public void AddGoods(GoodsData data)
    {
        RemoveGoods(data.goodsID);
        goodsList.Add(data);
    }

    public void RemoveGoods(int goodsID)
    {
        for (int i = 0; i < goodsList.Count; ++i)
        {
            if (goodsID == goodsList[i].goodsID)
            {
                goodsList.RemoveAt(i);
	        }
        }
	}

	public void RemoveGoods(GoodsCategory category)
	{
		goodsList.RemoveAll( (value) => { return value.category == category; } );
	}

	public void SortGoods()
	{
		goodsList.Sort(GoodsData.CompareByOrder);
	}

    /// <summary>
	/// 무료 구매 가능 여부를 갱신한다.
    /// </summary>
    public void Adjust_EventGoodsState( int goodsID, Net.GoodsBuyData buyData = null )
    {
        GoodsData data = GetGoodsData( goodsID );
        if ( data != null )
            Adjust_EventGoodsState( data, buyData );
    }
    /// <summary>
    /// For free goods, nothing happens while the timer still has time left. Otherwise the use count
    /// goes up until it reaches the limit, and the timer restarts from buyData when it is given.
    /// For example, limitCount 3 and limitNowCount 2 become 3, and later calls leave it at 3.
    /// Count-limited goods only get the count step.
    /// </summary>
    public void Adjust_EventGoodsState( GoodsData goods, Net.GoodsBuyData buyData )
    {
        if ( goods == null )
            return;

        switch ( goods.eventType )
        {
            case GoodsEventType.None:
                break;

            case GoodsEventType.FreeNormal:
            case GoodsEventType.FreeLuxury:
                
                if ( goods.expireTimer.remainTime.TotalSeconds > 0d )       // 만료시간이 남아 있으년 패스
                    return;

                if ( goods.limitNowCount < goods.limitCount )               // 무료 구매 제한 횟수.
                    goods.limitNowCount++;

                if ( buyData != null )
                    goods.expireTimer.Active( buyData.expireTime );

                break;

            case GoodsEventType.TotalCount:
            case GoodsEventType.PersonalCount:

			    if ( goods.limitNowCount < goods.limitCount )       // 무료 구매 제한 횟수.
				    goods.limitNowCount++;

                break;
        }
    }

	public GoodsData GetGoodsData(int goodsID)
	{
		for (int i = 0; i < goodsList.Count; ++i)
		{
			if (goodsID == goodsList[i].goodsID) return goodsList[i];
		}

		return null;
	}

	public List<GoodsData> GetGoodsList(GoodsCategory category)
	{
		// Returns a new list in catalogue order, so callers can change it without touching
		// goodsList.
		List<GoodsData> list = new List<GoodsData>(goodsList.Count);
		for(int i = 0; i < goodsList.Count; i++)
		{
			if( category == goodsList[i].category ) list.Add(goodsList[i]);
        }

		return list;
	}

    public Product ProductInfo( string pid )
    {
        if ( appIAP != null )
            return appIAP.ProductInfo( pid );

        return null;
    }

    /// <summary>
    /// With no IAP instance the call does nothing, and onPurchase is never called.
    /// </summary>
    public void Purchase(string pid, IAP.OnPurchase onPurchase = null)
    {
        if ( appIAP != null )
            appIAP.Purchase( pid, onPurchase );
    }

    public void Remain( IAP.OnRemain onRemain )
	{
        if ( appIAP != null )
            appIAP.Remain( onRemain );
	}

    /// <summary>
    /// Sets the chained offer's purchase count and starts its timer from the given number of
    /// seconds.
    /// </summary>
    public void InitChainGoods( int purchaseCount, int remainSecond )
    {
        chainGoods.purchaseCount = purchaseCount;
        chainGoods.expireTimer.Active( remainSecond );
    }

    public void NextChainGoods()
    {
        ++chainGoods.purchaseCount;
    }
}
