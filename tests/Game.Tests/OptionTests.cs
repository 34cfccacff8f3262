extern alias server;

using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    public class OptionTests
    {
        /// <summary>
        /// Ends in a slash so that child paths can be appended; the screen's own path trims it off.
        /// </summary>
        const string Root = "MainUI/OptionSceneUI(Clone)/";

        /// <summary>
        /// The option screen's environment tab opens through its tab handler and keeps a picked
        /// graphics quality and frame rate in PlayerPrefs: each row's toggles are one group, so
        /// the one picked turns the row's others off (Medium picked while Low is on saves Medium);
        /// the night push toggle of the common tab is kept and sent to the server.
        /// </summary>
        [Fact]
        public void EnvironmentTabAndPushOptionAreKept()
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            GameSetting.GrapicQuality quality = GameSetting.gQuality;
            int framerate = GameSetting.framerate;
            bool night = GameSetting.IsPushNight;
            var log = new ServerLog();
            using (StandInServer stand = new StandInServer(app.packetKey, null) { log = log })
            {
                try
                {
                    AppData.Initialize();
                    net.Initialize(app);
                    // Port 0 lets the system pick a free port. Listen returns that port, and the
                    // client is pointed there.
                    net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                    bool? connected = null;
                    net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                    // Waits for the connect callback to report at all, whether the connection
                    // succeeded or not.
                    Run(net, () => connected != null);

                    SceneManager.LoadScene("OptionScene");
                    Run(net, () => EngineLoop.FindPath(Root + "common(Clone)", true) != null);

                    // The night toggle is flipped from its current value, so the change can be
                    // seen whatever the starting setting.
                    EngineLoop.FindPath(Root + "common(Clone)/Toggle_NightNotify", true).GetComponent<UIToggle>().value = !night;
                    EngineLoop.FindPath(Root + "common(Clone)", true).SendMessage("OnPushNightNotice");
                    Run(net, () => log.ToString().Contains("<- N_UPDATE_USER_PUSH_OPTION"));

                    EngineLoop.FindPath(Root.TrimEnd('/'), true).SendMessage("OnChangeEnvironmentTab");
                    // One frame lets the tab switch take effect before the environment instance is
                    // looked up.
                    EngineLoop.RunFrame();
                    Transform env = EngineLoop.FindPath(Root + "Environment(Clone)", true);
                    Assert.True(env.gameObject.activeSelf);
                    // Two toggles of each row are picked in turn, and the asserts below show that
                    // the later pick wins and turns the earlier one off. Index 1 of the graphics
                    // row saves Middle, and index 0 of the frame row saves 60.
                    foreach (string picked in new[] { "Toggle_Graphic[2]", "Toggle_Graphic[1]" })
                    {
                        env.Find(picked).SendMessage("OnClick");
                        env.SendMessage("OnGraphicQuality");
                    }
                    foreach (string picked in new[] { "Toggle_Frame[2]", "Toggle_Frame[0]" })
                    {
                        env.Find(picked).SendMessage("OnClick");
                        env.SendMessage("OnFrame");
                    }

                    Assert.False(env.Find("Toggle_Graphic[2]").GetComponent<UIToggle>().value);
                    Assert.Equal(GameSetting.GrapicQuality.Middle, GameSetting.gQuality);
                    Assert.Equal((int)GameSetting.GrapicQuality.Middle, PlayerPrefs.GetInt("GrapicQuility"));
                    Assert.Equal(60, PlayerPrefs.GetInt("FrameRate"));
                    Assert.Equal(!night ? 1 : 0, PlayerPrefs.GetInt("PushNight"));
                    Assert.Equal(!night, GameSetting.IsPushNight);
                }
                finally
                {
                    GameSetting.UpdateSetting(SettingType.GrapicQuility, (int)quality);
                    GameSetting.UpdateSetting(SettingType.FrameRate, framerate);
                    GameSetting.UpdateSetting(SettingType.PushNight, night);
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    AppData.Destroy();
                }
            }
        }

        // Frames with the network pumped, as AppNetwork's object pumps it, until done.
        static void Run(NetworkManager net, Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Waits up to 5 s in 10 ms steps. done is tested once more after the loop, so the
            // condition decides the result rather than the clock.
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                net.Update();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done(), "timed out");
        }
    }
}
