/*
 * Popup listing auction records in two modes: the player's sale registrations with their outcomes,
 * and the recruit history. Open stores the caller's callbacks. Refresh and RefreshRecruit get the
 * same UI and rebuild the list from the auction manager's registRecord or recruitRecord, switching
 * the title, header bar, description and buttons for the mode. Rows come from a pool of list items
 * parented to a grid. In sale mode each row's buttons are routed back through this popup, which
 * adds confirmation dialogs before calling the caller's delegates.
 */
using Manage;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AuctionRecruitRegistPopupUI : UIBase
{
    #region public 변수

    // 판매 성공 버튼 이벤트
    public dgOnClickRegistRecordBtn onClickSuccess;

    // 판매 실패 버튼 이벤트
    public dgOnClickRegistRecordBtn onClickFail;

    // 재등록 버튼 이벤트
    public dgOnClickRegistRecordBtn onClickReregist;

    public dgOnClickRegistRecordBtn onClickEventSell;

    #endregion

    #region SerializeField

    [SerializeField]
    private GameObject go_EventSell;

    [SerializeField]
    private UILabel label_EventDesc;

    [SerializeField]
    private TopBarUI uiTopBar;

    [SerializeField]
    private TopBarUI uiRecruitTopBar;

    [SerializeField]
    private UIButton button_Cancel;

    [SerializeField]
    private UIButton button_Recv;

    [SerializeField]
    private UIScrollView uiScrollView;

    [SerializeField]
    private UIGrid uiGrid;

    [SerializeField]
    private UIBase prefab_ListItem;

    [SerializeField]
    private UILabel label_Desc;

    #endregion

    #region private 변수

    /// <summary>
    /// Created once in Init from prefab_ListItem and reused across refreshes; ClearListItem
    /// releases the rows before every rebuild.
    /// </summary>
    private GameObjectPool pool_ListItem;

    #endregion

    #region 프로퍼티

    /// <summary>
    /// Receives MsgID.Ok from the receive button; OpenRecruit sets it to null, so in that path the
    /// button only closes the popup.
    /// </summary>
    private dgMsgInvoke onMessage { get; set; }

    private AuctionManager auctionMgr => Singleton<AuctionManager>.Inst;

    #endregion

    #region public 함수

    // 열기
    public static AuctionRecruitRegistPopupUI Open(dgMsgInvoke onMsg, dgOnClickRegistRecordBtn onClickSuccess, dgOnClickRegistRecordBtn onClickFail, dgOnClickRegistRecordBtn onClickReregist, dgOnClickRegistRecordBtn onClickEventSell)
    {
        // Gets the popup from MainUI by its UI id and resource path. The callbacks are assigned
        // only when a popup comes back, and the list is not filled here, so Refresh is what shows
        // the records.
        var result = MainUI.ActiveUI<AuctionRecruitRegistPopupUI>(UI.AuctionRecruitRegistPopupUI, new UIResc("PlayerRecruit/AuctionRecruitRegistPopup"));

        if(result != null)
        {
            result.onMessage = onMsg;
            result.onClickSuccess = onClickSuccess;
            result.onClickFail = onClickFail;
            result.onClickReregist = onClickReregist;
            result.onClickEventSell = onClickEventSell;
        }

        return result;
    }

    // 내용 갱신
    public static AuctionRecruitRegistPopupUI Refresh()
    {
        // Uses the same id and path as Open, so it targets the same popup and rebuilds it in sale
        // mode without touching the stored callbacks.
        var result = MainUI.ActiveUI<AuctionRecruitRegistPopupUI>(UI.AuctionRecruitRegistPopupUI, new UIResc("PlayerRecruit/AuctionRecruitRegistPopup"));
        if(result != null)
        {
            result.Apply();
        }

        return result;
    }

    public static AuctionRecruitRegistPopupUI OpenRecruit()
    {
        var result = MainUI.ActiveUI<AuctionRecruitRegistPopupUI>(UI.AuctionRecruitRegistPopupUI, new UIResc("PlayerRecruit/AuctionRecruitRegistPopup"));
        if (null != result)
        {
            result.onMessage = null;
        }
        return result;
    }

    public static AuctionRecruitRegistPopupUI RefreshRecruit()
    {
        var result = MainUI.ActiveUI<AuctionRecruitRegistPopupUI>(UI.AuctionRecruitRegistPopupUI, new UIResc("PlayerRecruit/AuctionRecruitRegistPopup"));
        if (result != null)
        {
            result.ApplyRecruit();
        }
        return result;
    }

    public override void Init()
    {
        base.Init();

        this.onClickSuccess = null;
        this.onClickFail = null;
        this.onClickReregist = null;
        this.onMessage = null;

        // The pool is built only on the first Init, so repeated initialisation keeps one pool and
        // its rows.
        if(this.pool_ListItem == null)
        {
            this.pool_ListItem = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(this.prefab_ListItem)));
        }

        UIUtil.SetLabel(this.label_EventDesc, 933137);
    }

    public override void Clear()
    {
        this.onClickSuccess = null;
        this.onClickFail = null;
        this.onClickReregist = null;
        this.onMessage = null;

        base.Clear();
    }

    // MainUI에서 닫을 때 호출
    public override bool Shuts()
    {
        // Closing from MainUI goes through OnClose, which plays the cancel sound and hides the
        // popup; the method always returns true.
        this.OnClose();
        return true;
    }

    // 닫기
    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        this.SetActive(false);
    }

    // 받기
    public void OnClickReceiveBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        this.OnMessage(MsgID.Ok);
    }

    // 닫기
    public void OnClickCloseBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        this.SetActive(false);
    }

    // 메시지 발송
    private void OnMessage(MsgID msgID)
    {
        // The popup hides itself before the callback runs, so anything the callback opens appears
        // with this popup already closed.
        this.SetActive(false);

        if(this.onMessage != null)
        {
            this.onMessage(msgID);
        }
    }

    #endregion

    #region private

    // 타이틀 설정
    private void SetBoxTitle(bool isRecruit)
    {
        BoxBaseFrameUI boxBase = this.GetComponent<BoxBaseFrameUI>();
        if(null != boxBase)
        {
            boxBase.SetTitleString(!isRecruit ? 933033 : 933056);
        }
    }

    // 상단 UI 설정
    private void SetTopBarUI(bool isRecruit)
    {
        // Recruit mode shows uiRecruitTopBar and hides uiTopBar, and sale mode does the reverse;
        // only the bar that is shown gets its header labels set.
        if (isRecruit)
        {
            this.SetActiveTopBar(true);
            this.uiRecruitTopBar.InitUI();
        }
        else
        {
            this.SetActiveTopBar(false);
            this.uiTopBar.InitUI();
        }
    }

    // 상단 UI 활성화
    private void SetActiveTopBar(bool isRecruit)
    {
        this.uiTopBar.SetActive(!isRecruit);
        this.uiRecruitTopBar.SetActive(isRecruit);
    }

    // 버튼 UI 설정
    private void SetDefaultUI(bool isRecruit)
    {        
        if (isRecruit)
        {
            // In recruit mode the description is a formatted string with 100 as its argument; both
            // modes give the cancel button the same text.
            string desc = Manage.Utility.GetStringFormat(933098, 100);
            UIUtil.SetLabel(this.label_Desc, desc);

            UIUtil.SetButton(this.button_Cancel, true, Manage.Utility.GetString(900082));
        }
        else
        {
            string desc = Manage.Utility.GetString(933038);
            UIUtil.SetLabel(this.label_Desc, desc);

            string cancelText = Manage.Utility.GetString(900082);
            UIUtil.SetButton(this.button_Cancel, true, cancelText);
        }
    }

    // 이벤트 판매 설정
    private void SetEventSell(bool isEventSell)
    {
        if (isEventSell)
        {
            UIUtil.SetActive(this.go_EventSell, true);
        }
        else
        {
            UIUtil.SetActive(this.go_EventSell, false);
        }
    }

    // 판매 기록 갱신
    private void Apply()
    {
        this.SetBoxTitle(false);
        this.SetTopBarUI(false);
        this.SetDefaultUI(false);
        // The event-sell area follows the manager's registInfo.isEventSell flag.
        this.SetEventSell(this.auctionMgr.registInfo.isEventSell);

        // Counts SaleOk records up to the Auction_RecvMaxCount cap, while every non-null record is
        // still listed. For example, with a cap of 3 and five SaleOk records, five rows appear and
        // recvCount ends at 3.
        int recvCount = 0;

        // 리스트 초기화
        this.ClearListItem();

        // With no record the list stays empty, and the scroll view and receive button are not
        // refreshed.
        if (this.auctionMgr.registRecord == null) return;

        int recvMaxCount = GameCommonTBL.GetData(GameCommonData.Auction_RecvMaxCount);

        foreach (var item in this.auctionMgr.registRecord.lstRecordInfo)
        {
            if (item != null)
            {
                AddItem(item);

                if (item.stat == Auction.AuctionRegistState.SaleOk)
                {
                    if (recvMaxCount > recvCount)
                    {
                        ++recvCount;
                    }
                    else
                    {
                        continue;
                    }
                }
            }

            this.uiGrid.Reposition();
        }

        this.RefreshScrollUI();
        this.RefreshRecvBtnText(recvCount);
    }

    // 아이템 추가
    private void AddItem(Auction.DefaultRegistInfo info)
    {
        // Takes a row from the pool under the grid; in sale mode each row's four buttons are
        // routed to this popup's handlers rather than straight to the caller.
        GameObject objItem = this.pool_ListItem.AddChild(this.uiGrid.gameObject);
        if (objItem != null)
        {
            var item = objItem.GetComponent<AuctionRecruitRegistListItem>();
            if (item != null)
            {
                item.Apply(info);
                item.onClickSuccess = this.OnClickSuccess;
                item.onClickFail = this.OnClickFail;
                item.onClickReregist = this.OnClickReregist;
                item.onClickEventSell = this.OnClickEventSell;
            }
        }
    }

    // 아이템 초기화
    private void ClearListItem()
    {
        // The grid is repositioned only when the pool reports that it removed something.
        if (this.pool_ListItem.Remove(this.uiGrid.gameObject))
        {
            this.uiGrid.Reposition();
        }
    }

    // 스크롤뷰 갱신
    private void RefreshScrollUI()
    {
        if(this.uiScrollView != null)
        {
            this.uiScrollView.ResetPosition();
        }

        if(this.uiGrid != null)
        {
            this.uiGrid.repositionNow = true;
        }

        // Scrolling is enabled only past five children: five rows leave it off, and six turn it
        // on.
        this.uiScrollView.enabled = this.uiGrid.transform.childCount > 5;
    }

    // 버튼 내용 갱신
    private void RefreshRecvBtnText(int successItemCount)
    {
        bool isActive = false;
        // The receive button is active only when at least one SaleOk record was counted, and its
        // label is formatted with that count; a count of 0 gives an inactive button.
        if (successItemCount > 0) isActive = true;

        string recvText = Manage.Utility.GetStringFormat(933039, successItemCount);
            
        UIUtil.SetButton(this.button_Recv, isActive, recvText);
    }

    /// <summary>
    /// Re-lays out the grid and resets the scroll position each time the popup becomes active.
    /// </summary>
    private void OnEnable()
    {
        this.uiGrid.Reposition();
        this.uiScrollView.ResetPosition();
    }

    // 판매 성공시 팝업
    public void OnClickSuccess()
    {
        // A success press does not call the caller directly: a confirmation popup is shown, and
        // onClickSuccess runs only if it answers MsgID.Ok.
        PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.Auction_Recruit, this.OnMsgClickSuccess);
    }

    // 판매 실패시 팝업
    public void OnClickFail()
    {
        // A failure press opens a message box whose answer decides the path taken in
        // OnMsgClickFail.
        AuctionRegistMessageBoxUI.Open(933076, 933036, 933077, this.OnMsgClickFail);
    }

    // 재등록
    public void OnClickReregist()
    {
        // Re-registration and event sale are passed straight to the caller with no confirmation.
        if (this.onClickReregist != null)
        {
            this.onClickReregist();
        }
    }

    // 이벤트 판매
    public void OnClickEventSell()
    {
        if (this.onClickEventSell != null)
        {
            this.onClickEventSell();
        }
    }

    // 판매 성공 메시지
    private void OnMsgClickSuccess(MsgID id)
    {
        if(id == MsgID.Ok)
        {
            if(this.onClickSuccess != null)
            {
                this.onClickSuccess();
            }
        }
    }

    // 판매 실폐 메시지
    private void OnMsgClickFail(MsgID id)
    {
        // Ok from the failure box leads to re-registration through onClickReregist; any other
        // answer calls onClickFail.
        if(id == MsgID.Ok)
        {
            if(this.onClickReregist != null)
            {
                this.onClickReregist();
            }
        }
        else
        {
            if(this.onClickFail != null)
            {
                this.onClickFail();
            }
        }
    }

    // 갱신
    private void ApplyRecruit()
    {
        this.SetBoxTitle(true);
        this.SetTopBarUI(true);
        this.SetDefaultUI(true);
        // Recruit mode forces the event-sell area off, whatever the manager's isEventSell flag
        // says.
        this.SetEventSell(false);

        // 리스트 초기화
        this.ClearListItem();

        if (this.auctionMgr.recruitRecord == null) return;

        foreach (var item in this.auctionMgr.recruitRecord.lstRecordInfo)
        {
            if (item != null)
            {
                AddItem(item);
            }

            this.uiGrid.Reposition();
        }

        this.RefreshScrollUI();
        this.RefreshButton();
    }

    // 아이템 추가
    private void AddItem(Auction.DefaultInfo info)
    {
        // Recruit rows are only filled with data; this method assigns none of their button
        // delegates.
        GameObject objItem = this.pool_ListItem.AddChild(this.uiGrid.gameObject);
        if (objItem != null)
        {
            var item = objItem.GetComponent<AuctionRecruitRegistListItem>();
            if (item != null)
            {
                item.ApplyRecruit(info);
            }
        }
    }

    // 버튼 갱신
    private void RefreshButton()
    {
        // In recruit mode the receive button is always active with a fixed label, whatever the
        // record count.
        UIUtil.SetButton(this.button_Recv, true, 900081);
    }

    #endregion

    #region 내부 클래스

    /// <summary>
    /// Column header row of the list; the popup holds one for each mode and swaps them in
    /// SetActiveTopBar.
    /// </summary>
    [Serializable]
    public class TopBarUI
    {
        // SerializeField

        [SerializeField]
        private UILabel label_No;

        [SerializeField]
        private UILabel label_Team;

        [SerializeField]
        private UILabel label_Year;

        [SerializeField]
        private UILabel label_PlayerName;

        [SerializeField]
        private UILabel label_Position;

        [SerializeField]
        private UILabel label_Enchant;

        [SerializeField]
        private UILabel label_Overall;

        [SerializeField]
        private UILabel label_Price;

        [SerializeField]
        private UILabel label_ExpireTime;

        [SerializeField]
        private UILabel label_Result;

        [SerializeField]
        private UILabel label_EventSell;

        // public 함수

        // UI 초기화
        public void InitUI()
        {
            UIUtil.SetLabel(this.label_No, Manage.Utility.GetString(933040));
            UIUtil.SetLabel(this.label_Team, Manage.Utility.GetString(933041));
            UIUtil.SetLabel(this.label_Year, Manage.Utility.GetString(933042));
            UIUtil.SetLabel(this.label_PlayerName, Manage.Utility.GetString(933043));
            UIUtil.SetLabel(this.label_Position, Manage.Utility.GetString(933044));
            UIUtil.SetLabel(this.label_Enchant, Manage.Utility.GetString(933045));
            UIUtil.SetLabel(this.label_Overall, Manage.Utility.GetString(933046));
            UIUtil.SetLabel(this.label_Price, Manage.Utility.GetString(933047));
            UIUtil.SetLabel(this.label_ExpireTime, Manage.Utility.GetString(933048));
            UIUtil.SetLabel(this.label_Result, Manage.Utility.GetString(933138));
            UIUtil.SetLabel(this.label_EventSell, Manage.Utility.GetString(933139));
        }

        // 탑바 활성화 설정
        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(this.label_No, isActive);
            UIUtil.SetActive(this.label_Team, isActive);
            UIUtil.SetActive(this.label_Year, isActive);
            UIUtil.SetActive(this.label_PlayerName, isActive);
            UIUtil.SetActive(this.label_Position, isActive);
            UIUtil.SetActive(this.label_Enchant, isActive);
            UIUtil.SetActive(this.label_Overall, isActive);
            UIUtil.SetActive(this.label_Price, isActive);
            UIUtil.SetActive(this.label_ExpireTime, isActive);
            UIUtil.SetActive(this.label_Result, isActive);
            // The event-sell header is hidden whenever Config.isCPBL is set; otherwise it follows
            // isActive like the other labels.
            UIUtil.SetActive(this.label_EventSell, !Config.isCPBL ? isActive : false);
        }
    }

    #endregion
}
