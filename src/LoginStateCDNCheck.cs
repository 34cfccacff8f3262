/*
 * Loads the config JSON files, four downloaded one after another in patch mode or three read from
 * Resources otherwise. The parsed results sit in static properties that other code reads, such as
 * the market URL and maintenance text LoginSceneProtocol shows. ConfigrationSetting then checks
 * the build against the market's forced update version and passes the server address to
 * NetworkManager. The sequence moves to Authentication when all of this succeeds and to Error when
 * a patch-mode download or the market or server config is missing. A required update stops the
 * sequence at the update box.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System;
using System.Text;

// end using
using Garlania.Service.Patch;
using Lorrotix.Platform;
using Manage;

/// <summary>
/// 로그인 상태인 Server Patch 단계.
/// </summary>
public class LoginStateCDNCheck : LoginState
{
    /// <summary>
    /// Used only in patch mode: set true before the downloads, and any failed download sets it
    /// false.
    /// </summary>
    private bool loadComplete;
    private static ConfigData s_configData { get; set; }
    public static WhiteListJson whiteList { get; private set; }
    public static MarketConfigJson.MarketConfig marketConfig { get; private set; }
    public static ServerConfigJson.ServerConfig serverConfig { get; private set; }
    public static AppConfigJson appConfig { get; private set; }

    // 생성자
    public LoginStateCDNCheck(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager)
    {
    }

    public override void Enter()
    {
        base.Enter();
        GPSDK.InitSDK();
        sceneUI.UpdateStateMsg(Utility.GetString(999022));

        // The static ConfigData outlives this instance, so it is created only on the first entry
        // and reused afterwards.
        if (s_configData == null)
        {
            s_configData = new ConfigData();
        }

        if (Config.isPatchMode)
        {
            // Set before the coroutine starts, because AsyncLoadJson can only clear it.
            loadComplete = true;
            sceneMgr.StartCoroutine(AsyncLoadConfig());
        }
        else
        {
            LoadMarketConfig();
            LoadServerConfig();
            LoadAppConfig();
            ConfigrationSetting();
            ChangeState(LoginSceneSeq.Authentication);
        }
    }

    IEnumerator AsyncLoadConfig()
    {
        URL.SetRootURL("https://cdn.example/fullcount");

        // Each yield runs one download to completion before the next starts; a failed one does not
        // stop the later ones, it only clears loadComplete.
        yield return AsyncLoadJson(E_CONFIG_JSON.WhiteListJson, URL.whiteListURL);
        yield return AsyncLoadJson(E_CONFIG_JSON.MarketConfigJson, URL.marketConfigURL);
        yield return AsyncLoadJson(E_CONFIG_JSON.ServerConfigJson, URL.serverConfigURL);
        yield return AsyncLoadJson(E_CONFIG_JSON.AppConfigJson, URL.appConfigURL);

        // A missing config sends the sequence to Error; a required update ends it here with no
        // state change, so the update box is the only way out.
        if (ConfigrationSetting() == false)
        {
            if (marketConfig == null || serverConfig == null)
            {
                ChangeState(LoginSceneSeq.Error, true);
            }
            yield break;
        }

        // Reached only when market and server configs are set; if only the app config download
        // failed, ConfigrationSetting still passes but loadComplete is false, so the state goes to
        // Error.
        if (loadComplete)
        {
            ChangeState(LoginSceneSeq.Authentication);
        }
        else
        {
            ChangeState(LoginSceneSeq.Error, true);
        }
    }

    IEnumerator AsyncLoadJson(E_CONFIG_JSON type, string url)
    {
        // A random eight-digit number is added as a query string so each request URL differs and a
        // cached copy of the file is not returned.
        using (WWW wwwJson = new WWW(string.Format("{0}?{1}", url, UnityEngine.Random.Range(10000000, 99999999))))
        {
            GPSDK.PushLog("[PATCH] json URL : " + wwwJson.url);
            yield return wwwJson;

            // On error the file is not parsed, so the matching static property keeps whatever
            // value it held before.
            if (wwwJson.error != null)
            {
                GPSDK.PushLog("[CDN] Error : " + wwwJson.error);
                wwwJson.Dispose();
                loadComplete = false;
                yield break;
            }

            string json = "";
            // The downloaded bytes are decoded as UTF-8 text before being handed to the typed
            // parsers.
            using (MemoryStream ms = new MemoryStream(wwwJson.bytes))
            {
                using (StreamReader handler = new StreamReader(ms, Encoding.UTF8))
                {
                    json = handler.ReadToEnd();
                    handler.Dispose();
                    handler.Close();
                }
                ms.Dispose();
                ms.Close();
            }

            switch (type)
            {
                case E_CONFIG_JSON.WhiteListJson:
                    s_configData.SetJson<WhiteListJson>(type, json);
                    whiteList = s_configData.GetConfigJson<WhiteListJson>(E_CONFIG_JSON.WhiteListJson);
                    break;
                case E_CONFIG_JSON.MarketConfigJson:
                    s_configData.SetJson<MarketConfigJson>(type, json);
                    MarketConfigJson marketConfigJson = s_configData.GetConfigJson<MarketConfigJson>(type);
                    // Only the entry for this build's market is kept.
                    marketConfig = marketConfigJson.GetMarketConfig(BuildConfig.buildMarket);
                    break;
                case E_CONFIG_JSON.ServerConfigJson:
                    s_configData.SetJson<ServerConfigJson>(type, json);
                    ServerConfigJson serverConfigJson = s_configData.GetConfigJson<ServerConfigJson>(type);
                    // The entry named by the file's own selected_config field is the one kept.
                    serverConfig = serverConfigJson.GetConfig(serverConfigJson.selected_config);
                    break;
                case E_CONFIG_JSON.AppConfigJson:
                    s_configData.SetJson<AppConfigJson>(type, json);
                    appConfig = s_configData.GetConfigJson<AppConfigJson>(type);
                    break;
            }
            wwwJson.Dispose();
        }
    }

    private void LoadMarketConfig()
    {
        // In local mode a missing asset, or no entry for this build's market, sends the sequence
        // to Error.
        TextAsset textAsset = (TextAsset)Resources.Load("market_config", typeof(TextAsset));
        if (textAsset == null)
        {
            GPSDK.PushLog("[LOCAL RESOURCE] Error : Failed to market_config.json");
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }

        s_configData.SetJson<MarketConfigJson>(E_CONFIG_JSON.MarketConfigJson, textAsset.text);
        marketConfig = s_configData.GetConfigJson<MarketConfigJson>(E_CONFIG_JSON.MarketConfigJson).GetMarketConfig(BuildConfig.buildMarket);
        
        if (marketConfig == null)
        {
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }
    }

    private void LoadServerConfig()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("server_config", typeof(TextAsset));
        if (textAsset == null)
        {
            GPSDK.PushLog("[LOCAL RESOURCE] Error : Failed to server_config.json");
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }
        
        s_configData.SetJson<ServerConfigJson>(E_CONFIG_JSON.ServerConfigJson, textAsset.text);
        ServerConfigJson configJson = s_configData.GetConfigJson<ServerConfigJson>(E_CONFIG_JSON.ServerConfigJson);
        if (configJson == null)
        {
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }
        
        // A null from GetConfig is not checked here; ConfigrationSetting returns false for it
        // later.
        serverConfig = configJson.GetConfig(configJson.selected_config);
    }

    private void LoadAppConfig()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("app_config", typeof(TextAsset));
        if (textAsset == null)
        {
            GPSDK.PushLog("[LOCAL RESOURCE] Error : Failed to app_config.json");
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }

        s_configData.SetJson<AppConfigJson>(E_CONFIG_JSON.AppConfigJson, textAsset.text);
        appConfig = s_configData.GetConfigJson<AppConfigJson>(E_CONFIG_JSON.AppConfigJson);

        if (appConfig == null)
        {
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }
    }

    private bool ConfigrationSetting()
    {
        // Both the patch and the local path rely on this check, and nothing is applied to the
        // network when either config is missing.
        if (marketConfig == null || serverConfig == null)
        {
            return false;
        }

        // An empty mustUpdate means this market has no forced update.
        if (!string.IsNullOrEmpty(marketConfig.mustUpdate))
        {
            // The versions are compared part by part as integers, e.g. "1.10.0" is newer than "1.9.0".
            // 패치가 필요
            if (CompareVersion(BuildConfig.VersionName, marketConfig.mustUpdate) <= 0)
            {
                // A build equal to or older than mustUpdate is blocked: build 1.2.0 against
                // mustUpdate 1.2.0 compares as 0 and shows the box, while 1.2.1 gives 1 and
                // passes.
                sceneUI.UpdateStateMsg(marketConfig.mustUpdateMessage);
                MessageBoxUI.Open(MsgType.Ok, AppMaster.OnUpdateVersion, NotiType.Alert, null, marketConfig.mustUpdateMessage, null, null);
                return false;
            }
        }

        Debug.LogWarningFormat("[Configration] IP : {0}, PORT : {1}", serverConfig.serverAddress, serverConfig.serverPort);
        // ushort.Parse throws unless the port text is a number from 0 to 65535.
        Singleton<NetworkManager>.Inst.UpdateAddress(SERVER_TYPE.GSERVER, serverConfig.serverAddress, ushort.Parse(serverConfig.serverPort));
        return true;
    }

    private static int CompareVersion(string a, string b)
    {
        string[] pa = a.Split('.');
        string[] pb = b.Split('.');
        // The loop covers the longer list and counts missing parts as 0, so "1.2" equals "1.2.0";
        // a part that is not an integer makes Int32.Parse throw.
        for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
        {
            int x = i < pa.Length ? Int32.Parse(pa[i]) : 0;
            int y = i < pb.Length ? Int32.Parse(pb[i]) : 0;
            if (x != y)
            {
                return x.CompareTo(y);
            }
        }
        return 0;
    }
}
