/*
 * Drives the club donation dialog, where a player builds up pending gold and cash donations, sees
 * the combined point and exp reward, and submits both at once. Open activates the dialog and runs
 * Apply, which clears all pending state and wires the two button panels to the click handlers,
 * then calls ClubInterface.OnClubDonateInfo. Refresh pushes a member list and the day's totals
 * into Refresh_Donate. Each currency has its own DonateCalc with the pending amount, its reward
 * and the amount already donated today, and CalcReward adds both for the label. When a nonzero
 * daily limit is set, clicks clamp the pending amount to what is left, and IsAbleDonate checks
 * limits and balances again before OnClickDonate closes the dialog and sends the request.
 */
using GProtocol = Net.GProtocol;
using Manage;
using Net;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ClubDonateBoxUI : UIBase
{
    [SerializeField]
    private Unit.StringUIs stringUIs;
    [SerializeField]
    private ClubBoxBaseFrameUI uiFrame;
    [SerializeField]
    private TopRankUI uiTopRank;
    [SerializeField]
    private GameObjectPool goPool;
    [SerializeField]
    private GameObject goPrefab;
    [SerializeField]
    private DonateConditionUI uiDonateGold;
    [SerializeField]
    private DonateConditionUI uiDonateCash;
    [SerializeField]
    private ClubDonateButtonUI uiDonateBtnGold;
    [SerializeField]
    private ClubDonateButtonUI uiDonateBtnCash;
    [SerializeField]
    private UILabel label_Calc;

    /// <summary>
    /// One calculator per currency. Reset clears both, and Refresh_Donate reloads only their
    /// accUse.
    /// </summary>
    private DonateCalc goldCalc = new DonateCalc();
    private DonateCalc cashCalc = new DonateCalc();
    /// <summary>
    /// Sum of both calculators' rewards. CalcReward recomputes it, SetLabelCalc shows it, and
    /// OnClickDonate sends it with the amounts.
    /// </summary>
    private int calcPoint;
    private int calcExp;
    /// <summary>
    /// Refresh_Donate sets this when today's donated amount already meets the limit. While it is
    /// set, that currency's clicks change nothing, and IsAbleDonate refuses when both flags are
    /// set.
    /// </summary>
    private bool isGoldMaxDonate;
    private bool isCashMaxDonate;

    #region Static
    /// <summary>
    /// Apply clears pending amounts and limit flags, so it must run before Refresh_Donate fills in
    /// today's totals. When ActiveUI returns null, both steps are skipped and null is returned.
    /// </summary>
    public static ClubDonateBoxUI Open()
    {
        ClubDonateBoxUI ui = MainUI.ActiveUI<ClubDonateBoxUI>(UI.ClubDonateBoxUI, new UIResc("Club/BoxUI/ClubDonateBoxUI"), true, false);

        if (null != ui)
        {
            ui.Apply();

            ClubInterface.OnClubDonateInfo();
        }

        return ui;
    }

    public static void Close()
    {
        MainUI.InactiveUI<ClubDonateBoxUI>(UI.ClubDonateBoxUI);
    }

    /// <summary>
    /// Gets the same dialog and pushes new data without calling Apply, so the calculators' pending
    /// amounts and rewards are not cleared here.
    /// </summary>
    public static ClubDonateBoxUI Refresh(List<Club.User> users, GProtocol.ClubDonateInfo info)
    {
        ClubDonateBoxUI ui = MainUI.ActiveUI<ClubDonateBoxUI>(UI.ClubDonateBoxUI, new UIResc("Club/BoxUI/ClubDonateBoxUI"), true, false);

        if (null != ui)
        {
            ui.Refresh_Donate(users, info);
        }

        return ui;
    }

    /// <summary>
    /// Limits come from the club define table. A value of zero means no limit, and the isLimit
    /// properties test for that before any limit check.
    /// </summary>
    private int goldMax { get { return (int)ClubDefineTBL.GetData(ClubDefine.Donate_GoldMax); } }
    private int cashMax { get { return (int)ClubDefineTBL.GetData(ClubDefine.Donate_CashMax); } }
    private bool isLimitGold { get { return goldMax != 0; } }
    private bool isLimitCash { get { return cashMax != 0; } }

    #endregion Static

    #region base
    public override void Init()
    {
        base.Init();

        StaticUIs();

        // A pool is built on this object only when none was assigned in the inspector.
        if (null == goPool)
        {
            goPool = GameObjectPool.MakeComponent(this.gameObject, goPrefab, 5, 2);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        Close();

        return true;
    }
    #endregion

    private void StaticUIs()
    {
        // Fills the six fixed text slots, 0 to 5, with their string IDs once at Init.
        Unit.StringUIs.SetLabel(stringUIs, 0, 970212);
        Unit.StringUIs.SetLabel(stringUIs, 1, 970213);
        Unit.StringUIs.SetLabel(stringUIs, 2, 970216);
        Unit.StringUIs.SetLabel(stringUIs, 3, 970217);
        Unit.StringUIs.SetLabel(stringUIs, 4, 970218);
        Unit.StringUIs.SetLabel(stringUIs, 5, 970219);
    }

    /// <summary>
    /// Zeroes both calculators, including their accumulated daily amounts, and the max flags. Limit
    /// checks stay open until Refresh_Donate reloads them.
    /// </summary>
    private void Reset()
    {
        goldCalc.Clear();
        cashCalc.Clear();
        calcPoint = 0;
        calcExp = 0;
        isGoldMaxDonate = false;
        isCashMaxDonate = false;
    }

    public void Apply()
    {
        Reset();

        if (null != uiFrame)
        {
            uiFrame.SetOKButtonName(970230);
        }

        if (uiTopRank != null)
            uiTopRank.Setting();

        if (uiDonateGold != null)
            uiDonateGold.Setting(970214, 970226);

        if (uiDonateCash != null)
            uiDonateCash.Setting(970215, 970227);

        if (null != uiDonateBtnGold)
        {
            // Both panels send slot and refresh clicks to this dialog. The gold panel's handlers
            // work on goldCalc and the cash panel's on cashCalc.
            uiDonateBtnGold.onClickSlot = OnClickGold;
            uiDonateBtnGold.onClickRefresh = OnClickRefreshGold;
        }

        if (null != uiDonateBtnCash)
        {
            uiDonateBtnCash.onClickSlot = OnClickCash;
            uiDonateBtnCash.onClickRefresh = OnClickRefreshCash;
        }

        // Shows zero point and exp until a click recalculates.
        SetLabelCalc();
    }

    public void Refresh_Donate(List<Club.User> users, GProtocol.ClubDonateInfo info)
    {
        // The day's donated amounts become each calculator's accUse, the base that IsMaxOver adds
        // pending amounts to.
        goldCalc.SetAccUse(info.donateDailyPoint);
        cashCalc.SetAccUse(info.donateDailyCash);

        if (uiTopRank != null)
            uiTopRank.Apply(goPool, users);

        if (uiDonateGold != null)
            uiDonateGold.Apply(970214, 970226, info.donateDailyPoint, info.donateAccPoint);

        if (uiDonateCash != null)
            uiDonateCash.Apply(970215, 970227, info.donateDailyCash, info.donateAccCash);

        if (null != uiDonateBtnGold)
        {
            // Apply(true) resets the shown amount to zero and loads the gold slots. SetMaxDonate
            // then overwrites that label when the limit is already reached.
            uiDonateBtnGold.Apply(true);

            if (isLimitGold)
            {
                // Example: with a limit of 1000000, a daily total of 1000000 marks gold as maxed,
                // but 999999 does not.
                if (goldMax <= info.donateDailyPoint)
                {
                    isGoldMaxDonate = true;
                    uiDonateBtnGold.SetMaxDonate();
                }
            }
        }

        if (null != uiDonateBtnCash)
        {
            uiDonateBtnCash.Apply(false);

            if (isLimitCash)
            {
                if (cashMax <= info.donateDailyCash)
                {
                    isCashMaxDonate = true;
                    uiDonateBtnCash.SetMaxDonate();
                }
            }
        }
    }

    /// <summary>
    /// Clears the pending gold amount and its reward. When gold is maxed for the day, or today's
    /// total plus pending already exceeds the limit, the method returns early and leaves pending
    /// gold as it is.
    /// </summary>
    private void OnClickRefreshGold()
    {
        if (isGoldMaxDonate) return;

        if (isLimitGold)
        {
            if (goldCalc.IsMaxOver(goldMax))
            {
                uiDonateBtnCash.SetMaxDonate();

                return;
            }
        }

        goldCalc.SetUse(0);
        goldCalc.SetReward(0, 0);

        uiDonateBtnGold.Refresh(goldCalc.use, true);
        CalcReward();
    }
    /// <summary>
    /// Same steps as the gold version, using cashCalc, cashMax and the cash panel.
    /// </summary>
    private void OnClickRefreshCash()
    {
        if (isCashMaxDonate) return;

        if (isLimitCash)
        {
            if (cashCalc.IsMaxOver(cashMax))
            {
                uiDonateBtnCash.SetMaxDonate();

                return;
            }
        }

        cashCalc.SetUse(0);
        cashCalc.SetReward(0, 0);

        uiDonateBtnCash.Refresh(cashCalc.use, false);
        CalcReward();
    }
    /// <summary>
    /// Adds one slot's unit and reward to pending gold. If that would push today's total past the
    /// limit, pending is instead set to exactly what remains, and its reward is rebuilt by
    /// CalcMaxReward.
    /// </summary>
    private void OnClickGold(ClubDonateData data)
    {
        if (isGoldMaxDonate)
        {
            uiDonateBtnGold.SetMaxDonate();
            return;
        }

        if (isLimitGold)
        {
            if (goldCalc.IsMaxOver(goldMax, data.unit))
            {
                // Example: limit 1000, accUse 800, pending 100, slot unit 200 gives 900 + 200 >
                // 1000, so pending becomes 1000 - 800 = 200.
                int diffUnit = goldMax - (int)goldCalc.accUse;

                goldCalc.SetUse(diffUnit);
                CalcMaxReward(diffUnit, true, goldCalc);

                uiDonateBtnGold.Refresh(goldCalc.use, true);
                CalcReward();

                return;
            }
        }

        // Rewards add up per click, so three clicks on one slot give three times its rewardValue1
        // as exp and rewardValue2 as points.
        goldCalc.AddUse(data.unit);
        goldCalc.AddReward(data.rewardValue1, data.rewardValue2);

        uiDonateBtnGold.Refresh(goldCalc.use, true);
        CalcReward();
    }
    /// <summary>
    /// Mirrors OnClickGold for cash, using cashMax and cashCalc.
    /// </summary>
    private void OnClickCash(ClubDonateData data)
    {
        if (isCashMaxDonate)
        {
            uiDonateBtnCash.SetMaxDonate();
            return;
        }

        if (isLimitCash)
        {
            if (cashCalc.IsMaxOver(cashMax, data.unit))
            {
                int diffUnit = cashMax - (int)cashCalc.accUse;

                cashCalc.SetUse(diffUnit);
                CalcMaxReward(diffUnit, false, cashCalc);

                uiDonateBtnCash.Refresh(cashCalc.use, false);
                CalcReward();

                return;
            }
        }

        cashCalc.AddUse(data.unit);
        cashCalc.AddReward(data.rewardValue1, data.rewardValue2);

        uiDonateBtnCash.Refresh(cashCalc.use, false);
        CalcReward();
    }

    /// <summary>
    /// Runs after every change to either calculator, so the label always shows the sum of both
    /// pending rewards.
    /// </summary>
    private void CalcReward()
    {
        calcPoint = goldCalc.rewardPoint + cashCalc.rewardPoint;
        calcExp = goldCalc.rewardExp + cashCalc.rewardExp;

        SetLabelCalc();
    }

    /// <summary>
    /// Rebuilds the reward for a clamped amount from one table row, key 2 for gold and 1 for cash,
    /// in whole multiples of its unit. If the row is missing, the earlier reward stays in place.
    /// </summary>
    private void CalcMaxReward(int use, bool isGold, DonateCalc calc)
    {
        ClubDonateData data = ClubDonateTBL.GetMoneyData(isGold ? 2 : 1);
        if (data == null) return;

        calc.SetReward(0, 0);

        // Integer division drops any remainder. Example: use 250 with unit 100 gives 2 steps, so
        // twice rewardValue1 as exp and twice rewardValue2 as points.
        int loopCnt = use / data.unit;

        for (int i = 0; i < loopCnt; i++)
        {
            calc.rewardExp += data.rewardValue1;
            calc.rewardPoint += data.rewardValue2;
        }
    }

    private void SetLabelCalc()
    {
        UIUtil.SetLabel(label_Calc, Utility.GetStringFormat(970224, Utility.GetMoneyText(calcPoint), Utility.GetMoneyText(calcExp)));
    }

    /// <summary>
    /// Checks run in order, and the first failure shows its message and blocks the donation. The
    /// order is: both currencies maxed, a pending amount or today's total plus pending over its
    /// limit, nothing pending in either currency, pending gold above the eGM_POINT balance, and
    /// pending cash above the eGM_CASH balance.
    /// </summary>
    private bool IsAbleDonate()
    {
        if (isGoldMaxDonate && isCashMaxDonate)
        {
            MessageUI.Active(970250, -1, true, false);
            return false;
        }

        #region 방어 코드
        if (isLimitGold && goldMax < goldCalc.use)
        {
            MessageUI.Active(970225, -1, true, false);
            return false;
        }
        if (isLimitCash && cashMax < cashCalc.use)
        {
            MessageUI.Active(970225, -1, true, false);
            return false;
        }
        // 한도에 딱 맞춰서 처리
        if (isLimitGold && goldCalc.IsMaxOver(goldMax))
        {
            MessageUI.Active(970225, -1, true, false);
            return false;
        }
        // 한도에 딱 맞춰서 처리
        if (isLimitCash && cashCalc.IsMaxOver(cashMax))
        {
            MessageUI.Active(970225, -1, true, false);
            return false;
        }
        #endregion 방어 코드

        if (goldCalc.use < 1 && cashCalc.use < 1)
        {
            MessageUI.Active(970228, -1, true, false);
            return false;
        }
        if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) < goldCalc.use)
        {
            MessageUI.Active(970229, -1, true, false);
            return false;
        }
        if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) < cashCalc.use)
        {
            MessageUI.Active(970229, -1, true, false);
            return false;
        }

        return true;
    }

    #region On...
    public void OnClickDonate()
    {
        if (IsAbleDonate())
        {
            // Closes the dialog, then sends the pending amounts together with the summed rewards.
            Close();

            ClubInterface.OnClubDonate(goldCalc.use, cashCalc.use, calcPoint, calcExp);
        }
    }

    public void OnClickClose()
    {
        Close();
    }
    #endregion

    #region Sub_Class
    /// <summary>
    /// Holds one currency's state. use is the amount pending in this dialog, accUse is the amount
    /// already donated that day, and rewardPoint and rewardExp are the reward for use.
    /// </summary>
    public class DonateCalc
    {
        public int use;
        public int rewardPoint;
        public int rewardExp;

        public long accUse;

        public DonateCalc()
        {
            use = 0;
            rewardPoint = 0;
            rewardExp = 0;

            accUse = 0;
        }

        /// <summary>
        /// Today's total if the pending amount is donated. accUse is cast to int before use is
        /// added.
        /// </summary>
        public int currAccUse { get { return (int)accUse + use; } }


        public void Clear()
        {
            use = 0;
            rewardPoint = 0;
            rewardExp = 0;

            accUse = 0;
        }

        public void SetUse(int _use)
        {
            use = _use;
        }
        /// <summary>
        /// Takes exp first, then point, the same order as AddReward and as the table's rewardValue1
        /// and rewardValue2.
        /// </summary>
        public void SetReward(int _rewardExp, int _rewardPoint)
        {
            rewardPoint = _rewardPoint;
            rewardExp = _rewardExp;
        }

        public void AddUse(int _use)
        {
            use += _use;
        }
        public void AddReward(int _rewardExp, int _rewardPoint)
        {
            rewardPoint += _rewardPoint;
            rewardExp += _rewardExp;
        }

        public void SetAccUse(int _accUse)
        {
            accUse = _accUse;
        }

        /// <summary>
        /// True when today's total plus pending plus addVal is over max; reaching max exactly still
        /// passes. Example: max 1000, accUse 800, use 200 gives false; with addVal 1 it gives true.
        /// </summary>
        public bool IsMaxOver(int max, int addVal = 0)
        {
            if (max < currAccUse + addVal)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Member ranking list. Setting shows the empty-state label, and Apply replaces it with pooled
    /// list items.
    /// </summary>
    [Serializable]
    public class TopRankUI
    {
        public UIScrollView sv;
        public UIGrid grid;
        public GameObject goNone;
        public UILabel label_None;

        public void Setting()
        {
            UIUtil.SetActive(goNone, true);
            UIUtil.SetLabel(label_None, 970222);
        }

        public void Apply(GameObjectPool goPool, List<Club.User> users)
        {
            // A null or empty list leaves the empty-state object as Setting left it and keeps any
            // existing items.
            if (users == null || users.Count < 1) return;

            UIUtil.SetActive(goNone, false);

            ClearPool(goPool);

            SetList(goPool, users);
        }

        private void ClearPool(GameObjectPool goPool)
        {
            // Returns pooled children under the grid to the pool. The grid is repositioned only
            // when something was removed.
            if (goPool.Remove(grid.gameObject))
            {
                grid.Reposition();
            }
        }
        private void SetList(GameObjectPool goPool, List<Club.User> users)
        {
            for (int i = 0; i < users.Count; i++)
            {
                var user = users[i];

                // Null entries are skipped, so they leave no gap in the grid.
                if (user == null) continue;

                AddItem(goPool, user, i);

                if (null != grid)
                {
                    grid.Reposition();
                }
            }

            // The scroll position is reset once, after all items are laid out.
            if (null != sv)
            {
                sv.ResetPosition();
            }
        }
        private void AddItem(GameObjectPool goPool, Club.User user, int idx)
        {
            GameObject go = goPool.AddChild(grid.gameObject);

            if (null != go)
            {
                // Each pooled item gets the member's info, rank and donation from the same user
                // record.
                ClubMemeberListItemUI uiMember = go.GetComponent<ClubMemeberListItemUI>();
                if (null != uiMember)
                {
                    uiMember.SetMemberInfo(user);
                    uiMember.SetRank(user);
                    uiMember.SetDonate(user);
                }
            }
        }
    }

    /// <summary>
    /// Title and condition labels for one currency. Setting shows zeros, and Apply shows the daily
    /// and accumulated amounts.
    /// </summary>
    [Serializable]
    public class DonateConditionUI
    {
        public UILabel label_MoneyName;
        public UILabel label_Condition;

        public void Setting(int titleID, int conditionID)
        {
            SetTitle(titleID);
            SetCondition(conditionID, 0, 0);
        }

        public void Apply(int titleID, int conditionID, int money, long accMoney)
        {
            SetTitle(titleID);
            SetCondition(conditionID, money, accMoney);
        }

        private void SetTitle(int stringID)
        {
            UIUtil.SetLabel(label_MoneyName, stringID);
        }

        private void SetCondition(int _stringID, int _money, long _accMoney)
        {
            string money = Utility.GetMoneyText(ConvertMoney(_money));
            string accMoney = Utility.GetMoneyText(ConvertMoney(_accMoney));

            UIUtil.SetLabel(label_Condition, Utility.GetStringFormat(_stringID, money, accMoney));
        }

        /// <summary>
        /// Divides by 10000 with integer division, but only when the amount is at least 10000. For
        /// example, 25000 becomes 2, while 9999 and negative values pass through unchanged.
        /// </summary>
        private int ConvertMoney(int _money)
        {
            int convertedMoney = _money;

            int unit = 10000;

            if (0 < _money && unit <= _money)
            {
                convertedMoney = convertedMoney / unit;
            }

            return convertedMoney;
        }

        /// <summary>
        /// The long amount is cast to int before conversion.
        /// </summary>
        private int ConvertMoney(long _money)
        {
            return ConvertMoney((int)_money);
        }
    }
    #endregion
}
