/*
 * Top bar of the main screens, showing team name and logo, gold and cash, club status, a quick
 * menu and the special-shop banner. Awake records the panel's default depth and registers
 * CheckScene for scene changes. The static Active call shows or hides the bar and banner and sets
 * the depth. When showing, it also refreshes the team, club and money info and the quick menu. The
 * static main reference is set by MainUI.Initialize.
 */
using System;
using UnityEngine;

public class MainTopUI : UIBase {
	#region Member Variable
    public		BannerSpacialUI		banner_Spacial		= null;

    public GameObject group_BG;
    public UISprite sprite_QuickBG;
    public QuickMenuUI quickMenuUI;

	public		UILabel				label_TeamName;
	public		UITweenNumber		label_Gold;
	public		UITweenNumber		label_Cash;
	public UISprite sprite_TeamLogo;
	public UISprite sprite_ClubIcon;
	public UIButton button_ClubBuff;

	static Action<SceneType, int> ne;

	int defalutDepth = -1;
	#endregion
	#region Member Property
	static public MainTopUI	main	{ get; set; }
	#endregion

	#region Life-Cycle

	void Awake() {
		this.defalutDepth = this.GetComponent<UIPanel>().depth;

		// The static delegate is created once, so every instance registers the same CheckScene
		// delegate.
		if(ne == null)
			ne = CheckScene;
		AppScene.OnChangeScene(ne);
	}
	#endregion

	#region Static Function
	static public void Active(bool bActive = true, int depth = -1) {
		if (main != null) {
			// Recaptures the default depth if Awake did not, then applies the explicit depth or
			// restores the default. An override therefore lasts only until the next call without
			// one.
			if (main.defalutDepth == -1) {
				main.defalutDepth = main.GetComponent<UIPanel>().depth;
			}
			main.SetActive(bActive);

            if(main.banner_Spacial != null)
                main.banner_Spacial.SetActive(bActive);

            if (depth != -1)
				main.GetComponent<UIPanel>().depth = depth;
			else if (main.defalutDepth != -1)
				main.GetComponent<UIPanel>().depth = main.defalutDepth;
		}

		if (bActive) {
			ApplyMyTeamInfo(Singleton<UserBase>.Inst);
            ApplyQuickMenu(main.GetComponent<UIPanel>().depth, true);
		}
	}
	static public void RefreshMyMoney() {
		if (null != main) {
			main.label_Gold.Set(Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
			main.label_Cash.Set(Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH));
		}
	}

	public static void RefreshClubInfo() {
		if (main.sprite_ClubIcon != null && main.button_ClubBuff != null) {
			// Club members get their rank icon at half scale and the buff button. Otherwise the
			// icon is blanked with a '-' sprite two pixels wide and the button is hidden.
			if (Singleton<ClubManager>.Inst.isJoin) {
				Club.Utility.SetAuthImage(main.sprite_ClubIcon, Singleton<ClubManager>.Inst.myMemberInfo.authLevel, true);
				main.sprite_ClubIcon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				UIUtil.SetActive(main.button_ClubBuff, true);
			}
			else {
				main.sprite_ClubIcon.spriteName = "-";
				main.sprite_ClubIcon.width = 2;
				UIUtil.SetActive(main.button_ClubBuff, false);
			}
		}
	}

	static public void ApplyMyTeamInfo(UserBase userBase) {
		UIUtil.SetLabel(main.label_TeamName, userBase.TeamName);
		TeamListData team = TeamListTBL.GetData(userBase.TeamID);
		if (team != null) {
			UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(main.sprite_TeamLogo), team.teamSymbol);
		}

		RefreshClubInfo();
		RefreshMyMoney();
	}

	static public void ApplySpacialShop( BannerSpacialData data  ) {
        // The banner is created only for data that is present and unexpired. Null or expired data
        // is still forwarded to an existing banner, which then hides itself.
        if(data != null && !data.expireTimer.isExpire)
        {
            // 배너 활성화.
            if (main.banner_Spacial == null)
            {
                    main.banner_Spacial = MainUI.ActiveUI<BannerSpacialUI>(UI.BannerSpacialUI, new UIResc("MainMenu/BannerSpacialUI"), true, true);
                
            }
        }
		if (main.banner_Spacial != null) {
			main.banner_Spacial.ApplySpacialShop(data);
		}

    }

    static public void ApplyQuickMenu( int depth = -1, bool bActive = true)
    {
        if (main.quickMenuUI != null)
            main.quickMenuUI.Apply(depth);
    }

    static public void CheckScene(SceneType sceneType, int subType)
    {
        if (main.quickMenuUI == null)
            return;
        // Scenes listed in the block table hide the quick button. The background then shifts left
        // by the quick background's width, for example to (-120, 0) for a width of 120.
        bool bActive = QuickMenuBlockTBL.IsExistInList(sceneType, subType);
        SetActiveQuickButton(!bActive);
    }

    static public void SetActiveQuickButton( bool isActive )
    {
        main.quickMenuUI.SetActiveButton(isActive);
        if (main.group_BG != null && main.sprite_QuickBG != null)
        {
            if (isActive)
                main.group_BG.transform.localPosition = Vector3.zero;
            else
                main.group_BG.transform.localPosition = new Vector3(-main.sprite_QuickBG.width, 0);
        }
    }
	#endregion

	#region Event
	public void OnStarShop() {
		AppSound.PlayUISound(UIEffectSound.Ok);

		ShopPopUp.Open(6, 0);
	}
	public void OnClickClubBuff() {
		ClubBuffBoxUI.Open(ClubBuffBoxUI.Tap.Buff, ClubBuffBoxUI.FilterBuff.All, 0, ClubBuffBoxUI.Type.Show);
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_CLUB_BUFF_INFO();
	}
    #endregion
}
