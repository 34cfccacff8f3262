/*
 * Runs the main menu scene. Start registers it with AppScene, fills MainMenuSceneUI from the user,
 * club, monthly, comeback and banner data held in singletons, and sets up the shared top and
 * bottom bars. It then creates a MainMenuSceneProtocol, which registers its own network receive
 * handler. Button presses reach OnClickAction, which loads another scene, opens a shop popup or
 * sends a request, and then plays a click sound. Server replies call back into Adjust_UserProperty
 * and Adjust_MoneyInfo, so sceneUI must exist from Initialize until OnDestroy releases the
 * protocol and then the UI.
 */
using UnityEngine;
using Manage;

public class MainMenuScene : MonoBehaviour, IScene {
	/// <summary>
	/// Created in Initialize after sceneUI, and set to null in OnDestroy once its Destroy has run.
	/// </summary>
	public MainMenuSceneProtocol sceneProtocol { get; private set; } 
	public MainMenuSceneUI sceneUI { get; private set; }
	
	void Start () 
	{
		// RefreshUI.Clear runs before Initialize, so every registration made before this Start is
		// dropped before the "MainMenu" refresh is added.
		AppScene.Push(this);
		AppSound.PlayRandomBGM ();		
		RefreshUI.Clear ();

		Initialize ();
	}
	
	void OnDestroy()
	{				
		// Removes the Shop_Close refresh that Initialize registered under the same key, so
		// Adjust_UserProperty is not called on a destroyed scene.
		RefreshUI.Remove ("MainMenu");
		
		if(sceneProtocol != null) {
			// Destroy clears the protocol's scene reference, so its reply handlers skip their
			// scene calls from here on.
			sceneProtocol.Destroy ();
			sceneProtocol = null;
		}

		if(sceneUI != null) {
			sceneUI = null;
			MainUI.CleanUIs ();
		}
	}
	
	bool Initialize()
	{		
		// 로딩해야하는 창이나 이펙트 등이 있다면 처리.	
		sceneUI = MainUI.ActiveUI<MainMenuSceneUI>(
			UI.MainMenuScene, new UIResc("MainMenu/MainMenuSceneUI")
		);

		sceneUI.SetMyTeamInfo (Singleton<UserBase>.Inst);
		// The club member info is passed only when the user has joined a club; otherwise
		// SetMyClubInfo receives null.
		sceneUI.SetMyClubInfo(Singleton<ClubManager>.Inst.isJoin ? Singleton<ClubManager>.Inst.myMemberInfo : null);
		sceneUI.SetMonthly (Singleton<UserBase>.Inst.lstMonthlyData);
		sceneUI.SetNewUser (Singleton<UserBase>.Inst.newDailyData);

		EventPopupData textBanner;
		Singleton<BannerManager>.Inst.GetTextBannerData(out textBanner);
		sceneUI.SetEventInfo(textBanner);

		sceneUI.onClickAction = OnClickAction;
		
		MainBottomUI.Active (MainBottomUI.Type.Main, Utility.GetString(900913), OnOption);
		MainTopUI.Active (false);
		MainTopUI.ApplyMyTeamInfo (Singleton<UserBase>.Inst);
		
		// The protocol is created after the UI because its reply handlers call Adjust_UserProperty
		// and Adjust_MoneyInfo, which read sceneUI.
		sceneProtocol = new MainMenuSceneProtocol ();
		sceneProtocol.Initialize (this);		
		// Each lineup total is sent as one byte, so only its low 8 bits survive: a total of 300
		// would be sent as 44.
		Net.GProtocol.OnSend_N_DAILY_UPDATE( (byte)Utility.GetLineupTotalOverall(1), (byte)Utility.GetLineupTotalOverall(2) );
		Utility.CheckNoticeMark_Collection();
		Utility.CheckNoticeMark_Roulette();

		// The force flag is cleared right after the attempt, so a forced tutorial try happens on
		// only one entry to the menu.
		if (Singleton<TutorialManager>.Inst.bForceTutorialTry == true) {
			Singleton<TutorialManager>.Inst.OnTutorialTry ();
			Singleton<TutorialManager>.Inst.bForceTutorialTry = false;
		}

		if(Singleton<TutorialManager>.Inst.CurrentTutorial != TutorialInfoTBL.TYPE.NONE) {
			// UI가 다 만들어지기도 전에 호출할 경우 버튼들을 찾을 수 없어서 튜토리얼 UI가 열리지 않는다.
			// 여기로 튜토리얼 UI Open 명령을 하나 늘림 (2018.03.16)
			TutorialUI.Open(null);
		}

		// 상점 닫힐 때 갱신하면 문제.
		RefreshUI.Register (
			"MainMenu", RefreshType.Shop_Close, Adjust_UserProperty
		);

		return true;
	}
	
	// 서버에서 코드 값이 올 때 호출.
	public void Adjust_UserProperty()
	{
		// This is the only adjust method that checks sceneUI. Both the Shop_Close refresh and the
		// protocol's replies reach it.
		if(null != sceneUI) {
			Adjust_MoneyInfo ();
			sceneUI.SetMonthly (Singleton<UserBase>.Inst.lstMonthlyData);
		}
	}
	
	/// <summary>
	/// Uses sceneUI without a check, so call it only between Initialize and OnDestroy.
	/// </summary>
	public void Adjust_NewUserUI()
	{
		sceneUI.SetNewUser (Singleton<UserBase>.Inst.newDailyData);
	}
	
	public void Adjust_MoneyInfo()
	{
		// Uses sceneUI without a check. The protocol guards its calls by first testing its own
		// scene reference.
		sceneUI.RefreshMoneyInfo ();
	}
	
	// 상위에서 BACK 키(ESC) 등으로 호출되는 경우 현재 버블 UI에서 처리될 것이다.
	public bool OnBack()
	{
		// GameExit
		AppMaster.ShowGameExit ();

		return true;
	}
	
	public bool OnMove(int subScene)
	{
		return true;
	}
	
	public void OnOption()
	{
		AppSound.PlayUISound (UIEffectSound.Ok);
		AppScene.Load (SceneType.OptionScene);
	}	
	
	/// <summary>
	/// Mission and TeamManagement open their lobbies, and Inventory and Mail share MailBoxScene
	/// with different tabs. The shop-type buttons open ShopPopUp with a goods category. Buttons
	/// with an empty case do nothing here but still reach the click sound.
	/// </summary>
	public void OnClickAction(MainMenuSceneUI.BTN btn, object data = null)
	{
		switch (btn) {
		case MainMenuSceneUI.BTN.PlayMode :
			AppScene.Load (SceneType.GameModeScene);			
			break;
		case MainMenuSceneUI.BTN.Scout :
			AppScene.Load (SceneType.PlayerRecruitScene);
			break;
		case MainMenuSceneUI.BTN.Mission :
			AppScene.Load (SceneType.MissionScene, (int)MissionSubScene.Type.Lobby);
			break;
		case MainMenuSceneUI.BTN.TeamManagement :
			AppScene.Load (SceneType.TeamManageScene, (int)TeamManageSubScene.Type.Lobby);
			break;
		case MainMenuSceneUI.BTN.Inventory :
			AppScene.Load (SceneType.MailBoxScene, (int)MailBoxSubScene.Type.Inventory);
			break;
		case MainMenuSceneUI.BTN.Shop :
			AppSound.PlayUISound(UIEffectSound.Ok);
			ShopPopUp.Open((int)GoodsCategory.Charge);
			break;
		case MainMenuSceneUI.BTN.Mail :
			AppScene.Load (SceneType.MailBoxScene, (int)MailBoxSubScene.Type.Mail);
			break;
		case MainMenuSceneUI.BTN.Friend :
			AppScene.Load (SceneType.FriendScene, (int)FriendSubScene.Type.List);
			break;
		case MainMenuSceneUI.BTN.Notice :
			Singleton<ServiceModule>.Inst.ShowNotice();
			break;
		case MainMenuSceneUI.BTN.AttendanceCheck :			
			break;
		case MainMenuSceneUI.BTN.Google :			
			break;
		case MainMenuSceneUI.BTN.FaceBook :			
			break;
		case MainMenuSceneUI.BTN.Achievement :			
			break;
		case MainMenuSceneUI.BTN.Banner:
			// The payload is cast with 'as', so a missing or wrongly typed payload becomes null,
			// and OnClickBanner ignores null.
			OnClickBanner(data as CommonMainBannerData);
			break;		
		case MainMenuSceneUI.BTN.Roulette :
			AppScene.Load (SceneType.RouletteScene, (int)Roulette.eType.NONE);
			break;
		case MainMenuSceneUI.BTN.StarShop :
			ShopPopUp.Open((int)GoodsCategory.Charge);	
			break;						
		case MainMenuSceneUI.BTN.ChainShop :
			ShopPopUp.Open((int)GoodsCategory.Chain);
			break;
		case MainMenuSceneUI.BTN.Montyly :
			ShopPopUp.Open((int)GoodsCategory.Monthly);
			break;
		case MainMenuSceneUI.BTN.EventPopup :
			Net.GProtocol.OnSend_R_EVENT_POPUP_INFO ((byte)GameSetting.Language, 0);
			break;
		case MainMenuSceneUI.BTN.NewUser :
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_COMEBACK_LIST();
			break;
		case MainMenuSceneUI.BTN.Club:
			// A club member lands on the club main tab; a non-member lands on the search tab.
			int tab = Singleton<ClubManager>.Inst.isJoin ? (int)ClubSubScene.Type.Main : (int)ClubSubScene.Type.Search;
			AppScene.Load(SceneType.ClubScene, tab);
			break;
		case MainMenuSceneUI.BTN.MissionPackage:
			ShopPopUp.Open ((int)GoodsCategory.MissionPackage);
			break;
		}

		// Runs after every case, including the empty ones and any button the switch does not list.
		OnPlaySoundByClickButton (btn);
	}
	
	void OnConnectGoogle(MsgID id)
	{
	}

	void OnConnectFaceBook(MsgID id)
	{
	}

	void OnDisConnectFaceBook(MsgID id)
	{
	}

	/// <summary>
	/// A positive linkCode triggers an in-app move with its sub-code. A linkCode of 0 or below
	/// opens linkURL through Application.OpenURL; for example, linkCode 0 ignores the sub-code and
	/// opens the URL.
	/// </summary>
	void OnClickBanner(CommonMainBannerData data)
	{
		if (data != null)
		{
			if (0 < data.linkCode)
			{
				AppMove.Action(data.linkCode, data.linkSubCode);
			}
			else
			{
				Application.OpenURL(data.linkURL);
			}
		}
	}

	public void OnClick_HotTime()
	{
		// Goes through the protocol, which returns without sending while the hot-time packet type
		// is locked.
		sceneProtocol.OnSend_R_HOTTIME_INFO ();
	}

	public void OnPlaySoundByClickButton(MainMenuSceneUI.BTN btnType)
	{
		// Every listed button falls through to default, so every button, listed or not, maps to
		// Ok. Max never survives the switch, and the sound always plays.
		UIEffectSound playSoundType = UIEffectSound.Max;

		switch(btnType)
		{
		case MainMenuSceneUI.BTN.PlayMode: 
		case MainMenuSceneUI.BTN.Scout:
		case MainMenuSceneUI.BTN.Mission:
		case MainMenuSceneUI.BTN.TeamManagement:
		case MainMenuSceneUI.BTN.Inventory:
		case MainMenuSceneUI.BTN.Shop:
		case MainMenuSceneUI.BTN.Banner:
		case MainMenuSceneUI.BTN.Mail:
		case MainMenuSceneUI.BTN.Friend:
		case MainMenuSceneUI.BTN.Notice:
		case MainMenuSceneUI.BTN.Google:
		case MainMenuSceneUI.BTN.Achievement:
		case MainMenuSceneUI.BTN.Roulette:
		case MainMenuSceneUI.BTN.StarShop:
		case MainMenuSceneUI.BTN.NewUser:
		case MainMenuSceneUI.BTN.Montyly:
		case MainMenuSceneUI.BTN.ChainShop:
		case MainMenuSceneUI.BTN.EventPopup:
		case MainMenuSceneUI.BTN.MissionPackage:
		case MainMenuSceneUI.BTN.FaceBook:					
		case MainMenuSceneUI.BTN.AttendanceCheck:
		case MainMenuSceneUI.BTN.Club:
		default:
			playSoundType = UIEffectSound.Ok;
			break;
		}

		if(playSoundType != UIEffectSound.Max)
		{
			AppSound.PlayUISound(playSoundType);
		}
	}
}
