/// <summary>
/// The addresses of the settings files and patch files on the CDN, under one root.
/// </summary>
public static class URL
{
    public static string rootURL { get; private set; }

    public static void SetRootURL(string root)
    {
        rootURL = root.TrimEnd('/');
    }

    public static string whiteListURL { get { return rootURL + "/white_list.json"; } }
    public static string marketConfigURL { get { return rootURL + "/market_config.json"; } }
    public static string serverConfigURL { get { return rootURL + "/server_config.json"; } }
    public static string appConfigURL { get { return rootURL + "/app_config.json"; } }

    /// <summary>
    /// The patch files sit under the server config's patch root when it names one, else under the
    /// CDN root.
    /// </summary>
    public static string resourcesDirURL
    {
        get
        {
            string root = (null != LoginStateCDNCheck.serverConfig && !string.IsNullOrEmpty(LoginStateCDNCheck.serverConfig.patchRootURL))
                ? LoginStateCDNCheck.serverConfig.patchRootURL.TrimEnd('/') : rootURL;
            return root + "/resources";
        }
    }
    public static string resourcesJsonURL { get { return resourcesDirURL + "/resources.json"; } }
}
