public class AuctionRegistRecordData
{
    /// 거래 코드
    public long nTradeNo;

    /// 선수 식별자(유일키)
    public int nPlayerUID;

    /// 강화단계 1~10
    public byte btEnchant;

    /// 즉시 구매금액/입찰 시작 금액
    public long nCost;

    /// 만료시간 - 시간 갯수는 DB에 정의한다.
    public int nExpireTime;

    /// 경매거래 상태 - 구매(Buy) / 판매수익(Profit)
    public byte btState;

    /// 수령유무 (0=미수령, 1=수령)
    public byte btIsSend;

    /// <summary>
    /// Claimable wins sort after everything else, then claimable sales, then SELL_E; the rest order
    /// by state ascending. When both sides match the same rule they compare as equal.
    /// </summary>
    public static int Compare(AuctionRegistRecordData left, AuctionRegistRecordData right)
    {
        if (left.btState == (int) AUCTION_STATE.WIN && left.btIsSend == (int)AUCTION_SEND.CAN_SEND
            && !(right.btState == (int)AUCTION_STATE.WIN && right.btIsSend == (int)AUCTION_SEND.CAN_SEND))
            return 1;
        if ((right.btState == (int)AUCTION_STATE.WIN && right.btIsSend == (int)AUCTION_SEND.CAN_SEND)
            && !(left.btState == (int) AUCTION_STATE.WIN && left.btIsSend == (int)AUCTION_SEND.CAN_SEND))
            return -1;

        if (left.btState == (int) AUCTION_STATE.SELL && left.btIsSend == (int) AUCTION_SEND.CAN_SEND
            && !(right.btState == (int)AUCTION_STATE.SELL && right.btIsSend == (int)AUCTION_SEND.CAN_SEND))
            return 1;
        if ((right.btState == (int)AUCTION_STATE.SELL && right.btIsSend == (int)AUCTION_SEND.CAN_SEND)
            && !(left.btState == (int) AUCTION_STATE.SELL && left.btIsSend == (int) AUCTION_SEND.CAN_SEND))
            return -1;

        if (left.btState == (int) AUCTION_STATE.SELL_E && right.btState != (int)AUCTION_STATE.SELL_E)
            return 1;
        if (right.btState == (int)AUCTION_STATE.SELL_E && left.btState != (int) AUCTION_STATE.SELL_E)
            return -1;

        if (left.btState < right.btState)
            return -1;
        else if (left.btState > right.btState)
            return 1;
        return 0;
    }
}
