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
        // the season's main screen, whose match button the user presses
        const string Main = Root + "SeasonMainSceneUI(Clone)/SeasonMainInfoUI(Clone)";
        const string Cards = "MainUI/GameModeSceneUI(Clone)/goRoot_GameMode/GameModeSelectUI(Clone)/uiGameModeItemList";

        /// <summary>
        /// The game-mode screen names its cards and shows the lobby reply's values in its rows
        /// (the turn match's three turns left); the season card those of the season under way,
        /// from the reply's season part, which a game asking without season data gets. Under MLB
        /// (the default project) the list holds its five cards and the home-run card is not offered.
        /// </summary>
        [Fact]
        public void GameModeCardsShowTheirNamesAndTheLobbyValues()
        {
            GameSetting.LANGUAGE language = GameSetting.Language;
            GameSetting.Language = GameSetting.LANGUAGE.ENG;
            try
            {
                RunSeason("season-end", log =>
                {
                    SceneManager.LoadScene("GameModeScene");
                    Run(() => EngineLoop.FindPath(Cards + "[0]", true)?.GetComponent<GameModeItemUI>().onClickAction != null);
                    Assert.Equal("Season", EngineLoop.FindPath(Cards + "[0]/label_Title", true).GetComponent<UILabel>().text);
                    Assert.Equal("Turns : 3", EngineLoop.FindPath(Cards + "[1]/label_DescTitle[0]", true).GetComponent<UILabel>().text);
                    Assert.Equal("Level : Amateur", EngineLoop.FindPath(Cards + "[0]/label_DescTitle[0]", true).GetComponent<UILabel>().text);
                    Assert.Equal("Record : 1W 0L", EngineLoop.FindPath(Cards + "[0]/label_DescTitle[1]", true).GetComponent<UILabel>().text);
                    Assert.False(EngineLoop.FindPath(Cards + "[4]", true).gameObject.activeSelf);
                    Assert.Null(EngineLoop.FindPath(Cards + "[5]", true));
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
        /// stand-in gets the result, whose reward pick the user makes (one ticket), and after the
        /// result pages the season stands at the round the reply named. The next match, played
        /// from the box's play tab, starts at the inning picked on its slider.
        /// </summary>
        [Fact]
        public void QuickMatchEndsInAScoreAndTheSeasonGoesOnToTheNextRound()
        {
            RunSeason("season", log =>
            {
                SeasonScene scene = OpenSeason();
                Send(Root + "SeasonCreateSceneUI(Clone)/SeasonLevelSelectUI(Clone)/uiGrid/SeasonLevelSelectListItem_1", "OnSelectLevel");
                Send(Root + "SeasonCreateSceneUI(Clone)", "OnCreate");
                Send("MainUI/SeasonCreateConfirmBoxUI(Clone)", "OnClick1stBtn");
                Run(() => scene.sceneMgr.currentObject is SeasonMainScene);

                SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
                Assert.Equal(1, seasonMgr.roundNumber);
                Match.GameResult result = PlayQuickMatch(scene, pickReward: true);
                Assert.InRange(result.gameScore.inning, 9, 12);
                Assert.InRange(result.homeScore + result.awayScore, 1, 30);
                Assert.Contains("R_SEASON_MATCHEND", log.ToString());
                Assert.IsType<SeasonMainScene>(scene.sceneMgr.currentObject);
                Assert.Equal(2, seasonMgr.roundNumber);

                const string Box = "MainUI/SeasonMatchPlaySelectBoxUI(Clone)";
                Send(Main, "OnMatchStart");
                Send(Box, "OnClickPlayAllTab");
                Send(Box + "/slider_inning", "OnClickMaxButton");
                Send(Box + "/slider_inning", "OnCurrValue");
                Send(Box, "OnClick1stBtn");
                Assert.Equal(9, seasonMgr.passInning);
            });
        }

        // The game-mode screen's season card opens SeasonScene, which loads the season.
        static SeasonScene OpenSeason()
        {
            SceneManager.LoadScene("GameModeScene");
            Run(() => EngineLoop.FindPath(Cards + "[0]", true)?.GetComponent<GameModeItemUI>().onClickAction != null);
            Send(Cards + "[0]", "OnSeason");
            Run(() => UnityEngine.Object.FindObjectOfType<SeasonScene>()?.sceneMgr.currentObject is SeasonCreateScene or SeasonMainScene);
            return UnityEngine.Object.FindObjectOfType<SeasonScene>();
        }

        // The round's match quick-finished from the main screen's match box (reached through
        // opened, when the start opens another screen first), and its result pages passed; the
        // user's match result. With pickReward one ticket is played (no auto run, which picks
        // at once) and the user picks the second card of the reward pick: it holds the reply's
        // item (ItemTBL 20001), which the reward page then shows.
        static Match.GameResult PlayQuickMatch(SeasonScene scene, Action opened = null, bool pickReward = false)
        {
            const string Box = "MainUI/SeasonMatchPlaySelectBoxUI(Clone)";
            Send(Main, "OnMatchStart");
            opened?.Invoke();
            Send(Box, "OnClickTeamAutoQuickTab");
            if (pickReward)
            {
                Send(Box + "/slider_ticket", "OnClickMinButton");
                Send(Box + "/slider_ticket", "OnCurrValue");
            }
            Send(Box, "OnClick1stBtn");
            Run(() => scene.sceneMgr.currentObject is SeasonMatchResultScene, 10000);
            Match.GameResult result = Singleton<SeasonManager>.Inst.GetUserMatchPlay().matchResult;
            var resultScene = (SeasonMatchResultScene)scene.sceneMgr.currentObject;
            if (pickReward)
            {
                const string Page = Root + "SeasonMatchResultSceneUI(Clone)/";
                Send(Page + "SeasonMatchResultViewUI(Clone)", "OnClickNext");
                VersusTests.PickReward(Page + "SeasonMatchRewardPickUI(Clone)", "root_rewardPick/prefab_rewardPick(Clone)", "slotRoots[1]", Page + "SeasonMatchRewardViewUI(Clone)");
            }
            for (int page = 0; page < 5 && scene.sceneMgr.currentObject == resultScene; ++page)
            {
                resultScene.OnNextPage();
                EngineLoop.RunFrame();
            }
            return result;
        }

        /// <summary>
        /// A season under way (tests/data/season-end): its main screen holds the round's match
        /// (round 2, the user's Comets away at the Rockets, with their ranks), its record tab lists
        /// the records under their sort tags, and the progress box's ranking lists the league's
        /// two teams.
        /// </summary>
        [Fact]
        public void SeasonShowsItsRecordsAndStandings()
        {
            RunSeason("season-end", log =>
            {
                OpenSeason();
                Transform match = EngineLoop.FindPath(Main + "/SeasonStateInfoGroup/SeasonMatchWaitingStateGroup", false);
                Assert.Equal(Manage.Utility.GetStringFormat(911021, 2), match.Find("label_RoundNumber").GetComponent<UILabel>().text);
                // TeamGroupTBL's full names: 979303 Seoul Comets, 979314 Busan Rockets
                Assert.Equal(Manage.Utility.GetString(979303), match.Find("AwayTeamInfo/TeamGroup/label_TeamName").GetComponent<UILabel>().text);
                Assert.Equal(Manage.Utility.GetString(979314), match.Find("HomeTeamInfo/TeamGroup/label_TeamName").GetComponent<UILabel>().text);
                Assert.Equal("1", match.Find("HomeTeamInfo/Label_Rank").GetComponent<UILabel>().text);

                Send(Root + "SeasonMainSceneUI(Clone)/SeasonMainTabUI(Clone)", "OnClickSeasonRecordTab");
                Transform pitchers = EngineLoop.FindPath(Root + "SeasonMainSceneUI(Clone)/SeasonMainRecordUI(Clone)/uiPitcherRecord", true);
                Assert.Equal(Manage.Utility.GetString(900143), pitchers.Find("uiSortTag[0]").GetComponent<UILabel>().text);
                Assert.NotEqual("", pitchers.Find("uiSortTag[7]").GetComponent<UILabel>().text);

                Send(Root + "SeasonMainSceneUI(Clone)", "OnSeasonProgressInfo");
                Run(() => EngineLoop.FindPath("MainUI/SeasonProgressBoxUI(Clone)", false) != null);
                Send("MainUI/SeasonProgressBoxUI(Clone)", "OnRank");
                Transform rows = EngineLoop.FindPath("MainUI/SeasonProgressBoxUI(Clone)/RankUI/goRoot_ProgressRankList/SeasonPennantRaceProgressRankUI(Clone)/TeamRankUI/grid", false);
                Assert.Equal(2, rows.childCount);
                Assert.Equal("1", rows.GetChild(0).Find("label_rank").GetComponent<UILabel>().text);
            });
        }

        /// <summary>
        /// A season under way at its last round (tests/data/season-end) loads from the server's
        /// records, and its last match quick-finished takes it to the pennant result: the rewards
        /// reply opens the result pages, whose record awards list their winners, and past the last
        /// page the season ends on the server and the game offers the next one, whose Ok opens the
        /// season creation.
        /// </summary>
        [Fact]
        public void LastRoundTakesTheSeasonThroughItsAwardsToItsEnd()
        {
            RunSeason("season-end", log =>
            {
                SeasonScene scene = OpenSeason();
                SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
                Assert.Equal(2, seasonMgr.roundNumber);
                PlayQuickMatch(scene);
                Assert.Equal(SeasonSeries.PennantResult, seasonMgr.seriesType);

                Send(Main, "OnMatchStart");
                Run(() => scene.sceneMgr.currentObject is SeasonResultScene);
                Transform rows = EngineLoop.FindPath(Root + "SeasonResultSceneUI(Clone)/SeasonResultPlayerAwardPageUI(Clone)/uiRankInfo/uiGrid", true);
                Assert.NotEqual(0, rows.childCount);
                Assert.Equal("1", rows.GetChild(0).Find("Label_Rank").GetComponent<UILabel>().text);
                // the user's team played with the user's own cards, so its awards name them
                seasonMgr.playerAwardMgr.GatherAwardPlayers(out var awards);
                var ours = awards.FindAll(a => a.isValid && seasonMgr.IsUserTeam(a.teamID));
                Assert.NotEmpty(ours);
                Assert.All(ours, a => Assert.Equal(a.playerID, Manage.Utility.FindPlayerCard(a.uniqueID)?.playerID));

                for (int page = 0; page < 12 && scene.sceneMgr.currentObject is SeasonResultScene result; ++page)
                {
                    result.OnNextPage();
                    Run(() => true);
                }
                Run(() => seasonMgr.status == SeasonStatus.None);
                Assert.Contains("R_SEASON_REWARD", log.ToString());
                Assert.Contains("R_SEASON_END", log.ToString());

                Send("MainUI/MessageBox(Clone)", "OnOk");
                Run(() => scene.sceneMgr.currentObject is SeasonCreateScene);
            });
        }

        /// <summary>
        /// A position award ranks qualified players first: the Rockets' catcher, with the at-bats
        /// of two games, wins it over the user's catcher without them, at the same points.
        /// </summary>
        [Fact]
        public void PositionAwardGoesToTheQualifiedLeaderOverTheUsersUnqualifiedPlayer()
        {
            var rockets = new BatterRecord(10000017, 10000017, 2);
            rockets.SetRecord(BatterRecord.Type.Bat, 7);
            var catchers = new Season.PlayerPosInfo(PlayerPosition.C);
            catchers.AddPlayer(Season.PlayerPoint.GetFielderPoint(rockets, 2, false));
            catchers.AddPlayer(Season.PlayerPoint.GetFielderPoint(new BatterRecord(1, 10000001, 1), 2, true));
            catchers.RankSorting();
            Assert.Same(rockets, catchers.GetFirstPlayer(1).record);
        }

        /// <summary>
        /// The season at the home-run derby's round (tests/data/season-derby): the derby's rankers
        /// come from both teams' records, the quick derby simulates the other pairings and sends
        /// the user's round, and the server's counts (the user out in round 1 with 3 home runs)
        /// end it with its rewards on the result page; its action leads back to the main screen,
        /// whose top bar shows the points the derby's end gave.
        /// </summary>
        [Fact]
        public void QuickDerbyRunsToItsResultAndReward()
        {
            RunSeason("season-derby", log =>
            {
                SeasonScene scene = OpenSeason();
                Send(Main, "OnMatchStart");
                Run(() => EngineLoop.FindPath("MainUI/SeasonHRDerbyStartBoxUI(Clone)", false) != null);
                Send("MainUI/SeasonHRDerbyStartBoxUI(Clone)/toggle_AutoMode", "OnClick");
                Send("MainUI/SeasonHRDerbyStartBoxUI(Clone)", "OnAutoMode");
                Send("MainUI/SeasonHRDerbyStartBoxUI(Clone)", "OnOk");
                Run(() => scene.sceneMgr.currentObject is SeasonHRDerbyResultScene);

                Assert.Contains("R_SEASON_HRDERBY_MATCHEND (1322), 31 bytes: 03", log.ToString());
                Assert.Equal("3", EngineLoop.FindPath(Root + "SeasonHRDerbyResultSceneUI(Clone)/label_count", true).GetComponent<UILabel>().text);
                Assert.Equal(5100, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
                Send(Root + "SeasonHRDerbyResultSceneUI(Clone)", "OnAction");
                Assert.IsType<SeasonMainScene>(scene.sceneMgr.currentObject);
                // the top bar counts to the derby's points; the main screen holds round 3's match,
                // the Rockets away with the home runs of their records (A_SEASON_RECORD_AI)
                UILabel gold = EngineLoop.FindPath("MainUI/MainTopUI(Clone)/label_Gold", true).GetComponent<UILabel>();
                Run(() => gold.text == 5100.ToString("#,0"));
                Assert.Equal("28", EngineLoop.FindPath(Main + "/SeasonStateInfoGroup/SeasonMatchWaitingStateGroup/AwayTeamInfo/Label_HR", false).GetComponent<UILabel>().text);
            });
        }

        /// <summary>
        /// A season in its post-season final (tests/data/season-post): the post-season info seeds
        /// the two teams into SeasonPostSeasonTBL's final, the final quick-finished ends the
        /// series, the post-season rewards open their pages, and past the series' pages the season
        /// result opens again on its final page, whose end ends the season on the server.
        /// </summary>
        [Fact]
        public void PostSeasonFinalRunsToItsRewardsAndTheSeasonEnd()
        {
            RunSeason("season-post", log =>
            {
                SeasonScene scene = OpenSeason();
                SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
                Assert.Equal(SeasonSeries.PostSeason_S, seasonMgr.seriesType);
                PlayQuickMatch(scene);
                Assert.True(seasonMgr.postSeason.IsSeriesEnding(SeasonSeries.PostSeason_S));

                Run(() => scene.sceneMgr.currentObject is SeasonResultScene);
                Assert.Contains("R_SEASON_POSTSEASON_REWARD", log.ToString());
                var result = (SeasonResultScene)scene.sceneMgr.currentObject;
                const string Final = Root + "SeasonResultSceneUI(Clone)/SeasonResultFinalPageUI(Clone)";
                for (int page = 0; page < 3 && EngineLoop.FindPath(Final, false) == null; ++page)
                {
                    result.OnNextPage();
                    EngineLoop.RunFrame();
                }
                Assert.NotNull(EngineLoop.FindPath(Final, false));
                result.OnNextPage();
                Run(() => seasonMgr.status == SeasonStatus.None);
                Assert.Contains("R_SEASON_END", log.ToString());
            });
        }

        /// <summary>
        /// A three-team season at its rest round (tests/data/season-allstar, level 2): the round's
        /// other match is simulated and sent, the box of the round's other results lists it, and
        /// the next round's all-star game picks both all-star teams from the two leagues, plays
        /// quick-finished to its end on the server and leads on to round 4.
        /// </summary>
        [Fact]
        public void RestRoundShowsTheOtherResultsAndTheAllStarGameFollows()
        {
            RunSeason("season-allstar", log =>
            {
                SeasonScene scene = OpenSeason();
                SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
                Send(Main, "OnMatchStart");
                Send("MainUI/MessageBox(Clone)", "OnOk");
                Run(() => EngineLoop.FindPath("MainUI/SeasonMatchOtherRecordBoxUI(Clone)", false) != null, 10000);
                Assert.Equal(1, EngineLoop.FindPath("MainUI/SeasonMatchOtherRecordBoxUI(Clone)/grid", false).childCount);
                Assert.Contains("R_SEASON_BREAKTIME", log.ToString());

                Assert.True(seasonMgr.isPlayAllStar);
                PlayQuickMatch(scene, () =>
                {
                    Assert.IsType<SeasonAllStarGameScene>(scene.sceneMgr.currentObject);
                    Assert.Equal(25, seasonMgr.asFactory.aTeam.players.Count);
                    Send(Root + "SeasonAllStarGameSceneUI(Clone)", "OnStartGame");
                });
                Assert.Contains("R_SEASON_ALLSTAR_END", log.ToString());
                Assert.Equal(4, seasonMgr.roundNumber);
            });
        }

        // A user logged in to a stand-in server that answers from tests/data/<replies>.
        static void RunSeason(string replies, Action<StringWriter> job)
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            var log = new ServerLog();
            // the play settings the match box saves (PlayerPrefs), put back after the job
            Match.PlayType playType = Season.Utility.playType;
            Match.PlayStyle playStyle = Season.Utility.playStyle;
            bool playQuick = Season.Utility.playQuick;
            int passInning = Season.Utility.passInning, quickCount = Season.Utility.quickCount;
            using (StandInServer stand = new StandInServer(app.packetKey, FindData(replies)) { log = log })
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
                    // as a freshly started program: no request of the last test's connection still
                    // waits for its answer (a waiting one locks its next send)
                    PacketChecker.UnlockAll();
                    // as LoginScene does: this login's load packets, not the last test's, log in
                    Net.GServer.OnLogin(false);
                    Net.GServer.OnLoadDataCount(0);
                    PacketWriter login = net.PacketEx(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_AES);
                    login.SerializeA("user");
                    Assert.True(login.SendPacketEx(false));
                    Run(() => Net.GServer.isLogin);
                    job(log);
                }
                finally
                {
                    Season.Utility.playType = playType;
                    Season.Utility.playStyle = playStyle;
                    Season.Utility.playQuick = playQuick;
                    Season.Utility.passInning = passInning;
                    Season.Utility.quickCount = quickCount;
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    AppData.Destroy();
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
