/*
 * Runs the roulette play screen for one type by joining the wheel, the control panel, the single
 * result view and the result list. A play starts from the centre effect, the single button or the
 * multi button. Each goes through OnRequest, which picks a ticket item or a free spin and passes
 * it to the delegate given to Apply; on success the control panel is activated. Action spins the
 * wheel for a given slot. When the wheel reports the end, OnFinished shows the prize and then
 * either requests the next spin after a second or ends the session through Break. The wheel's
 * isPlaying and bEffectPlay block new plays while either is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RouletteGambleUI : UIManager
{
    // UI 모음.
    [SerializeField] private RouletteCrankUI uiCrank;
    [SerializeField] private RouletteControlUI uiControl;
    [SerializeField] private RouletteResultViewUI uiResultView;
    [SerializeField] private RouletteResultListUI uiResultList;

    // 클릭 애니.
    [SerializeField] private GameObject effect_Select;

    /// <summary>
    /// Callback that sends a play request. Its bool result decides whether the control panel enters
    /// the playing state.
    /// </summary>
    public delegate bool dgOnPlayRoulette(Roulette.eType type, int uItemID);
    private dgOnPlayRoulette roulettePlay = null;

    private Roulette.RouletteData rouletteData;

    //----------------------------------------------------------------------------------------------------------------//

    // Enum.
    private Roulette.eType rouletteType
    {
        // Reads rouletteData, so it needs an Apply that found data before any use.
        get { return this.rouletteData.type; }
    }

    private RouletteManager rouletteMgr
    {
        get { return Singleton<RouletteManager>.Inst; }
    }

    //----------------------------------------------------------------------------------------------------------------//
    // Roulette Play.

    // 버튼 클릭 연출.
    public bool bEffectPlay
    {
        get;
        private set;
    }

    private ItemUnitEx resultItem
    {
        get;
        set;
    }

    //----------------------------------------------------------------------------------------------------------------//

    public override void Init()
    {
        // UI 등록.
        this.NewBases(4);
        base.Init();

        // Each panel is registered under its CurType index in the four slots reserved by
        // NewBases(4). The result view is added with extra arguments, unlike the others.
        this.Add<RouletteCrankUI>((int)CurType.CRANK, this.uiCrank.gameObject);
        this.Add<RouletteControlUI>((int)CurType.CONTROL, this.uiControl.gameObject);
        this.Add<RouletteResultViewUI>((int)CurType.RESULT_VIEW, this.uiResultView.gameObject, null, false, false);
        this.Add<RouletteResultListUI>((int)CurType.RESULT_LIST, this.uiResultList.gameObject);

        // Add Event.
        this.uiCrank.onFinished = OnFinished;

        EffectAniCheck effectCheck = this.effect_Select.GetComponent<EffectAniCheck>();
        if(null != effectCheck)
        {
            // The wheel's end event was routed to OnFinished above. This effect calls
            // EndEffectClickCenter by name, so renaming that method silently breaks the centre
            // button.
            effectCheck.AddEvent(this, "EndEffectClickCenter");
        }

        this.bEffectPlay = false;
    }

    public override void Clear()
    {
        base.Clear();

        EffectAniCheck effectCheck = this.effect_Select.GetComponent<EffectAniCheck>();
        if (null != effectCheck)
        {
            effectCheck.onEvent.Clear();
        }
    }

    public override bool Shuts()
    {
        // During a session, back tries to close the result and stop, and reports true. It also
        // reports true while the click effect runs.
        if (this.uiControl.isPlaying)
        {
            this.OnClickBreak();
            return true;
        }

        if (this.bEffectPlay)
            return true;

        return base.Shuts();
    }

    public void Apply(Roulette.eType type, dgOnPlayRoulette roulettePlay)
    {
        // A play callback is required; it is stored before the data lookup.
        App.Utility.Assert(!(null == roulettePlay));
        this.roulettePlay = roulettePlay;

        this.rouletteData = rouletteMgr.GetRouletteData(type);
        if (null == this.rouletteData)
        {
            // With no data for the type, the panels keep whatever they showed before.
            return;
        }

        this.uiCrank.Apply(this.rouletteType);
        this.uiControl.Apply(this.rouletteType);
        this.uiResultView.SetActive(false);
        this.uiResultList.ClearResult();
        this.bEffectPlay = false;
        UIUtil.SetActive(this.effect_Select, false);
    }

    public void OnClickBreak()
    {
        // Does nothing unless the result view is open. A continuous session shows a message before
        // it is stopped.
        if (this.uiResultView.isActive)
        {
            AppSound.PlayUISound(UIEffectSound.MenuSelect);
            this.uiResultView.OnClose();

            if(this.uiControl.isContinue)
            {
                MessageUI.Active(936119);
            }

            this.Break();
        }
    }

    // 중앙 이펙트 '클릭' 버튼.
    public void OnClickCenter()
    {
        // Starts only when the wheel is idle and no click effect is running. The request is sent
        // later, when the effect's animation event calls EndEffectClickCenter.
        if (this.uiCrank.isPlaying == false && !this.bEffectPlay)
        {
            UIUtil.SetActive(this.effect_Select, true);
            AppSound.PlayUISound(UIEffectSound.MenuSelect);

            this.bEffectPlay = true;
            Animation animaion = this.effect_Select.GetComponent<Animation>();
            if (!animaion.isPlaying)
            {
                animaion.Play();
            }
        }
    }

    // 이펙트 종료.
    private void EndEffectClickCenter()
    {
        if (this.OnRequest())
        {
            this.uiControl.Active(false);
            this.uiResultList.ClearResult();
            this.uiResultView.SetActive(false);
        }

        // Cleared even when the request fails, so the centre button can be used again.
        this.bEffectPlay = false;
    }

    // 중앙 버튼 클릭.
    public void OnClickOnce()
    {
        if (this.uiCrank.isPlaying == false && !this.bEffectPlay)
        {
            AppSound.PlayUISound(UIEffectSound.MenuSelect);
            if (this.OnRequest())
            {
                this.uiControl.Active(false);
                this.uiResultList.ClearResult();
                this.uiResultView.SetActive(false);
            }
        }
    }

    // 우측 버튼 클릭.
    public void OnClickMulti()
    {
        if (this.uiCrank.isPlaying == false && !this.bEffectPlay)
        {
            AppSound.PlayUISound(UIEffectSound.MenuSelect);
            if (this.OnRequest())
            {
                this.uiControl.Active(true);
                this.uiResultList.ClearResult();
                this.uiResultView.SetActive(false);
            }
        }
    }

    // 일회권 아이템 체크.
    private bool OnRequest()
    {
        // uItemID stays 0 for a gold roulette with free spins left; the scene sends that as a free
        // play.
        int uItemID = 0;
        if (this.rouletteType != Roulette.eType.GOLD || this.rouletteMgr.freeRouletteCount == 0)
        {
            int effectCategory = 0;
            switch (this.rouletteType)
            {
                case Roulette.eType.GOLD:
                    effectCategory = (int)ITEM_EFFECT_CATEGORY.RouletteGoldItem;
                    break;

                case Roulette.eType.CASH:
                    effectCategory = (int)ITEM_EFFECT_CATEGORY.RouletteCashItem;
                    break;
            }

            List<ItemData> gatherItemList = null;
            // Only the first gathered item is used, and only if its stack holds at least one. If
            // gathering fails, the player is offered the shop and no request goes out.
            if (Singleton<ItemManager>.Inst.GatherItemByEffCategory(effectCategory, out gatherItemList))
            {
                if (1 <= gatherItemList[0].nStackCount)
                {
                    uItemID = gatherItemList[0].nUniqueID;
                }
            }
            else
            {
                MessageBoxUI.Open(MsgType.OkCancel, this.OpenShop, NotiType.Question, null, Manage.Utility.GetString(936120));
                return false;
            }
        }

        if (null == this.roulettePlay)
        {
            return false;
        }

        // The delegate's result is returned as is. A false return keeps the caller from activating
        // the control panel.
        return this.roulettePlay(this.rouletteType, uItemID);
    }

    //------------------------------------------------------------------------------------------------------------//
    // 돌림판 이벤트.

    // 룰렛 돌리기 액션.
    public void Action(int slotIndex)
    {
        // 룰렛 결과 정보 확인.
        this.resultItem = this.rouletteMgr.GetRouletteItemBySlotIndex(this.rouletteType, (byte)slotIndex);
        // The prize comes from the manager by slot index. Without it, the session stops and the
        // wheel does not spin.
        if(null == this.resultItem)
        {
            App.Utility.Assert(false);
            this.uiControl.Break();
            return;
        }

        // The control panel counts this spin before the wheel finishes, so getPlayIndex points at
        // it in OnFinished.
        this.uiCrank.Action(slotIndex);
        this.uiControl.Action();
        this.uiResultView.SetActive(false);
    }

    // 룰렛 종료 이벤트.
    private void OnFinished()
    {
        // 결과보기 UI 세팅.
        this.uiResultView.ApplyResult(this.rouletteType, this.resultItem);

        // 결과 리스트 UI.
        this.uiResultList.ApplyResult(this.uiControl.getPlayIndex, this.resultItem);

        // Another spin follows only in a continuous session below maxPlayCount. With a maximum of
        // 10, the tenth finish sees curPlayCount 10 and stops.
        if (this.uiControl.isPlaying &&
            this.uiControl.isContinue &&
            this.uiControl.curPlayCount < this.uiControl.maxPlayCount)
        {
            // The next-spin routine leaves the prize on screen for one second before requesting
            // again.
            this.StartCoroutine(this.OnNextAction());
        }
        else
        {
            this.StartCoroutine(this.OnStopAction());
        }
    }

    // 연속으로 뺑뺑이 돌리기.
    private IEnumerator OnNextAction()
    {
        yield return new WaitForSeconds(1f);
        this.uiResultView.SetActive(false);
        MainTopUI.RefreshMyMoney();

        // The follow-up request does not call Active, so curPlayCount keeps counting across the
        // series. A failed request or a stopped session ends the series through Break.
        if (this.uiControl.isPlaying &&
            this.uiControl.isContinue &&
            this.OnRequest())
        {
            yield break;
        }
        else
        {
            this.Break();
        }
    }

    private IEnumerator OnStopAction()
    {
        // Waits one frame before ending the session.
        yield return null;
        this.Break();
    }

    // 결과보기 UI Close.
    public void Break()
    {
        // The wheel title is refreshed first, since the free spin count may have changed, and then
        // the control panel is reset.
        this.uiCrank.Refresh();
        this.uiControl.Break();
    }

    public void OnClickAddTicket()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Ignored while the wheel spins or a result is shown.
        if(this.uiCrank.isPlaying)
        {
            return;
        }

        if(this.uiResultView.isActive)
        {
            return;
        }

        MessageBoxUI.Open(MsgType.OkCancel, OpenShop, NotiType.Notification, null, Manage.Utility.GetString(936120));
    }

    private void OpenShop(MsgID msg)
    {
        if(msg == MsgID.Ok)
        {
            // When the shop closes, the control panel rereads the ticket count.
            RefreshUI.Register("Shop", RefreshType.Shop_Close, this.uiControl.Refresh);
            ShopPopUp.Open(3, 0);
        }
    }
}
