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
    public class ClubTests
    {
        const string ListPath = "MainUI/ClubSceneUI(Clone)/ClubSearchSceneUI(Clone)/ClubListUI(Clone)";

        /// <summary>
        /// A user outside a club opens ClubScene: its search screen sends the default search, and
        /// the stand-in's two clubs (tests/data/club) leave the "no data" view for the list; a
        /// name of one letter typed in the list's search input is refused with no request.
        /// </summary>
        [Fact]
        public void SearchScreenListsTheClubsFound()
        {
            Run(Path.Combine("..", "..", "..", "..", "data", "club"), (net, log) =>
            {
                SceneManager.LoadScene("ClubScene");
                Frames(net, () => log.ToString().Contains("-> A_CLUB_SEARCH"));
                ClubSearchClubListUI list = EngineLoop.FindPath(ListPath, true).GetComponent<ClubSearchClubListUI>();
                Assert.Equal(2, list.searchList.Count);
                Assert.False(((GameObject)Field(list, "object_NoDataRoot")).activeSelf);
                Assert.True(((GameObject)Field(list, "object_MainRoot")).activeSelf);

                ((UIInput)Field(list, "input_Search")).value = "B";
                list.OnDetailSearch();
                EngineLoop.RunFrame();
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "<- R_CLUB_SEARCH"));
            });
        }

        /// <summary>
        /// The stand-in on the data folder, the game's network joined to it, then the job; the
        /// scene and the connection are left as the next test expects them.
        /// </summary>
        internal static void Run(string dataDir, Action<NetworkManager, StringWriter> job)
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            var log = new StringWriter();
            using (StandInServer stand = new StandInServer(app.packetKey, dataDir) { log = log })
            {
                try
                {
                    AppConfig.Setting();
                    AppData.Initialize();
                    Singleton<ClubManager>.Inst.Initialize();
                    if (UIManager.uiMainMgr == null)
                        MainUI.Initialize();
                    net.Initialize(app);
                    net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                    stand.Listen(ServerKind.Club, 0);
                    bool? connected = null;
                    net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                    Frames(net, () => connected != null);
                    job(net, log);
                }
                finally
                {
                    net.Disconnect(SERVER_TYPE.CSERVER);
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    SceneManager.LoadScene("MainMenuScene");
                    EngineLoop.RunFrame();
                    Singleton<ClubManager>.Inst.Initialize();
                    PacketChecker.UnlockAll();
                    AppData.Destroy();
                }
            }
        }

        internal static object Field(object target, string name)
        {
            return target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
        }

        // Frames with the network pumped, as AppNetwork's object pumps it, until done.
        internal static void Frames(NetworkManager net, Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(10);
            }
            EngineLoop.RunFrame();
            Assert.True(done(), "timed out");
        }
    }
}
