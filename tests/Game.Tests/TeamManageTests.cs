extern alias server;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Net;
using UnityEngine;
using Xunit;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    // TeamManageScene's sub-scenes with the user of tests/data/manage (25 cards in roster 1; 26,
    // 28 and 29 batters and 27 a pitcher on no roster).
    public class TeamManageTests
    {
        const string Root = "MainUI/TeamManageSceneUI(Clone)/";
        // The lobby's tiles, one a sub-scene: [0] roster A, [1] roster B, [2] upgrade, [3] trade,
        // [4] inventory, [5] equipment.
        const string Tiles = "TeamManageLobbySceneUI(Clone)/goRoot_TeamManageLobby/TeamManageLobbySelectUI(Clone)/uiTeamManageLobbyItemList";
        static string DataDir { get { return Path.Combine(AppContext.BaseDirectory, "../../../../data/manage"); } }
        static CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }

        /// <summary>
        /// A trade as a user makes it from the lobby: three cards off the roster picked, the trade
        /// window's offer count and overall range read from the trade tables, the request sent,
        /// the offers shown and the first taken: the cards given leave and the card taken comes in.
        /// </summary>
        [Fact]
        public void TradeRunsFromTheLobbyToTheOfferTaken()
        {
            var log = new ServerLog();
            Run(log, net =>
            {
                Send(Tiles + "[3]", "OnPlayerTrade");
                Send("PlayerTradeSceneUI(Clone)/targetLst", "AutoSelect_Three");
                Assert.Equal("1", Label("PlayerTradeSceneUI(Clone)/info/label_SuggestCnt"));
                Assert.Equal("50 - 69", Label("PlayerTradeSceneUI(Clone)/info/label_OverallCnt"));

                Send("PlayerTradeSceneUI(Clone)/info", "ClickTradeBtn");
                EngineLoop.FindPath("MainUI/PlayerTradePopupUI(Clone)", false).SendMessage("OnClick_OK");
                Wait(net, () => EngineLoop.FindPath(Root + "PlayerTradeSceneUI(Clone)/suggest/grid/prefab", false) != null);
                Send("PlayerTradeSceneUI(Clone)/suggest/grid/prefab", "OnClickElement");
                Send("PlayerTradeSceneUI(Clone)/suggest", "OnClick_OK");
                Wait(net, () => cardMgr.FindCard(30) != null);
            });
            Assert.Contains("<- R_TEAMCARD_TRADE_SELECT", log.ToString());
            Assert.Null(cardMgr.FindCard(26));
            Assert.Null(cardMgr.FindCard(27));
            Assert.NotNull(cardMgr.FindCard(29));
            Assert.Equal(10000005, cardMgr.FindCard(30).playerID);
            Assert.Equal(800, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
        }

        /// <summary>
        /// The equipment screen drives the two step screens its prefab holds in fields: the
        /// player-select step is the one shown and set up (its player info's stat flags and its
        /// list's pool), and it lists the cards on no roster with the first of them chosen.
        /// </summary>
        [Fact]
        public void EquipmentScreenShowsTheStepItHolds()
        {
            Run(new ServerLog(), net =>
            {
                Send(Tiles + "[5]", "OnEquipManage");
                PlayerEquipmentSceneUI equipUI = EngineLoop.FindPath(Root + "PlayerEquipmentSceneUI(Clone)", false).GetComponent<PlayerEquipmentSceneUI>();
                Assert.True(equipUI.uiPlayerSelect.gameObject.activeInHierarchy);
                Assert.Equal(4, equipUI.uiPlayerSelect.uiPlayerList.playerInfoItems.Count);
                Assert.NotNull(equipUI.uiPlayerSelect.uiPlayerList.GetComponent<GameObjectPool>());
            });
        }

        /// <summary>
        /// Two batters of roster A picked on the roster screen trade positions: the request names
        /// the lineup with the DH, and the reply puts each in the other's slot and position there.
        /// </summary>
        [Fact]
        public void PositionSwapTradesTheBattersPlaces()
        {
            var log = new ServerLog();
            Run(log, net =>
            {
                Send(Tiles + "[0]", "OnRosterA");
                Send("TeamManageRosterSceneUI(Clone)", "OnClickBatter");
                Send("TeamManageRosterSceneUI(Clone)/uiLineupGroup", "OnClickCard", 1);
                Send("TeamManageRosterSceneUI(Clone)/uiLineupGroup", "OnClickCard", 2);
                Send("TeamManageRosterSceneUI(Clone)/uiLineupGroup", "OnClickPositionChange");
                // the reply applied, not only sent
                Wait(net, () => log.ToString().Contains("-> A_TEAMCARD_SWAPLINEUP_POSITION") && cardMgr.FindCard(2).batterIndex == 0);
            });
            Assert.Contains("R_TEAMCARD_SWAPLINEUP_POSITION (1412), 18 bytes: 010100000081969800020000008296980001", log.ToString());
            Assert.Equal(PlayerPosition.FB, cardMgr.FindCard(1).batterPosition);
            Assert.Equal(1, cardMgr.FindCard(1).batterIndex);
            Assert.Equal(PlayerPosition.C, cardMgr.FindCard(2).batterPosition);
            Assert.Equal(0, cardMgr.FindCard(2).batterIndex);
        }

        /// <summary>
        /// The pitchers' auto-lineup on roster A, whose order the optimizer changes, asks the
        /// server for the optimized order (roster 1, the pitcher lineup, eleven pitchers).
        /// </summary>
        [Fact]
        public void PitcherAutoLineupSendsTheChangedOrder()
        {
            var log = new ServerLog();
            Run(log, net =>
            {
                Send(Tiles + "[0]", "OnRosterA");
                Send("TeamManageRosterSceneUI(Clone)", "OnClickPitcher");
                Send("TeamManageRosterSceneUI(Clone)", "OnClickAutoLineup");
                Wait(net, () => log.ToString().Contains("-> A_LINEUP_OPTIMIZE"));
            });
            Assert.Contains("R_LINEUP_OPTIMIZE (1253), 80 bytes: 01000B140000000A0001", log.ToString());
        }

        /// <summary>
        /// A card is released for the refund of the first release row of its kind and enchant
        /// whose overall range holds it, bounds included; a card outside every row has none, and
        /// the release asks nothing of the server (DataGlobalProtocol.OnSend_R_TEAMCARD_RELEASE).
        /// </summary>
        [Fact]
        public void ReleaseRefundFollowsTheOverallRange()
        {
            Singleton<ManageReleaseTBL>.Inst.Destroy();
            Assert.True(Singleton<ManageReleaseTBL>.Inst.Initialize());
            Assert.Equal(100, ManageReleaseTBL.GetData(1, 1, 0).releaseReturn);
            Assert.Equal(100, ManageReleaseTBL.GetData(1, 1, 59).releaseReturn);
            Assert.Equal(300, ManageReleaseTBL.GetData(1, 1, 60).releaseReturn);
            Assert.Equal(300, ManageReleaseTBL.GetData(1, 1, 99).releaseReturn);
            Assert.Null(ManageReleaseTBL.GetData(1, 1, 100));
            Assert.Null(ManageReleaseTBL.GetData(1, 2, 50));
            Assert.Null(ManageReleaseTBL.GetData(2, 1, 50));
            Singleton<ManageReleaseTBL>.Inst.Destroy();
        }

        /// <summary>
        /// The enchant reply raises the target to its new enchant (its stats then read that
        /// enchant's stat-up row), takes the material card away and sets the gold left; it hands
        /// the result screen the card before, the material and the card after, in the order
        /// EffectPlayerEnchant.Open takes them.
        /// </summary>
        [Fact]
        public void EnchantReplyRaisesTheTargetAndUsesUpTheMaterial()
        {
            Singleton<PlayerTBL>.Inst.Destroy();
            Assert.True(Singleton<PlayerTBL>.Inst.Initialize());
            Singleton<ManageEnchantStatUpTBL>.Inst.Destroy();
            Assert.True(Singleton<ManageEnchantStatUpTBL>.Inst.Initialize());
            cardMgr.Cleanup();
            PlayerBase target = cardMgr.BuildCard(26, 10000002, 1);
            target.playerEnchant = 1;
            cardMgr.BuildCard(27, 10000010, 1);
            int contact = target.GetStat(PlayerAddStat.B_LContact, target.playerStatus.overallFlag);

            PlayerBase[] cards;
            bool success;
            Result result = GProtocol.OnRecv_A_TEAMCARD_ENCHANT(Reply((byte)0, 26, 27, (byte)1, (byte)2, 0, (byte)0, 0, 900L),
                out cards, out success, out _, out _);

            Assert.True(result.isOK);
            Assert.True(success);
            Assert.Equal(1, cards[0].playerEnchant);
            Assert.Equal(27, cards[1].uniqueID);
            Assert.Same(target, cards[2]);
            Assert.Equal(2, target.playerEnchant);
            Assert.Equal(contact + 1, target.GetStat(PlayerAddStat.B_LContact, target.playerStatus.overallFlag));
            Assert.Null(cardMgr.FindCard(27));
            Assert.Equal(900, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
            cardMgr.Cleanup();
            Singleton<PlayerTBL>.Inst.Destroy();
            Singleton<ManageEnchantStatUpTBL>.Inst.Destroy();
        }

        /// <summary>
        /// A +0 card (team creation's basic players are +0) picked as the material: the enchant
        /// table has no chance for it, and the screen still shows the target's enchant cost.
        /// </summary>
        [Fact]
        public void PlusZeroMaterialStillShowsTheEnchantCost()
        {
            Run(new ServerLog(), net =>
            {
                cardMgr.FindCard(27).playerEnchant = 0;
                Send(Tiles + "[2]", "OnPlayerUpgrade");
                Send("PlayerEnchantSceneUI(Clone)/playerListUI/grid/prefab", "OnClickLineupCard", 26);
                Send("PlayerEnchantSceneUI(Clone)/playerListUI/grid/prefab", "OnClickLineupCard", 27);
                Assert.Equal("1000", Label("PlayerEnchantSceneUI(Clone)/enchantInfoUI/label_GoldCost"));
            });
        }

        /// <summary>
        /// A failed enchant that drops the card from +2 to +1: the result screen's fail page
        /// shows the card before as the old enchant and the card after as the new one.
        /// </summary>
        [Fact]
        public void FailedEnchantShowsTheOldEnchantBeforeTheNew()
        {
            Run(new ServerLog(), net =>
            {
                PlayerBase before = cardMgr.FindCard(26).Clone();
                before.playerEnchant = 2;
                PlayerBase after = cardMgr.FindCard(26);
                after.playerEnchant = 1;
                EffectPlayerEnchant.Open(before, cardMgr.FindCard(27), after, false);
                EngineLoop.RunFrame();

                EffectPlayerEnchant3D effect = Array.Find(UnityEngine.Object.FindObjectsOfType<EffectPlayerEnchant3D>(), e => e.name.EndsWith("(Clone)"));
                Assert.Equal(Card.Utility.GetEnchantText(2), effect.label_Fail_Enchant_Old.text);
                Assert.Equal(Card.Utility.GetEnchantText(1), effect.label_Fail_Enchant.text);
            });
        }

        /// <summary>
        /// The equip reply puts the gear on the card in the slot of its kind; a kind the card
        /// does not wear reads as an empty slot, which the equip screen's confirmation tells
        /// apart from a replacement (PlayerEquipmentScene.OnEquip).
        /// </summary>
        [Fact]
        public void EquipReplyPutsTheGearOnTheCard()
        {
            ITable[] tables = { Singleton<PlayerTBL>.Inst, Singleton<ItemTBL>.Inst, Singleton<EquipListTBL>.Inst };
            foreach (ITable table in tables)
            {
                table.Destroy();
                Assert.True(table.Initialize());
            }
            cardMgr.Cleanup();
            EquipManager equipMgr = Singleton<EquipManager>.Inst;
            equipMgr.Clear();
            PlayerBase card = cardMgr.BuildCard(29, 10000004, 1);
            Assert.NotNull(equipMgr.AddEquip(601, 7001));
            Assert.False(card.GetEquip(EquipType.Bat).isEquip);

            PlayerEquipResultInfo info = null;
            Assert.True(GProtocol.OnRecv_A_TEAMCARD_EQUIP_ITEM(Reply((byte)0, 29, 601, (byte)2), ref info).isOK);

            Assert.True(card.GetEquip(EquipType.Bat).isEquip);
            Assert.Equal(7001, card.GetEquip(EquipType.Bat).itemID);
            Assert.False(card.GetEquip(EquipType.BattingGlove).isEquip);
            Assert.Equal(29, equipMgr.FindEquip(601).playerUniqueID);
            equipMgr.Clear();
            cardMgr.Cleanup();
            foreach (ITable table in tables)
                table.Destroy();
        }

        // Logs the user of tests/data/manage in to a stand-in server, opens TeamManageScene on its
        // lobby and runs the steps there.
        static void Run(StringWriter log, Action<NetworkManager> steps)
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            using (StandInServer stand = new StandInServer(app.packetKey, DataDir) { log = log })
            {
                try
                {
                    AppConfig.Setting();
                    AppData.Initialize();
                    Singleton<ClubManager>.Inst.Initialize();
                    cardMgr.Cleanup();
                    Singleton<ItemManager>.Inst.Initialize();
                    Singleton<EquipManager>.Inst.Clear();
                    net.Initialize(app);
                    net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                    bool? connected = null;
                    net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                    Wait(net, () => connected != null);
                    bool loaded = false;
                    net.CallBackRecv((type, reader) =>
                    {
                        List<ItemTBLData> deleted = null;
                        if (type == PROTOCOL_TYPE.E_LOAD_GAMEINFO) GProtocol.OnRecv_E_LOAD_GAMEINFO(reader);
                        if (type == PROTOCOL_TYPE.E_LOAD_CARDINFO) GProtocol.OnRecv_E_LOAD_CARDINFO(reader);
                        if (type == PROTOCOL_TYPE.E_LOAD_ITEMINFO) loaded = GProtocol.OnRecv_E_LOAD_ITEMINFO(reader, ref deleted).isOK;
                    });
                    PacketWriter login = net.PacketEx(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_AES);
                    login.SerializeA("user");
                    Assert.True(login.SendPacketEx(false));
                    Wait(net, () => loaded);

                    AppScene.Load(SceneType.TeamManageScene, (int)TeamManageSubScene.Type.Lobby, true);
                    Wait(net, () => EngineLoop.FindPath(Root + "TeamManageLobbySceneUI(Clone)", false) != null);
                    steps(net);
                }
                finally
                {
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    AppData.Destroy();
                }
            }
        }

        static void Send(string path, string method, object arg = null)
        {
            GameObject go = EngineLoop.FindPath(Root + path, false).gameObject;
            if (arg == null)
                go.SendMessage(method);
            else
                go.SendMessage(method, arg);
            EngineLoop.RunFrame();
        }

        static string Label(string path)
        {
            return EngineLoop.FindPath(Root + path, false).GetComponent<UILabel>().text;
        }

        // Frames with the network pumped, as AppNetwork's object pumps it, until done.
        static void Wait(NetworkManager net, Func<bool> done)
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

        // A reply body as the server writes it: little-endian values in wire order.
        static PacketRead Reply(params object[] values)
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            foreach (object v in values)
            {
                switch (v)
                {
                    case byte b: w.Write(b); break;
                    case int i: w.Write(i); break;
                    case long l: w.Write(l); break;
                    default: throw new ArgumentException(v.GetType().Name);
                }
            }
            return new PacketRead(stream.ToArray());
        }
    }
}
