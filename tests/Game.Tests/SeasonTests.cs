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
    public class SeasonTests
    {
        const string Root = "MainUI/SeasonSceneUI(Clone)/";
        const string Cards = "MainUI/GameModeSceneUI(Clone)/goRoot_GameMode/GameModeSelectUI(Clone)/uiGameModeItemList";

        /// <summary>
        /// The game-mode screen names its cards and shows the lobby reply's values in its rows
        /// (the turn match's three turns left).
        /// </summary>
        [Fact]
        public void GameModeCardsShowTheirNamesAndTheLobbyValues()
        {
            GameSetting.LANGUAGE language = GameSetting.Language;
            GameSetting.Language = GameSetting.LANGUAGE.ENG;
            try
            {
                RunSeason(log =>
                {
                    SceneManager.LoadScene("GameModeScene");
                    Run(() => EngineLoop.FindPath(Cards + "[0]", true)?.GetComponent<GameModeItemUI>().onClickAction != null);
                    Assert.Equal("Season", EngineLoop.FindPath(Cards + "[0]/label_Title", true).GetComponent<UILabel>().text);
                    Assert.Equal("Turns : 3", EngineLoop.FindPath(Cards + "[1]/label_DescTitle[0]", true).GetComponent<UILabel>().text);
                });
            }
            finally
            {
                GameSetting.Language = language;
            }
        }

        /// <summary>
        /// A season made and its first match quick-finished as a user does it (SeasonScene's
        /// create, match-start and play-select screens, one quick ticket of tests/data/season):
        /// the simulation plays nine innings to a score made by the two teams' players, the
        /// stand-in gets the result, and after the result pages the season stands at the round
        /// the reply named.
        /// </summary>
        [Fact]
        public void QuickMatchEndsInAScoreAndTheSeasonGoesOnToTheNextRound()
        {
            RunSeason(log =>
            {
                SceneManager.LoadScene("GameModeScene");
                Run(() => EngineLoop.FindPath(Cards + "[0]", true)?.GetComponent<GameModeItemUI>().onClickAction != null);
                Send(Cards + "[0]", "OnSeason");
                Run(() => EngineLoop.FindPath(Root + "SeasonCreateSceneUI(Clone)", true) != null);
                Send(Root + "SeasonCreateSceneUI(Clone)", "OnSelectLevel", 1);
                Send(Root + "SeasonCreateSceneUI(Clone)", "OnCreate");
                Send("MainUI/SeasonCreateConfirmBoxUI(Clone)", "OnClick1stBtn");
                Run(() => EngineLoop.FindPath(Root + "SeasonMainSceneUI(Clone)", true) != null);

                SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
                Assert.Equal(1, seasonMgr.roundNumber);
                Send(Root + "SeasonMainSceneUI(Clone)", "OnMatchStart");
                Send("MainUI/SeasonMatchPlaySelectBoxUI(Clone)", "OnClickTeamAutoQuickTab");
                Send("MainUI/SeasonMatchPlaySelectBoxUI(Clone)", "OnClick1stBtn");
                SeasonScene scene = UnityEngine.Object.FindObjectOfType<SeasonScene>();
                Run(() => scene.sceneMgr.currentObject is SeasonMatchResultScene, 10000);

                Match.GameResult result = seasonMgr.GetUserMatchPlay().matchResult;
                Assert.InRange(result.gameScore.inning, 9, 12);
                Assert.InRange(result.homeScore + result.awayScore, 1, 30);
                Assert.Contains("R_SEASON_MATCHEND", log.ToString());

                var resultScene = (SeasonMatchResultScene)scene.sceneMgr.currentObject;
                for (int page = 0; page < 5 && scene.sceneMgr.currentObject == resultScene; ++page)
                {
                    resultScene.OnNextPage();
                    EngineLoop.RunFrame();
                }
                Assert.Equal(2, seasonMgr.roundNumber);
                Assert.IsType<SeasonMainScene>(scene.sceneMgr.currentObject);
            });
        }

        // A user logged in to a stand-in server that answers from a copy of tests/data/season.
        static void RunSeason(Action<StringWriter> job)
        {
            string data = Path.Combine(Path.GetTempPath(), "season-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            foreach (string file in Directory.GetFiles(FindData("season")))
                File.Copy(file, Path.Combine(data, Path.GetFileName(file)));
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            var log = new StringWriter();
            using (StandInServer stand = new StandInServer(app.packetKey, data) { log = log })
            {
                try
                {
                    AppConfig.Setting();
                    AppData.Initialize();
                    Singleton<ClubManager>.Inst.Initialize();
                    Singleton<SeasonManager>.Inst.Initialize();
                    net.Initialize(app);
                    net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                    bool? connected = null;
                    net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                    Run(() => connected != null);
                    net.CallBackRecv(GlobalProtocol.OnRecvMessage);
                    Net.GProtocol.OnSend_R_GAMEACCOUNT_LOGIN("guest", "token", "1", "1.0", 0, "", "", 0, 0, false, 0);
                    Run(() => Net.GServer.isLogin);
                    job(log);
                }
                finally
                {
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    AppData.Destroy();
                    Directory.Delete(data, true);
                }
            }
        }

        static string FindData(string job)
        {
            for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
                if (Directory.Exists(Path.Combine(dir, "tests", "data", job)))
                    return Path.Combine(dir, "tests", "data", job);
            throw new DirectoryNotFoundException(job);
        }

        static void Send(string path, string method, object arg = null)
        {
            GameObject go = EngineLoop.FindPath(path, true).gameObject;
            if (arg == null)
                go.SendMessage(method);
            else
                go.SendMessage(method, arg);
            EngineLoop.RunFrame();
        }

        // Frames with the network pumped, as AppNetwork's object pumps it, until done.
        static void Run(Func<bool> done, int timeout = 5000)
        {
            NetworkManager net = Singleton<NetworkManager>.Inst;
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < timeout)
            {
                net.Update();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done(), "timed out");
        }
    }
}
