extern alias server;

using System;
using System.Diagnostics;
using System.IO;
using Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    // PlayerRecruitScene as a user runs it from its lobby, against the stand-in server on
    // tests/data/recruit (a user with 5000 points and one card on no roster).
    public class RecruitTests
    {
        const string Scene = "MainUI/PlayerRecruitSceneUI(Clone)/";
        const string Lobby = Scene + "PlayerRecruitLobbySceneUI(Clone)/goRoot_RecruitLobby/PlayerRecruitLobbySelectUI(Clone)/uiLobbyItemList";

        static UserBase user { get { return Singleton<UserBase>.Inst; } }
        static CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }

        /// <summary>
        /// A scouter sent from the scout page brings back cards of the scouted players; hiring one
        /// through the confirm popup sends R_SCOUT_RECRUIT, and the card joins the user's cards
        /// with the points left shown.
        /// </summary>
        [Fact]
        public void ScoutedPlayerIsHired()
        {
            string log = Run(net =>
            {
                Send(Lobby + "[1]", "OnScout");
                string send = Scene + "ScoutSceneUI(Clone)/ScoutMainGroup(Clone)/uiGrid/Scouter_01";
                Frames(net, () => Shown(send));
                Send(send, "OnClickScout");
                Send("MainUI/ScouterSendPopupUI(Clone)", "OnClickOKBtn");
                string player = Scene + "ScoutSceneUI(Clone)/ScoutReportGroup(Clone)/uiScoutPlayerItem[0]";
                Frames(net, () => Shown(player + "/go_FrontCardDummy/prefab_FrontCard(Clone)"));
                Assert.Equal(10000002, Find(player + "/go_FrontCardDummy/prefab_FrontCard(Clone)").GetComponent<CardUI>().playerID);
                // two players scouted: the report's third card slot holds none and is not shown
                Assert.False(Shown(Scene + "ScoutSceneUI(Clone)/ScoutReportGroup(Clone)/uiScoutPlayerItem[2]"));

                Send(player, "OnClickRecruit");
                Send("MainUI/PlayerRecruitCommonPopupUI(Clone)", "OnClick1stBtn");
                Frames(net, () => cardMgr.FindCard(501) != null);
            });
            Assert.Contains("R_SCOUT_RECRUIT (1298), 2 bytes: 0101", log);
            Assert.Equal(10000002, cardMgr.FindCard(501).playerID);
            Assert.Equal(3700, user.GetMoney(E_GAME_MONEY.eGM_POINT));
        }

        /// <summary>
        /// The market lists its players; buying the one on sale sends R_AUCTION_BUY with the card
        /// and price and refreshes its price list, which is emptied and filled again; the user's
        /// own card, put up for sale at the average price shown in its colours, leaves the cards
        /// held.
        /// </summary>
        [Fact]
        public void AuctionBuyAndSale()
        {
            string prices = Scene + "PlayerRecruitAuctionSceneUI(Clone)/uiRecruit/uiPlayerPriceList/uiPlayerEnchantList/uiGrid";
            string log = Run(net =>
            {
                Send(Lobby + "[0]", "OnAuction");
                Frames(net, () => 2 == Find(prices).childCount);
                Send(Scene + "PlayerRecruitAuctionSceneUI(Clone)/uiRecruit/uiPlayerInfo", "OnClickRecruit");
                Send("MainUI/MessageBox(Clone)", "OnOk");
                Frames(net, () => 4200 == user.GetMoney(E_GAME_MONEY.eGM_POINT));
                Frames(net, () => 2 == Find(prices).childCount);

                Send(Scene + "PlayerRecruitAuctionSceneUI(Clone)/uiRecruit", "OnClickRegistTap");
                // The card's prices come first, then the sale slots.
                Frames(net, () => 5 == Singleton<AuctionManager>.Inst.registCountMax);
                Send(Scene + "PlayerRecruitAuctionSceneUI(Clone)/uiRegist/uiPlayerInfo", "OnClickRegist");
                Frames(net, () => Shown("MainUI/AuctionRegistBoxUI(Clone)"));
                // The price in two colours, the unit's digit apart (NGUI colour codes).
                Assert.Equal("[8c5933]1,00[ff8c1a]0", Find("MainUI/AuctionRegistBoxUI(Clone)/uiUserPrice/label_Price").GetComponent<UILabel>().text);
                Send("MainUI/AuctionRegistBoxUI(Clone)", "OnClickRegist");
                Send("MainUI/PlayerRecruitCommonPopupUI(Clone)", "OnClick1stBtn");
                Frames(net, () => cardMgr.FindCard(1) == null);
            });
            // Player 10000003 at enchant 1 for 800; card 1 for the average 1000, unlocked.
            Assert.Contains("R_AUCTION_BUY (1010), 13 bytes: 83969800012003000000000000", log);
            Assert.Equal(2, log.Split("R_AUCTION_GOODS_GRAPH").Length - 1);
            Assert.Contains("R_AUCTION_REGIST (1025), 13 bytes: 01000000E80300000000000000", log);
            Assert.Equal(4950, user.GetMoney(E_GAME_MONEY.eGM_POINT));
        }

        /// <summary>
        /// Entering the card pieces sends R_PIECE_INFO and lists the players with pieces; the one
        /// with enough pieces is combined through the confirm popup and its pieces are spent.
        /// </summary>
        [Fact]
        public void PiecesCombineIntoACard()
        {
            string list = Scene + "PlayerPieceSceneUI(Clone)/PlayerPieceMainGroup(Clone)/uiGrid/";
            string log = Run(net =>
            {
                Send(Lobby + "[2]", "OnPlayerPiece");
                Frames(net, () => Shown(list + "PlayerPieceListItem_0"));
                Send(list + "PlayerPieceListItem_0", "OnClickExChange");
                Send("MainUI/PlayerRecruitCommonPopupUI(Clone)", "OnClick1stBtn");
                Frames(net, () => 4800 == user.GetMoney(E_GAME_MONEY.eGM_POINT));
                Assert.Equal("2 / 10", Find(list + "PlayerPieceListItem_0/label_PieceCount").GetComponent<UILabel>().text);
            });
            Assert.Contains("R_PIECE_EXCHANGE (1278), 1 bytes: 01", log);
        }

        // Logs in to the stand-in server on tests/data/recruit (its load packets give the user),
        // opens PlayerRecruitScene on its lobby, runs the job and gives the server's log.
        static string Run(Action<NetworkManager> job)
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            string data = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "data", "recruit");
            var log = new ServerLog();
            using (StandInServer stand = new StandInServer(app.packetKey, data) { log = log })
            {
                try
                {
                    // What an earlier test's scene left running (a login connecting) ends with it; the
                    // error box its connect may still open is answered, and the login it reloads
                    // does not start.
                    SceneManager.LoadScene("RecruitTests");
                    Stopwatch drain = Stopwatch.StartNew();
                    while (drain.ElapsedMilliseconds < 300)
                    {
                        net.Update();
                        EngineLoop.RunFrame();
                    }
                    if (Shown("MainUI/MessageBox(Clone)"))
                        Find("MainUI/MessageBox(Clone)").SendMessage("OnOk");
                    SceneManager.LoadScene("RecruitTests");
                    EngineLoop.RunFrame();
                    AppConfig.Setting();
                    AppMaster.Initialize();
                    AppData.Initialize();
                    cardMgr.Cleanup();
                    Singleton<ClubManager>.Inst.Initialize();
                    net.Initialize(app);
                    // No scene holds the network yet: the global protocol takes the load packets.
                    net.CallBackRecv(GlobalProtocol.OnRecvMessage);
                    net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                    bool? connected = null;
                    net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                    Frames(net, () => connected != null);
                    Assert.True(connected);
                    PacketWriter login = net.PacketEx(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_AES);
                    login.SerializeA("user");
                    Assert.True(login.SendPacketEx(false));
                    Frames(net, () => cardMgr.FindCard(1) != null && 5000 == user.GetMoney(E_GAME_MONEY.eGM_POINT));

                    // As the main menu's scout button opens it, on its lobby.
                    AppScene.Load(SceneType.PlayerRecruitScene, (int)PlayerRecruitSubScene.Type.Lobby, true);
                    // The lobby reply opens the card pieces with today's 3 pieces.
                    Frames(net, () => Shown(Lobby + "[2]/label_Desc[0]") && "3" == Find(Lobby + "[2]/label_Desc[0]").GetComponent<UILabel>().text);
                    job(net);
                }
                finally
                {
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    AppData.Destroy();
                }
            }
            return log.ToString();
        }

        static Transform Find(string path)
        {
            return EngineLoop.FindPath(path, true);
        }

        static bool Shown(string path)
        {
            Transform t = Find(path);
            return t != null && t.gameObject.activeInHierarchy;
        }

        // As a finger: only what is shown can be pressed.
        static void Send(string path, string method)
        {
            Assert.True(Shown(path), path + " is not shown");
            Find(path).gameObject.SendMessage(method);
            EngineLoop.RunFrame();
        }

        // Frames with the network pumped, as AppNetwork's object pumps it, until done.
        static void Frames(NetworkManager net, Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                net.Update();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(5);
            }
            Assert.True(done(), "timed out");
        }
    }
}
