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
    public class FriendTests
    {
        /// <summary>
        /// A name searched on the friends screen is confirmed in the message box; its OK sends the
        /// search, the team found is sent a request, and the request tab's sent list shows it.
        /// </summary>
        [Fact]
        public void SearchedNameIsConfirmedRequestedAndListedAsSent()
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            var log = new ServerLog();
            using (StandInServer stand = new StandInServer(app.packetKey, DataDir("friend")) { log = log })
            {
                try
                {
                    AppConfig.Setting();
                    AppData.Initialize();
                    net.Initialize(app);
                    net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                    bool? connected = null;
                    net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                    Run(net, () => connected != null);

                    SceneManager.LoadScene("FriendScene");
                    Run(net, () => EngineLoop.FindPath("MainUI/FriendSceneUI(Clone)", false) != null);
                    EngineLoop.FindPath("MainUI/FriendSceneUI(Clone)/input_friend", true).GetComponent<UIInput>().value = "Sharks";
                    EngineLoop.FindPath("MainUI/FriendSceneUI(Clone)", true).SendMessage("OnSearchFriend");
                    EngineLoop.RunFrame();
                    EngineLoop.FindPath("MainUI/MessageBox(Clone)", true).SendMessage("OnOk");
                    FriendList sent = Singleton<FriendManager>.Inst.GetFriends(FriendType.Request);
                    Run(net, () => sent.friendCount > 0);

                    Assert.Equal("Sharks", sent[0].friendName);
                    Assert.Contains("R_FRIEND_SEARCH", log.ToString());
                    Assert.Contains("R_FRIEND_REQUEST", log.ToString());
                    // the friends counted against GameCommonTBL's most
                    Assert.EndsWith("/50", EngineLoop.FindPath("MainUI/FriendSceneUI(Clone)/label_friend", false).GetComponent<UILabel>().text);
                }
                finally
                {
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    // a request sent by an earlier test's scene while this one ran stays unanswered
                    PacketChecker.UnlockAll();
                    Singleton<FriendManager>.Inst.GetFriends(FriendType.Request).Clear();
                    Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept).Clear();
                    AppData.Destroy();
                }
            }
        }

        /// <summary>
        /// A friend invited to a friendship match accepts and, on the match screen, readies; the
        /// host's start joins the match on the stand-in's versus server. The friend watches, so the
        /// user's game leads the match and plays his side too: the user's pitcher faces the friend's
        /// first batter, the half inning changes on the server's word, and the user bats through the
        /// batter screen's swing button. He touches the screen as he plays, so his game keeps his
        /// side (it hands it to the AI only after GameCommonTBL's PVPForcedConversion seconds
        /// untouched); the server ends the match and the friendship result shows what it is sent.
        /// </summary>
        [Fact]
        public void FriendshipMatchPlaysToItsResult()
        {
            const string View = "MainUI/uiPrefab/FriendShipMatchResultSceneUI(Clone)/FriendShipMatchResultViewUI(Clone)";
            const string Swing = "MainUI/GamePlaySceneUI(Clone)/BatterUI(Clone)/ControlButtonUI(Clone)/button_Objects[0]";
            VersusTests.RunVersus(null, log =>
            {
                SceneManager.LoadScene("FriendScene");
                VersusTests.Run(() => Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept).friendCount > 0);
                VersusTests.Send("MainUI/FriendSceneUI(Clone)/FriendListSceneUI(Clone)/Grid/prefab", "OnMatch");
                VersusTests.Run(() => Singleton<VersusManager>.Inst.vsFriendly.setInfo.IsReady == 1);
                VersusTests.Send("MainUI/uiPrefab/FriendShipMatchMainUI(Clone)/VersusMatchFriendBottom", "OnMatchStart");
                int swings = 0;
                VersusTests.Run(() =>
                {
                    if (Time.frameCount % 60 == 0)
                        Input.Tap();
                    Match.GameManager game = Match.Instance.gameMgr;
                    if (game?.gameInfo != null && game.GetGameState() == Match.StateType.Throw && game.attackTeam.isControl
                        && !game.gameInfo.isSwing && game.ballMgr.pitchRatio > 0.75f && EngineLoop.FindPath(Swing, false) != null)
                    {
                        Assert.Equal(Match.PlayModuleType.Network, game.curModuleType);
                        VersusTests.Send(Swing, "OnActionPress");
                        swings++;
                    }
                    return EngineLoop.FindPath(View, false) != null;
                }, 180000);

                string server = log.ToString();
                Assert.Contains("Game: <- N_EXERCISE_START", server);
                Assert.Contains("Versus: <- R_USER_JOIN", server);
                Assert.Equal(2, Regex.Matches(server, "-> E_MATCH_BATTER_ADMISSION").Count);
                Assert.True(swings > 0);
                Assert.Contains("<- N_MATCH_SWING", server.Substring(server.IndexOf("-> E_MATCH_INNING_CHANGE")));
                Assert.DoesNotContain("N_PLAYER_STATUS (10003), 1 bytes: 06", server);
                Transform board = EngineLoop.FindPath(View + "/root_object/prefab_object(Clone)", true);
                Assert.Equal("0", board.Find("label_awayScore").GetComponent<UILabel>().text);
                Assert.Equal("0", board.Find("label_homeScore").GetComponent<UILabel>().text);

                // the reward pick
                VersusTests.Send(View, "OnClickNext");
                const string Pages = "MainUI/uiPrefab/FriendShipMatchResultSceneUI(Clone)/";
                VersusTests.PickReward(Pages + "FriendShipMatchRewardPickUI(Clone)", "goRoot_RewardPick/MatchRewardPickUI(Clone)", "slotRoots[2]", Pages + "FriendShipMatchRewardViewUI(Clone)");
            }, folder: "friend");
        }

        // A folder of tests/data, found above the test's build folder.
        internal static string DataDir(string job)
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                string path = Path.Combine(d.FullName, "tests", "data", job);
                if (Directory.Exists(path))
                    return path;
            }
            throw new DirectoryNotFoundException(job);
        }

        // Frames with the network pumped, as AppNetwork's object pumps it, until done.
        internal static void Run(NetworkManager net, Func<bool> done)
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
