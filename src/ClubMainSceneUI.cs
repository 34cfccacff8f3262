/*
 * Builds the club main screen out of six child panels, each held in a slot indexed by UIType, and
 * passes their events outward through public Action properties. Init must run first: it allocates
 * the slots, creates every panel, registers the point and notice refresh callbacks and hooks up
 * the member panel's control event. ApplyMyInfoUI and ApplyMemberUI switch between the two tab
 * pages. Each hides both pages, shows the shared button, summary and notice panels, records the
 * page in curTab, then shows and applies that page. Refresh later reads curTab so that only the
 * visible page is refreshed.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// 클럽 메인
/// </summary>
public class ClubMainSceneUI : UIManager
{
    /// <summary>
    /// The values serve as slot indices for NewBases, Active and SetActive, and Max is the slot
    /// count, so a new panel needs a value placed before Max.
    /// </summary>
    public enum UIType
    {
        Tab,
        MyInfo,
        Member,
        Button,
        Notice,
        SimpleInfo,

        Max
    };

    public ClubMainTapUI uiTap { get; private set; }
    public ClubMainButtonUI uiButton { get; private set; }
    public ClubSimplyInfoUI uiSimpleInfo { get; private set; }
    public ClubMainNoticeUI uiNotice { get; private set; }
    
    public ClubMainMyInfoUI uiMyInfo { get; private set; }
    public ClubMainMemberUI uiMembers { get; private set; }

    private ClubManager clubMgr
    {
        get
        {
            return Singleton<ClubManager>.Inst;
        }
    }
    /// <summary>
    /// Starts at the enum default, Tab (0). Until a tab is applied, Refresh updates only the
    /// summary panel, and ApplyMemberUI's early return cannot fire.
    /// </summary>
    private UIType curTab { get; set; }

    public override void Init()
    {
        // Allocates Max (6) slots before any Active call fills them by index.
        NewBases((int)UIType.Max);
        base.Init();

        // 탭메뉴
        uiTap = Active<ClubMainTapUI>((int)UIType.Tab, new UIResc("TapUI"));
        // 클럽 단축기
        uiButton = Active<ClubMainButtonUI>((int)UIType.Button, new UIResc("ButtonUI"));
        // 클럽 전체정보 
        uiSimpleInfo = Active<ClubSimplyInfoUI>((int)UIType.SimpleInfo, new UIResc("SimpleInfoUI"));
        // 클럽 공지사항
        uiNotice = Active<ClubMainNoticeUI>((int)UIType.Notice, new UIResc("NoticeUI"));

        // 클럽 정보  
        uiMyInfo = Active<ClubMainMyInfoUI>((int)UIType.MyInfo,new UIResc("MyInfoUI"));
        // 클럽 맴버 정보
        uiMembers = Active<ClubMainMemberUI>((int)UIType.Member,new UIResc("MemberUI"));

        // 클럽 포인트 변경
        RefreshUI.Register("Club_ClubPoint", RefreshType.Club_ClubPoint, uiSimpleInfo.Refresh, false);
        RefreshUI.Register("Club_Notice", RefreshType.Club_Notice, uiNotice.Apply, false);

        // The panels created by Active are null-checked here and throughout the class before use.
        if (null != uiMembers)
        {
            uiMembers.onMemeberControll = OnMemberControll;
        }
    }

    public override void Clear()
    {
        RefreshUI.Remove("Club_Notice");

        base.Clear();
    }
    /// <summary>
    /// Refreshes the shortcut buttons, then hides every panel slot, so whichever Apply*UI call
    /// comes next decides what becomes visible.
    /// </summary>
    public void Apply()
    {        
        if (uiButton != null)
        {
            uiButton.Apply();
        }
        //밑에 안쪽 메뉴 끄기(액션 발생시 toggle조절)
        SetActiveAll(false);       
    }

    public void Refresh()
    {
        if (uiSimpleInfo != null)
        {
            uiSimpleInfo.Refresh();
        }
        //밑에 안쪽 메뉴
        switch (curTab)
        {
            case UIType.MyInfo:
                if (null != uiMyInfo)
                {
                    uiMyInfo.Refresh();
                }
                break;
            case UIType.Member:
                if (uiMembers != null)
                {
                    uiMembers.Refresh();
                }
                break;
        }
    }

    public void RefreshInfoList()
    {
        if (uiMyInfo != null)
        {
            uiMyInfo.RefreshList();
        }
    }

    public void RefreshOnline()
    {
        if (uiMyInfo != null)
        {
            uiMyInfo.RefreshOnline();
        }
    }

    public void RefreshSimpleInfo()
    {
        if (uiSimpleInfo != null)
        {
            uiSimpleInfo.Refresh();
        }
    }

    public void RefreshBuffInfo()
    {
        if (uiMyInfo != null)
        {
            uiMyInfo.RefreshBuffInfo();
        }
    }

    public void RefreshMemberInfo()
    {
        if (uiMembers != null)
        {
            // The member list is refreshed only while it is showing, but the top bar's club info
            // is refreshed in every case.
            if(uiMembers.isActive)
            {
                uiMembers.Refresh();
            }            
        }

        MainTopUI.RefreshClubInfo();
    }

    /// <summary>
    /// Records curTab only when the tab panel exists. It also reassigns onClick on every call, and
    /// the callers ignore the returned flag.
    /// </summary>
    private bool ActiveTapUI(UIType type)
    {
        if (null != uiTap)
        {
            curTab = type;

            uiTap.SetActive(true);
            uiTap.ActivePage(type);
            uiTap.onClick = OnClickTap;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Shows the Button, SimpleInfo and Notice slots, which both tab pages share, then refreshes
    /// the summary and reapplies the notice.
    /// </summary>
    private void ApplyCommon()
    {
        SetActive(true, (int)UIType.Button);
        SetActive(true, (int)UIType.SimpleInfo);
        SetActive(true, (int)UIType.Notice);

        if (uiSimpleInfo != null)
        {
            uiSimpleInfo.Refresh();
        }

        if (uiNotice != null)
        {
            uiNotice.Apply();
        }
    }

    /// <summary>
    /// Receives the int tab value that ClubMainTapUI passes through, which is (int)UIType.MyInfo =
    /// 1 or (int)UIType.Member = 2.
    /// </summary>
    public System.Action<int> onClickTap { get; set; }
    /// <summary>
    /// Like the other private On* forwarders, this calls its public Action only when one is set and
    /// does nothing otherwise.
    /// </summary>
    private void OnRequestBuffList()
    {
        if (onRequestBuffList != null)
        {
            onRequestBuffList();
        }
    }
    public System.Action onRequestBuffList { get; set; }
    private void OnChangeBuff(List<int> lst)
    {
        if (onChangeBuff != null)
        {
            onChangeBuff(lst);
        }
    }
    public System.Action<List<int>> onChangeBuff { get; set; }

    private void OnClickTap(int type)
    {
        if (onClickTap != null)
        {
            onClickTap(type);
        }
    }

    /// <summary>
    /// Fills the box's SetInfo from the ClubManager singleton's community and online data and opens
    /// it on the requested tab at feed page 0.
    /// </summary>
    private void OnCommunity(ClubCommunityBoxUI.TabType tab)
    {
        ClubCommunityBoxUI.SetInfo setInfo = new ClubCommunityBoxUI.SetInfo();
        setInfo.community = clubMgr.community;
        setInfo.online = clubMgr.online;
        setInfo.openTab = tab;
        setInfo.newFeedPageNo = 0;

        ClubCommunityBoxUI.Open(setInfo);
    }
    public void OnClickNotice()
    {
        OnCommunity(ClubCommunityBoxUI.TabType.Notice);
    }
    public void OnClickNewsFeed()
    {
        OnCommunity(ClubCommunityBoxUI.TabType.NewsFeed);
    }
    /// <summary>
    /// Opens the chat box with the singleton's community chat list.
    /// </summary>
    public void OnClickLiveTalk()
    {
        ClubChatBoxUI.SetInfo setInfo = new ClubChatBoxUI.SetInfo();
        setInfo.chattings = clubMgr.community.chatting;

        ClubChatBoxUI.Open(setInfo);
    }


    private void OnClickShop()
    {

        if (onClickShop != null)
        {
            onClickShop();
        }
    }
    public System.Action onClickShop { get; set; }

    private void OnClickMembers()
    {
        if(onClickMembers != null)
        {
            onClickMembers();
        }
    }

    public System.Action onClickMembers { get; set; }

    private void OnClickLevelChange(int userKey, ClubMemberLevel authLevel)
    {
        if(onClickLevelChange != null)
        {
            onClickLevelChange(userKey, authLevel);
        }
    }
    public System.Action<int ,ClubMemberLevel> onClickLevelChange { get; set; }

    private void OnClickMove(int sceneNo, int subSceneNo)
    {
        if(onClickMove != null)
        {
            onClickMove(sceneNo, subSceneNo);
        }
    }

    public System.Action<int, int> onClickMove { get; set; }

    private void OnClickSetup()
    {
        if(onClickSetup != null)
        {
            onClickSetup();
        }
    }
    public System.Action onClickSetup { get; set; }


    /// <summary>
    /// 맴버 컨트롤 이벤트
    /// </summary>
    private void OnMemberControll(ClubMemberControllMenuType menuType, int userKey)
    {
        if(onMemberControll != null)
        {
            onMemberControll(menuType, userKey);
        }
    }

    public System.Action<ClubMemberControllMenuType, int> onMemberControll { get; set; }


    /// <summary>
    /// The clubMgr parameter hides the property of the same name and is what gets passed to
    /// uiMyInfo.Apply. The buff, setup and shop callbacks are rebound on every call, and the method
    /// returns false on every path.
    /// </summary>
    public bool ApplyMyInfoUI(ClubManager clubMgr)
    {
        // 맴버쪽은 닫아두기
        SetActive(false, (int)UIType.Member);
        // Both pages are hidden before ApplyCommon and ActiveTapUI, so only the selected page ends
        // up visible.
        SetActive(false, (int)UIType.MyInfo);

        ApplyCommon();

        ActiveTapUI(UIType.MyInfo);

        if (null != uiMyInfo)
        {
            uiMyInfo.SetActive(true);

            uiMyInfo.Apply(clubMgr);
            uiMyInfo.onClickBuff = OnRequestBuffList;
            uiMyInfo.onClickSetup = OnClickSetup;
            uiMyInfo.onClickShop = OnClickShop;
        }

        return false;
    }

    /// <summary>
    /// Unlike ApplyMyInfoUI, this returns early when Member is already the current tab, so
    /// selecting it again does not re-apply the list. It returns false on every path.
    /// </summary>
    public bool ApplyMemberUI()
    {
        if(curTab == UIType.Member)
        {
            return false;
        }

        // 내정보쪽은 닫아두기
        SetActive(false, (int)UIType.Member);
        SetActive(false, (int)UIType.MyInfo);

        ApplyCommon();

        ActiveTapUI(UIType.Member);

        if (null != uiMembers)
        {
            uiMembers.SetActive(true);
            uiMembers.Apply();
        }

        return false;
    }
}
