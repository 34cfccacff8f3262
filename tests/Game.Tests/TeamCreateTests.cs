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
    public class TeamCreateTests
    {
        const string Root = "MainUI/TeamCreateSceneUI(Clone)/";

        /// <summary>
        /// A new team made as a user makes it, through TeamCreateScene's own screens and their
        /// handlers (team, name, the pitcher's and the batter's cards tapped, nation, confirm): the
        /// stand-in server makes the team and the game goes on to the main menu.
        /// </summary>
        [Fact]
        public void TeamMadeThroughItsScreensGoesOnToTheMainMenu()
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            var log = new ServerLog();
            using (StandInServer stand = new StandInServer(app.packetKey, null) { log = log })
            {
                try
                {
                    AppConfig.Setting();
                    AppData.Initialize();
                    Singleton<ClubManager>.Inst.Initialize();
                    net.Initialize(app);
                    net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                    Net.GServer.OnLogin(false);
                    bool? connected = null;
                    net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                    Run(net, () => connected != null);

                    SceneManager.LoadScene("TeamCreateScene");
                    Run(net, () => EngineLoop.FindPath(Root + "TeamSelectSceneUI_KBO(Clone)", true) != null);
                    Send("TeamSelectSceneUI_KBO(Clone)", "OnKoreanLeague");
                    // the second team of the list: its first click centres it, the second picks it
                    Transform grid = EngineLoop.FindPath(Root + "TeamSelectSceneUI_KBO(Clone)/grid", true);
                    Assert.Equal(2, grid.childCount);
                    grid.GetChild(1).gameObject.SendMessage("OnClick");
                    grid.GetChild(1).gameObject.SendMessage("OnClick");
                    // the tutorial is offered first; this user goes on to name the team
                    EngineLoop.FindPath("MainUI/MessageBox(Clone)", true).SendMessage("OnCancel");

                    EngineLoop.FindPath(Root + "TeamNameSelectSceneUI(Clone)/input", true).GetComponent<UIInput>().value = "Comets";
                    Send("TeamNameSelectSceneUI(Clone)", "OnNext");
                    Run(net, () => EngineLoop.FindPath(Root + "PlayerSelectSceneUI(Clone)", true) != null);
                    Assert.NotEqual("900029", EngineLoop.FindPath(Root + "PlayerSelectSceneUI(Clone)/pitcherCardList[0]/label_PosName", true).GetComponent<UILabel>().text);
                    // the cards a user taps: the first pitcher, then a batter of the default lineup
                    Send("PlayerSelectSceneUI(Clone)/pitcherCardList[0]/goCardRoot/prefab_SmallCard(Clone)", "OnCardClick");
                    Send("PlayerSelectSceneUI(Clone)", "OnNext");
                    Send("PlayerSelectSceneUI(Clone)/batterCardList[8]/goCardRoot/prefab_SmallCard(Clone)", "OnCardClick");
                    Send("PlayerSelectSceneUI(Clone)", "OnNext");

                    Send("TeamNationSelectSceneUI(Clone)", "OnToggle_NA");
                    Send("TeamNationSelectSceneUI(Clone)", "OnNext");
                    Send("TeamCreateFinalSceneUI(Clone)", "OnNext");
                    EngineLoop.FindPath("MainUI/MessageLogoBox(Clone)", true).SendMessage("OnOk");
                    Run(net, () => EngineLoop.sceneName == "MainMenuScene");

                    Assert.Equal("Comets", Singleton<UserBase>.Inst.TeamName);
                    Assert.Equal(2, TeamCreateManager.Inst.teamNo);
                    Assert.Equal(2, TeamCreateManager.Inst.nation);
                    Assert.Equal(10000001, TeamCreateManager.Inst.BatterPlayer);
                    Assert.Equal(10000010, TeamCreateManager.Inst.PitcherPlayer);
                }
                finally
                {
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    AppData.Destroy();
                }
            }
            Assert.Contains("team 2 \"Comets\" created", log.ToString());
        }

        static void Send(string path, string method, object arg = null)
        {
            GameObject go = EngineLoop.FindPath(Root + path, true).gameObject;
            // As a finger: only what is shown can be pressed.
            Assert.True(go.activeInHierarchy, path + " is hidden");
            if (arg == null)
                go.SendMessage(method);
            else
                go.SendMessage(method, arg);
            EngineLoop.RunFrame();
        }

        // Frames with the network pumped, as AppNetwork's object pumps it, until done.
        static void Run(NetworkManager net, Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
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
