/*
 * Popup that asks whether to send a scouter. It lists the selected scouter and every active scout
 * option, and shows the total gold and cash cost. Open activates the UI, rebuilds the list and
 * costs through Apply, and stores the result callback. Init builds the row pool that Apply relies
 * on. Clicking an option row writes the new selection into ScoutManager and recomputes the cost.
 * OK or Cancel hides the popup and delivers one MsgID to the stored callback.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 정찰단갖기 - UI팝업
/// </summary>
public class ScouterSendPopupUI : UIBase 
{
	/// <summary>
	/// Apply runs before the callback is stored, so the list and costs reflect ScoutManager's
	/// selection at the moment of opening.
	/// </summary>
	public static ScouterSendPopupUI Open(dgMsgInvoke onMsg)
    {
		var pUI = MainUI.ActiveUI<ScouterSendPopupUI>(
			UI.ScouterSendPopupUI, new UIResc("PlayerRecruit/ScouterSendPopupUI"));
		if (pUI != null)
        {			
            pUI.Apply();
			pUI.onMessage = onMsg;
        }

		pUI.SetActive(true);
		return pUI;
	}

    /// <summary>
    /// 메세지콜 
    /// </summary>
    private dgMsgInvoke onMessage { get; set; }

    /// <summary>
    /// 스카우트 매니져
    /// </summary>
    private ScoutManager scoutMgr
    {
        // Reads the ScoutManager singleton on every access; the selected scouter, option states
        // and discount all live there, not in this popup.
        get { return Singleton<ScoutManager>.Inst; }
    }

    #region /////////////// Components ///////////////
    [SerializeField] // 스크롤
    private UIScrollView uiScrollView;
    [SerializeField] // 레이아웃
    private UIGrid uiGrid;
    [SerializeField] // 리스트 아이템
    private UIBase prefab_ListItem;

    [SerializeField] // 설명
    private UILabel label_Desc;
    [SerializeField] // 골드
    private UILabel label_GameMoneyCostValue;
    [SerializeField]
    private UISprite sprite_GameMoneyCostIcon;
    [SerializeField] // 캐쉬
    private UILabel label_CashCostValue;
    [SerializeField]
    private UISprite sprite_CashCostIcon;

    [SerializeField] // 오케이버튼
    private GameObject go_OKBtn;
    [SerializeField] // 취소버튼
    private GameObject go_CancelBtn;
    #endregion
    #region /////////////// Base ///////////////


    public override void Init()
    {        
        base.Init();

		// The pool is built only once and reused by every later list rebuild; it clones the list
		// item prefab under this object.
		if (pool_ListItem == null) pool_ListItem = GameObjectPool.MakeComponent(
			this.gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 2, 1);
        // Clearing the callback here means a handler left over from an earlier opening cannot
        // fire.
        onMessage = null;
        SetDefaultUI();
        // Called with no arguments, so both buttons get their default string-table texts.
        SetButtonText();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {        
        // Closing this way plays the cancel sound and hides the popup but never invokes onMessage,
        // unlike OnClickCancelBtn.
        this.OnClose();
        return true;
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        this.SetActive(false);
    }

    /// <summary>
    /// 옵션 버튼 텍스트를 업데이트한다.
    /// </summary>
    /// <param name="btn1Text">Ok 버튼 텍스트</param>
    /// <param name="btn2Text">Cancel 버튼 텍스트</param>
    private void SetButtonText(string btn1Text = "", string btn2Text = "")
    {
        // Each label is set only when its button object is active; an empty argument falls back to
        // the string-table text.
        if (go_OKBtn != null && go_OKBtn.activeSelf)
        {
            UILabel btnLabel = go_OKBtn.transform.FindChildInComponent<UILabel>();
            if (string.IsNullOrEmpty(btn1Text)) btn1Text = Manage.Utility.GetString(900081); // "예"
            if (btnLabel != null && !string.IsNullOrEmpty(btn1Text))
            {
                btnLabel.text = btn1Text;
            }
        }

        if (go_CancelBtn != null && go_CancelBtn.activeSelf)
        {
            // The cancel label is looked up by the child name "Label", while the OK label is found
            // by component type alone.
            UILabel btnLabel = go_CancelBtn.transform.FindChildComponentByName<UILabel>("Label");
            if (string.IsNullOrEmpty(btn2Text)) btn2Text = Manage.Utility.GetString(900082); // "아니오"
            if (btnLabel != null && !string.IsNullOrEmpty(btn2Text))
            {
                btnLabel.text = btn2Text;
            }
        }
    }

    public void OnClickOKBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        OnMessage(MsgID.Ok);
    }

    public void OnClickCancelBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnMessage(MsgID.Cancel);
    }

    /// <summary>
    /// When both buttons are active, Ok is sent first; because OnMessage clears the callback before
    /// calling it, the Cancel call reaches no callback unless the Ok handler installed a new one.
    /// </summary>
    public void OnBreak()
    {
        if (go_OKBtn != null && go_OKBtn.activeSelf)
        {
            OnMessage(MsgID.Ok);
        }
        if (go_CancelBtn != null && go_CancelBtn.activeSelf)
        {
            OnMessage(MsgID.Cancel);
        }
    }

    #endregion

    #region /////////////// Main ///////////////


	GameObjectPool pool_ListItem;
    /// <summary>
    /// UI 콜백 메세지
    /// </summary>
    /// <param name="msgID"></param>
    private void OnMessage(MsgID msgID)
    {
        SetActive(false);

        if (null != onMessage)
        {
            // The callback is copied and cleared before it is invoked, so each opening delivers at
            // most one message even if another button press or a re-entrant call follows.
            var onMsg = onMessage;
            onMessage = null;						
            onMsg(msgID);
        }
    }

    #endregion

    #region /////////////// UI ///////////////

    /// <summary>
    /// 스크롤 뷰에 리스트를 삭제한다.
    /// </summary>
    private void ClearListItem()
	{
		// Returns the grid's pooled rows to the pool; the grid is repositioned only when something
		// was actually removed.
		if (pool_ListItem.Remove(uiGrid.gameObject)) 
		{
			uiGrid.Reposition();
		}
    }

    /// <summary>
    /// 스크롤러 갱신
    /// </summary>
    private void RefreshScrollUI()
    {
        if (uiGrid != null)
        {
            uiGrid.repositionNow = true;
        }
        // Scrolling is enabled only with more than four rows; for example, one scouter row plus
        // four option rows gives five and enables it.
        uiScrollView.enabled = uiGrid.transform.childCount > 4;
    }

    /// <summary>
    /// UI를 갱신한다.
    /// </summary>
    private void Apply()
    {        
        SetScoutSendInfo();
        SetCostInfo();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_Desc, Manage.Utility.GetString(931012)); // 스카우터를 보내시겠습니까?
    }
    
    private void SetScoutSendInfo()
    {
        // Row order is fixed: one scouter summary row first, then one row per active option type.
        ClearListItem();

        GameObject goItem = pool_ListItem.AddChild(uiGrid.gameObject);
        ApplyScouterInfoList(goItem); // 스카우터 정보
        ApplyOptionInfoList(goItem);  // 옵션 정보

        RefreshScrollUI();
    }
    private void ApplyScouterInfoList(GameObject goItem)
    {
        if (goItem != null)
        {
            var item = goItem.GetComponent<ScouterSendListItem>();
            if (item != null)
            {

                // The summary row is applied with false and eSOT_NONE and gets no click callback,
                // so clicking it cannot change option selections.
                item.Apply(false, SCOUTER_OPTION_TYPE.eSOT_NONE);
                item.name = string.Format("{0}_ScouterSendInfo", 0);
            }
        }
    }

    private void ApplyOptionInfoList(GameObject goItem)
    {        
        // Walks every option type value from 0 up to, but not including, MAX; types the option
        // table reports as inactive get no row.
        for (int i=0; i<(int)SCOUTER_OPTION_TYPE.MAX; i++)
        {
            if (!IsActiveScouterOptionByType((SCOUTER_OPTION_TYPE)i))
            {
                continue;
            }

            goItem = pool_ListItem.AddChild(uiGrid.gameObject);
            if (goItem != null)
            {
                var item = goItem.GetComponent<ScouterSendListItem>();
                if (item != null)
                {                    
                    item.Apply(true, (SCOUTER_OPTION_TYPE)i);
                    item.onClickScoutOption = OnClickScoutOption;
                    // Names are "1_ScouterOptionInfo_" plus the two-digit type index, e.g. type 3
                    // gives 1_ScouterOptionInfo_03, following the summary row's "0_" prefix.
                    item.name = string.Format("{0}_ScouterOptionInfo_{1}", 1, i.ToString("00"));
                }
            }
        }
    }

    private void RefreshOptionInfoList(SCOUTER_OPTION_TYPE type, bool isLock)
    {
        int childCnt = uiGrid.transform.childCount;
        // Stops at the first row whose option type matches; if no row matches, nothing changes.
        for (int i=0; i<childCnt; i++)
        {            
            var item = uiGrid.GetChild(i).GetComponent<ScouterSendListItem>();
            if (item.OPTION_TYPE == type)
            {
                item.Apply(true, type);
                item.SetLockGroup(isLock);
                break;
            }
        }
    }

    public bool IsActiveScouterOptionByType(SCOUTER_OPTION_TYPE type)
    {
        return ManageScoutOptionTBL.IsActiveOptionByType(type);
    }
    public void SetCostInfo()
    {        
        // 스카우터 캐쉬
        int scouterGameMoney = 0;
        int scouterCash = 0;
        // Starts from the summed cost of all selected options, which ScoutManager splits into gold
        // and cash.
        scoutMgr.CheckSelectedScouterOptionCostAll(ref scouterGameMoney, ref scouterCash);

        // 무료 이벤트가 진행중이 아니라면
        if (!scoutMgr.IsActiveSelectedScoutFreeEvent())
        {
            // Both stay 0 when the table has no row, so a missing row adds no send cost; below,
            // cost kind 1 adds to gold, kind 2 to cash, and any other kind adds nothing.
            int scouterInfoCostType = 0;
            int scouterInfoCost = 0;
            ManageScoutSendData scouterInfo = ManageScoutSendTBL.GetData(scoutMgr.selectedScouterIndex);
            if (scouterInfo != null)
            {
                scouterInfoCostType = scouterInfo.nCostsKind;
                scouterInfoCost = scouterInfo.nSendCosts;                

                // 신규스카우트 할인
                byte sale = scoutMgr.GetSelectedScoutDispatchSale();
                if (0 < sale)
                {
                    // The sale is a percentage and the cast truncates: cost 999 with sale 15
                    // removes (int)149.85 = 149, leaving 850.
                    scouterInfoCost -= (int)(scouterInfoCost * (sale / 100.0f));
                }
            }

            // 스카우터 캐쉬
            if (scouterInfoCostType == 1)
            {
                scouterGameMoney += scouterInfoCost; 
            }
            else if (scouterInfoCostType == 2)
            {
                scouterCash += scouterInfoCost;
            }
        }
        
        UIUtil.SetLabel(label_GameMoneyCostValue, Manage.Utility.GetMoneyText(scouterGameMoney));
        UIUtil.SetLabel(label_CashCostValue, Manage.Utility.GetMoneyText(scouterCash));
    }

    #endregion

    #region /////////////// Events ///////////////

    /// <summary>
    /// 옵션 클릭 콜백
    /// </summary>
    /// <param name="type">옵션타입</param>
    /// <param name="optionState">옵션상태</param>
    private void OnClickScoutOption(SCOUTER_OPTION_TYPE type, byte optionState)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        
        int selectIndex = 0;
        // League and division interact only in the MLB configuration: a league state of 0 resets
        // the division to 0 and locks its row, while any other league state unlocks it.
        switch(type)
        {
            case SCOUTER_OPTION_TYPE.eSOT_LEAGUE:
                if (Config.isMLB)
                {
                    if (optionState == 0)    // 제외, 전체인 경우
                    {
                        scoutMgr.SetSelectedScouterOptionStateByType(SCOUTER_OPTION_TYPE.eSOT_DIVISION, 0);

                        RefreshOptionInfoList(SCOUTER_OPTION_TYPE.eSOT_DIVISION, true);
                    }
                    else            // 전체아닌 경우
                    {                        
                        RefreshOptionInfoList(SCOUTER_OPTION_TYPE.eSOT_DIVISION, false);
                    }
                }
                break;

            case SCOUTER_OPTION_TYPE.eSOT_DIVISION:
                if (Config.isMLB)
                {
                    // A division pick is refused while the league state is 0: the division is
                    // forced back to 0, its row is relocked and message 931035 is shown.
                    int state = scoutMgr.GetSelectedScouterOptionState(SCOUTER_OPTION_TYPE.eSOT_LEAGUE);
                    if (state == 0)
                    {   // 리그에서 전체, 제외되면 디비전은 사용못한다.
                        optionState = 0;
                        scoutMgr.SetSelectedScouterOptionStateByType(SCOUTER_OPTION_TYPE.eSOT_DIVISION, optionState);

                        RefreshOptionInfoList(SCOUTER_OPTION_TYPE.eSOT_DIVISION, true);

                        MessageUI.Active(931035); // 'AL/NL 선택 시 분류 직접 선택은 불가능합니다'
                    }
                }
                break;
        }

        // A nonzero state is mapped through the option table to a scoutOptionID; state 0, or a
        // state with no table row, stores 0.
        if (0 < optionState)
        {
            var optionData = ManageScoutOptionTBL.GetScoutOptionData(type, optionState);
            if (optionData != null)
            {
                selectIndex = optionData.scoutOptionID;
            }
        }
        // 설정
        scoutMgr.SetSelectedScouterOptionStateByType(type, selectIndex);

        // Costs are recomputed after every option change because the selected options feed both
        // totals.
        SetCostInfo();
    }

    #endregion
}
