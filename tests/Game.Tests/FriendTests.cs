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
        /// host's start joins the match on the stand-in's versus server, whose messages take it
        /// from its intro to its end, and the friendship result shows the result it is sent.
        /// </summary>
        [Fact]
        public void FriendshipMatchPlaysToItsResult()
        {
            const string View = "MainUI/uiPrefab/FriendShipMatchResultSceneUI(Clone)/FriendShipMatchResultViewUI(Clone)";
            VersusTests.RunVersus(null, log =>
            {
                SceneManager.LoadScene("FriendScene");
                VersusTests.Run(() => Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept).friendCount > 0);
                VersusTests.Send("MainUI/FriendSceneUI(Clone)/FriendListSceneUI(Clone)/Grid/prefab", "OnMatch");
                VersusTests.Run(() => Singleton<VersusManager>.Inst.vsFriendly.setInfo.IsReady == 1);
                VersusTests.Send("MainUI/uiPrefab/FriendShipMatchMainUI(Clone)/VersusMatchFriendBottom", "OnMatchStart");
                VersusTests.Run(() => EngineLoop.FindPath(View, false) != null, 60000);

                Assert.Contains("Game: <- N_EXERCISE_START", log.ToString());
                Assert.Contains("Versus: <- R_USER_JOIN", log.ToString());
                Transform board = EngineLoop.FindPath(View + "/root_object/prefab_object(Clone)", true);
                Assert.Equal("1", board.Find("label_awayScore").GetComponent<UILabel>().text);
                Assert.Equal("3", board.Find("label_homeScore").GetComponent<UILabel>().text);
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
