extern alias server;

using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    public class VersusTests
    {
        const string Cards = "MainUI/GameModeSceneUI(Clone)/goRoot_GameMode/GameModeSelectUI(Clone)/uiGameModeItemList";
        const string Lobby = "MainUI/uiPrefab/VersusModeSceneUI(Clone)";
        const string TurnMain = "MainUI/TurnVersusSceneUI(Clone)/TurnVersusMain(Clone)";

        /// <summary>
        /// The versus lobby shows the tickets held (tests/data/versus: five) against the most it
        /// refills, and its start joins: the game server finds a match on the stand-in's versus
        /// server, the game joins it there with both teams, sends its buff items after the
        /// countdown and, the match ready, loads GamePlayScene. The user's
        /// game leads the match (the other team has no game on it): between the intro and the end
        /// the match server admits each batter, the game's engine plays his at-bat (its pitch goes
        /// to the server and comes back as the pitch to throw) and reports each phase done; the run
        /// counts from the server's score, and the half inning changes on its word. Back in
        /// VersusScene the game leaves the match and the result it is sent shows, with its record box.
        /// </summary>
        [Fact]
        public void VersusJoinPlaysTheMatchToItsResult()
        {
            RunVersus(null, log =>
            {
                OpenMode(log, 2, "OnVersusSimul", "A_VERSUS_INFO");
                Assert.Equal(5, Singleton<VersusManager>.Inst.vsDescInfo.ticketCount);
                // the tickets held against the most VersusDefineTBL refills
                Assert.Equal("[d7ff00]5[-]/5", UnityEngine.Object.FindObjectOfType<VersusTopbarBoxUI>().transform.Find("label_TicketCount").GetComponent<UILabel>().text);
                // the count rows, each of its own kind: wins, draws, losses and their total
                string[] counts = new string[4];
                for (int i = 0; i < 4; ++i)
                {
                    Transform row = EngineLoop.FindPath(Lobby + "/uiModeDetailInfo/countRecords[" + i + "]", false).transform;
                    counts[i] = row.Find("label_Desc").GetComponent<UILabel>().text + " " + row.Find("label_Count").GetComponent<UILabel>().text;
                }
                Assert.Equal(new[] { Manage.Utility.GetString(913038) + " 4", Manage.Utility.GetString(913039) + " 1", Manage.Utility.GetString(913040) + " 2", Manage.Utility.GetString(913041) + " 7" }, counts);
                Send(Lobby, "OnClickInGameStart");
                Run(() => UnityEngine.Object.FindObjectOfType<GamePlayScene>() != null, 30000);
                Assert.Contains("Versus: <- R_USER_JOIN", log.ToString());
                Assert.Contains("Versus: <- N_MATCH_BUFFITEM", log.ToString());
                Assert.Equal(7u, Singleton<VersusManager>.Inst.matchID);
                Assert.Equal(Match.GameMode.Versus, GameData.matchMode);
                Assert.Equal("Tigers", Singleton<VersusManager>.Inst.matchDataMgr.teamMgr.homeTeam.teamName);

                // the batter's admission puts the fielders in their formation: the pitch goes from
                // the mound, not from the dugout
                Run(() => log.ToString().Contains("-> E_MATCH_THROW"), 60000);
                Vector3 pitcher = Match.Instance.gameMgr.defenseTeam.pitcher.GetPosition();
                Assert.True(Mathf.Abs(pitcher.x) < 1f && Mathf.Abs(pitcher.z - 18.44f) < 1f, pitcher.ToString());
                // the runner the server puts on first (the second batter's admission) runs from first
                Run(() => Regex.Matches(log.ToString(), "-> E_MATCH_THROW").Count == 2, 60000);
                Assert.Equal(1, Match.Instance.gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B).startBase);

                Run(() => log.ToString().Contains("-> E_MATCH_INNING_CHANGE"), 300000);
                Match.GameInfo game = Match.Instance.gameMgr.gameInfo;
                Assert.True(game.mainClient);
                Assert.Equal(1, game.gameScore.awayScore);
                Assert.Equal(1, game.gameScore.awayInningScore.GetScore(1));
                const string View = "MainUI/uiPrefab/VersusMatchResultSceneUI(Clone)/VersusMatchResultViewUI(Clone)";
                Run(() => EngineLoop.FindPath(View, false) != null, 120000);
                string server = log.ToString();
                // five batters, each at-bat ended by the game's own report of its last pitch
                Assert.Equal(5, Regex.Matches(server, "-> E_MATCH_BATTER_ADMISSION").Count);
                Assert.Equal(5, Regex.Matches(server, "<- N_MATCH_THROWEND \\(10027\\), 1 bytes: 0[345]|<- N_MATCH_HIT ").Count);
                Assert.Equal(Regex.Matches(server, "<- N_MATCH_PREPARE2THROW_BATTER_COMPLETE").Count, Regex.Matches(server, "-> E_MATCH_THROW").Count);
                Assert.Contains("<- N_MATCH_STATUS (10005), 1 bytes: 19", server);
                Assert.Contains("Versus: <- N_MATCH_STATUS (10005), 1 bytes: 1C", server);
                Transform board = EngineLoop.FindPath(View + "/root_object/prefab_object(Clone)", true);
                Assert.Equal("1", board.Find("label_awayScore").GetComponent<UILabel>().text);
                Assert.Equal("0", board.Find("label_homeScore").GetComponent<UILabel>().text);
                // the grade page counts from the rank held before the match (unranked), not the new one
                Assert.Equal(0, Singleton<VersusManager>.Inst.vsSimulation.rateInfo.currRankRecord.prevRank);
                Send(View, "OnClickGameRecord");
                UILabel[] records = UnityEngine.Object.FindObjectOfType<VersusMatchRecordBoxUI>().GetComponentsInChildren<UILabel>(true);
                Assert.Contains(records, l => l.text == "H. Lim");
                // the batter tab lists the batters under batter headers
                const string Box = "MainUI/VersusMatchRecordBoxUI(Clone)";
                Send(Box + "/uiTap", "OnClickBatterRecord");
                Transform batters = EngineLoop.FindPath(Box + "/goRoot_BatterRec/prefab_BatterRec(Clone)", false);
                Assert.Equal(Manage.Utility.GetString(900115), batters.Find("label_Records[0]").GetComponent<UILabel>().text);
                Assert.Contains(batters.GetComponentsInChildren<MatchPlayerRecordListItemUI>(), row => row.name.StartsWith("B["));

                // the reward pick
                Send(View, "OnClickNext");
                const string Pages = "MainUI/uiPrefab/VersusMatchResultSceneUI(Clone)/";
                PickReward(Pages + "VersusMatchRewardPickUI(Clone)", "goRoot_rewardPick/MatchRewardPickUI(Clone)", "slotRoots[2]", Pages + "VersusMatchRewardViewUI(Clone)");
            });
        }

        /// <summary>
        /// With no ticket left the start asks whether to open the shop and sends no join.
        /// </summary>
        [Fact]
        public void VersusWithoutTicketIsRefused()
        {
            RunVersus(data => File.WriteAllText(Path.Combine(data, "A_VERSUS_INFO"), "byte 1\nint 3\nint 86400\nint 0\nint 600\n"), log =>
            {
                OpenMode(log, 2, "OnVersusSimul", "A_VERSUS_INFO");
                Assert.Equal(0, Singleton<VersusManager>.Inst.vsDescInfo.ticketCount);
                Send(Lobby, "OnClickInGameStart");
                Assert.True(EngineLoop.FindPath("MainUI/MessageBox(Clone)", true).gameObject.activeInHierarchy);
                Pump(50);
                Assert.DoesNotContain("R_VERSUS_JOIN", log.ToString());
            });
        }

        /// <summary>
        /// Turn versus' match button asks for a match and the reply's two teams load GamePlayScene
        /// in the turn versus mode, the user's team away, batting in the first inning's top.
        /// </summary>
        [Fact]
        public void TurnVersusMatchLoadsTheGame()
        {
            RunVersus(null, log =>
            {
                OpenMode(log, 1, "OnTurnVersus", "A_TURNVERSUS_USER_INFO");
                Send(TurnMain, "OnClick_Match");
                Run(() => UnityEngine.Object.FindObjectOfType<GamePlayScene>() != null, 30000);
                Assert.Equal(Match.GameMode.TurnVersus, GameData.matchMode);
                Match.TeamInfo away = Singleton<TurnVersusManager>.Inst.matchDataMgr.teamMgr.awayTeam;
                Assert.Equal("Comets", away.teamName);
                Assert.True(away.isUserTeam);
            });
        }

        /// <summary>
        /// The listed match no. 3 is at its last turn (the ninth inning's top, the Tigers ahead
        /// 1-0): the user plays it on from the list and bats, a tap to each batter; the half inning
        /// over, the match ends, the inning end goes out with its end flag, the reply's grade points,
        /// their sum and the reward show over the field, and the match result shows the score and
        /// the grade points.
        /// </summary>
        [Fact]
        public void TurnVersusLastTurnEndsInTheMatchResult()
        {
            RunVersus(null, log =>
            {
                OpenMode(log, 1, "OnTurnVersus", "A_TURNVERSUS_USER_INFO");
                Send(TurnMain, "OnToggle_Match");
                Send(TurnMain + "/uiScrollView_List/uiGrid/0_247_TurnVersusMatchItemUI_0", "OnClick_Play");
                int frame = 0;
                string added = null, sum = null;
                Run(() =>
                {
                    if (++frame % 60 == 0)
                        UnityEngine.Input.Tap();
                    GameTurnVersusResultUI reward = UnityEngine.Object.FindObjectOfType<GameTurnVersusResultUI>();
                    if (reward != null && reward.gameObject.activeInHierarchy)
                    {
                        added = reward.transform.Find("item_AddPoint/label_Value").GetComponent<UILabel>().text;
                        sum = reward.transform.Find("item_SumPoint/label_Value").GetComponent<UILabel>().text;
                    }
                    return UnityEngine.Object.FindObjectOfType<TurnVersusResultUI>() != null;
                }, 300000);
                Assert.Contains("R_TURNVERSUS_MATCH_PLAY (1453), 6 bytes: 000103000000", log.ToString());
                Assert.Contains("R_TURNVERSUS_MATCH_INNING_END (1451), 17 bytes: 0300000001", log.ToString());
                // the reply's reward over the field, each slot with its own value
                Assert.Equal("+30", added);
                Assert.Equal("150", sum);
                UILabel[] labels = UnityEngine.Object.FindObjectOfType<TurnVersusMatchResultViewUI>().GetComponentsInChildren<UILabel>(true);
                Assert.Contains(labels, l => l.name == "label_homeScore" && l.text == "1");
                Assert.Contains(labels, l => l.name == "label_addPoint" && l.text == "+30");
            });
        }

        /// <summary>
        /// Under KBO the home-run card opens the mode; a batter picked and started, the game takes a
        /// ticket's start and GamePlayScene plays the home-run round with the batter, who swings
        /// (the swing button) timed to meet each pitch within a metre of the plate (a press in the
        /// wind-up counts for nothing, and the pitch still comes): the hits' points go to the
        /// server as they come; the round's time run out, its record goes to the server with the
        /// batter's card and the result shows the record the server keeps and the reward.
        /// </summary>
        [Fact]
        public void HomerunRoundEndsInItsResult()
        {
            const string Root = "MainUI/HomerunSceneUI(Clone)/";
            RunVersus(null, log =>
            {
                OpenMode(log, 4, "OnHomerun", "A_HOMERUNMODE_TICKET");
                Send(Root + "HomerunMainSceneUI(Clone)", "OnClickSelectPlayer");
                Pump(50);
                Send(Root + "HomerunStartSceneUI(Clone)", "OnClickLineupCard", 12);
                Send(Root + "HomerunStartSceneUI(Clone)", "OnClickStartGame");
                Run(() => UnityEngine.Object.FindObjectOfType<GamePlayScene>() != null, 30000);
                Assert.Contains("R_HOMERUNMODE_START", log.ToString());
                Assert.Equal(Match.GameMode.HomerunMode, GameData.matchMode);
                const string Swing = "MainUI/GamePlaySceneUI(Clone)/BatterUI(Clone)/ControlButtonUI(Clone)/button_Objects[0]";
                Run(() =>
                {
                    Match.GameManager game = Match.Instance.gameMgr;
                    if (game?.gameInfo != null && !game.gameInfo.isSwing && EngineLoop.FindPath(Swing, false) != null
                        && (game.GetGameState() == Match.StateType.ThrowStart || game.GetGameState() == Match.StateType.Throw && game.ballMgr.splineBall.FindPosition(game.ballMgr.pitchRatio + GameGlobal.Inst.hitMotionTime / game.gameInfo.ballSpeed).z < 1f))
                        Send(Swing, "OnActionPress");
                    return log.ToString().Contains("-> A_HOMERUNMODE_END");
                }, 300000);
                Pump(50);
                Assert.Contains("<- N_HOMERUNMODE_DATA", log.ToString());
                Assert.Matches("R_HOMERUNMODE_END \\(1229\\), 21 bytes: (?!00000000)[0-9A-F]{32}0C00000000", log.ToString());
                UILabel[] labels = UnityEngine.Object.FindObjectOfType<HomerunResultSceneUI>().GetComponentsInChildren<UILabel>(true);
                Assert.Contains(labels, l => l.name == "label_ResultPoint" && l.text == "500");
                Assert.Contains(labels, l => l.name == "label_BaseReward" && l.text.StartsWith("100"));
            }, Config.ProjectType.KBO);
        }

        // The game-mode screen's card (its place in the list and its click) opens the mode, whose
        // first reply is awaited.
        static void OpenMode(StringWriter log, int card, string click, string reply)
        {
            SceneManager.LoadScene("GameModeScene");
            Run(() => EngineLoop.FindPath(Cards + "[" + card + "]", true)?.GetComponent<GameModeItemUI>().onClickAction != null);
            Send(Cards + "[" + card + "]", click);
            Run(() => log.ToString().Contains(reply));
            Pump(50);
        }

        // A user logged in to a stand-in server (game and versus) that answers from a copy of
        // tests/data/versus (or the folder named), changed by edit; the project type as given.
        internal static void RunVersus(Action<string> edit, Action<StringWriter> job, Config.ProjectType project = Config.ProjectType.MLB, string folder = "versus")
        {
            string data = Path.Combine(Path.GetTempPath(), folder + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            foreach (string file in Directory.GetFiles(FindData(folder)))
                File.Copy(file, Path.Combine(data, Path.GetFileName(file)));
            edit?.Invoke(data);
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            var log = new ServerLog();
            using (StandInServer stand = new StandInServer(app.packetKey, data) { log = log })
            {
                try
                {
                    AppConfig.Setting();
                    Config.OnProjectType(project);
                    AppData.Initialize();
                    Singleton<ClubManager>.Inst.Initialize();
                    Singleton<SeasonManager>.Inst.Initialize();
                    Singleton<VersusManager>.Inst.Initialize();
                    Singleton<TurnVersusManager>.Inst.Initialize();
                    Singleton<HomerunManager>.Inst.Initialize();
                    net.Initialize(app);
                    net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                    stand.Listen(ServerKind.Versus, 0);
                    bool? connected = null;
                    net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                    Run(() => connected != null);
                    net.CallBackRecv(GlobalProtocol.OnRecvMessage);
                    // as LoginScene does: this login's load packets, not the last test's, log in
                    Net.GServer.OnLogin(false);
                    Net.GServer.OnLoadDataCount(0);
                    // the login packet alone: GlobalProtocol doesn't take its answer, so the login
                    // protocol's lock would stay on for the next test's login
                    PacketWriter login = net.PacketEx(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_AES);
                    login.SerializeA("guest");
                    Assert.True(login.SendPacketEx(false));
                    Run(() => Net.GServer.isLogin);
                    job(log);
                }
                finally
                {
                    net.Disconnect(SERVER_TYPE.ASERVER);
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    Match.Instance.Destroy();
                    AppData.Destroy();
                    AppConfig.Setting();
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

        internal static void Send(string path, string method, object arg = null)
        {
            GameObject go = EngineLoop.FindPath(path, true).gameObject;
            if (arg == null)
                go.SendMessage(method);
            else
                go.SendMessage(method, arg);
            EngineLoop.RunFrame();
        }

        // A result's reward pick (page, its picker under it): once the cards have turned over, the
        // one picked (slot) holds the reply's item (ItemTBL 20001), which the reward page shows
        // after the pick page's Next.
        internal static void PickReward(string page, string picker, string slot, string reward)
        {
            MatchRewardPickUI pick = EngineLoop.FindPath(page + "/" + picker, false).GetComponent<MatchRewardPickUI>();
            Run(() => pick.isPicking);
            Send(page + "/" + picker + "/" + slot + "/MatchRewardPickSlot", "OnPicked");
            string item = Manage.Utility.GetItemName(20001, 1);
            Assert.Equal(item, pick.transform.Find(slot + "/MatchRewardPickSlot/goItemRoot/ItemUnit128P(Clone)/label_ItemName").GetComponent<UILabel>().text);
            Send(page, "OnClickNext");
            Assert.Equal(item, EngineLoop.FindPath(reward + "/uiRewardPick/label_Value", false).GetComponent<UILabel>().text);
        }

        static void Pump(int frames)
        {
            int n = 0;
            Run(() => ++n > frames);
        }

        // Frames with the network pumped, as AppNetwork's object pumps it, until done.
        internal static void Run(Func<bool> done, int timeout = 10000)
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
