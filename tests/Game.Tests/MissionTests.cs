extern alias server;

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Net;
using UnityEngine;
using Xunit;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    // The mission and mailbox screens as a user runs them: the stand-in server answers from
    // tests/data/<job>, the scene is loaded through AppScene and its screens' own handlers are sent.
    public class MissionTests
    {
        /// <summary>
        /// The daily missions of the reply (1001 at 3/3, 1002 at 4/5) list from the table; receive
        /// all claims 1001 and the reward box shows its reward.
        /// </summary>
        [Fact]
        public void DailyMissionsListAndReceiveAllClaimsTheDoneOne()
        {
            using (var run = new SceneRun("daily-mission"))
            {
                run.Load(SceneType.MissionScene, (int)MissionSubScene.Type.Mission);
                Transform grid = run.Wait("MainUI/MissionSceneUI(Clone)/DailyMissionUI(Clone)/Grid");
                run.Until(() => grid.childCount >= 2);
                Assert.EndsWith("( 3/3 )", run.Label(grid.GetChild(0), "label_desc"));
                Assert.EndsWith("( 4/5 )", run.Label(grid.GetChild(1), "label_desc"));

                run.Send("MainUI/MissionSceneUI(Clone)/DailyMissionUI(Clone)", "OnAllReceive");
                run.Until(() => MissionDailyManager.Inst.GetMissionDailyData(1001).eState == MissionDailyData.MissionDailyState.Complete);
                Assert.Contains("R_DAILY_MISSION_REWARD", run.log.ToString());
                Assert.EndsWith(" x 10", run.Label(run.Wait("MainUI/MessageItemBox(Clone)"), "label_ItemName"));
                Assert.Equal(1000, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
            }
        }

        /// <summary>
        /// The mailbox lists the reply's two mails under their type's name; receiving one sends
        /// R_MAIL_RECV, puts its item in the inventory and leaves the other mail listed.
        /// </summary>
        [Fact]
        public void MailListsByTypeAndReceivingOneTakesItsItem()
        {
            using (var run = new SceneRun("mail"))
            {
                run.Load(SceneType.MailBoxScene, (int)MailBoxSubScene.Type.Mail);
                Transform list = run.Wait("MainUI/MailBoxSceneUI(Clone)/MailGroupUI(Clone)/wrapcontent");
                run.Until(() => !string.IsNullOrEmpty(run.Label(list, "label[0]")));
                Assert.Equal(CommonMailTypeTBL.GetMailTypeName(1), run.Label(list.GetChild(0), "label[0]"));
                Assert.NotEmpty(run.Label(list.GetChild(0), "label[0]"));
                Assert.Equal(CommonMailTypeTBL.GetMailTypeName(2), run.Label(list.GetChild(1), "label[0]"));

                run.Send("MainUI/MailBoxSceneUI(Clone)/MailGroupUI(Clone)/wrapcontent/prefab", "OnReceive");
                run.Until(() => Singleton<ItemManager>.Inst.totalCount == 1);
                Assert.Contains("R_MAIL_RECV", run.log.ToString());
                Assert.Equal(3, Singleton<ItemManager>.Inst.GetItemByItemID(20001).nStackCount);
                Assert.Equal(CommonMailTypeTBL.GetMailTypeName(2), run.Label(list.GetChild(0), "label[0]"));
            }
        }

        /// <summary>
        /// The items of the login's load (an exp item x3 and a player pack) list in the inventory
        /// tab, the first chosen with its count.
        /// </summary>
        [Fact]
        public void InventoryListsTheLoadedItemsWithTheirCounts()
        {
            using (var run = new SceneRun("inventory"))
            {
                run.Login(() => Singleton<ItemManager>.Inst.totalCount == 2);
                run.Load(SceneType.MailBoxScene, (int)MailBoxSubScene.Type.Inventory);
                Transform inven = run.Wait("MainUI/MailBoxSceneUI(Clone)/InventoryGroupUI(Clone)");
                Assert.Equal(2, inven.Find("grid").childCount);
                Assert.Equal("x 3", run.Label(inven.Find("itemUI"), "label_ItemName"));
            }
        }

        /// <summary>
        /// The exchange tab lists the table's exchanges; exchanging one sends R_ITEM_EXCHANGE, the
        /// reply spends the materials and sets the gold, and its message box opens.
        /// </summary>
        [Fact]
        public void ItemExchangeSendsAndItsOutcomeShows()
        {
            using (var run = new SceneRun("item-exchange"))
            {
                run.Login(() => Singleton<ItemManager>.Inst.totalCount == 2);
                run.Load(SceneType.MailBoxScene, (int)MailBoxSubScene.Type.Exchange);
                Transform grid = run.Wait("MainUI/MailBoxSceneUI(Clone)/ItemExchangeUI(Clone)/uiScrollView/uiGrid");
                run.Until(() => grid.childCount == 2);

                run.Send("MainUI/MailBoxSceneUI(Clone)/ItemExchangeUI(Clone)/uiScrollView/uiGrid/listItemPrefab", "OnClickExchangeBtn");
                run.Send("MainUI/ItemExchangeBoxUI(Clone)", "OnClickExchange");
                GameObject box = run.Wait("MainUI/MessageBox(Clone)").gameObject;
                run.Until(() => Singleton<ItemManager>.Inst.GetItemByItemID(20001).nStackCount == 1);
                Assert.True(box.activeSelf);
                Assert.Equal(Manage.Utility.GetString(981047), run.Label(box.transform, "Message"));
                Assert.Contains("R_ITEM_EXCHANGE ", run.log.ToString());
                Assert.Equal(900, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
                Assert.Equal(2, Singleton<ItemExchangeManager>.Inst.Get(1).CurrentCount);
            }
        }

        /// <summary>
        /// The achievement tab opened at once lists the table's achievements of the group; receive
        /// all claims 3001's next level and the reward box tells which.
        /// </summary>
        [Fact]
        public void AchievementsListAndReceiveAllClaimsTheNextLevel()
        {
            using (var run = new SceneRun("achievement"))
            {
                run.Load(SceneType.MissionScene, (int)MissionSubScene.Type.Achievement);
                Transform ui = run.Wait("MainUI/MissionSceneUI(Clone)/AchievementUI(Clone)");
                run.Until(() => run.log.ToString().Contains("-> A_ACHIEVEMENT_INFO") && Singleton<AchievementManager>.Inst.RewardableCount == 1);
                Assert.Equal(2, ui.Find("Grid[2]").childCount);

                run.Send("MainUI/MissionSceneUI(Clone)/AchievementUI(Clone)", "AllReceive");
                run.Until(() => Singleton<AchievementManager>.Inst.GetAchievementData(3001).nClearLevel == 2);
                Assert.Contains("R_ACHIEVEMENT_REWARD", run.log.ToString());
                Assert.EndsWith(" x 2", run.Label(run.Wait("MainUI/MessageItemBoxEx(Clone)"), "label_ItemName"));
            }
        }

        /// <summary>
        /// An achievement pressed opens its detail with a row a level (five); the detail's reward
        /// claims that achievement's next level alone, and the reward box shows with the cash
        /// the reply gives.
        /// </summary>
        [Fact]
        public void AchievementDetailClaimsItsNextLevel()
        {
            using (var run = new SceneRun("achievement"))
            {
                const string ui = "MainUI/MissionSceneUI(Clone)/AchievementUI(Clone)";
                run.Load(SceneType.MissionScene, (int)MissionSubScene.Type.Achievement);
                run.Wait(ui);
                run.Until(() => run.log.ToString().Contains("-> A_ACHIEVEMENT_INFO") && Singleton<AchievementManager>.Inst.RewardableCount == 1);

                run.Send(ui + "/Grid[2]/prefab", "OnClick");
                Transform detail = run.Wait(ui + "/detailInfo");
                Assert.Equal("Lv.5", run.Label(detail.Find("detailItem[4]"), "label_level"));
                Assert.Equal("/5", run.Label(detail, "label_detailCountMax"));

                run.Send(ui + "/detailInfo", "OnReward");
                run.Until(() => Singleton<AchievementManager>.Inst.GetAchievementData(3001).nClearLevel == 2);
                Assert.Contains("R_ACHIEVEMENT_REWARD (1004), 6 bytes: 01B90B000001", run.log.ToString());
                Assert.EndsWith(" x 2", run.Label(run.Wait("MainUI/MessageItemBoxEx(Clone)"), "label_ItemName"));
                Assert.Equal(50, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH));
            }
        }

        /// <summary>
        /// A collection whose two cards the user holds waits for its reward; its detail box's
        /// reward sends R_COLLECTION_REWARD and the set stands complete. A detail card's back lists
        /// a row a position, each with its own name and grade: a batter's DH and fielders, a
        /// pitcher's starter, reliever and closer, and his pitches, a row a pitch slot.
        /// </summary>
        [Fact]
        public void CollectionOfHeldCardsIsRewarded()
        {
            using (var run = new SceneRun("collection"))
            {
                run.Login(() => Singleton<CardManager>.Inst.cardCount == 2);
                run.Load(SceneType.MissionScene, (int)MissionSubScene.Type.Collection);
                Transform themes = run.Wait("MainUI/MissionSceneUI(Clone)/CollectionUI(Clone)/Grid[1]");
                Assert.Equal(2, themes.childCount);
                Assert.Equal(CollectionSeriesData.State.NeedReward, Singleton<CollectionManager>.Inst.GetMyCollectionInfo(4001).State);

                run.Send("MainUI/MissionSceneUI(Clone)/CollectionUI(Clone)/Grid[1]/prefab", "OnClickItem");
                string card = "MainUI/CollectionDetailBoxUI(Clone)/unit_ScrollView/uiGrid/listItemPrefab{0}/object_CardRoot/DualCardItem(Clone)";
                run.Send(string.Format(card, ""), "OnCardClick");
                Func<Transform, string, string[]> rows = (frame, label) => frame.Cast<Transform>().Where(r => r.name.StartsWith("positionRanks")).Select(r => run.Label(r, label)).ToArray();
                Transform batter = run.Wait(string.Format(card, "") + "/BackCard(Clone)/goRootBatterPosRank/BatterPosRankFrameUI(Clone)");
                PlayerPosition[] fielders = { PlayerPosition.DH, PlayerPosition.C, PlayerPosition.FB, PlayerPosition.SB, PlayerPosition.TB, PlayerPosition.SS, PlayerPosition.LF, PlayerPosition.CF, PlayerPosition.RF };
                Assert.Equal(fielders.Select(Manage.Utility.GetPositionNameENG), rows(batter, "label_Position"));
                Assert.All(rows(batter, "label_Rank"), grade => Assert.Equal("A", grade));

                // the pitcher's card (10000063) turned over: his roles, then a pitch row a PitchType,
                // his fastball and slider, then six slots he lacks (no name, the grade of average 0)
                run.Send(string.Format(card, "#2"), "OnCardClick");
                Transform pitcher = run.Wait(string.Format(card, "#2") + "/BackCard(Clone)/uiPitcherPositionRank");
                Assert.Equal(new[] { PlayerPosition.SP, PlayerPosition.RP, PlayerPosition.CP }.Select(Manage.Utility.GetPositionNameENG), rows(pitcher, "label_Position"));
                Assert.Equal(new[] { "A", "B", "B" }, rows(pitcher, "label_Rank"));
                Transform pitches = run.Wait(string.Format(card, "#2") + "/BackCard(Clone)/goRootPitchRank/PitchRankFrameUI(Clone)");
                string[] pitchRows = new string[8];
                for (int i = 0; i < 8; ++i)
                    pitchRows[i] = run.Label(pitches.Find("pitchRanks[" + i + "]"), "label_Name") + " " + run.Label(pitches.Find("pitchRanks[" + i + "]"), "label_Rank");
                Assert.Equal(new[] { Manage.Utility.GetString(979401) + " C", Manage.Utility.GetString(979402) + " D", " D", " D", " D", " D", " D", " D" }, pitchRows);
                Assert.Equal(8, pitches.GetComponent<Unit.PlayerPitchRankUI>().pitchRanks.Length);
                run.Send("MainUI/CollectionDetailBoxUI(Clone)", "OnReward");
                run.Until(() => Singleton<CollectionManager>.Inst.GetMyCollectionInfo(4001).State == CollectionSeriesData.State.Complete);
                Assert.Contains("R_COLLECTION_REWARD", run.log.ToString());
            }
        }

        /// <summary>
        /// The Hall of Fame lists a weekly and a total tile for each type of its table; the list
        /// reply fills the leader and the user's own rank. A tile, weekly or all-time, asks once for
        /// its ranking, and its box lists the reply's rankers.
        /// </summary>
        [Fact]
        public void HallOfFameListsEachTypeWithItsRanks()
        {
            using (var run = new SceneRun("hall-of-fame"))
            {
                run.Load(SceneType.MissionScene, (int)MissionSubScene.Type.HallofFame);
                Transform grid = run.Wait("MainUI/MissionSceneUI(Clone)/HallofFameUI(Clone)/Grid");
                run.Until(() => run.Label(grid, "Label_TopRankName") == "Bears");
                Assert.Equal(4, grid.childCount);
                Assert.Equal("6", run.Label(grid.GetChild(0), "Label_myRankCount"));

                run.Send("MainUI/MissionSceneUI(Clone)/HallofFameUI(Clone)/Grid/prefab", "OnClick");
                Transform ranks = run.Wait("MainUI/HallofFameWeeklyRankingBoxUI(Clone)/Grid_rank");
                Assert.Equal(new[] { "Bears", "Lions", "Tigers" }, ranks.Cast<Transform>().Where(r => r.gameObject.activeSelf).Select(r => run.Label(r, "label_name")));
                Assert.Equal(1, run.log.ToString().Split("R_HOF_RANK").Length - 1);

                run.Send("MainUI/HallofFameWeeklyRankingBoxUI(Clone)", "OnClick_Close");
                run.Send("MainUI/MissionSceneUI(Clone)/HallofFameUI(Clone)/Grid/prefab#2", "OnClick");
                ranks = run.Wait("MainUI/HallofFameTotalRankingBoxUI(Clone)/Grid_rank");
                Assert.Equal(new[] { "Lions", "Bears", "Tigers" }, ranks.Cast<Transform>().Where(r => r.gameObject.activeSelf).Select(r => run.Label(r, "label_name")));
                Assert.Equal(2, run.log.ToString().Split("R_HOF_RANK").Length - 1);
            }
        }

        /// <summary>
        /// The club screen's mission button (AppMove 300, 5) opens the club missions; receive all
        /// claims the done daily mission and asks for the missions again.
        /// </summary>
        [Fact]
        public void ClubMissionsOpenFromTheClubRouteAndAreClaimed()
        {
            using (var run = new SceneRun("club-mission"))
            {
                Assert.True(AppMove.Action(300, 5));
                run.Until(() => AppScene.scene is MissionScene mission && mission.sceneMgr.currentScene == MissionSubScene.Type.ClubMission);
                Transform grid = run.Wait("MainUI/MissionSceneUI(Clone)/ClubMissionUI(Clone)/uiGrid");
                run.Until(() => grid.childCount == 2);
                Assert.Equal(Club.MissionState.Reward, Singleton<ClubManager>.Inst.mission.lstDailyMission[0].state);

                run.Send("MainUI/MissionSceneUI(Clone)/ClubMissionUI(Clone)", "OnClickAllRecieve");
                run.Until(() => run.log.ToString().Split("R_CLUB_MISSION_INFO").Length == 3);
                Assert.Contains("R_CLUB_MISSION_REWARD", run.log.ToString());
            }
        }
    }

    // A stand-in server on the job's reply files, the game connected to it, and frames run with the
    // network pumped as AppNetwork's object pumps it.
    sealed class SceneRun : IDisposable
    {
        public readonly StringWriter log = new ServerLog();
        readonly StandInServer stand;
        readonly NetworkManager net = Singleton<NetworkManager>.Inst;

        public SceneRun(string job)
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "tests", "data")))
                dir = Path.GetDirectoryName(dir);
            AppNetwork app = Singleton<AppNetwork>.Inst;
            stand = new StandInServer(app.packetKey, Path.Combine(dir, "tests", "data", job)) { log = log };
            AppConfig.Setting();
            AppData.Initialize();
            Singleton<ItemManager>.Inst.Initialize();
            Singleton<ClubManager>.Inst.Initialize();
            net.Initialize(app);
            net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
            bool? connected = null;
            net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
            Until(() => connected != null);
        }

        // The login's load packets (E_LOAD_*) from the stand-in, read as the game reads them
        // outside a scene.
        public void Login(Func<bool> loaded)
        {
            net.CallBackRecv(GlobalProtocol.OnRecvMessage);
            PacketWriter login = net.PacketEx(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_AES);
            login.SerializeA("user");
            Assert.True(login.SendPacketEx(false));
            Until(loaded);
        }

        public void Load(SceneType scene, int subScene)
        {
            AppScene.Load(scene, subScene, true);
            Until(() => AppScene.sceneType == scene && AppScene.scene != null);
        }

        public Transform Wait(string path)
        {
            Until(() => EngineLoop.FindPath(path, true) != null);
            return EngineLoop.FindPath(path, true);
        }

        public void Send(string path, string method, object arg = null)
        {
            GameObject go = Wait(path).gameObject;
            if (arg == null)
                go.SendMessage(method);
            else
                go.SendMessage(method, arg);
            EngineLoop.RunFrame();
        }

        public string Label(Transform root, string name)
        {
            foreach (UILabel label in root.GetComponentsInChildren<UILabel>(true))
            {
                if (label.name == name)
                    return label.text;
            }
            return null;
        }

        public void Until(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                net.Update();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done(), "timed out");
        }

        public void Dispose()
        {
            Singleton<CardManager>.Inst.Cleanup();
            net.Disconnect(SERVER_TYPE.GSERVER);
            AppData.Destroy();
            stand.Dispose();
        }
    }
}
