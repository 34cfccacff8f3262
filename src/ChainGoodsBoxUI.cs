/*
 * Shows the chain-goods window: a horizontal list of goods bought in a fixed order, a countdown to
 * the chain's end, and an optional button to hide the window for today. The static Open and
 * Refresh read the Chain goods list and purchase count from GoodsManager. They pass these to the
 * serialized BoxUI, which fills a pooled grid of ChainGoodsListItemUI entries and scrolls it to
 * the next step. A click on an entry opens ShopProductUI, whose buy callback checks the step order
 * and remaining time before handing the goods to PurchaseManager. Closing clears the pool and
 * removes the Chain goods from GoodsManager, so that list must be filled again before the window
 * can show anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Garlania.IAP;
using UnityEngine;

public class ChainGoodsBoxUI : UIBase
{
	/// <summary>
	/// Reads PlayerPrefs on every access, so it turns true as soon as TodayDisable has stored the
	/// current day of year.
	/// </summary>
	public static bool isTodayDisable
    {
		get { return IsTodayDisable (); }
	}

    /// <summary>
    /// Gates the disable button: while false, BoxUI.Apply hides the button whatever day is stored.
    /// </summary>
    public static bool isCheckTodayDisable
    {
        get;
        set;
    }

    [SerializeField]
    BoxUI ui = new BoxUI();

    /// <summary>
    /// The element pool is created only on the first call; BoxUI.Init skips creation when a pool
    /// already exists.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null != ui)
            ui.Init(gameObject);
    }

    /// <summary>
    /// Clear also removes the Chain goods from GoodsManager, so a later Open or static Refresh
    /// finds an empty list and closes again unless that list is refilled first.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        Singleton<GoodsManager>.Inst.RemoveGoods(GoodsCategory.Chain);

        if (null != ui)
            ui.Clear();
    }

    /// <summary>
    /// Runs the normal close path (cancel sound, clear, hide) before the base handling, and reports
    /// the shut as handled.
    /// </summary>
    public override bool Shuts()
    {
        OnClick_Close();
        base.Shuts();
        return true;
    }

    /// <summary>
    /// 연계 상품집 UI를 추가합니다.
    /// </summary>
    /// <param name="purchaseCnt">유저가 연계 상품을 특정 회차까지 구매함</param>
    /// <param name="list">연계 상품 리스트</param>
    public void Apply(int purchaseCnt, List<GoodsData> list)
    {
        // isTodayDisable is read at this moment, so the button state reflects the day stored when
        // the list is applied.
        if (null != ui)
            ui.Apply(purchaseCnt, list, OnClick_Goods, isTodayDisable);
    }
    
    /// <summary>
    /// 연계 상품을 클릭하면 발생하는 이벤트 처리입니다.
    /// </summary>
    /// <param name="data">클릭된 상품의 정보</param>
    private void OnClick_Goods(GoodsData data)
    {
        if (data == null) return;

        // Open may return null; then no buy callback is set and the click goes no further.
        ShopProductUI productUI = ShopProductUI.Open(data);
        if (null != productUI)
            productUI.onClickBuy = OnClick_Buy;
    }

    /// <summary>
    /// 구매 회차, 남은 시간에 따른 연계 상품 구매 가능여부 검사.
    /// </summary>
    /// <param name="data">클릭된 상품의 정보.</param>
    /// <returns>검사 후 true를 반환하면 구매 불가능, false를 반환하면 구매 가능.</returns>
    private bool CheckGoodsState(GoodsData data)
    {
        // The order check runs first and returns at once, so at most one message appears per
        // attempt.
        if (CheckPurchaseCnt(data))
            return true;

        if (CheckRemainTime())
            return true;

        return false;
    }

    /// <summary>
    /// 선택한 상품의 구매 가능 횟수와 비교하여 구매 가능 여부 검사.
    /// </summary>
    /// <param name="data">클릭된 상품의 정보.</param>
    /// <returns>구매 불가: true / 구매 가능: false.</returns>
    private bool CheckPurchaseCnt(GoodsData data)
    {
        // Only a zero comparison, where the goods' order equals the manager's expected step, lets
        // the purchase through.
        int purchaseCmp = CompareChainCnt(data);

        // Negative means a step earlier than expected, which also covers the -1 returned for null
        // data or a missing manager.
        if (purchaseCmp < 0)
        {
            MessageUI.Active(Manage.Utility.GetString(936350), -1.0f, true, false, null, true);
            return true;
        }
        else if (0 < purchaseCmp)
        {
            MessageUI.Active(Manage.Utility.GetString(936335), -1.0f, true, false, null, true);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 연계 패키지 종료시간을 기준으로 구매 가능 여부 검사.
    /// </summary>
    /// <returns>구매 불가: true / 구매 가능: false.</returns>
    private bool CheckRemainTime()
    {
        // Reads the same shared remaining time that the countdown coroutine shows.
        TimeSpan remainTime = Singleton<GoodsManager>.Inst.chainGoodsRemainTime;

        if (remainTime.Hours <= 0 && remainTime.Minutes <= 0 && remainTime.Seconds <= 0)
        {
            MessageUI.Active(Manage.Utility.GetString(936350), -1.0f, true, false, null, true);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 선택한 상품의 회차와 최대 구매 가능 회차를 비교하여 구매 가능 여부 검사.
    /// </summary>
    /// <param name="data">클릭된 상품의 정보.</param>
    /// <returns>비교 된 유저 구매 가능 회차 값.</returns>
    private int CompareChainCnt(GoodsData data)
    {
        if (data == null)
            return -1;

        if (Singleton<GoodsManager>.Inst == null)
            return -1;

        // Example: order 3 against 3 gives 0 and is buyable; order 4 against 3 gives 1 and is
        // refused with the second message.
        return data.order.CompareTo(Singleton<GoodsManager>.Inst.chainGoodsPurchaseOrger);
    }

    /// <summary>
    /// 클릭된 상품정보 유니티 인앱 전달.
    /// </summary>
    /// <param name="goods">클릭된 상품의 정보</param>
    private void OnClick_Buy(GoodsData goods)
    {
        // The product window closes on both paths, so a refused purchase still dismisses it after
        // the message.
        if (goods == null || CheckGoodsState(goods))
        {
            ShopProductUI.Close();
            return;
        }

        PurchaseManager.Purchase(goods);

        ShopProductUI.Close();
    }
    
    public void OnClick_Disable()
	{
		// Stores the day before closing; the close path's Clear then drops the Chain goods from
		// GoodsManager.
		TodayDisable ();
		Close ();
	}
	
	private void TodayDisable()
	{
        // Only the day of year is stored, under the "ChainGoods" key that IsTodayDisable reads
        // back.
        PlayerPrefs.SetInt("ChainGoods", DateTime.Now.DayOfYear);
	}
    
    public void OnClick_Close()
    {
        Close();
    }

    private void Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        Clear();
        SetActive(false);
    }
    
    /// <summary>
    /// Same as Close except for the confirm sound.
    /// </summary>
    public void OnClick_Ok()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        Clear();
        SetActive(false);
    }

    /// <summary>
    /// Unlike Apply, this rebuilds the list and scroll only; the countdown and the disable button
    /// keep their current state.
    /// </summary>
    public void Refresh(int purchaseCnt, List<GoodsData> list)
    {
        ui.Refresh(purchaseCnt, list, OnClick_Goods);
    }

    private static bool IsTodayDisable()
    {
        int day = DateTime.Now.DayOfYear;

        // GetInt returns 0 when the key is absent, and DayOfYear runs from 1 to 366, so a missing
        // key reads as not disabled.
        if (day == PlayerPrefs.GetInt("ChainGoods"))
            return true;

        return false;
    }

    public static ChainGoodsBoxUI Open()
    {
        // ActiveUI loads the prefab from the given resource path; a null result means the window
        // could not be shown.
        ChainGoodsBoxUI ui = MainUI.ActiveUI<ChainGoodsBoxUI>(UI.ChainGoodsBoxUI, new UIResc("Shop/ChainGoodsBoxUI"));
        if (null == ui)
            return null;

        List<GoodsData> list = Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.Chain);
        // An empty list closes the window again and returns null, so callers must handle a null
        // result.
        if (list.Count == 0)
        {
            ui.Close();
            return null;
        }

        ui.Apply(Singleton<GoodsManager>.Inst.chainGoodsPurchaseCount, list);

        return ui;
    }

    public static void Refresh()
    {
        // Does nothing unless the window is already showing; it never opens it.
        if (!MainUI.IsActiveUI(UI.ChainGoodsBoxUI))
            return;

        ChainGoodsBoxUI ui = MainUI.GetUI<ChainGoodsBoxUI>(UI.ChainGoodsBoxUI);
        if (null == ui)
            return;

        List<GoodsData> list = Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.Chain);
        if (list.Count == 0)
        {
            ui.Close();
            return;
        }

        ui.Refresh(Singleton<GoodsManager>.Inst.chainGoodsPurchaseCount, list);
    }

    /// <summary>
    /// Holds the window's serialized widgets and the pooled grid; ChainGoodsBoxUI drives it through
    /// Init, Apply, Refresh and Clear.
    /// </summary>
    [Serializable]
    public class BoxUI
    {
        [SerializeField]
        UILabel label_date;
        [SerializeField]
        UIGrid grid;
        [SerializeField]
        GameObject prefab_PoolElement;
        GameObjectPool objPool;

        [SerializeField]
        UIScrollView sv;

        [SerializeField]
        UIButton button_Disable;

        [SerializeField]
        UICenterOnChild centerOnChild;
        Transform trCenter;

        [SerializeField]
        UILabel label_Disable;
        [SerializeField]
        UILabel label_Guide;
        [SerializeField]
        UILabel label_OK;

        public void Init(GameObject root)
        {
            if (null == objPool)
            {
                objPool = GameObjectPool.MakeComponent(root, prefab_PoolElement, 10, 1);
            }

            UIUtil.SetLabel(label_OK, 900081);
            UIUtil.SetLabel(label_Guide, 936335, CustomColor.Color_09);
            UIUtil.SetLabel(label_Disable, 900939);
        }

        public void Clear()
        {
            if (null != objPool)
                objPool.Remove(grid.gameObject);

            trCenter = null;
        }

        /// <summary>
        /// 연계 상품집 UI 세팅.
        /// </summary>
        /// <param name="purchaseCnt">유저 연계 상품 구매 가능 횟수.</param>
        /// <param name="list">연계 상품 리스트.</param>
        /// <param name="dg">구매 상품을 클릭하면 발생하는 이벤트 처리 등록.</param>
        public void Apply(int purchaseCnt, List<GoodsData> list, ChainGoodsListItemUI.dgOnClick dg, bool todayDisable)
        {
            // Each Apply starts a new countdown coroutine on the date label.
            ApplyEndDate();
            ApplyGoodsList(purchaseCnt, list, dg);

            // The button shows only when the check is enabled and today has not been disabled yet.
            if (ChainGoodsBoxUI.isCheckTodayDisable)
                ApplyTodayDisable(!todayDisable);
            else
                ApplyTodayDisable(false);

            // Resetting first makes the shift below start from the beginning of the list rather
            // than from an earlier offset.
            sv.ResetPosition();
            // Example: with cellWidth 200 and purchaseCnt 2 the content moves by -400 on x, two
            // cells over; once every step is bought no shift is made.
            if (purchaseCnt < list.Count)
            {
                sv.MoveRelative(new Vector3(grid.cellWidth * -(purchaseCnt), 0));
            }
        }

        private void ApplyGoodsList(int purchaseCnt, List<GoodsData> list, ChainGoodsListItemUI.dgOnClick dg)
        {
            // Clearing first keeps elements from piling up when Refresh rebuilds the list.
            Clear();

            if (null == grid)
                return;

            for (int i = 0; i < list.Count; i++)
            {
                GameObject obj = MakePoolElement(grid.gameObject);
                // When the pool gives no element the method returns at once, so later goods, the
                // fallback center and the grid reposition are all skipped.
                if (null == obj)
                    return;

                ChainGoodsListItemUI item = obj.GetComponent<ChainGoodsListItemUI>();
                if (list[i] != null && null != item)
                {
                    // purchaseCnt + 1 is the step the user may buy next; each item compares its
                    // order with it to pick locked, current or completed display.
                    ApplyPoolElement(list[i], purchaseCnt + 1, list.Count, dg, ref item);

                    // For the first two steps the centered item is the one of order 2; later it is
                    // the next step. Example: purchaseCnt 4 centers the item of order 5.
                    if (purchaseCnt + 1 <= 2)
                    {
                        if (list[i].order == 2)
                        {
                            trCenter = obj.transform;
                        }
                    }
                    else
                    {
                        if (list[i].order == purchaseCnt + 1)
                        {
                            trCenter = obj.transform;
                        }
                    }
                }
            }

            // When no order matched, the last child of the grid becomes the center.
            if (null == trCenter)
            {
                if (0 < grid.GetChildList().Count)
                {
                    trCenter = grid.GetChild(grid.GetChildList().Count - 1);
                }
            }

            // Asks the grid to lay out its newly added children.
            grid.repositionNow = true;
        }

        private GameObject MakePoolElement(GameObject root)
        {
            // Returns null on a missing pool or root, which ApplyGoodsList treats as the end of
            // the list.
            if (null == objPool || null == root)
                return null;

            return objPool.AddChild(root);
        }

        private void ApplyPoolElement(GoodsData data, int currChainCnt, int maxChainCnt, ChainGoodsListItemUI.dgOnClick dg, ref ChainGoodsListItemUI item)
        {
            if (null == item || data == null)
                return;

            item.Apply(data, currChainCnt, dg);
            // The arrow is hidden on the item whose order equals the list count; with five goods
            // the item of order 5 shows none.
            item.ActiveNextArrow(data.order != maxChainCnt);
        }

        private void ApplyEndDate()
        {
            if (null == label_date)
                return;

            // The coroutine runs on the label's component, so it lives only while that object is
            // active.
            label_date.StartCoroutine(TimeRefresh());
        }

        IEnumerator TimeRefresh()
        {
            while (true)
            {
                TimeSpan span = Singleton<GoodsManager>.Inst.chainGoodsRemainTime;

                // One day or more shows days and hours; less than a day shows hours, minutes and
                // seconds.
                if (1 <= span.Days)
                {
                    string time = string.Format(Manage.Utility.GetString(936337), span.Days, span.Hours);
                    UIUtil.SetLabel(label_date, string.Format("[22252AFF]{0}[-]  {1}", Manage.Utility.GetString(936336), time));
                }
                else
                {
                    string time = string.Format(Manage.Utility.GetString(936325), span.Hours, span.Minutes, span.Seconds);
                    UIUtil.SetLabel(label_date, string.Format("[22252AFF]{0}[-]  {1}", Manage.Utility.GetString(936336), time));
                }

                // The label is written once more before stopping, so the final zero or negative
                // time stays on screen.
                if (span.TotalMinutes <= 0)
                    yield break;

                // Refreshes once a minute, so the seconds shown change only at that rate.
                yield return new WaitForSeconds(60.0f);
            }
        }

        private void ApplyTodayDisable(bool active)
        {
            if (null != button_Disable)
                UIUtil.SetActive(button_Disable, active);
        }

        /// <summary>
        /// CenterOnChild와 연계하며 지정한 Element가 화면 중앙에 출력되도록 보정하는 코루틴.
        /// </summary>
        /// <param name="center">중앙에 출력할 항목.</param>
        IEnumerator ApplyCenter(Transform center)
        {
            yield return null;

            if (null != center)
            {
                UIUtil.SetActive(sv, true);
                UIUtil.SetActive(centerOnChild, true);
                centerOnChild.CenterOn(center);
                centerOnChild.transform.localPosition = new Vector3(-560, 0, 0);
            }
        }

        /// <summary>
        /// 유저의 연계 상품 구매 단계별로 최신 라인이 중앙에 보이도록 갱신
        /// </summary>
        /// <param name="purchaseCnt">현재 유저가 구매를 완료한 횟수.</param>
        /// <param name="list">생성된 연계 상품 리스트.</param>
        /// <param name="dg">구매 상품 클릭 이벤트 처리.</param>
        public void Refresh(int purchaseCnt, List<GoodsData> list, ChainGoodsListItemUI.dgOnClick dg)
        {
            ApplyGoodsList(purchaseCnt, list, dg);

            sv.ResetPosition();
            // Same shift as in Apply: one cell width per completed purchase.
            if (purchaseCnt < list.Count)
            {
                sv.MoveRelative(new Vector3(grid.cellWidth * -(purchaseCnt), 0));
            }
        }
    }
}
