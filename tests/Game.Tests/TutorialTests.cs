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
    public class TutorialTests
    {
        const string Root = "MainUI/TeamCreateSceneUI(Clone)/";

        /// <summary>
        /// A new user who picks a team and takes the offered tutorial plays the in-game tutorial:
        /// TutorialLoader builds the picked team against the other one and GamePlayScene loads
        /// the tutorial match, which plays to its steps; their end completes the tutorial and
        /// returns to team creation's name step.
        /// </summary>
        [Fact]
        public void PickedTeamTakesTheInGameTutorial()
        {
            AppData.Initialize();
            // as AppMaster starts it (the stadium reads the season's series)
            Singleton<SeasonManager>.Inst.Initialize();
            try
            {
                SceneManager.LoadScene("TeamCreateScene");
                Run(() => EngineLoop.FindPath(Root + "TeamSelectSceneUI_KBO(Clone)", true) != null);
                EngineLoop.FindPath(Root + "TeamSelectSceneUI_KBO(Clone)", true).SendMessage("OnKoreanLeague");
                EngineLoop.FindPath(Root + "TeamSelectSceneUI_KBO(Clone)/grid", true).GetChild(0).SendMessage("OnClick");

                Transform box = EngineLoop.FindPath("MainUI/MessageBox(Clone)", true);
                Assert.Equal(Manage.Utility.GetString(992005), box.Find("BoxArea/Message").GetComponent<UILabel>().text);
                box.SendMessage("OnOk");
                Run(() => EngineLoop.sceneName == "GamePlayScene");

                TutorialManager tutorial = Singleton<TutorialManager>.Inst;
                Assert.Equal(TutorialInfoTBL.TYPE.InGame, tutorial.CurrentTutorial);
                Assert.Equal(Match.GameMode.Tutorial, tutorial.matchDataMgr.gameMode);
                Assert.Equal(1, tutorial.matchDataMgr.teamMgr.homeTeam.teamNo);
                Assert.Equal(2, tutorial.matchDataMgr.teamMgr.awayTeam.teamNo);

                // the match plays to its player-status view, where the first step shows; its
                // action sets the pitch up, and the last step's end returns to the name step
                TutorialUI ui = null;
                Run(() => (ui = MainUI.GetUI<TutorialUI>(UI.TutorialUI)) != null && ui.ItemList[0].gameObject.activeSelf, null, 60000);
                ui.ItemList[0].SendMessage("OnNext");
                Run(() => ui.ItemList[1].gameObject.activeSelf && Match.Instance.gameMgr.GetGameState() == Match.StateType.PitchAndSteal, null, 60000);
                ui.ItemList[1].SendMessage("OnNext");
                Run(() => EngineLoop.FindPath(Root + "TeamNameSelectSceneUI(Clone)", true) != null, null, 60000);
                Assert.True(tutorial.IsComplete(TutorialInfoTBL.TYPE.InGame));
            }
            finally
            {
                Singleton<TutorialManager>.Inst.Clear();
                Singleton<TutorialManager>.Inst.matchDataMgr = null;
                Match.Instance.Destroy();
                AppData.Destroy();
            }
        }

        /// <summary>
        /// The option screen's tutorial tab asks the tutorial question; its OK starts the roster
        /// tutorial, whose steps lead from the team management screen into the roster, and its
        /// last step's completion goes to the server and ends it.
        /// </summary>
        [Fact]
        public void RosterTutorialRunsFromTheOptionTabToItsEnd()
        {
            // a new team's user (tests/data/tutorial: the roster the stand-in gives after team
            // creation, tutorial 2's completion), here logged in with the match's game info
            string dataDir = Path.Combine(Path.GetTempPath(), "tutorial-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            foreach (string file in Directory.GetFiles(FriendTests.DataDir("tutorial")))
                File.Copy(file, Path.Combine(dataDir, Path.GetFileName(file)));
            File.Copy(Path.Combine(FriendTests.DataDir("match"), "E_LOAD_GAMEINFO"), Path.Combine(dataDir, "E_LOAD_GAMEINFO"));
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            TutorialManager tutorial = Singleton<TutorialManager>.Inst;
            var log = new ServerLog();
            using (StandInServer stand = new StandInServer(app.packetKey, dataDir) { log = log })
            {
                try
                {
                    AppData.Initialize();
                    Singleton<ClubManager>.Inst.Initialize();
                    net.Initialize(app);
                    net.CallBackRecv(GlobalProtocol.OnRecvMessage);
                    net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                    bool? connected = null;
                    net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                    Run(() => connected != null, net);
                    PacketWriter login = net.PacketEx(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_AES);
                    login.SerializeA("user");
                    Assert.True(login.SendPacketEx(false));
                    Run(() => Singleton<CardManager>.Inst.cardCount > 0, net);

                    SceneManager.LoadScene("OptionScene");
                    Run(() => EngineLoop.FindPath("MainUI/OptionSceneUI(Clone)/common(Clone)", true) != null, net);
                    EngineLoop.FindPath("MainUI/OptionSceneUI(Clone)", true).SendMessage("OnChangeTutorialTab");
                    EngineLoop.FindPath("MainUI/MessageBox(Clone)", true).SendMessage("OnOk");
                    Assert.Equal(TutorialInfoTBL.TYPE.Roaster, tutorial.CurrentTutorial);

                    Transform steps = EngineLoop.FindPath("MainUI/TutorialUI(Clone)/pool_parent", true);
                    steps.GetChild(0).SendMessage("OnNext");
                    Run(() => EngineLoop.sceneName == "TeamManageScene", net);
                    EngineLoop.RunFrame();
                    TutorialUI ui = MainUI.GetUI<TutorialUI>(UI.TutorialUI);
                    Assert.True(ui.ItemList[1].gameObject.activeSelf);
                    ui.ItemList[1].SendMessage("OnNext");
                    Run(() => tutorial.CurrentTutorial == TutorialInfoTBL.TYPE.NONE, net);

                    Assert.True(tutorial.IsComplete(TutorialInfoTBL.TYPE.Roaster));
                    Assert.Contains("<- R_TUTORIAL_COMPLETE", log.ToString());
                }
                finally
                {
                    tutorial.Clear();
                    Singleton<CardManager>.Inst.Cleanup();
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    AppData.Destroy();
                }
            }
            Directory.Delete(dataDir, true);
        }

        /// <summary>
        /// A new team's main menu asks the tutorial question when its attendance box closes: the
        /// menu's N_DAILY_UPDATE is answered with the attendance notice mark and E_DAILY_UPDATE for
        /// a new user, which open the box on the new user's page, its list free to scroll.
        /// </summary>
        [Fact]
        public void NewTeamsAttendanceBoxAsksTheTutorialOnClose()
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            TutorialManager tutorial = Singleton<TutorialManager>.Inst;
            // what the login's CDN step leaves: the app config
            var config = typeof(LoginStateCDNCheck).GetProperty("appConfig");
            object loaded = config.GetValue(null);
            config.SetValue(null, new Garlania.Service.Patch.AppConfigJson());
            using (StandInServer stand = new StandInServer(app.packetKey, FriendTests.DataDir("tutorial")))
            {
                try
                {
                    AppData.Initialize();
                    Singleton<NoticeMarkManager>.Inst.InitNoticeMarkManager();
                    net.Initialize(app);
                    net.CallBackRecv(GlobalProtocol.OnRecvMessage);
                    net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                    bool? connected = null;
                    net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                    Run(() => connected != null, net);
                    // as team creation leaves it
                    tutorial.bCreate = true;

                    SceneManager.LoadScene("MainMenuScene");
                    Run(() => EngineLoop.FindPath("MainUI/DailyCheckBoxUI(Clone)", false) != null, net, 30000);
                    Assert.True(EngineLoop.FindPath("MainUI/DailyCheckBoxUI(Clone)/newDailyCheckGroup/sv", false).GetComponent<UIScrollView>().enabled);
                    EngineLoop.FindPath("MainUI/DailyCheckBoxUI(Clone)", false).SendMessage("OnClickClose");

                    Transform box = EngineLoop.FindPath("MainUI/MessageBox(Clone)", false);
                    Assert.Equal(Manage.Utility.GetString(992005), box.Find("BoxArea/Message").GetComponent<UILabel>().text);
                }
                finally
                {
                    tutorial.Clear();
                    Singleton<NoticeMarkManager>.Inst.Destroy();
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    AppData.Destroy();
                    config.SetValue(null, loaded);
                }
            }
        }

        static void Run(Func<bool> done, NetworkManager net = null, int timeout = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < timeout)
            {
                net?.Update();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(net == null ? 0 : 10);
            }
            Assert.True(done(), "timed out " + Match.Instance.gameMgr?.GetGameState() + " " + EngineLoop.sceneName + " " + Time.timeScale);
        }
    }
}
