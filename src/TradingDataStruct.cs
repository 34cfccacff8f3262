using UnityEngine;
using System.Collections.Generic;

///<summary>
///제안을 한 서버(DB) 데이터의 구조체
///</summary>
public class TradeSuggestData
{
    public byte     btOfferIndex;              // offer list에서 idx
    public byte     btOfferType;               // 구입, 판매
    /// <summary>
    /// Money values are long, as is playerPrice, so prices beyond the int range fit.
    /// </summary>
    public long     nObtainMoney;              // 구입 판매 가격
    public int      nPlayerUID;                // playerTable UID
    public long     playerPrice;               // 선수 시세…판매 선수의 경우에만 값 있음…
}

public class TradeInfo
{
    public bool IsUpOffer;
    public bool IsUpOverall;
    public int league;
    public int division;
    public List<TradeMatData> listMatData;
}

public class TradeMatData
{
    public int playerID;
    public int enchantValue;
}
