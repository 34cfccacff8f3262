/*
 * Main menu view: it sets localized labels, turns button clicks into BTN values, and draws the
 * team, money, event, club, monthly-pass and new-user info that its owner pushes in. Init labels
 * the menu per league config, sets platform-specific button visibility and the banner, and then
 * applies the open states from tables and config. Because SetClubBuffOpenState reads the social
 * buttons' active state, UpdateChannelConnect must run before it. Under KBO config, the press and
 * release handlers restyle a menu tile by its KBO_MENU_TYPE index.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;
using System.Linq;
using Unit;

public class MainMenuSceneUI : UIBase
{
    #region contents value

    /// <summary>
    /// Every button handler calls this without a null check, so it must be assigned before the view
    /// takes input.
    /// </summary>
    public System.Action<BTN, object> onClickAction;
    public BannerUI bannerUI;

    /// <summary>
    /// Label indexes are fixed by Init and by the press and release handlers, which pass the tile
    /// title indexes.
    /// </summary>
    public UILabel[] label;
    /// <summary>
    /// line, icon and background are indexed by the integer value of KBO_MENU_TYPE.
    /// </summary>
    public UISprite[] line;
    public UISprite[] icon;
    public UISprite[] background;

    public UILabel label_TeamName;

    public UILabel label_Gold;
    public UILabel label_Cash;
    public UILabel label_Overall;
    public UILabel label_RosterPrice;

    // 월간 패스
    public UILabel label_Monthly;

    public UITexture texture_TeamLogo;
    public UIProgressBar Slider_Overall;
    public UISprite sprite_TeamLogo;
    public UISprite sprite_Monthly;
    public UISprite sprite_ClubIcon;

    // 신규유저 혜택
    public UIButton btn_NewUser;
    // 구글 퀘스트
    public UIButton btn_googleplay;    // 구글퀘스트
                                       // 업적 퀘스트
    public UIButton btn_achievement;
    // 페이스북
    public UIButton btn_faceBook;
    // 신규유저 혜택버튼 라벨
    public UILabel label_NewUser;

    //룰렛이 활성화 되어 있는 이벤트가 있는 경우에만 그것을 표시해준다.
    public UIButton button_Roulette;
    //각종 활성화 이벤트 정보를 표시해준다.(현재는 오픈패키지 이벤트만 있다.)
    public GameObject go_RouletteNotiMark;

    public UIButton     button_MissionPackage;
    public UIButton     button_ClubBUff;

    public UIButton button_ClubMain;

    public UISprite sprite_ClubReady;
    public UILabel  label_ClubReady;

    public UIButton button_Event;
    public UILabel label_EventTitle;
    public UILabel label_EventDesc;

    /// <summary>
    /// Values passed to onClickAction. Only Banner carries data (a CommonMainBannerData); every
    /// other value passes null.
    /// </summary>
    public enum BTN
    {
        PlayMode,
        //체인 감독 ( 스카우트 제안 )
        Scout,
        Mission,
        TeamManagement,
        Inventory,
        Shop,
        Banner,
        Mail,
        Friend,
        Notice,
        AttendanceCheck,
        Google,
        FaceBook,
        Achievement,
        Roulette,
        StarShop,
        NewUser,
        Montyly,
        ChainShop,
        EventPopup,
        Club,
        MissionPackage,
    }

    public enum KBO_MENU_TYPE
    {
        Scout,              // 스카우트
        Mission,            // 미션
        Inventory,          // 인벤토리
        Shop,               // 상점
        Club,               // 클럽
        PlayMode,
        TeamManagement,
        MAX,
    }

    /// <summary>
    /// The last event data given to SetEventInfo, or null.
    /// </summary>
    private EventPopupData banner_Text;
    #endregion

    #region mono util

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label[0], 900900); // 게임시작
        UIUtil.SetLabel(label[1], 900901); // 스카우트
        UIUtil.SetLabel(label[2], 900902); // 미션
        UIUtil.SetLabel(label[3], 900903); // 팀관리
        UIUtil.SetLabel(label[4], 900940); // 랭킹
        UIUtil.SetLabel(label[5], 900905); // 인벤토리
        UIUtil.SetLabel(label[6], 900906); // 상점
        UIUtil.SetLabel(label[7], 900907); // 별 상점
        UIUtil.SetLabel(label[8], 900917); // 최상단 배너
        UIUtil.SetLabel(label[9], 900909); // 우편함
        UIUtil.SetLabel(label[10], 900910); // 친분
        UIUtil.SetLabel(label[11], 900911); // 공지사항
        UIUtil.SetLabel(label[12], 900912); // 출석체크
        UIUtil.SetLabel(label[13], 900914); // 업적퀘스트
        UIUtil.SetLabel(label[14], 936403); // 페이스북
        UIUtil.SetLabel(label[15], 900916); // 신규유저
        UIUtil.SetLabel(label[16], 900918); // 클로버 상점
        UIUtil.SetLabel(label[17], 900923); // ( 월간패스 )
        UIUtil.SetLabel(label[18], 970107);//인기 점수


        // Labels 19 and up belong to league-specific tiles, so the same index holds different text
        // under CPBL and KBO.
        if (Config.isCPBL == true)
        {
            UIUtil.SetLabel(label[19], 900937); // 클럽
            UIUtil.SetLabel(label[20], 900930); // 체인 감독
            UIUtil.SetLabel(label[21], 900931); // 스카우트
            UIUtil.SetLabel(label[22], 900932); // 미션
            UIUtil.SetLabel(label[23], 900933); // 팀관리
            UIUtil.SetLabel(label[24], 900934); // 인벤토리
            UIUtil.SetLabel(label[25], 900941); // 상점
            UIUtil.SetLabel(label[26], 900936); // 별 상점
        }
        else if (Config.isKBO == true)
        {
            UIUtil.SetLabel(label[19], 900931); // 스카우트
            UIUtil.SetLabel(label[20], 900932); // 미션
            UIUtil.SetLabel(label[21], 900933); // 팀관리
            UIUtil.SetLabel(label[22], 900934); // 인벤토리
            UIUtil.SetLabel(label[23], 900941); // 상점
            UIUtil.SetLabel(label[24], 900936); // 별 상점

            // Gives the first five tile lines the same colour that RefreshUIByMouseClickEvent uses
            // on release, and skips null slots.
            for (var i = 0; i < 5; i++)
            {
                if (line[i] != null)
                {
                    UIUtil.SetColor(line[i], new UIColor(8, 25, 46));
                }
            }
        }

        UpdateChannelConnect();

        // Banner clicks are forwarded as BTN.Banner together with the clicked banner data.
        bannerUI.Initialize(1, (i_data) => OnBanner(i_data));

        SetRouletteOpenState();
        SetMissionPackageOpenState();
        SetClubBuffOpenState();
        SetClubOpenState();
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    #region button event
    public void OnPlayMode() { onClickAction(BTN.PlayMode, null); }
    public void OnScout() { onClickAction(BTN.Scout, null); }
    public void OnMission() { onClickAction(BTN.Mission, null); }
    public void OnTeamManageMent() { onClickAction(BTN.TeamManagement, null); }
    public void OnInventory() { onClickAction(BTN.Inventory, null); }
    public void OnShop() { onClickAction(BTN.Shop, null); }
    public void OnStarShop() { onClickAction(BTN.StarShop, null); }
    public void OnMail() { onClickAction(BTN.Mail, null); }
    public void OnFriend() { onClickAction(BTN.Friend, null); }
    public void OnNotice() { onClickAction(BTN.Notice, null); }
    public void OnAttendanceCheck() { onClickAction(BTN.AttendanceCheck, null); }
    public void OnGoogle() { onClickAction(BTN.Google, null); }
    public void OnFaceBook() { onClickAction(BTN.FaceBook, null); }
    public void OnAchievement() { onClickAction(BTN.Achievement, null); }
    public void OnBanner(CommonMainBannerData data) { onClickAction(BTN.Banner, data); }
    public void OnRoulette() { onClickAction(BTN.Roulette, null); }
    public void OnNewUser() { onClickAction(BTN.NewUser, null); }
    public void OnMonthly() { onClickAction(BTN.Montyly, null); }
    public void OnChainShop() { onClickAction(BTN.ChainShop, null); }
    public void OnEvent() { onClickAction(BTN.EventPopup, null); }
    public void OnClub() { onClickAction(BTN.Club, null); }
    public void OnMissionPackage() { onClickAction(BTN.MissionPackage, null); }


    #endregion
    #region data proc util
    /// <summary>
    /// Direction of the achievement button tween: true after an odd number of toggles.
    /// </summary>
    private bool achievementPlay = false;

    /// <summary>
    /// Each pair gives the two title label indexes for the tile. PlayMode and TeamManagement pass 0
    /// because only their background changes.
    /// </summary>
    public void OnPressScoutMenu() { OnPressMenu(KBO_MENU_TYPE.Scout, 2, 19); }
    public void OnPressMissionMenu() { OnPressMenu(KBO_MENU_TYPE.Mission, 3, 20); }
    public void OnPressInventoryMenu() { OnPressMenu(KBO_MENU_TYPE.Inventory, 6, 24); }
    public void OnPressShopMenu() { OnPressMenu(KBO_MENU_TYPE.Shop, 7, 22); }
    public void OnPressClubMenu() { OnPressMenu(KBO_MENU_TYPE.Club, 4, 23); }
    public void OnPressPlayModeMenu() { OnPressMenu(KBO_MENU_TYPE.PlayMode, 0, 0); }
    public void OnPressTeamManagementMenu() { OnPressMenu(KBO_MENU_TYPE.TeamManagement, 0, 0); }

    public void OnReleaseScoutMenu() { OnReleaseMenu(KBO_MENU_TYPE.Scout, 2, 19); }
    public void OnReleaseMissionMenu() { OnReleaseMenu(KBO_MENU_TYPE.Mission, 3, 20); }
    public void OnReleaseInventoryMenu() { OnReleaseMenu(KBO_MENU_TYPE.Inventory, 6, 24); }
    public void OnReleaseShopMenu() { OnReleaseMenu(KBO_MENU_TYPE.Shop, 7, 22); }
    public void OnReleaseClubMenu() { OnReleaseMenu(KBO_MENU_TYPE.Club, 4, 23); }
    public void OnReleasePlayModeMenu() { OnReleaseMenu(KBO_MENU_TYPE.PlayMode, 0, 0); }
    public void OnReleaseTeamManagementMenu() { OnReleaseMenu(KBO_MENU_TYPE.TeamManagement, 0, 0); }


    public void OnPressMenu(KBO_MENU_TYPE type, int title1Idx, int title2Idx)
    {
        if (Config.isKBO)
        {
            RefreshUIByMouseClickEvent(true, type, title1Idx, title2Idx);
        }
    }

    public void OnReleaseMenu(KBO_MENU_TYPE type, int title1Idx, int title2Idx)
    {
        if (Config.isKBO)
        {
            RefreshUIByMouseClickEvent(false, type, title1Idx, title2Idx);
        }
    }

    /// <summary>
    /// A press sets background PATTERN_003 and a release sets PATTERN_002. For the other tiles it
    /// also sets the line, the icon and both titles to black on press, and on release back to dark
    /// blue, with grey for the second title.
    /// </summary>
    private void RefreshUIByMouseClickEvent(bool isPress, KBO_MENU_TYPE type, int title1Idx, int title2Idx)
    {
        if (Config.isKBO)
        {
            // 배경이미지 스프라이트 변경
            UIUtil.SetSprite(background[(int)type], System.String.Format("PATTERN_00{0}", !isPress ? 2 : 3)); // 3 : 2

            if (type == MainMenuSceneUI.KBO_MENU_TYPE.PlayMode || type == MainMenuSceneUI.KBO_MENU_TYPE.TeamManagement)
            {
                return;
            }

            // 텍스트 색 변경
            UIColor pressColor = CustomColor.Color_07;      // Color.black
            UIColor releaseColor = new UIColor(8, 25, 46);
            UIColor subReleaseColor = new UIColor(128, 128, 128);

            UIUtil.SetColor(line[(int)type], !isPress ? releaseColor : pressColor);
            // The Shop tile's icon is not recoloured.
            if (type != KBO_MENU_TYPE.Shop)
            {
                UIUtil.SetColor(icon[(int)type], !isPress ? releaseColor : pressColor);
            }
            UIUtil.SetColor(label[title1Idx], !isPress ? releaseColor : pressColor);
            UIUtil.SetColor(label[title2Idx], !isPress ? subReleaseColor : pressColor);
        }
    }

    // 업적 버튼 SubMenu
    public void OpenAchievementBtn()
    {
        achievementPlay = !achievementPlay;

        // With NGUI's TweenPosition, Play(true) runs forward and Play(false) runs in reverse, so
        // each call slides the button the other way.
        btn_achievement.GetComponent<TweenPosition>().Play(achievementPlay);


    }

    public void SetMyTeamInfo(UserBase userBase)
    {
        TeamGroupData teamGroupData = TeamGroupTBL.GetData(userBase.TeamNo);
        // Nothing is updated when the team number has no group data.
        if (null != teamGroupData)
        {
            int rosterNo = Roster.defRosterNo;
            int totalOverall = Manage.Utility.GetLineupTotalOverall(rosterNo);

            // 팀명
            UIUtil.SetLabel(label_TeamName, userBase.TeamName);

            // 재화
            RefreshMoneyInfo();

            // 선수단가
            UIUtil.SetLabel(label_RosterPrice, Manage.Utility.GetMoneyText(Manage.Utility.GetRosterPrice(rosterNo)));

            // 전체오버롤
            label_Overall.GetComponent<UITweenNumber>().Set(totalOverall);

            TeamListData teamListData = TeamListTBL.GetData(userBase.TeamID);
            if (null != teamListData)
            {
                UIUtil.SetTexture(texture_TeamLogo, Manage.Utility.GetTeamEmblemTexture(teamListData.teamLogo_Temp03));
                UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(sprite_TeamLogo), teamListData.teamLogo_Temp01);
            }
            // The float cast keeps the fraction: an overall of 120 gives 0.8, while integer
            // division would give 0.
            Slider_Overall.value = (float)totalOverall / 150;
        }
    }

    public void SetEventInfo(EventPopupData data)
    {
        banner_Text = data;

        // The button shows only for non-expired data. Labels change only in that case, so a hidden
        // button keeps its older text.
        UIUtil.SetActive(button_Event, banner_Text != null && !banner_Text.expireTimer.isExpire);
        if (banner_Text != null && !banner_Text.expireTimer.isExpire)
        {
            UIUtil.SetLabel(label_EventTitle, banner_Text.title);
            UIUtil.SetLabel(label_EventDesc, banner_Text.desc);
        }
    }

    public void SetMyClubInfo(Club.User clubUser)
    {
        // With no club the icon becomes sprite "-" with a width of 2. Otherwise it shows the
        // member's auth image at half scale.
        if( null == clubUser ) {
            sprite_ClubIcon.spriteName = "-";
            sprite_ClubIcon.width = 2;
            return;
        }
        
        if( null != sprite_ClubIcon ) {
            Club.Utility.SetAuthImage(sprite_ClubIcon, clubUser.authLevel);
            sprite_ClubIcon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
    }

    public void SetClubBuffOpenState()
    {
        // The buff button is shown only to club members, and only members get the repositioning
        // below.
        bool isJoinClub = Singleton<ClubManager>.Inst.isJoin;

        UIUtil.SetActive(button_ClubBUff, isJoinClub);

        if(isJoinClub)
        {
            UISprite sp = GameObjectUtil.FindChildComponentByName<UISprite>(btn_googleplay.transform, "Background2");
            if (sp == null)
            {
                return;
            }
            Vector3 pos = button_ClubBUff.transform.localPosition;
            // Shifts by the width of the Google button's Background2 sprite: left when both the
            // Google and Facebook buttons are inactive, right when the achievement button is
            // active.
            if(btn_googleplay.isActiveAndEnabled == false && btn_faceBook.isActiveAndEnabled == false)
            {
                button_ClubBUff.transform.localPosition = new Vector3(pos.x - sp.width, pos.y, pos.z);
            }
            else if(btn_achievement.isActiveAndEnabled == true)
            {
                button_ClubBUff.transform.localPosition = new Vector3(pos.x + sp.width, pos.y, pos.z);
            }
        }
    }

    public void RefreshMoneyInfo()
    {
        RefreshMoneyInfo(Singleton<UserBase>.Inst);
    }

    /// <summary>
    /// Point money fills label_Gold and cash fills label_Cash.
    /// </summary>
    public void RefreshMoneyInfo(UserBase userBase)
    {
        // 구단의 금액이 변경되었음으로 main 정보의 금액 업데이트
        UIUtil.SetLabel(label_Gold, Manage.Utility.GetMoneyText(userBase.GetMoney(E_GAME_MONEY.eGM_POINT)));
        UIUtil.SetLabel(label_Cash, Manage.Utility.GetMoneyText(userBase.GetMoney(E_GAME_MONEY.eGM_CASH)));
    }

    public void SetMonthly(int monthlyid, int day)
    {
        ChargeMonthData data = ChargeMonthTBL.GetData(monthlyid);

        if (data != null)
        {
            // A day of 0 or less is shown as 1, and the text reads "name: day" followed by the
            // suffix string.
            if (day <= 0)
                day = 1;           // 0 이하는 1일  표시이다.

            sprite_Monthly.gameObject.SetActive(true);
            UIUtil.SetLabel(label_Monthly, string.Format("{0}: {1}{2}", Manage.Utility.GetString(data.itemName), day, Manage.Utility.GetString(936355)));
        }
        else
        {
            UIUtil.SetLabel(label_Monthly, string.Empty);

            sprite_Monthly.gameObject.SetActive(false);
        }
    }

    public void SetMonthly(List<MonthlyPassData> lstMonthlyData)
    {
        // A null or empty list hides the pass sprite and clears its label.
        if (lstMonthlyData != null && lstMonthlyData.Count > 0 )
        {
            sprite_Monthly.gameObject.SetActive(true);
            UIUtil.SetLabel(label_Monthly, Manage.Utility.GetString(936455)); // 월간 패스
        }
        else
        {
            UIUtil.SetLabel(label_Monthly, string.Empty);
            sprite_Monthly.gameObject.SetActive(false);
        }
    }

    // 신규유저 혜택 버튼 상태 설정
    public void SetNewUser(NewDailyData dailyData)
    {
        // Values other than 0, 1 and 2 leave the button as it was.
        switch (dailyData.userCase)
        {
            case 0:
                btn_NewUser.gameObject.SetActive(false);    // 버튼 비활성화
                break;
            case 1:
                btn_NewUser.gameObject.SetActive(true);     // 버튼 활성화
                UIUtil.SetLabel(label_NewUser, 900915); //출석부스터팩
                break;
            case 2:
                btn_NewUser.gameObject.SetActive(true);
                UIUtil.SetLabel(label_NewUser, 900919); //주급지원팩
                break;
            default:
                break;
        }
    }

#region socailchannel_handle
    //퀘스트 / 업적 버튼 & 페이스북 버튼 표출 구문 (소셜로그인 연결 안됬을 시 퀘스트 / 업적 버튼 노출, 페이스북 버튼 숨김)
    public void UpdateChannelConnect()
    {
        // Only the platform is checked: iPhone hides Google and achievement, Android hides
        // Facebook, and any other platform hides all three.
        switch(Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                UIUtil.SetActive(btn_googleplay.gameObject, false);// 퀘스트 숨김
                UIUtil.SetActive(btn_achievement.gameObject, false);// 업적 숨김
                break;

            case RuntimePlatform.Android:
                UIUtil.SetActive(btn_faceBook.gameObject, false);// 페이스북 숨김
                break;
            default:
                UIUtil.SetActive(btn_googleplay.gameObject, false);// 퀘스트 숨김
                UIUtil.SetActive(btn_achievement.gameObject, false);// 업적 숨김
                UIUtil.SetActive(btn_faceBook.gameObject, false);// 페이스북 숨김
                break;
        }
    }
#endregion
    #endregion

    private void SetRouletteOpenState()
    {
        int openState = GameCommonTBL.GetData(GameCommonData.ROULETTE_ON_OFF);

        // Only a table value of exactly 1 shows the roulette button and its notice mark, and any
        // other value hides both.
        UIUtil.SetActive(button_Roulette, openState == 1);
        UIUtil.SetActive(go_RouletteNotiMark, openState == 1);
    }

    private void SetMissionPackageOpenState()
    {
        int openState = GameCommonTBL.GetData(GameCommonData.SHOPDIRECT_ON_OFF);

        // Only a value of exactly 1 shows the mission package button.
        UIUtil.SetActive(button_MissionPackage, openState == 1);
    }

    private void SetClubOpenState()
    {
        //온/오프용 CDN 파일에 club 값을 가져와서 처리한다.
        bool isOpen = LoginStateCDNCheck.appConfig.club;

        // When the club is closed the button is disabled and the ready overlay is shown. The
        // overlay label is set in both cases.
        UIUtil.SetButtonEnable(button_ClubMain, isOpen);
        UIUtil.SetActive(sprite_ClubReady, !isOpen);

        UIUtil.SetLabel(label_ClubReady, Manage.Utility.GetString(936136));
    }

    public void OnClickClubBuff()
    {
        // The info request goes out and the box opens right away, without waiting for the reply.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_CLUB_BUFF_INFO();       // 클럽 버프 정보를 얻어옴

        ClubBuffBoxUI.Open(ClubBuffBoxUI.Tap.Buff, ClubBuffBoxUI.FilterBuff.All, 0, ClubBuffBoxUI.Type.Show);
    }
}
