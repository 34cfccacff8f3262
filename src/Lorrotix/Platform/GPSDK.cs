/*
 * Wraps a native Android plugin for sign-in, purchases, local notifications, popups and logging
 * behind static C# methods. Most public wrappers forward to a java* method, which names a static
 * method on com.gpsdk.JavaPlugin and runs it through one of the generic javaCall helpers; each
 * helper builds an AndroidJavaClass and picks the no-argument or argument form of the call.
 * InitSDK creates the GPListener object that receives plugin callbacks, reads GPSDKSettings,
 * stores isGooglePlayBuild for PurchaseItem and the manifest step to read later, and hands the
 * current Unity activity to the plugin. getUser turns the plugin's JSON user record into a GPUser.
 * The iOS entry points sit alongside as native imports.
 */
using UnityEngine;
using System.Collections;

using System.Runtime.InteropServices;
using LitJson;
using System;

namespace Lorrotix.Platform
{
	/// <summary>
	/// All members except messageByNative are static and need no instance of this component.
	/// </summary>
	public class GPSDK : MonoBehaviour
	{
		/// <summary>
		/// False until InitSDK copies GPSDKSettings.IsGooglePlayBuild here. PurchaseItem forwards
		/// it and GPSDKAndroidSettings reads it to choose the ONESTORE_ID value, so both see false
		/// if InitSDK has not run in that session.
		/// </summary>
		public static bool isGooglePlayBuild = false;

		#region ios
		/// <summary>
		/// "__Internal" resolves these functions from the app binary itself, where Unity iOS builds
		/// link native plugin code.
		/// </summary>
		[DllImport("__Internal")]
		static extern void iosSetGameRootViewController();
		
		[DllImport("__Internal")]
		static extern void iosInitSDK(string gameKey, int serviceMode);
		
		[DllImport("__Internal")]
		static extern string iosGetServiceMode();
		
		[DllImport("__Internal")]
		static extern void iosSetServiceMode(int mode);
		
		[DllImport("__Internal")]
		static extern int iosLogin(int type);

		[DllImport("__Internal")]
		static extern int iosLoginForLink(int type, bool checkLinked);
		
		[DllImport("__Internal")]
		static extern void iosShowLoginPopup();

		[DllImport("__Internal")]
		static extern void iosRestoreLogin();
		
		[DllImport("__Internal")]
		static extern void iosShowLogoPopup(bool fixedRotation);
		
		[DllImport("__Internal")]
		static extern void iosLogout();
		
		[DllImport("__Internal")]
		static extern void iosShowLogViewer();

		[DllImport("__Internal")]
		static extern void iosShowAccountInfo();
		
		[DllImport("__Internal")]
		static extern void iosClearAllCaches();
		
		[DllImport("__Internal")]
		static extern void iosShowAlertDialog(string message);
		
		[DllImport("__Internal")]
		static extern void iosSetScreenOrientation(int orientation);
		
		[DllImport("__Internal")]
		static extern string iosGetUser();
		
		[DllImport("__Internal")]
		static extern void iosSendLocalPushNotification(int interval, string message);
		
		[DllImport("__Internal")]
		static extern void iosSendLocalPushNotificationEx(int interval, string message, string soundName);
		
		[DllImport("__Internal")]
		static extern void iosPurchaseItem(string productID);
		
		[DllImport("__Internal")]
		static extern void iosShowAlertLinkConfirm();
		
		[DllImport("__Internal")]
		static extern void iosGetAccountLinkStatus();
		
		[DllImport("__Internal")]
		static extern void iosShowBanner(int type);
		
		[DllImport("__Internal")]
		static extern void iosShowBannerTestPopup();

		[DllImport("__Internal")]
		static extern void iosPushLog(string log);
		#endregion ios
		
		/// <summary>
		/// Writes whatever text it receives to the Unity console with a fixed prefix and does
		/// nothing else with it.
		/// </summary>
		public void messageByNative(string msg)
		{
			print ("[messageByNative] message : " + msg);
		}

		#region android
		/// <summary>
		/// An explicit null passed for a params parameter arrives as a null array, which selects
		/// the no-argument Call. Otherwise the array's elements become the Java arguments.
		/// </summary>
		public static void javaCall(string package, string method, params object[] args)
		{
			AndroidJavaClass jc = new AndroidJavaClass(package);
			if(args == null)
			{
				jc.Call(method);
			}
			else
			{
				jc.Call(method, args);
			}
			
			Debug.Log("[javaCall] : " + package + " method : " + method + " args : " + args);
		}
		
		/// <summary>
		/// Same null-or-array dispatch as javaCall, but with CallStatic. Every java* wrapper below
		/// that returns nothing goes through here.
		/// </summary>
		public static void javaCallStatic(string package, string method, params object[] args)
		{
			AndroidJavaClass jc = new AndroidJavaClass(package);
			if(args == null)
			{
				jc.CallStatic(method);
			}
			else
			{
				jc.CallStatic(method, args);
			}
			
			Debug.Log("[javaCallStatic] : " + package + " method : " + method + " args : " + args);
		}
		
		/// <summary>
		/// Returns the Java static method's result as a string. Only calls with arguments are
		/// logged; javaGetServiceMode and javaGetUser pass null and take the first branch.
		/// </summary>
		public static string javaCallStaticRet(string package, string method, params object[] args)
		{
			AndroidJavaClass jc = new AndroidJavaClass(package);
			if(args == null)
			{
				return jc.CallStatic<string>(method);
			}
			else
			{
				Debug.Log("[javaCallStatic] : " + package + " method : " + method + " args : " + args);
				return jc.CallStatic<string>(method, args);
			}
			
		}
		
		/// <summary>
		/// Same dispatch as javaCallStaticRet, reading a Java boolean result.
		/// </summary>
		public static bool javaCallStaticRetBool(string package, string method, params object[] args)
		{
			AndroidJavaClass jc = new AndroidJavaClass(package);
			if(args == null)
			{
				return jc.CallStatic<bool>(method);
			}
			else
			{
				Debug.Log("[javaCallStaticRetBool] : " + package + " method : " + method + " args : " + args);
				return jc.CallStatic<bool>(method, args);
			}
			
		}

		/// <summary>
		/// Integer form of the same dispatch; javaLogin and javaLoginForLink return the plugin's
		/// result through here.
		/// </summary>
		public static int javaCallStaticRetInt(string package, string method, params object[] args)
		{
			AndroidJavaClass jc = new AndroidJavaClass(package);
			if(args == null)
			{
				return jc.CallStatic<int>(method);
			}
			else
			{
				Debug.Log("[javaCallStaticRetInt] : " + package + " method : " + method + " args : " + args);
				return jc.CallStatic<int>(method, args);
			}
			
		}
		
		/// <summary>
		/// Unity's player class. Its static currentActivity field holds the running Android
		/// activity, which InitSDK and ShowLogoPopup fetch.
		/// </summary>
		private static String mainActivity = "com.unity3d.player.UnityPlayer";
		#endregion android

		/// <summary>
		/// Has an empty body, so calling it has no effect.
		/// </summary>
		public static void initRootViewController()
		{

		}

		/// <summary>
		/// Sets up the callback listener, then reads GPSDKSettings, maps the service mode to an
		/// int, and starts the Java plugin with the current activity.
		/// </summary>
		public static void InitSDK()
		{
			// The plugin calls back by message to the object named GPListener; make it once.
			if(GameObject.Find("GPListener") == null)
			{
				GameObject listener = new GameObject("GPListener");
				listener.AddComponent<GPListener>();
				DontDestroyOnLoad(listener);
			}
			// Runs on every InitSDK, whether or not the listener object was just created.
			GPListener.initListener();
			
			string gameKey = GPSDKSettings.GameKey;
			string googleGameID = GPSDKSettings.GoogleGameID;
			string onestoreID = GPSDKSettings.OnestoreID;
			string serviceMode = GPSDKSettings.ServiceMode;
			// Kept in the static field so PurchaseItem and the manifest step can read it after
			// this call.
			isGooglePlayBuild = GPSDKSettings.IsGooglePlayBuild;
			
			// The mapping ignores case: "alpha" gives -1, "beta" 0 and "real" 1. Any other text,
			// including the empty default setting, keeps -1, the same as alpha. For example,
			// "Beta" lowers to "beta" and sends 0.
			int mode = -1;
			if(serviceMode.ToLower() == "alpha") mode = -1;
			else if(serviceMode.ToLower() == "beta") mode = 0;
			else if(serviceMode.ToLower() == "real") mode = 1;
			
			// The activity object goes to the plugin as the last argument of javaInitSDK.
			AndroidJavaClass jc = new AndroidJavaClass(mainActivity);
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			javaInitSDK(gameKey, mode, isGooglePlayBuild, jo);
		}

		public static string getServiceMode()
		{
			// The "alpha" value is always overwritten by the plugin's reply before it is returned.
			string serviceMode = "alpha";
			
			serviceMode = javaGetServiceMode();
			
			return serviceMode;
		}
		
		public static void setServiceMode(int mode)
		{
			javaSetServiceMode(mode);
		}
		
		/// <summary>
		/// Asks the plugin for the signed-in user as JSON and copies known keys into a GPUser. It
		/// returns null for an empty reply; otherwise it returns a GPUser with fields set only for
		/// keys whose values are non-empty.
		/// </summary>
		public static GPUser getUser()
		{
			GPUser user = new GPUser();
			
			string userJson = string.Empty;
			
			userJson = javaGetUser();
			
			// The raw JSON is stored on the object before the empty check, but an empty reply
			// returns null and that object is discarded.
			user.stream = userJson;
			
			PushLog("[GPSDK] received getUser");
			if(userJson.Length <= 0)
			{
				return null;
			}
			
			// Keys are looked up by exact, case-sensitive name. A key whose value is null leaves
			// its local variable as an empty string.
			IDictionary dict = (IDictionary)Json.Deserialize(userJson);
			
			String uid = string.Empty;
			String platformUID = string.Empty;
			String provider = string.Empty;
			String gameID = string.Empty;
			String email = string.Empty;
			String name = string.Empty;
			String pictureURL = string.Empty;
			String gender = string.Empty;
			String market = string.Empty;
			String accessToken = string.Empty;
			String refreshToken = string.Empty;
			String locale = string.Empty;
			String pushToken = string.Empty;
			String gameToken = string.Empty;
			String isLinked = string.Empty;
			String facebookID = string.Empty;
			String googlePlusID = string.Empty;
			String googlePlayID = string.Empty;
			String facebookEmail = string.Empty;
			String googlePlusEmail = string.Empty;
			String googlePlayEmail = string.Empty;
			
			if(dict["id"] != null)
			{
				uid = dict["id"].ToString();
			}
			
			if(dict["platformUID"] != null)
			{
				platformUID = dict["platformUID"].ToString();
			}
			
			if(dict["provider"] != null)
			{
				provider = dict["provider"].ToString();
			}
			
			if(dict["gameID"] != null)
			{
				gameID = dict["gameID"].ToString();
			}
			
			if(dict["email"] != null)
			{
				email = dict["email"].ToString();
			}
			
			if(dict["name"] != null)
			{
				name = dict["name"].ToString();
			}
			
			if(dict["pictureURL"] != null)
			{
				pictureURL = dict["pictureURL"].ToString();
			}
			
			if(dict["gender"] != null)
			{
				gender = dict["gender"].ToString();
			}
			
			if(dict["market"] != null)
			{
				market = dict["market"].ToString();
			}
			
			if(dict["accessToken"] != null)
			{
				accessToken = dict["accessToken"].ToString();
			}
			
			if(dict["refreshToken"] != null)
			{
				refreshToken = dict["refreshToken"].ToString();
			}
			
			if(dict["locale"] != null)
			{
				locale = dict["locale"].ToString();
			}
			
			if(dict["pushToken"] != null)
			{
				pushToken = dict["pushToken"].ToString();
			}
			
			if(dict["gameToken"] != null)
			{
				gameToken = dict["gameToken"].ToString();
			}
			
			if(dict["isLinked"] != null)
			{
				// If the parser yields a boolean here, ToString gives "True" or "False", which the
				// isLinked test below lowers before comparing.
				isLinked = dict["isLinked"].ToString();
			}
			
			if(dict["facebookID"] != null)
			{
				facebookID = dict["facebookID"].ToString();
			}
			
			if(dict["googlePlusID"] != null)
			{
				googlePlusID = dict["googlePlusID"].ToString();
			}
			
			if(dict["googlePlayID"] != null)
			{
				googlePlayID = dict["googlePlayID"].ToString();
			}
			
			if(dict["facebookEmail"] != null)
			{
				facebookEmail = dict["facebookEmail"].ToString();
			}
			
			if(dict["googlePlusEmail"] != null)
			{
				googlePlusEmail = dict["googlePlusEmail"].ToString();
			}
			
			if(dict["googlePlayEmail"] != null)
			{
				googlePlayEmail = dict["googlePlayEmail"].ToString();
			}

			
			// Second pass: only non-empty strings overwrite GPUser fields, so any field whose key
			// is missing or empty keeps whatever value GPUser starts with. isLinked is handled
			// separately below.
			if(uid != null && uid.Length > 0)
			{
				user.uid = uid;
			}
			
			if(platformUID != null && platformUID.Length > 0)
			{
				user.platformUID = platformUID;
			}
			
			if(provider != null && provider.Length > 0)
			{
				user.provider = provider;
			}
			if(gameID != null && gameID.Length > 0)
			{
				user.gameID = gameID;
			}
			
			if(email != null && email.Length > 0)
			{
				user.email = email;
			}
			
			if(name != null && name.Length > 0)
			{
				user.name = name;
			}
			
			if(pictureURL != null && pictureURL.Length > 0)
			{
				user.pictureURL = pictureURL;
			}
			
			if(gender != null && gender.Length > 0)
			{
				user.gender = gender;
			}
			
			if(market != null && market.Length > 0)
			{
				user.market = market;
			}
			
			if(accessToken != null && accessToken.Length > 0)
			{
				user.accessToken = accessToken;
			}
			
			if(refreshToken != null && refreshToken.Length > 0)
			{
				user.refreshToken = refreshToken;
			}
			
			if(locale != null && locale.Length > 0)
			{
				user.locale = locale;
			}
			
			if(pushToken != null && pushToken.Length > 0)
			{
				user.pushToken = pushToken;
			}
			
			if(gameToken != null && gameToken.Length > 0)
			{
				user.gameToken = gameToken;
			}
			
			if(facebookID != null && facebookID.Length > 0)
			{
				user.facebookID = facebookID;
			}
			
			if(googlePlusID != null && googlePlusID.Length > 0)
			{
				user.googlePlusID = googlePlusID;
			}
			
			if(googlePlayID != null && googlePlayID.Length > 0)
			{
				user.googlePlayID = googlePlayID;
			}
			
			if(facebookEmail != null && facebookEmail.Length > 0)
			{
				user.facebookEmail = facebookEmail;
			}
			
			if(googlePlusEmail != null && googlePlusEmail.Length > 0)
			{
				user.googlePlusEmail = googlePlusEmail;
			}
			
			if(googlePlayEmail != null && googlePlayEmail.Length > 0)
			{
				user.googlePlayEmail = googlePlayEmail;
			}
			
			// Any non-empty value other than "false" (any case), including "0", sets isLinked to
			// true; a missing, empty or false value gives false.
			if(isLinked.Length > 0 && isLinked.ToLower() != "false")
			{
				user.isLinked = true;
			}
			else
			{
				user.isLinked = false;
			}
			
			PushLog("[GPSDK] user uid : " + user.uid);
			return user;
		}
		
		/// <summary>
		/// Returns the plugin's integer for the login request. The -1 is only a starting value and
		/// is always replaced by the native reply.
		/// </summary>
		public static int Login(int type)
		{
			int ret = -1;
			
			ret = javaLogin(type);
			
			return ret;
		}
		
		/// <summary>
		/// Logs the request, then returns the plugin's integer in the same way as Login.
		/// </summary>
		public static int LoginForLink(int type, bool checkLinked)
		{
			PushLog("[GPSDK] LoginForLink : " + type + " checkLinked : " + checkLinked);
			int ret = -1;
			
			ret = javaLoginForLink(type, checkLinked);
			
			return ret;
		}
		
		public static void ShowLoginPopup()
		{
			javaShowLoginPopup();
		}

		public static void RestoreLogin()
		{
			javaRestoreLogin();
		}
		
		/// <summary>
		/// fixedRotation is only written to the log; the plugin receives the current activity
		/// instead.
		/// </summary>
		public static void ShowLogoPopup(bool fixedRotation)
		{
			PushLog("[GPSDK] ShowLogoPopup : " + fixedRotation);
			AndroidJavaClass jc = new AndroidJavaClass(mainActivity);
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			javaShowLogoPopup(jo);
		}
		
		public static void Logout()
		{
			javaLogout();
		}
		
		public static void SendLocalPushNotification(int interval, string message)
		{
			PushLog("[GPSDK] SendLocalPushNotification - interval : " + interval + " message : " + message);
			javaSendLocalPushNotification(interval, message);
		}
		
		/// <summary>
		/// Calls the three-argument javaSendLocalPushNotification overload, which sends the sound
		/// name to the same Java method name as the two-argument form.
		/// </summary>
		public static void SendLocalPushNotificationEx(int interval, string message, string soundName)
		{
			PushLog("[GPSDK] SendLocalPushNotificationEx - interval : " + interval + " message : " + message + " soundName : " + soundName);
			javaSendLocalPushNotification(interval, message, soundName);
		}
		
		/// <summary>
		/// Sends isGooglePlayBuild with the product ID, so the flag follows the value InitSDK
		/// stored, or false if it has not run.
		/// </summary>
		public static void PurchaseItem(string productID)
		{
			javaPurchaseItem(productID, isGooglePlayBuild);
		}
		
		/// <summary>
		/// Only logs the requested orientation; nothing is sent to the plugin.
		/// </summary>
		public static void SetScreenOrientation(int orientation)
		{
			PushLog("[GPSDK] SetScreenOrientation - orientation : " + orientation);
		}
		
		public static void ShowLogViewer()
		{
			PushLog("[GPSDK] ShowLogViewer");
			javaShowLogViewer();
		}

		public static void showAccountInfoPopup()
		{
			javaShowAccountInfo();
		}
		
		public static void ClearAllCaches()
		{
			PushLog("[GPSDK] ClearAllCaches");
			javaClearAllCaches();
		}

		public static void ShowAlertDialog(string message)
		{
			javaShowAlert(message);
		}
		
		public static void ShowToastMessage(string message)
		{
			javaShowToastMessage(message);
		}
		
		public static void ShowAlertLinkConfirm()
		{
			PushLog("[GPSDK] ShowAlertLinkConfirm");
			javaShowAlertLinkConfirm();
		}
		
		public static void GetAccountLinkStatus()
		{
			javaGetAccountLinkStatus();
		}
		
		public static void ShowAlertAccountInfo(string message)
		{
			PushLog("[GPSDK] ShowAlertAccountInfo : "+ message);
			javaShowAlertAccountInfo(message);
		}
		
		public static void ShowBanner(int type)
		{
			javaShowBanner(type);
		}
		
		public static void ShowBannerTestPopup()
		{
			PushLog("[GPSDK] ShowBannerTestPopup");
			javaShowBannerTestPopup();
		}

		/// <summary>
		/// All PushLog text, including calls from GPSDKAndroidSettings, goes to the plugin's
		/// javaPushLog rather than to the Unity console.
		/// </summary>
		public static void PushLog(string log)
		{
			javaPushLog(log);
		}
		
		#region jni from GPSDK.jar
		
		/// <summary>
		/// Sends, in this order: game key, mode (-1, 0 or 1 from InitSDK), the Google Play flag,
		/// and the activity.
		/// </summary>
		public static void javaInitSDK(string gameKey, int serviceMode, bool isGoogleStore, AndroidJavaObject obj)
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaInitSDK", new object[]{gameKey, serviceMode, isGoogleStore, obj});
		}
		
		public static void javaInitPush(string appId, string apiKey, AndroidJavaObject obj)
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaInitPush", new object[]{appId, apiKey, obj});
		}
		
		/// <summary>
		/// Passing null selects the no-argument CallStatic in javaCallStaticRet.
		/// </summary>
		public static string javaGetServiceMode()
		{
			return javaCallStaticRet("com.gpsdk.JavaPlugin", "javaGetServiceMode", null);
		}
		
		public static void javaSetServiceMode(int mode)
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaSetServiceMode", new object[]{mode});
		}
		
		public static int javaLogin(int type)
		{
			return javaCallStaticRetInt("com.gpsdk.JavaPlugin", "javaLogin", new object[]{type});
		}
		
		public static int javaLoginForLink(int type, bool checkLinked)
		{
			return javaCallStaticRetInt("com.gpsdk.JavaPlugin", "javaLoginForLink", new object[]{type, checkLinked});
		}
		
		public static void javaShowLoginPopup()
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaShowLoginPopup", null);
		}

		public static void javaRestoreLogin()
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaRestoreLogin", null);
		}
		
		public static void javaShowLogoPopup(AndroidJavaObject obj)
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaShowLogoPopup", new object[]{obj});
		}
		
		public static void javaLogout()
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaLogout", null);
		}
		
		public static void javaShowLogViewer()
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaShowLogViewer", null);
		}

		public static void javaShowAccountInfo()
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaShowAccountInfo", null);
		}
		
		public static void javaClearAllCaches()
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaClearAllCaches", null);
		}
		
		public static string javaGetUser()
		{
			return javaCallStaticRet("com.gpsdk.JavaPlugin", "javaGetUser", null);
		}
		
		public static void javaShowAlert(string message)
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaShowAlert", new object[]{message});
		}
		
		public static void javaShowToastMessage(string message)
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaShowToastMessage", new object[]{message});
		}
		
		public static void javaSendLocalPushNotification(int interval, string message)
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaSendLocalPushNotification", new object[]{interval, message});
		}
		
		/// <summary>
		/// Same Java method name as the overload above, with the sound name added as a third
		/// argument.
		/// </summary>
		public static void javaSendLocalPushNotification(int interval, string message, string soundName)
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaSendLocalPushNotification", new object[]{interval, message, soundName});
		}
		
		public static void javaPurchaseItem(string productID, bool isGooglePlay)
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaPurchaseItem", new object[]{productID, isGooglePlay});
		}
		
		public static void javaShowAlertLinkConfirm()
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaShowAlertLinkConfirm", null);
		}
		
		public static void javaGetAccountLinkStatus()
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaGetAccountLinkStatus", null);
		}
		
		public static void javaShowAlertAccountInfo(string message)
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaShowAlertAccountInfo", new object[]{message});
		}
		
		public static void javaShowBanner(int type)
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaShowBanner", new object[]{type});
		}
		
		public static void javaShowBannerTestPopup()
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaShowBannerTestPopup", null);
		}
		
		public static void javaPushLog(string log)
		{
			javaCallStatic("com.gpsdk.JavaPlugin", "javaPushLog", new object[]{log});
		}
		#endregion jni from GPSDK.jar
	}
}
