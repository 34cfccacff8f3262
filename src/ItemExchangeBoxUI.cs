/*
 * Runs the exchange dialog. Open activates the box, Apply stores an ItemExchangeData and starts
 * the count at the largest affordable amount, and OnClickExchange passes the data and chosen count
 * to a callback and closes. Every count change, whether from the max, plus, minus and min buttons
 * or typed input, goes through CalcExchangeItemInfo. That method clamps the count, rewrites the
 * input, updates the cost label and resets the max and min buttons. Only the first material slot,
 * index 0, is ever read.
 */
using System;
using UnityEngine;

public class ItemExchangeBoxUI : UIBase
{
    private ItemExchangeData itemExchangeData = null;
    public System.Action<ItemExchangeData, int> onExchangeAction = null;

    [SerializeField] private Unit.StringUIs stringUIs;
    [SerializeField] private Unit.ItemUnitUI uiSrcItem;
    [SerializeField] private UILabel label_SrcItemName = null;
    [SerializeField] private Unit.ItemUnitUI uiDstItem;       // 장비 교환 아이템
    [SerializeField] private UILabel label_DstItemName = null;

    [SerializeField] private UIButton button_Max = null;
    [SerializeField] private UIButton button_Plus = null;
    [SerializeField] private UIButton button_Minus = null;
    [SerializeField] private UIButton button_Min = null;

    [SerializeField] private UILabel label_ExchangeRate = null;
    [SerializeField] private UILabel label_OwnItemCount = null;
    [SerializeField] private UIInput input_ExchangeItemCount = null;
    [SerializeField] private UILabel label_ExchangeCost = null;

    /// <summary>
    /// Filled by SetExchangeCountInfo from the player's stack of the material. Divided by the
    /// material count, it gives the largest affordable exchange count.
    /// </summary>
    private int ownItemCount;               // 소유 아이템 카운트
    /// <summary>
    /// The current chosen count. A typed value that is out of range falls back to this value.
    /// </summary>
    private int selectItemExchangeCount;    // 선택 교환 아이템 개수

    /// <summary>
    /// Apply runs before the callback is stored, and both happen only if ActiveUI returned an
    /// instance.
    /// </summary>
    static public ItemExchangeBoxUI Open(ItemExchangeData data, System.Action<ItemExchangeData, int> onExchange)
    {
        ItemExchangeBoxUI result = MainUI.ActiveUI<ItemExchangeBoxUI>(UI.ItemExchangeBoxUI, new UIResc("MailBox/ItemExchangeBoxUI"));
        if (result != null)
        {
            result.Apply(data);
            result.onExchangeAction = onExchange;
        }
        result.SetActive(true);

        return result;
    }

    static public void Close()
    {
        MainUI.InactiveUI<ItemExchangeBoxUI>(UI.ItemExchangeBoxUI);
    }

    public override void Init()
    {
        base.Init();

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Plays the cancel sound, hides the box and returns true rather than deferring to the base.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();
        return true;
    }

    public void OnClose()
    {
        SetActive(false);
    }

    private void SetDefaultUI()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 981058);
        Unit.StringUIs.SetLabel(stringUIs, 1, 981059);
        Unit.StringUIs.SetLabel(stringUIs, 2, 981060);
        Unit.StringUIs.SetLabel(stringUIs, 3, 981061);
        Unit.StringUIs.SetLabel(stringUIs, 4, 981062);
        Unit.StringUIs.SetLabel(stringUIs, 5, 981063);
        Unit.StringUIs.SetLabel(stringUIs, 6, 900415);  // 최소
        Unit.StringUIs.SetLabel(stringUIs, 7, 900081);  // 취소
        Unit.StringUIs.SetLabel(stringUIs, 8, 900082);  // 확인
    }

    /// <summary>
    /// A null argument is ignored, and the previously stored exchange data stays.
    /// </summary>
    public void Apply(ItemExchangeData data)
    {
        if (data == null)
            return;

        itemExchangeData = data;
        InitExchangeInfoSetting();
    }

    /// <summary>
    /// SetExchangeCountInfo must run before the count is worked out, because the maximum depends on
    /// ownItemCount.
    /// </summary>
    private void InitExchangeInfoSetting()
    {
        SetItemInfo();
        SetExchangeCountInfo();
        // isMax is true, so the box opens with the count set to the largest affordable amount.
        CalcExchangeItemInfo(selectItemExchangeCount, true);
        CalcExchangeCost();
    }

    private void SetItemInfo()
    {
        // 교환 아이템 세팅
        if (null != uiSrcItem)
        {
            ItemTBLData tblData = ItemTBL.GetData(itemExchangeData.MaterialUID[0]);
            if (tblData == null)
                return;

            uiSrcItem.SetToolTip(null, false);
            uiSrcItem.SetViewer(new Unit.ItemUnitUI.Viewer(false, true));
            uiSrcItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
            uiSrcItem.Apply(new ItemUnit(itemExchangeData.MaterialUID[0], itemExchangeData.MaterailCount[0]), false);
            UIUtil.SetLabel(label_SrcItemName, tblData.itemName);
        }

        // 교환 했을 떄 나오는 선수/팀,개별 장비 세팅
        if (null != uiDstItem)
        {
            ItemTBLData tblData = ItemTBL.GetData(itemExchangeData.RewardItem);
            if (tblData == null)
                return;

            uiDstItem.SetToolTip(null, false);
            uiDstItem.SetViewer(new Unit.ItemUnitUI.Viewer(false, true));
            uiDstItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
            uiDstItem.Apply(new ItemUnit(itemExchangeData.RewardItem, 0), false);
            UIUtil.SetLabel(label_DstItemName, tblData.itemName);
        }
    }


    /// <summary>
    /// 교환 갯수 정보 세팅
    /// </summary>
    private void SetExchangeCountInfo()
    {
        // Skipped when the material ID is not positive, which leaves both labels unchanged.
        // Otherwise the rate shows as "need:1", for example "3:1".
        if (itemExchangeData.MaterialUID[0] > 0)
        {
            int needItemUId = itemExchangeData.MaterialUID[0];
            int needItemCount = itemExchangeData.MaterailCount[0];
            ItemData ownerItemData = Singleton<ItemManager>.Inst.GetItemByItemID(needItemUId);
            if (ownerItemData != null)
            {
                ownItemCount = ownerItemData.nStackCount;
            }

            UIUtil.SetLabel(label_ExchangeRate, string.Format("{0}:1", needItemCount));
            UIUtil.SetLabel(label_OwnItemCount, ownItemCount.ToString());
        }
    }

    /// <summary>
    /// 교환 수량 계산 후 금액 체크
    /// </summary>
    private void CalcExchangeItemInfo(int value, bool isMax = false, bool isMin = false)
    {
        SetExchangeItemCount(value, isMax, isMin);
        CalcExchangeCost();
        SetAdjustBtnState();
    }

    /// <summary>
    /// 교환 수량 계산
    /// </summary>
    /// <param name="isMax">true : 최대 숫자 셋팅, false : 입력된 수 셋팅</param>
    /// <param name="isMin">true : 최소 숫자 셋팅, false : 입력된 수 셋팅</param>
    private void SetExchangeItemCount(int value, bool isMax, bool isMin)
    {
        if (isMin == true)
        {
            if (isMax == true)
            {
                Debug.LogError("CalcExchangeItemCount() - Min & Max Setting Error...!!!");
                Debug.Break();
                return;
            }
        }

        int materialCount = itemExchangeData.MaterailCount[0];          // 교환 아이템 소모 갯수
        // Integer division: owning 10 with 3 per exchange gives a maximum of 3.
        int maxExchangeCount = ownItemCount / materialCount;            // 최대 교환 갯수

        if ((isMax == false) && (isMin == false))
        {
            // With that maximum of 3, a requested 4 or 0 keeps the previous count, while a
            // requested 2 is accepted.
            if (maxExchangeCount < value)
            {
                value = selectItemExchangeCount;
            }
            else if (value <= 0)
            {
                value = selectItemExchangeCount;
            }

            selectItemExchangeCount = value;
        }
        else
        {
            if (isMax == true)
            {
                value = maxExchangeCount;
            }

            if (isMin == true)
            {
                value = 1;
            }

            selectItemExchangeCount = value;
        }

        // The input text is always rewritten, so a rejected typed value is replaced on screen by
        // the kept count.
        input_ExchangeItemCount.value = value.ToString();
    }

    private void CalcExchangeCost()
    {
        // The total is the per-exchange cost times the count. A cost of 200 with a count of 3
        // gives 600.
        UIUtil.SetLabel(label_ExchangeCost, Manage.Utility.GetMoneyText(itemExchangeData.Cost * selectItemExchangeCount));
    }

    private void SetAdjustBtnState()
    {
        int materialCount = itemExchangeData.MaterailCount[0];          // 교환 아이템 소모 갯수
        int maxExchangeCount = ownItemCount / materialCount;            // 최대 교환 갯수

        // Max is disabled when the count equals the maximum, and Min when it equals 1. Plus and
        // Minus stay as they are and rely on the clamping instead.
        UIUtil.SetButton(button_Max, (selectItemExchangeCount == maxExchangeCount) ? false : true);
        UIUtil.SetButton(button_Min, (selectItemExchangeCount == 1) ? false : true);
    }

    public void OnClickMax()
    {
        CalcExchangeItemInfo(selectItemExchangeCount, true);
    }

    public void OnClickPlus()
    {
        // Stepping past the maximum is rejected by SetExchangeItemCount, and the count stays where
        // it was.
        CalcExchangeItemInfo(selectItemExchangeCount + 1);
    }

    public void OnClickMinus()
    {
        // Stepping down to 0 is rejected the same way, so the count stays at 1.
        CalcExchangeItemInfo(selectItemExchangeCount - 1);
    }

    public void OnClickMin()
    {
        CalcExchangeItemInfo(selectItemExchangeCount, false, true);
    }

    /// <summary>
    /// Empty input becomes "0", which the clamp rejects as not positive, so the current count is
    /// restored.
    /// </summary>
    public void OnSubmit()
    {
        if (input_ExchangeItemCount.value.Length <= 0)
        {
            input_ExchangeItemCount.value = "0";
        }

        CalcExchangeItemInfo(int.Parse(input_ExchangeItemCount.value));
    }

    /// <summary>
    /// The box closes whether or not a callback was set.
    /// </summary>
    public void OnClickExchange()
    {
        if (null != onExchangeAction)
        {
            onExchangeAction(itemExchangeData, selectItemExchangeCount);
        }

        OnClose();
    }
}
