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
            Run(FriendTests.DataDir("club"), (net, log) =>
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
        /// Joining as a user does, from a club of the search list through the enter box: the join
        /// notice carries the club and the greeting, the box closes once it is sent, and only the
        /// server's E_CLUB_JOIN_FINISH (pushed after it, tests/data/club/N_CLUB_JOIN_SEND.push)
        /// makes the user a member, who then joins the club server.
        /// </summary>
        [Fact]
        public void JoinFromTheSearchListMakesAMemberOnTheServersWord()
        {
            Run(FriendTests.DataDir("club"), (net, log) =>
            {
                SceneManager.LoadScene("ClubScene");
                Frames(net, () => log.ToString().Contains("-> A_CLUB_SEARCH"));
                EngineLoop.FindPath(ListPath + "/unit_ScrollView/uiGrid", true).GetChild(0).GetComponent<ClubSearchListItemUI>().OnClickEnter();
                EngineLoop.RunFrame();
                ClubEnterBoxUI box = EngineLoop.FindPath("MainUI/ClubEnterBoxUI(Clone)", true).GetComponent<ClubEnterBoxUI>();
                ((UIInput)Field(box, "input_UserDesc")).value = "Hi";
                Assert.False(Singleton<ClubManager>.Inst.isJoin);

                box.OnOK();
                Assert.False(box.gameObject.activeSelf);
                Frames(net, () => log.ToString().Contains("Club: <- R_CLUB_USERJOIN"));
                // Club 77, then "Hi" (UInt16 4, then UTF-16), then the lineup's overall.
                Assert.Matches("<- N_CLUB_JOIN_SEND .*: 4D000000040048006900", log.ToString());
                Assert.True(Singleton<ClubManager>.Inst.isJoin);
                Assert.Equal(77, Singleton<ClubManager>.Inst.clubBase.clubKey);
            });
        }

        /// <summary>
        /// A club founded as a user founds it (tests/data/club-create): the create box refuses an
        /// empty name; with a name, a description, an emblem and a background picked, the confirm
        /// box's OK sends R_CLUB_CREATE with them and the user's nation, the top bar shows the gold
        /// the reply leaves, and closing the result opens the new club's main view.
        /// </summary>
        [Fact]
        public void FoundedClubOpensItsMainView()
        {
            Run(FriendTests.DataDir("club-create"), (net, log) =>
            {
                LoginAs(net);
                SceneManager.LoadScene("ClubScene");
                Frames(net, () => log.ToString().Contains("-> A_CLUB_SEARCH"));
                UILabel gold = EngineLoop.FindPath("MainUI/MainTopUI(Clone)/label_Gold", true).GetComponent<UILabel>();
                Frames(net, () => gold.text == "5,000");
                EngineLoop.FindPath("MainUI/ClubSceneUI(Clone)/ClubSearchSceneUI(Clone)/CreateUI(Clone)", false).GetComponent<ClubMenuButtonUI>().OnAction();
                const string box = "MainUI/ClubCreateBoxUI(Clone)";
                ClubCreateBoxUI create = EngineLoop.FindPath(box, false).GetComponent<ClubCreateBoxUI>();
                create.OnOK();
                Assert.DoesNotContain("R_CLUB_CREATE", log.ToString());

                EngineLoop.FindPath(box + "/uiCreateMain/input_Name", true).GetComponent<UIInput>().value = "Owls";
                EngineLoop.FindPath(box + "/uiCreateMain/input_Desc", true).GetComponent<UIInput>().value = "Hello";
                create.OnClickEmblemGroup();
                EngineLoop.FindPath(box + "/uiEmblem/unit_IconList/uiGrid", true).GetChild(0).GetComponent<ClubCreateBoxEmblemListItemUI>().OnClickAction();
                EngineLoop.FindPath(box + "/uiEmblem/unit_ColorList/uiGrid", true).GetChild(0).GetComponent<ClubCreateBoxEmblemListItemUI>().OnClickAction();
                create.OnOK();
                create.OnClickImageGroup();
                EngineLoop.FindPath(box + "/uiBackSkin/unit_SkinList/uiGrid", true).GetChild(0).GetComponent<ClubCreateBoxEmblemListItemUI>().OnClickAction();
                create.OnOK();
                create.OnOK();
                EngineLoop.RunFrame();
                MessageBoxUI.main.OnOk();
                Frames(net, () => log.ToString().Contains("-> A_CLUB_CREATE"));
                Frames(net, () => gold.text == "4,000");
                // "Owls", "Hello", the emblem (icon 1, colour 1, background 1), join and access
                // types, the lineup's overall, then the user's nation (3).
                Assert.Matches("<- R_CLUB_CREATE .*: 08004F0077006C0073000A00480065006C006C006F00010001010000.{8}03", log.ToString());

                create.OnClose();
                Frames(net, () => EngineLoop.FindPath("MainUI/ClubSceneUI(Clone)/ClubMainSceneUI(Clone)", false) != null);
                Assert.Equal("Owls", EngineLoop.FindPath("MainUI/ClubSceneUI(Clone)/ClubMainSceneUI(Clone)/MyInfoUI(Clone)/uiInfoList/menu_ClubCard/clubCardUI/unit_ClubBase/label_ClubName", false).GetComponent<UILabel>().text);
            });
        }

        /// <summary>
        /// A member (tests/data/club-member: the login's load packets put the user in club 77)
        /// opens ClubScene on its main view: the game joins the club server, the four replies
        /// (club, members, community, buffs) show the view with the club and its online member, the
        /// buff box left closed, and loading again refreshes the shown lists in place.
        /// </summary>
        [Fact]
        public void MemberOpensTheMainViewWithItsMembers()
        {
            Run(FriendTests.DataDir("club-member"), (net, log) =>
            {
                const string main = "MainUI/ClubSceneUI(Clone)/ClubMainSceneUI(Clone)";
                EnterAsMember(net);
                Assert.Contains("Club: <- R_CLUB_USERJOIN", log.ToString());
                Assert.Equal(2, Singleton<ClubManager>.Inst.members.length);
                Assert.Equal("Bears", EngineLoop.FindPath(main + "/MyInfoUI(Clone)/uiInfoList/menu_ClubCard/clubCardUI/unit_ClubBase/label_ClubName", false).GetComponent<UILabel>().text);
                string online = main + "/MyInfoUI(Clone)/uiInfoList/menu_Online/unit_ScrollView/uiGrid";
                Assert.Equal(1, EngineLoop.FindPath(online, false).childCount);
                Assert.False(MainUI.IsActiveUI(UI.ClubBuffBoxUI));

                ClubInterface.OnConnectComplete();
                Frames(net, () => System.Text.RegularExpressions.Regex.Matches(log.ToString(), "-> A_CLUB_MEMBER_LIST").Count == 2);
                Assert.Equal(1, EngineLoop.FindPath(online, false).childCount);
                Assert.Equal("Tigers", EngineLoop.FindPath(online, false).GetChild(0).GetComponentInChildren<UILabel>().text);
            });
        }

        /// <summary>
        /// The member's club holds stadium 1, whose war is on (tests/data/club-member's
        /// A_CLUB_OCCUPY_INTO): the occupation screen, hidden until its reply, shows with the
        /// button that enters the field.
        /// </summary>
        [Fact]
        public void OccupationScreenShowsTheFieldEntryDuringTheWar()
        {
            Run(FriendTests.DataDir("club-member"), (net, log) =>
            {
                EnterAsMember(net);
                const string occupy = "MainUI/ClubSceneUI(Clone)/ClubOccupyMainSceneUI(Clone)";
                ClubInterface.OnMoveSubScene(ClubSceneState.OccupyMain);
                Frames(net, () => EngineLoop.FindPath(occupy, false) != null);
                Assert.Equal(Club.OccupyState.Ing, Singleton<ClubManager>.Inst.occupyMgr.state);
                Assert.Equal(Manage.Utility.GetString(970602), EngineLoop.FindPath(occupy + "/ButtonUI(Clone)/label_Name", false).GetComponent<UILabel>().text);
            });
        }

        /// <summary>
        /// The war as a member fights it (tests/data/club-member): the field lists the other club's
        /// user, whose pick and the enter button send R_CLUB_OCCUPY_MATCH_START with him and his
        /// club; the reply's teams pass the match start to the simulated match, which reports its
        /// turns and asks for the match's end; the result shows the simulated score, the user's
        /// outcome by it (the user is home) with the points won, and the gold the end gives; its
        /// next goes back to the field, whose back leads to the occupation screen, the match not
        /// played again.
        /// </summary>
        [Fact]
        public void FieldMatchIsSimulatedToItsResult()
        {
            Run(FriendTests.DataDir("club-member"), (net, log) =>
            {
                const string club = "MainUI/ClubSceneUI(Clone)/";
                EnterAsMember(net);
                ClubInterface.OnMoveSubScene(ClubSceneState.OccupyMain);
                Frames(net, () => EngineLoop.FindPath(club + "ClubOccupyMainSceneUI(Clone)", false) != null);
                EngineLoop.FindPath(club + "ClubOccupyMainSceneUI(Clone)/ButtonUI(Clone)", true).SendMessage("OnAction");
                Frames(net, () => EngineLoop.FindPath(club + "ClubOccupyFieldSceneUI(Clone)", false) != null);
                EngineLoop.FindPath(club + "ClubOccupyFieldSceneUI(Clone)/MatchInfoUI(Clone)/uiAwayInfo/grid/prefab", true).SendMessage("OnClickUser");
                EngineLoop.FindPath(club + "ClubOccupyFieldSceneUI(Clone)/BottomBarUI(Clone)", true).SendMessage("OnClickEnterGame");
                Frames(net, () => EngineLoop.FindPath(club + "ClubOccupyMatchResultSceneUI(Clone)", false) != null);

                // Stadium 1, slot 1, user 44 of division 1, club 78 of division 1, "Owls", "Eagles".
                Assert.Matches("<- R_CLUB_OCCUPY_MATCH_START .*: 01000000012C000000014E0000000108004F0077006C0073000C0045", log.ToString());
                Assert.Contains("<- N_CLUB_OCCUPY_MATCH_TURNEND", log.ToString());
                Assert.Contains("<- R_CLUB_OCCUPY_MATCH_END (1100), 8 bytes: 0100000007000000", log.ToString());
                Match.GameResult result = Singleton<ClubManager>.Inst.occupyMgr.matchDataMgr.gameResult;
                string view = club + "ClubOccupyMatchResultSceneUI(Clone)/uiView/root_object/prefab_object(Clone)";
                Assert.Equal(result.homeScore.ToString(), EngineLoop.FindPath(view + "/label_homeScore", true).GetComponent<UILabel>().text);
                int outcome = result.homeScore > result.awayScore ? 970689 : result.homeScore < result.awayScore ? 970688 : 970690;
                string point = EngineLoop.FindPath(view + "#8/label_GetPoint", true).GetComponent<UILabel>().text;
                Assert.StartsWith(Manage.Utility.GetString(outcome) + " 100", point);
                Frames(net, () => EngineLoop.FindPath("MainUI/MainTopUI(Clone)/label_Gold", true).GetComponent<UILabel>().text == "1,100");

                EngineLoop.FindPath(club + "ClubOccupyMatchResultSceneUI(Clone)/uiView", true).SendMessage("OnClickNext");
                Frames(net, () => EngineLoop.FindPath(club + "ClubOccupyFieldSceneUI(Clone)", false) != null);
                EngineLoop.FindPath("MainUI/MainBottomUI(Clone)", true).SendMessage("OnLeftClick");
                Frames(net, () => EngineLoop.FindPath(club + "ClubOccupyMainSceneUI(Clone)", false) != null);
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "<- N_CLUB_OCCUPY_MATCH_TURNEND"));
            });
        }

        /// <summary>
        /// A buff bought as a member does it: the buff box's shop tab lists the club shop's goods
        /// (R_SHOP_CLUB_LIST), a goods row's buy and the shop box's first sale slot send
        /// R_CLUB_BUFF_SHOP_BUY with the goods (5001) and the member's rank; the reply's buff joins
        /// the list the box shows and its club points stand, and the buff in a slot stays in use.
        /// </summary>
        [Fact]
        public void BuffBoughtInTheBuffShopJoinsTheClubsBuffs()
        {
            Run(FriendTests.DataDir("club-member"), (net, log) =>
            {
                const string box = "MainUI/ClubBuffBoxUI(Clone)";
                EnterAsMember(net);
                Singleton<GoodsManager>.Inst.Initialize();
                EngineLoop.FindPath("MainUI/ClubSceneUI(Clone)/ClubMainSceneUI(Clone)/MyInfoUI(Clone)/uiBuffInfo", true).SendMessage("OnOpenBuffBox");
                EngineLoop.FindPath(box + "/tapList[1]", true).SendMessage("OnClick");
                // The goods' rows, which alone show their buy button.
                Frames(net, () => log.ToString().Contains("-> A_CLUB_BUFF_SHOP_INFO") && EngineLoop.FindPath(box + "/grid/prefab/button_Buy", false) != null);
                EngineLoop.FindPath(box + "/grid/prefab", true).SendMessage("OnClickBuy");
                EngineLoop.FindPath("MainUI/ClubBuffShopBoxUI(Clone)/uiSlotItem[0]", true).SendMessage("OnClickItem");
                EngineLoop.FindPath("MainUI/ClubBuffShopBoxUI(Clone)", true).SendMessage("OnClickBuy");
                Frames(net, () => Singleton<ClubManager>.Inst.clubBase.clubPoint == 4000);
                Assert.Contains("<- R_CLUB_BUFF_SHOP_BUY (11048), 5 bytes: 8913000001", log.ToString());
                EngineLoop.FindPath(box + "/tapList[0]", true).SendMessage("OnClick");
                Assert.Equal(3, EngineLoop.FindPath(box + "/grid", true).childCount);
                // Buff 101, held by the first of the club's three slots, is still in use.
                Assert.Equal(Club.BuffType.Use, Singleton<ClubManager>.Inst.buffs.Get(101).type);
            });
        }

        /// <summary>
        /// The club shop opened from the main view, then the top bar's shop over it, whose list
        /// refreshes the club shop too: each back closes one shop, giving back the bar it was
        /// opened over, and the main view gets its own.
        /// </summary>
        [Fact]
        public void ClubShopGivesBackTheMainViewsBarAfterARefresh()
        {
            Run(FriendTests.DataDir("club-member"), (net, log) =>
            {
                EnterAsMember(net);
                Singleton<GoodsManager>.Inst.Initialize();
                EngineLoop.FindPath("MainUI/ClubSceneUI(Clone)/ClubMainSceneUI(Clone)/MyInfoUI(Clone)", true).SendMessage("OnClickShop");
                Frames(net, () => log.ToString().Contains("-> A_SHOP_CLUB_LIST"));
                EngineLoop.FindPath("MainUI/MainTopUI(Clone)", true).SendMessage("OnStarShop");
                Frames(net, () => log.ToString().Contains("-> A_SHOP_LIST"));
                UILabel title = EngineLoop.FindPath("MainUI/MainBottomUI(Clone)/label_Title", true).GetComponent<UILabel>();
                Assert.Equal(Manage.Utility.GetString(936392), title.text);

                EngineLoop.FindPath("MainUI/MainBottomUI(Clone)", true).SendMessage("OnLeftClick");
                Assert.Equal(Manage.Utility.GetString(970283), title.text);
                EngineLoop.FindPath("MainUI/MainBottomUI(Clone)", true).SendMessage("OnLeftClick");
                Assert.Equal(Manage.Utility.GetString(970428), title.text);
                Assert.False(MainUI.IsActiveUI(UI.ClubShopPopupUI));
            });
        }

        /// <summary>
        /// The club's buff slots are as many as ClubLevelUpTBL's largest count once the login has
        /// loaded the tables (LoginScene starts before them).
        /// </summary>
        [Fact]
        public void LoginSizesTheBuffSlotsFromTheLoadedTables()
        {
            System.Text.Json.JsonElement config = System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "server_config.json"))).RootElement;
            var log = new ServerLog();
            using (StandInServer stand = new StandInServer(config.GetProperty("packet_key").GetString(), FriendTests.DataDir("club")) { log = log })
            {
                stand.Listen(ServerKind.Game, int.Parse(config.GetProperty("configs")[0].GetProperty("serverPort").GetString()));
                try
                {
                    AppData.Destroy();
                    // as a fresh start, before any table was read
                    typeof(ClubLevelUpTBL).GetProperty("maxSlotCount").SetValue(Singleton<ClubLevelUpTBL>.Inst, 0);
                    SceneManager.LoadScene("LoginScene");
                    Frames(Singleton<NetworkManager>.Inst, () => log.ToString().Contains("<- R_GAMEACCOUNT_LOGIN"));
                    Assert.Equal(3, Singleton<ClubManager>.Inst.buffs.buffSlot.Count);
                }
                finally
                {
                    Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
                    SceneManager.LoadScene("MainMenuScene");
                    EngineLoop.RunFrame();
                    PacketChecker.UnlockAll();
                    AppData.Destroy();
                }
            }
        }

        /// <summary>
        /// The main view's activity menu opens on a press of its list and its mission item moves to
        /// the club mission screen (AppMoveTBL's 300, 5), which asks for the club's missions.
        /// </summary>
        [Fact]
        public void ActivityMenuLeadsToTheClubMissions()
        {
            Run(FriendTests.DataDir("club-member"), (net, log) =>
            {
                const string menu = "MainUI/ClubSceneUI(Clone)/ClubMainSceneUI(Clone)/MyInfoUI(Clone)/uiActivity/unit_MenuList/_GoList_";
                EnterAsMember(net);
                EngineLoop.FindPath(menu, true).SendMessage("OnClick");
                EngineLoop.RunFrame();
                Transform mission = EngineLoop.FindPath(menu + "/prefab#2", true);
                Assert.True(mission.gameObject.activeInHierarchy);
                mission.SendMessage("OnClick");
                Frames(net, () => log.ToString().Contains("<- R_CLUB_MISSION_INFO"));
                Assert.Equal("MissionScene", EngineLoop.sceneName);
            });
        }

        // Logs in as the program does (the load packets put the user in its club) and opens
        // ClubScene on its main view.
        static void EnterAsMember(NetworkManager net)
        {
            LoginAs(net);
            Assert.True(Singleton<ClubManager>.Inst.isJoin);
            SceneManager.LoadScene("ClubScene");
            Frames(net, () => EngineLoop.FindPath("MainUI/ClubSceneUI(Clone)/ClubMainSceneUI(Clone)", false) != null);
        }

        // The account login, whose load packets bring the folder's user.
        static void LoginAs(NetworkManager net)
        {
            LoginSceneProtocol login = new LoginSceneProtocol();
            net.CallBackRecv(login.OnRecvMessage);
            Net.GServer.OnLogin(false);
            Net.GProtocol.OnSend_R_GAMEACCOUNT_LOGIN("guest_1000001", "token", "1000001", "1.0.0", 0, string.Empty, "device", 0, 1, true, DateTime.Now.ToOADate());
            Frames(net, () => Net.GServer.isLogin);
        }

        /// <summary>
        /// The stand-in on the data folder, the game's network joined to it, then the job; the
        /// scene and the connection are left as the next test expects them.
        /// </summary>
        internal static void Run(string dataDir, Action<NetworkManager, StringWriter> job)
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            var log = new ServerLog();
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
                    // The requests left unanswered keep the waiting overlay, which takes a back.
                    WaitingUI.Break();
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
            while (!done() && watch.ElapsedMilliseconds < 20000)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(10);
            }
            EngineLoop.RunFrame();
            Assert.True(done(), "timed out");
        }
    }
}
