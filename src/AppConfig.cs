using UnityEngine;

/// <summary>
/// The app's settings, applied once before anything else runs (LogoScene's Awake, or a scene
/// started on its own such as GamePlayScene).
/// </summary>
public static class AppConfig
{
    /// <summary>
    /// The market whose goods prices apply: the market this build is made for.
    /// </summary>
    public static int goodsMarket { get { return BuildConfig.buildMarket; } }

    /// <summary>
    /// Puts Config in the state this build runs in: the project type app_config names, data under
    /// the app's own folder, and the settings files read from the bundled Resources (no CDN patch).
    /// </summary>
    public static void Setting()
    {
        TextAsset appConfig = (TextAsset)Resources.Load("app_config", typeof(TextAsset));
        string project = LitJson.JsonMapper.ToObject<Garlania.Service.Patch.AppConfigJson>(appConfig.text).project;
        Config.OnProjectType((Config.ProjectType)System.Enum.Parse(typeof(Config.ProjectType), project));
        Config.OnDataPath(Application.persistentDataPath);
        Config.OnSecurity(false);
        Config.OnPatchMode(false);
    }
}

/// <summary>
/// What the build was made with: its version, the market it is sold in.
/// </summary>
public static class BuildConfig
{
    public static string VersionName { get { return "1.0.0"; } }

    public static int buildMarket { get { return Service.APP_MARKET_INFO.APP_MARKET_GOOGLE; } }

    /// <summary>
    /// The language of the device, from which the game's language is chosen on first run.
    /// </summary>
    public static SystemLanguage FindLanagage()
    {
        return Application.systemLanguage;
    }
}

/// <summary>
/// The platform service's constants.
/// </summary>
public static class Service
{
    public static class APP_MARKET_INFO
    {
        public const int APP_MARKET_GOOGLE = 1;
        public const int APP_MARKET_ONESTORE = 2;
    }
}
