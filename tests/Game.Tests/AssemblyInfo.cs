// The game runs on one thread (the engine loop and its singletons): its tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    static class TestRun
    {
        // Each run keeps its saved data (PlayerPrefs) in a folder of its own, as a fresh install
        // would, so what an earlier run or a player left behind plays no part.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void FreshDataFolder()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N"));
            System.Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", path);
        }
    }
}
