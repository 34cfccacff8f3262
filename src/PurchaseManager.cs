/*
 * Checks whether the user can pay for the selected slot of a goods item, then starts the purchase.
 * For in-game currencies it compares the matching balance with the slot's salePrice, and if it is
 * enough, sends a shop-buy request with the goods ID, slot index and chosen options. For Directly
 * it starts a store purchase instead and hands the result to OnPurchase, which forwards a receipt
 * for server verification.
 */
using UnityEngine;

public class PurchaseManager
{
    public static bool Purchase(GoodsData goods)
    {
        if (goods == null)
            return false;

        // selSlotIndex must point into slotData; for example, with 3 slots an index of 3 returns
        // false.
        if (goods.slotData.Count <= goods.selSlotIndex)
            return false;

        // 구매 가능 체크 
        GoodsBuyMethod method = goods.buyMethod;
        switch (method)
        {
            case GoodsBuyMethod.Gold:
                {
                    long money = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
                    // Example: a salePrice of 500 against 300 points shows a shortage message and
                    // returns false, while 500 or more points passes.
                    if (money < goods.slotData[goods.selSlotIndex].salePrice)
                    {
                        MessageUI.Active(936352, 2.0f, true);
                        return false;
                    }
                }
                break;
            case GoodsBuyMethod.Diamond:
                {
                    long money = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH);
                    if (money < goods.slotData[goods.selSlotIndex].salePrice)
                    {
                        MessageUI.Active(936353, 2.0f, true);
                        return false;
                    }
                }
                break;
            case GoodsBuyMethod.Mileage:
                {
                    long money = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_MILEAGE);
                    if (money < goods.slotData[goods.selSlotIndex].salePrice)
                    {
                        MessageUI.Active(936354, 2.0f, true);
                        return false;
                    }
                }
                break;
            // Club points are compared only when the user has joined a club. A user not in a club
            // reaches the buy request below without a balance check.
            case GoodsBuyMethod.ClubGold:
                {
                    // 클럽 가입 여부 판단, ( 미가입 시 막음 )   
                    if(Singleton<ClubManager>.Inst.isJoin)
                    {
                        long money = Singleton<ClubManager>.Inst.clubBase.clubPoint;
                        if (money < goods.slotData[goods.selSlotIndex].salePrice)
                        {
                            MessageUI.Active(970210, 2.0f, true);           // '클럽 포인트가 부족합니다.'
                            return false;
                        }
                    }
                }
                break;
            case GoodsBuyMethod.Directly:
                {
                    NewChargeData chargeData = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
                    if (chargeData == null)
                        return false;

                    // Returns true as soon as the store purchase starts; the outcome arrives later
                    // through OnPurchase.
                    Singleton<GoodsManager>.Inst.Purchase(chargeData.productID, OnPurchase);
                }
                return true;    // 직접 구매시에는 판매 처리를 하지 않음 
        }

        // Buy methods not listed in the switch also reach this request without a balance check.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_BUY(goods.goodsID, goods.selSlotIndex, goods.selOption);

        return true;
    }

    // The store's answer: a paid receipt goes to the game server to be verified; an unpaid one is
    // told to the user.
    static void OnPurchase(Garlania.Result result, string receipt)
    {
        // The verify request carries the platform user's UID together with the receipt. A failure
        // message is formatted with the store's result code.
        if (result.IsSuccess())
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_Verify(Lorrotix.Platform.GPSDK.getUser().platformUID, receipt, false);
        else
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, string.Empty, string.Format(Manage.Utility.GetString(936389), result.code));
    }
}
