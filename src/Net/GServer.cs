namespace Net
{
    /// <summary>
    /// The login state that the game server's load packets build up: the login completes once
    /// GProtocol.loadCompleteCount load packets have each added 1.
    /// </summary>
    public static class GServer
    {
        public static bool isLogin { get { return GProtocol.isLogin; } }
        public static int loadDataCount { get { return GProtocol.loadDataCount; } }

        public static void OnLogin(bool login) { GProtocol.OnLogin(login); }
        public static void OnLoadDataCount(int count) { GProtocol.OnLoadDataCount(count); }
        public static int OnAddLoadDataCount(int count) { return GProtocol.OnLoadDataCount(loadDataCount + count); }
    }

    public static partial class GProtocol
    {
        internal static void OnLogin(bool login) { isLogin = login; }
        internal static int OnLoadDataCount(int count) { return loadDataCount = count; }
    }
}
