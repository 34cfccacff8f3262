/*
 * Hosts the three panels of the home run main page (top info, rank list, user info) in slots
 * indexed by the UI enum, and passes its button clicks on. Init sizes the slot table, creates all
 * three panels and then hides them all. RefreshMainPage hides everything again and reactivates
 * each panel, giving it the scene's home run manager so it can fill itself. The ticket-charge
 * button opens the shop directly, while rank-reward and select-player clicks call the delegates
 * assigned by the owning scene, when those are set.
 */
using UnityEngine;

public class HomerunMainSceneUI : UIManager
{
    public enum UI : int
    {
        TopInfo = 0, RankInfo, UserInfo,
        Max,
    }

    [SerializeField] UILabel                    label_SelectPlayerBtn;          // 선수선택 버튼
    [SerializeField] UILabel                    label_Desc;                     // 각 팀 홈런 선수들의 기록을 모아보자!!

    /// <summary>
    /// Filled from Active in Init and replaced on each RefreshMainPage.
    /// </summary>
    private HomerunTopInfoUI                    uiBaseInfo;
    private HomerunRankInfoUI                   uiRankInfo;
    private HomerunUserInfoUI                   uiUserInfo;

    //- delegate
    public dgOnUIEvent                          onClickRankRewardInfo;
    public dgOnUIEvent                          onClickSelectPlayer;

    //------------------------------------------------
    //- Initialize / Clear
    //------------------------------------------------
    public override void Init()
    {
        // Sized to UI.Max before base.Init, so that the three slot indices fit.
        this.NewBases((int)UI.Max);
        base.Init();

        // Init passes the flags true/false to Active and RefreshMainPage passes false/true; the
        // panels created here are then hidden by SetActiveAll.
        this.uiBaseInfo = this.Active<HomerunTopInfoUI>((int)UI.TopInfo
                                                        , new UIResc("HomerunTopInfoUI"), null, true, false);

        this.uiRankInfo = this.Active<HomerunRankInfoUI>((int)UI.RankInfo
                                                        , new UIResc("HomerunRankInfoUI"), null, true, false);

        this.uiUserInfo = this.Active<HomerunUserInfoUI>((int)UI.UserInfo
                                                        , new UIResc("HomerunUserInfoUI"), null, true, false);

        // Default Off..
        this.SetActiveAll(false);

        UIUtil.SetLabel(this.label_SelectPlayerBtn, 914009, null);            // 선수선택
        UIUtil.SetLabel(this.label_Desc, 914010, null);                        // 각 팀 선수들의 기록 순위 TOP 3
    }

    public override void Clear()
    {
        base.Clear();
    }

    //------------------------------------------------
    //- Public Methods..
    //------------------------------------------------
    public void RefreshMainPage( HomerunMainScene scene )
    {
        // Hides every slot first, so each panel is shown again only through its Active call below.
        this.SetActiveAll(false);

        this.uiBaseInfo = this.Active<HomerunTopInfoUI>((int)UI.TopInfo
                                                        , new UIResc("HomerunTopInfoUI"), null, false, true);
        if(null != this.uiBaseInfo)
        {
            this.uiBaseInfo.ApplyBaseInfo( scene.homerunMgr );
        }

        // Top_2,  홈런 랭킹 정보...
        this.uiRankInfo = this.Active<HomerunRankInfoUI>((int)UI.RankInfo
                                                        , new UIResc("HomerunRankInfoUI"), null, false, true);
        if(null != this.uiRankInfo)
        {
            this.uiRankInfo.ApplyRankInfo( scene.homerunMgr );
        }

        // Bottom, 유저 홈런 정보...
        this.uiUserInfo = this.Active<HomerunUserInfoUI>((int)UI.UserInfo
                                                        , new UIResc("HomerunUserInfoUI"), null, false, true);
        if(null != this.uiUserInfo)
        {
            this.uiUserInfo.ApplyUserInfo( scene.homerunMgr );
        }
    }

    public void UpdateDateInfo()
    {
        // Looks up the top panel through Active on every call instead of using uiBaseInfo;
        // ApplyDateInfo does nothing until ApplyBaseInfo has cached base info.
        HomerunTopInfoUI ui = this.Active<HomerunTopInfoUI>((int)UI.TopInfo
                                                                , new UIResc("HomerunTopInfoUI"), null, false, true);
        if(null != ui)
        {
            ui.ApplyDateInfo();
        }
    }

    public void UpdateTicketInfo()
    {
        HomerunTopInfoUI ui = this.Active<HomerunTopInfoUI>((int)UI.TopInfo
                                                                , new UIResc("HomerunTopInfoUI"), null, false, true);
        if(null != ui)
        {
            ui.ApplyTicketInfo();
        }
    }

    ///////////////////////////////////////////////////
    /// Button..
    ///////////////////////////////////////////////////
    // 홈런 응모권 충전하기..
    public void OnClickChargeTicket()
    {
        // Ok sound.
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);

        // 충전 타입 가져 오기..
        ShopPopUp.Open(3, 0);
    }

    public void OnClickRankRewardInfo()
    {
        // Null when the owning scene has not wired a handler, in which case the click is ignored.
        if(null != onClickRankRewardInfo)
        {
            onClickRankRewardInfo();
        }
    }

    // 선수 선택..
    public void OnClickSelectPlayer()
    {
        if(null != onClickSelectPlayer)
        {
            onClickSelectPlayer();
        }
    }
}
