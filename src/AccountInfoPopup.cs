/*
 * Shows which external accounts are linked to the current user and lets them link one more. Apply
 * reads the user from GPSDK and, for each of the three account rows, hides the link button and
 * shows the linked value when one is present. A link button stores a platform code in platformType
 * and starts a link login. The result comes back through finishedLoginForLink, which Init
 * registers with GPListener, so Init has to run before any link button is used. That callback asks
 * the user to confirm, then either relogs and loads the login scene or restores the previous
 * login.
 */
using Lorrotix.Platform;
using UnityEngine;

public class AccountInfoPopup : UIBase
{
	[SerializeField] private UILabel	labelFacebook = null;
	[SerializeField] private UILabel	labelGooglePlus = null;
	[SerializeField] private UILabel	labelGooglePlay = null;

	[SerializeField] private GameObject	buttonFacebook = null;
	[SerializeField] private GameObject	buttonGooglePlus = null;
	[SerializeField] private GameObject	buttonGooglePlay = null;

	[SerializeField] private GameObject textureGooglePlay = null;

	/// <summary>
	/// Starts at -1. OnLinkFacebook, OnLinkGooglePlus and OnLinkGooglePlay set it to 0, 1 and 1001.
	/// finishedLoginForLink maps it to a display name, and its Ok handler passes it back to GPSDK.
	/// </summary>
	private int platformType = -1;

	public override void Init()
	{
		GPSDK.PushLog("[AccountInfoPopup] Init");
		base.Init();

		// This is an assignment, not +=, so it replaces any earlier handler; the popup that ran
		// Init last receives the link result.
		GPListener.onFinishedLoginForLink = finishedLoginForLink;
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		GPSDK.PushLog("[AccountInfoPopup] Shuts");
		AppSound.PlayUISound(UIEffectSound.Cancel);
		return true;
	}

	public void Apply()
	{
		GPSDK.PushLog("[AccountInfoPopup] Apply");
		GPUser user = GPSDK.getUser();

		// Every row is first reset to the unlinked look (button shown, label empty), so a reused
		// popup never keeps a row from an earlier Apply.
		SetActive(true);

		buttonFacebook.SetActive(true);
		buttonGooglePlus.SetActive(true);
		buttonGooglePlay.SetActive(true);

		UIUtil.SetLabel(labelFacebook, string.Empty);
		UIUtil.SetLabel(labelGooglePlus, string.Empty);
		UIUtil.SetLabel(labelGooglePlay, string.Empty);
		
		// A row counts as linked only when its value is non-null and non-empty; an empty
		// facebookEmail leaves the Facebook button visible.
		if (user.facebookEmail != null && user.facebookEmail.Length > 0) {
			buttonFacebook.SetActive(false);
			UIUtil.SetLabel(labelFacebook, "연동완료 : " + user.facebookEmail);
		}
		
		if (user.googlePlusEmail != null && user.googlePlusEmail.Length > 0) {
			buttonGooglePlus.SetActive(false);
			UIUtil.SetLabel(labelGooglePlus, "연동완료 : " + user.googlePlusEmail);
		}
		
		if (user.googlePlayID != null && user.googlePlayID.Length > 0) {
			buttonGooglePlay.SetActive(false);
			UIUtil.SetLabel(labelGooglePlay, "연동완료 : " + user.googlePlayID);
		}
		
	}

	void finishedLoginForLink()
	{
		GPSDK.PushLog("finishedLoginForLink");
		string message = string.Empty;

		string coreType = string.Empty;
		GPUser user = GPSDK.getUser();
		// The name comes from this popup's platformType, the account just picked. The branches
		// below test LoginState.platformType, the current login. If no link button set the code
		// (still -1), coreType stays empty.
		if(platformType == 1000) coreType = "Guest";
		else if(platformType == 0) coreType = "Facebook";
		else if(platformType == 1) coreType = "Google+";
		else if(platformType == 1001) coreType = "Google Play";


		GPSDK.PushLog(string.Format("user.isLinked : {0}", user.isLinked));
		// The picked account is not linked yet, so it can be added. The text depends on the
		// current login: a guest login (1000) shows user.uid, 1001 shows user.platformUID, and any
		// other shows user.email.
		if (user.isLinked == false) {

			if(LoginState.platformType == 1000)
			{
				message = string.Format("게스트 로그인의 게임 닉네임 게임데이터를 선택한 계정으로 계정연동 합니다.\n" +
				                        "예를 선택하시면 모든 창을 닫고 로그인 화면으로 이동 합니다.\n\n" +
				                        "선택 된 계정 : " + coreType+"("+ user.uid +")");
			}
			else if(LoginState.platformType == 1001)
			{
				message = string.Format(coreType + "("+ user.platformUID +") 을 추가 연동하여\n" +
				                        "게임데이터를 동일하게 사용할 수 있습니다.\n" +
				                        "연동 계정으로 추가하시겠습니까?\n" +
				                        "예를 선택하시면 모든 창을 닫고 로그인 화면으로 이동합니다.");
			}
			else
			{
				message = string.Format(coreType + "("+ user.email +") 을 추가 연동하여\n" +
				                        "게임데이터를 동일하게 사용할 수 있습니다.\n" +
				                        "연동 계정으로 추가하시겠습니까?\n" +
				                        "예를 선택하시면 모든 창을 닫고 로그인 화면으로 이동합니다.");
			}
			
			// Ok hides the popup, links with false as the second argument, stores the returned
			// code in LoginState.platformType and reloads the login scene. Cancel calls
			// RestoreLogin so the session falls back from the trial login.
			MessageLogoBoxUI.Open((id) => {
				if (id == MsgID.Ok) {
					SetActive(false);
					GPSDK.PushLog(message+ " Selected OK");
					LoginState.platformType = GPSDK.LoginForLink(platformType, false);
					AppScene.Load(SceneType.LoginScene);
				} else {
					GPSDK.PushLog(message + " Selected Cancel");
					GPSDK.RestoreLogin();
				}
			}, 0, "계정연동", message, "예", "아니오");
		} else {
			// The picked account already has its own game data, so it cannot be linked. Ok logs
			// into it with GPSDK.Login instead of LoginForLink.
			if(LoginState.platformType == 1001)
			{
				message = string.Format(coreType + " 계정은\n" + 
				              		    user.platformUID +" 유저키의 게임 데이터를 사용 중인 \n" +
				                        "계정이어서 연동이 불가합니다.\n\n"+
				                        coreType + "계정으로\n 게임을 이어서 플레이 하시겠습니까?\n" +
				                        "예를 선택하시면 모든 창을 닫고 로그인 화면으로 이동합니다.");
			}
			else
			{
				message = string.Format(coreType + "(" + user.email + ") 계정은\n" + 
				                        user.platformUID +" 유저키의 게임 데이터를 사용 중인 \n" +
				                        "계정이어서 연동이 불가합니다.\n\n"+
				                        coreType + "(" + user.email + ")계정으로\n 게임을 이어서 플레이 하시겠습니까?\n" +
				                        "예를 선택하시면 모든 창을 닫고 로그인 화면으로 이동합니다.");
			}				

			MessageLogoBoxUI.Open((id) => {
				if (id == MsgID.Ok) {
					SetActive(false);
					GPSDK.PushLog(message+ " Selected OK");
					LoginState.platformType = GPSDK.Login(platformType);
					AppScene.Load(SceneType.LoginScene);
				} else {
					GPSDK.PushLog(message + " Selected Cancel");
					GPSDK.RestoreLogin();
				}
			}, 0, "계정연동", message, "예", "아니오");
		}
	}

	public void OnOk() 
	{
		GPSDK.PushLog("Click ok button.");
		SetActive(false);
		AppSound.PlayUISound(UIEffectSound.Ok);
	}


	public void OnLinkFacebook() 
	{
		GPSDK.PushLog("Click link facebook.");
		platformType = 0;
		// This only starts the login, passing true; the outcome arrives later in
		// finishedLoginForLink, which reads the platformType set just above.
		GPSDK.LoginForLink(platformType, true);
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnLinkGooglePlus() 
	{
		GPSDK.PushLog("Click link google plus.");
		platformType = 1;
		GPSDK.LoginForLink(platformType, true);
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnLinkGooglePlay() 
	{
		GPSDK.PushLog("Click link google play.");
		platformType = 1001;
		GPSDK.LoginForLink(platformType, true);
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public static AccountInfoPopup Open()
	{
		// The popup is activated in the UI.MessageLogoBox slot. Apply runs only when activation
		// returned an instance, and null is returned to the caller unchanged.
		AccountInfoPopup inst = MainUI.ActiveUI<AccountInfoPopup>(UI.MessageLogoBox, new UIResc("BoxUI/AccountInfoPopup"), true);
		if (null != inst) {
			inst.Apply();
		}
		return (inst);
	}
}
