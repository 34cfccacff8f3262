/*
 * Relays named events to game code through static delegate fields: each public did method logs its
 * name and, when the matching static delegate is non-null, invokes it with the same argument.
 * Because the delegates are static, every GPListener instance shares them, and a handler set on
 * the class receives events from whichever instance gets the call. initListener sets all of them
 * back to null, so calling it after handlers are assigned drops them. Only didFinishedShowLogo
 * does more than forward, advancing the logo scene before notifying.
 */
using UnityEngine;
using Lorrotix.Platform;

namespace Lorrotix.Platform
{
	public class GPListener : MonoBehaviour {
		public delegate void FinishedShowLogo();

		public delegate void FinishedLogin();
		/// <summary>
		/// Static and null by default; assigning with = replaces any earlier handler, while += adds
		/// to it.
		/// </summary>
		public static FinishedLogin onFinishedLogin = null;
		
		public delegate void FinishedLoginForLink();
		public static FinishedLoginForLink onFinishedLoginForLink = null;
		
		public delegate void FailedLogin(string code);
		public static FailedLogin onFailedLogin = null;
	
		public delegate void FinishedLogout();
		public static FinishedLogout onFinishedLogout = null;
		
		public delegate void FailedLogout();
		public static FailedLogout onFailedLogout = null;
		
		public delegate void NotConnectedNetwork();
		public static NotConnectedNetwork onNotConnectedNetwork = null;
		
		public delegate void AgreedTerms();
		public static AgreedTerms onAgreedTerms = null;

		public delegate void ReceivedResponseCode(string code);
		public static ReceivedResponseCode onReceivedResponseCode = null;
		
		public delegate void ReceivePushUrl(string url);
		public static ReceivePushUrl onReceivePushUrl = null;
		
		public delegate void AllowedPermissions();
		public static AllowedPermissions onAllowedPermissions = null;

		public delegate void FinishedBilling(string state);
		public static FinishedBilling onFinishedBilling = null;
		
		public delegate void FinishedGetAccountLinkStatus();
		public static FinishedGetAccountLinkStatus onFinishedGetAccountLinkStatus = null;
		
		public delegate void TerminateApp();
		public static TerminateApp onTerminateApp = null;
		
		public static FinishedShowLogo onFinishedShowLogo = null;
		
		/// <summary>
		/// Clears every static callback, including onFinishedShowLogo, so handlers assigned earlier
		/// no longer fire; callers reassign them afterward.
		/// </summary>
		public static void initListener() {
			print("[GPListener] initListener");
			
			onFinishedShowLogo = null;
			onFinishedLogin = null;
			onFinishedLoginForLink = null;
			onFailedLogin = null;
			onFinishedLogout = null;
			onFailedLogout = null;
			onNotConnectedNetwork = null;
			onAgreedTerms = null;
			onReceivedResponseCode = null;
			onAllowedPermissions = null;
			onReceivePushUrl = null;
			onFinishedBilling = null;
			onFinishedGetAccountLinkStatus = null;
			onTerminateApp = null;
			
		}
			
		private bool isSetDeviceToken;

		void Update () {
			
		}

		public void didFinishedShowLogo () {
			print("[GPListener] didFinishedShowLogo");
			// GameObject.Find looks up an active object by exact name; if none exists the method
			// warns and returns without calling onFinishedShowLogo.
			GameObject _logoScene = GameObject.Find("LogoScene");
			
			if(_logoScene == null) {
				Debug.LogWarning("LogoScene object is not found. Put in LogoScene object in your scene.");
				return;
			} 
			
			// A missing LogoScene component also ends the method silently, so the callback fires
			// only after goNextScene has been called.
			LogoScene _logoSceneScript = (LogoScene)_logoScene.GetComponent("LogoScene");
			if(_logoSceneScript == null) {
				return;
			}
			_logoSceneScript.goNextScene();
			
			if(onFinishedShowLogo != null) {
				onFinishedShowLogo();
			}
		}

		public void didFinishedLogin () {
			print("[GPListener] didFinishedLogin");
			if(onFinishedLogin != null) {
				onFinishedLogin();
			}
		}


		public void didFinishedLoginForLink () {
			print("[GPListener] didFinishedLoginForLink");
			if(onFinishedLoginForLink != null) {
				onFinishedLoginForLink();
			}
		}

		public void didFailedLogin (string code) {
			// int.Parse throws on a non-numeric or empty code, so such input stops the method
			// before the callback; the handler still receives the original string, not the parsed
			// value.
			int _code = int.Parse(code);
			print("[GPListener] didFailedLogin : "+ _code);
			if(onFailedLogin != null) {
				onFailedLogin(code);
			}
		}

		public void didFinishedLogout () {
			print("[GPListener] didFinishedLogout");
			if(onFinishedLogout != null) {
				onFinishedLogout();
			}
		}

		public void didFailedLogout () {
			print("[GPListener] didFailedLogout");
			if(onFailedLogout != null) {
				onFailedLogout();
			}
		}

		public void didNotConnectedNetwork ()
		{
			print("[GPListener] didNotConnectedNetwork");
			if(onNotConnectedNetwork != null) {
				onNotConnectedNetwork();
			}
		}

		public void didAgreedTerms () 
		{
			print("[GPListener] didAgreedTerms");
			if(onAgreedTerms != null) {
				onAgreedTerms();
			}
		}

		public void didReceivedResponseCode (string code)
		{
			// Same parsing as didFailedLogin: the integer is used only for the log line, and an
			// unparsable code throws before onReceivedResponseCode runs.
			int _code = int.Parse(code);
			print("[GPListener] didReceivedResponseCode : "+ _code);
			if(onReceivedResponseCode != null) {
				onReceivedResponseCode(code);
			}
		}
		
		public void didAllowedPermissions ()
		{
			print("[GPListener] didAllowedPermissions");
			if(onAllowedPermissions != null) {
				onAllowedPermissions();
			}
		}

		public void didReceivePushUrl (string url)
		{
			print("[GPListener] didReceivePushUrl : "+ url);
			if(onReceivePushUrl != null) {
				onReceivePushUrl(url);
			}
		}



		public void didFinishedBilling (string state)
		{
			// The state string is forwarded unparsed; nothing here maps it to
			// GPConstants.EBillingState.
			print("[GPListener] didFinishedBilling : "+ state);
			if(onFinishedBilling != null) {
				onFinishedBilling(state);
			}
		}
		
		public void didFinishedGetAccountLinkStatus ()
		{
			print("[GPListener] didFinishedGetAccountLinkStatus");
			if(onFinishedGetAccountLinkStatus != null) {
				onFinishedGetAccountLinkStatus();
			}
		}

		public void didTerminateApp ()
		{
			print("[GPListener] didTerminateApp");
			if(onTerminateApp != null) {
				onTerminateApp();
			}
		}

	
	}
}
