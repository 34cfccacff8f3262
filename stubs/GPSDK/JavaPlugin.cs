// Stand-in for the device sign-in SDK's Java plugin (com.gpsdk.JavaPlugin), which GPSDK.cs reaches
// through AndroidJavaClass; written from what src/ calls, not the real SDK. It signs in one guest
// user whose ids come from the environment (GPSDK_GUEST_ID, GPSDK_GUEST_PLATFORM_UID, with
// defaults), answers purchases through the billing stand-in, and calls back into the game by
// sending messages to the GameObject named "GPListener", as the SDK does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace com.gpsdk
{
    public static class JavaPlugin
    {
        /// <summary>
        /// The GameObject holding the game's GPListener, which receives every callback.
        /// </summary>
        public const string ListenerObject = "GPListener";

        // Platform types and codes as the game passes and reads them.
        const int TypeNone = -1;
        const int TypeGuest = 1000;
        const int TypeAuto = 10000;
        const string CodeFail = "-1";

        static string gameKey = string.Empty;
        static bool isGoogleStore = true;

        /// <summary>
        /// The signed-in user's JSON; empty when nobody is signed in.
        /// </summary>
        static string session = string.Empty;
        /// <summary>
        /// Set by a logout: auto login then waits for the player to choose a channel.
        /// </summary>
        static bool loggedOut;

        static readonly List<string> logs = new List<string>();
        const int MaxLogs = 1000;

        public static void javaInitSDK(string gameKey, int serviceMode, bool isGoogleStore, object activity)
        {
            JavaPlugin.gameKey = gameKey ?? string.Empty;
            JavaPlugin.isGoogleStore = isGoogleStore;
            javaPushLog("[JavaPlugin] init - serviceMode : " + serviceMode + " googleStore : " + isGoogleStore);
        }

        /// <summary>
        /// Signs in the guest for the guest channel, and for auto login unless the player logged
        /// out; returns the channel signed in, or -1. Other channels have no account here and fail.
        /// </summary>
        public static int javaLogin(int type)
        {
            if (type == TypeAuto)
            {
                if (loggedOut)
                    return TypeNone;
                type = TypeGuest;
            }

            if (type != TypeGuest)
            {
                Send("didFailedLogin", CodeFail);
                return TypeNone;
            }

            session = GuestJson();
            loggedOut = false;
            Send("didFinishedLogin", null);
            return type;
        }

        /// <summary>
        /// Linking the guest to another channel needs an account of that channel, which this
        /// device has not.
        /// </summary>
        public static int javaLoginForLink(int type, bool checkLinked)
        {
            Send("didFailedLogin", CodeFail);
            return TypeNone;
        }

        /// <summary>
        /// A link attempt here never replaces the signed-in user, so the session stands as it was.
        /// </summary>
        public static void javaRestoreLogin()
        {
            javaPushLog("[JavaPlugin] restore login - signed in : " + (session.Length > 0));
        }

        public static void javaLogout()
        {
            if (session.Length == 0)
            {
                Send("didFailedLogout", null);
                return;
            }
            session = string.Empty;
            loggedOut = true;
            Send("didFinishedLogout", null);
        }

        public static string javaGetUser()
        {
            return session;
        }

        public static void javaGetAccountLinkStatus()
        {
            Send("didFinishedGetAccountLinkStatus", null);
        }

        /// <summary>
        /// Buys through the store; the billing state sent back is the store's answer code.
        /// </summary>
        public static void javaPurchaseItem(string productID, bool isGooglePlay)
        {
            Garlania.IAP.IAP.Purchase(productID, (result, receipt) => Send("didFinishedBilling", result.code.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The SDK's own channel popup: this device has no account of another channel, so the
        /// player can only close it, and nothing is called back.
        /// </summary>
        public static void javaShowLoginPopup()
        {
            Console.WriteLine("[GPSDK login popup] no other channel on this device");
        }

        public static void javaShowAccountInfo()
        {
            Console.WriteLine("[GPSDK account] " + (session.Length > 0 ? session : "not signed in"));
        }

        public static void javaShowAlert(string message)
        {
            Console.WriteLine("[GPSDK alert] " + message);
        }

        public static void javaShowLogViewer()
        {
            foreach (string log in logs)
                Console.WriteLine(log);
        }

        public static void javaPushLog(string log)
        {
            if (logs.Count >= MaxLogs)
                logs.RemoveAt(0);
            logs.Add(log);
        }

        static void Send(string method, string arg)
        {
            GameObject listener = GameObject.Find(ListenerObject);
            if (listener == null)
            {
                javaPushLog("[JavaPlugin] no " + ListenerObject + " object for " + method);
                return;
            }
            if (arg == null)
                listener.SendMessage(method);
            else
                listener.SendMessage(method, arg);
        }

        static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        /// <summary>
        /// The guest user as getUser's JSON, with a fresh game token for this sign-in.
        /// </summary>
        static string GuestJson()
        {
            string id = Setting("GPSDK_GUEST_ID", "1000001");
            var user = new Dictionary<string, string>
            {
                { "id", id },
                { "platformUID", Setting("GPSDK_GUEST_PLATFORM_UID", "guest_" + id) },
                { "provider", "guest" },
                { "gameID", gameKey },
                { "name", "Guest" },
                { "market", isGoogleStore ? "google" : "onestore" },
                { "locale", CultureInfo.CurrentCulture.Name },
                { "gameToken", Guid.NewGuid().ToString("N") },
            };
            return JsonSerializer.Serialize(user);
        }
    }
}
