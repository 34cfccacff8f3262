/*
 * Opens a package popup only after a shop data request answers. Open shows the waiting indicator
 * and calls GoodsManager.ShopOpen with two static callbacks. On success the indicator is hidden
 * and the popup is activated, set up and filled; on failure only the indicator is hidden. Buy and
 * withdrawal clicks are forwarded to the inherited Purchase and to WithdrawalUI.
 */
using UnityEngine;
using System;

public class ReturnUserPakageBoxUI : SpecialUserPakageBoxUI
{
    //================================================================================
    //  Static Function
    //================================================================================
    
    static GoodsManager.OnOpen OnOpenCb = null;
    static Action OnOpenFail = null;

    static public void Open()
    {
        //  게임 UI 통신용 WaitingUI 활성화
        //  서버로부터 응답을 받은 후 WaitingUI를 넣을 수 없어서 여기로 이동
        WaitingUI.Active(true);

        // Both callback delegates are built once and cached in static fields, so every later Open
        // reuses the same instances.
        if (null == OnOpenCb)
        {
            OnOpenCb = new GoodsManager.OnOpen(OpenPopup);
        }
        if (null == OnOpenFail)
        {
            OnOpenFail = new Action(OpenFail);
        }
        Singleton<GoodsManager>.Inst.ShopOpen(OnOpenCb, OnOpenFail, 0, 0);
    }

    static private void OpenPopup(int mc, int sc)
    {
        WaitingUI.Active(false);

        ReturnUserPakageBoxUI popupUI = MainUI.ActiveUI<ReturnUserPakageBoxUI>(UI.ReturnUserPakageBoxUI, 
                                                                                new UIResc("Shop/ReturnUserPakageBoxUI"), 
                                                                                true);
        // The indicator is already hidden before this check, so a failed activation leaves nothing
        // waiting.
        if (null == popupUI)
            return;

        popupUI.Setup(true);
        popupUI.Apply();
    }

    static private void OpenFail()
    {
        WaitingUI.Active(false);
    }

    //================================================================================
    //  Event Function
    //================================================================================

    public void OnClickWithdrawal()
    {
        WithdrawalUI.Open();
    }

    public void OnClickBuy()
    {
        Purchase();
    }

}
