/// <summary>
/// Platform service hooks that open review, event, promotion, notice, inquiry, privacy, community,
/// coupon and offerwall screens, handle login and account checks, return ID and token strings, and
/// schedule or cancel local pushes by id.
/// </summary>
public interface IModule
{
    void ShowReview(int market);
    void ShowEvent();
    void ShowPromotion();
    void ShowNotice();
    void ShowInquire();
    void ShowPrivacy();
    void ShowCommunity();
    void ShowCoupon();
    void HiveLogin();
    void ShowHive();

    string GetPID();
    string GetUID();
    string GetGameToken();

    bool IsAccount();
    bool IsGuest();
    void AccountAlert(MsgID id);
    void SendLocalPush(int id, string msg, int sec);
    void CancelLocalPush(int id);

    bool GetOfferwallState();
    void ShowOfferwall();
}
