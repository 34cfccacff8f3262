/*
 * Opens the new-user package popup. A waiting indicator covers the shop request, and only on
 * success is the popup activated, set up as a non-returning user and filled. Failure just hides
 * the indicator. Buying goes through the inherited Purchase.
 */
using UnityEngine;

public class NewUserPakageBoxUI : SpecialUserPakageBoxUI
{
    public void OnClickWithdrawal()
    {
        WithdrawalUI.Open();
    }

    public void OnClickBuy()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        Purchase();
    }

    public static void Open()
    {
        WaitingUI.Active(true);

        Singleton<GoodsManager>.Inst.ShopOpen(OpenPopup, OpenFail);
    }

    private static void OpenPopup(int mc, int sc)
    {
        WaitingUI.Active(false);

        NewUserPakageBoxUI ui = MainUI.ActiveUI<NewUserPakageBoxUI>(UI.NewUserPakageBoxUI, new UIResc("Shop/NewUserPakageBoxUI"), true, false);
        if (null == ui)
            return;

        ui.Setup(false);
        ui.Apply();
    }

    private static void OpenFail()
    {
        WaitingUI.Active(false);
    }
}
