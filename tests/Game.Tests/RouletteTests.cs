extern alias server;

using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    public class RouletteTests
    {
        const string Gamble = "MainUI/BackgroundUI(Clone)/RouletteSceneUI(Clone)/uiGamble";

        /// <summary>
        /// The gold wheel's free spin, from the main menu's roulette button (shown: GameCommonTBL's
        /// ROULETTE_ON_OFF is 1): the spin is asked of the server, the wheel turns to the slot the
        /// reply names and the result list shows that slot's item; the free spin is used up.
        /// </summary>
        [Fact]
        public void FreeSpinShowsTheSlotWon()
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            var log = new ServerLog();
            // what the login's CDN step leaves: the app config
            var config = typeof(LoginStateCDNCheck).GetProperty("appConfig");
            object loaded = config.GetValue(null);
            config.SetValue(null, new Garlania.Service.Patch.AppConfigJson());
            using (StandInServer stand = new StandInServer(app.packetKey, FriendTests.DataDir("roulette")) { log = log })
            {
                try
                {
                    AppConfig.Setting();
                    AppData.Initialize();
                    net.Initialize(app);
                    net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                    bool? connected = null;
                    net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                    FriendTests.Run(net, () => connected != null);

                    SceneManager.LoadScene("MainMenuScene");
                    FriendTests.Run(net, () => EngineLoop.FindPath("MainUI/MainMenuSceneUI(Clone)", false) != null);
                    Assert.True(EngineLoop.FindPath("MainUI/MainMenuSceneUI(Clone)/button_Roulette", true).gameObject.activeInHierarchy);
                    EngineLoop.FindPath("MainUI/MainMenuSceneUI(Clone)", true).SendMessage("OnRoulette");
                    FriendTests.Run(net, () => EngineLoop.FindPath("MainUI/BackgroundUI(Clone)/RouletteSceneUI(Clone)/uiSelect/uiGrid/prefabItem", false) != null);
                    EngineLoop.FindPath("MainUI/BackgroundUI(Clone)/RouletteSceneUI(Clone)/uiSelect/uiGrid/prefabItem", true).SendMessage("OnClickRouletteItem");
                    EngineLoop.RunFrame();
                    EngineLoop.FindPath(Gamble, true).SendMessage("OnClickOnce");
                    UILabel won = EngineLoop.FindPath(Gamble + "/uiResultList/slot_ResultItems[0]/label_ItemName", true).GetComponent<UILabel>();
                    FriendTests.Run(net, () => Singleton<RouletteManager>.Inst.freeRouletteCount == 0);
                    for (int frame = 0; frame < 2000 && won.text != "30"; ++frame)
                        EngineLoop.RunFrame();

                    Assert.Equal("30", won.text);
                    Assert.Contains("R_ROULETTE_RECV", log.ToString());
                }
                finally
                {
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    // a request sent by an earlier test's scene while this one ran stays unanswered
                    PacketChecker.UnlockAll();
                    Singleton<RouletteManager>.Inst.Cleanup();
                    AppData.Destroy();
                    config.SetValue(null, loaded);
                }
            }
        }
    }
}
