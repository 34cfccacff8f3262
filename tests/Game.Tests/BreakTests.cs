extern alias server;

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    public class BreakTests
    {
        /// <summary>
        /// A login answered 13 (maintenance), as the login scene runs it against the stand-in at
        /// the configured port: the message box shows the config's maintenance text, BreakScene
        /// loads, and the box's OK quits the app.
        /// </summary>
        [Fact]
        public void MaintenanceLoginShowsTheNoticeAndOkQuits()
        {
            string dataDir = Path.Combine(Path.GetTempPath(), "maintenance-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            File.WriteAllText(Path.Combine(dataDir, "A_GAMEACCOUNT_LOGIN"), "byte 13\n");
            JsonElement config = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "server_config.json"))).RootElement;
            // First throws if no entry's name matches selected_config.
            JsonElement local = config.GetProperty("configs").EnumerateArray().First(c => c.GetProperty("name").GetString() == config.GetProperty("selected_config").GetString());
            var log = new ServerLog();
            using (StandInServer stand = new StandInServer(config.GetProperty("packet_key").GetString(), dataDir) { log = log })
            {
                stand.Listen(ServerKind.Game, int.Parse(local.GetProperty("serverPort").GetString()));
                try
                {
                    SceneManager.LoadScene("LogoScene");
                    Run(() => EngineLoop.sceneName == "BreakScene");

                    Transform box = EngineLoop.FindPath("MainUI/MessageBox(Clone)", true);
                    Assert.True(box.gameObject.activeInHierarchy);
                    Assert.Equal(local.GetProperty("maintenanceMessage").GetString(), box.Find("BoxArea/Message").GetComponent<UILabel>().text);
                    box.SendMessage("OnOk");
                    Assert.True(EngineLoop.quitRequested);
                }
                finally
                {
                    // NetworkManager is a singleton that later tests share, so the connection is
                    // closed even when an assertion throws.
                    Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
                }
            }
            Directory.Delete(dataDir, true);
            Assert.Contains("<- R_GAMEACCOUNT_LOGIN", log.ToString());
        }

        // Frames with the network pumped, as AppNetwork's object pumps it, until done.
        static void Run(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Waits up to 10 s in 5 ms steps, pumping the network before each frame. done is
            // checked once more after the loop, so a condition met on the last pass still passes.
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                Singleton<NetworkManager>.Inst.Update();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(5);
            }
            Assert.True(done(), "timed out");
        }
    }
}
