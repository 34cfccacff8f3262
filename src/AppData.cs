/// <summary>
/// The game's data: the tables loaded at login, and the play settings each mode keeps between
/// runs.
/// </summary>
public static class AppData
{
    public static bool isValid { get { return AppTables.isValid; } }

    public static bool Initialize()
    {
        return AppTables.Initialize();
    }

    public static void Destroy()
    {
        AppTables.Destroy();
    }

    /// <summary>
    /// Restores the play settings that the season, versus and turn versus modes saved.
    /// </summary>
    public static void RegLoad()
    {
        Singleton<SeasonManager>.Inst.RegLoad();
        Singleton<VersusManager>.Inst.RegLoad();
        Singleton<TurnVersusManager>.Inst.RegLoad();
    }

    /// <summary>
    /// Called every frame by g_AppManager; the data kept here has nothing timed to advance.
    /// </summary>
    public static void Update()
    {
    }
}
