extern alias server;

using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    public class ShopTests
    {
        const string Element = "MainUI/ShopPopUpUI(Clone)/grid_ShopList/element_Shop";

        /// <summary>
        /// Goods clicked in the shop go to its product box: diamonds bought with real money go to
        /// the store, which answers unpaid, and the user is told; goods bought with gold are asked
        /// of the server and the gold left shows, and once the gold is short the buy is refused
        /// without asking. Opened again while it shows, the shop still gives back the bar it was
        /// opened over.
        /// </summary>
        [Fact]
        public void GoodsClickedAreBoughtThroughTheirOwnPath()
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            var log = new ServerLog();
            using (StandInServer stand = new StandInServer(app.packetKey, FriendTests.DataDir("shop")) { log = log })
            {
                try
                {
                    AppConfig.Setting();
                    AppData.Initialize();
                    net.Initialize(app);
                    net.CallBackRecv(GlobalProtocol.OnRecvMessage);
                    net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                    bool? connected = null;
                    net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                    FriendTests.Run(net, () => connected != null);
                    UserBase user = Singleton<UserBase>.Inst;
                    user.SetMoney(E_GAME_MONEY.eGM_POINT, 1000);
                    user.SetMoney(E_GAME_MONEY.eGM_CASH, 0);

                    // as the main menu's diamond shop button opens it, over what the game makes at
                    // its start (AppMaster's goods, the root UI) and the menu's bar
                    Singleton<GoodsManager>.Inst.Initialize();
                    if (null == UIManager.uiMainMgr)
                        MainUI.Initialize();
                    MainBottomUI.Active(MainBottomUI.Type.Main, "Main Menu");
                    ShopPopUp.Open((int)GoodsCategory.Charge);
                    FriendTests.Run(net, () => EngineLoop.FindPath(Element, false) != null);
                    Buy(net);
                    Assert.Equal(string.Format(Manage.Utility.GetString(936389), -2), EngineLoop.FindPath("MainUI/MessageBox(Clone)/BoxArea/Message", true).GetComponent<UILabel>().text);
                    Assert.Equal(0, user.GetMoney(E_GAME_MONEY.eGM_CASH));

                    EngineLoop.FindPath("MainUI/MessageBox(Clone)", true).SendMessage("OnOk");

                    EngineLoop.FindPath("MainUI/ShopPopUpUI(Clone)", true).SendMessage("OnClick_Toggle_3");
                    FriendTests.Run(net, () => Regex.Matches(log.ToString(), "-> A_SHOP_LIST").Count >= 2);
                    EngineLoop.RunFrame();
                    Buy(net);
                    FriendTests.Run(net, () => user.GetMoney(E_GAME_MONEY.eGM_POINT) == 400);
                    Buy(net);
                    for (int frame = 0; frame < 30; ++frame)
                        net.Update();

                    Assert.Equal(400, user.GetMoney(E_GAME_MONEY.eGM_POINT));
                    Assert.Single(Regex.Matches(log.ToString(), "<- R_SHOP_BUY"));

                    // the top bar's shop button pressed while the shop shows, then the shop's back:
                    // the menu gets its own bar back
                    EngineLoop.FindPath("MainUI/MainTopUI(Clone)", true).SendMessage("OnStarShop");
                    EngineLoop.RunFrame();
                    EngineLoop.FindPath("MainUI/MainBottomUI(Clone)", true).SendMessage("OnLeftClick");
                    EngineLoop.RunFrame();
                    Assert.Equal("Main Menu", EngineLoop.FindPath("MainUI/MainBottomUI(Clone)/label_Title", true).GetComponent<UILabel>().text);
                }
                finally
                {
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    PacketChecker.UnlockAll();
                    AppData.Destroy();
                }
            }
        }

        // A click on the first goods listed, then the product box's buy button.
        static void Buy(NetworkManager net)
        {
            EngineLoop.FindPath(Element, true).SendMessage("OnClick_ShopElement");
            EngineLoop.RunFrame();
            EngineLoop.FindPath("MainUI/ShopProductBox(Clone)", true).SendMessage("OnClick_Buy");
            EngineLoop.RunFrame();
        }
    }
}
