using System.Collections.Generic;
using LitJson;

namespace Garlania.Service.Patch
{
    /// <summary>
    /// The settings files read at login (white list, market, server and app config), parsed from
    /// their JSON and kept by kind.
    /// </summary>
    public class ConfigData
    {
        Dictionary<E_CONFIG_JSON, object> configs = new Dictionary<E_CONFIG_JSON, object>();

        /// <summary>
        /// Parses json as T and keeps it for the kind; a file that does not parse leaves the kind
        /// empty.
        /// </summary>
        public void SetJson<T>(E_CONFIG_JSON type, string json) where T : class
        {
            configs.Remove(type);
            if (string.IsNullOrEmpty(json))
                return;

            try
            {
                configs[type] = JsonMapper.ToObject<T>(json);
            }
            catch (JsonException e)
            {
                UnityEngine.Debug.LogErrorFormat("[CONFIG] {0} parse failed : {1}", type, e.Message);
            }
        }

        public T GetConfigJson<T>(E_CONFIG_JSON type) where T : class
        {
            object config;
            return configs.TryGetValue(type, out config) ? config as T : null;
        }
    }

    /// <summary>
    /// white_list: the accounts let in while the servers are closed for maintenance.
    /// </summary>
    public class WhiteListJson
    {
    }

    /// <summary>
    /// market_config: per market, the store page and the oldest version that must update.
    /// </summary>
    public class MarketConfigJson
    {
        public class MarketConfig
        {
            public int market;
            public string url;
            /// Versions up to this one must update before logging in; empty when none must.
            public string mustUpdate;
            public string mustUpdateMessage;
        }

        public List<MarketConfig> markets = new List<MarketConfig>();

        public MarketConfig GetMarketConfig(int market)
        {
            return markets.Find(m => m.market == market);
        }
    }

    /// <summary>
    /// server_config: named server settings, and the name of the one in use.
    /// </summary>
    public class ServerConfigJson
    {
        public class ServerConfig
        {
            public string name;
            public string serverAddress;
            public string serverPort;
            public string patchRootURL;
            public string maintenanceMessage;
        }

        public string selected_config;
        public List<ServerConfig> configs = new List<ServerConfig>();

        public ServerConfig GetConfig(string name)
        {
            return configs.Find(c => c.name == name);
        }
    }

    /// <summary>
    /// app_config: which of the game's contents are open.
    /// </summary>
    public class AppConfigJson
    {
        // the project type the build is made for (Config.ProjectType: MLB, KBO ...)
        public string project;
        public bool club;

        // the platform service's web pages (ServiceModule); empty when the service has none
        public string noticeURL;
        public string eventURL;
        public string communityURL;
        public string couponURL;
        public string privacyURL;
        public string offerwallURL;
    }
}
