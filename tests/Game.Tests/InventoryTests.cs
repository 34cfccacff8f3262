extern alias server;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Net;
using Xunit;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    // The user's cards and items as the game's replies (Net.GProtocol) put them in CardManager and
    // ItemManager, and take them out again.
    public class InventoryTests
    {
        static CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
        static ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }

        static void Fresh()
        {
            Singleton<PlayerTBL>.Inst.Destroy();
            Assert.True(Singleton<PlayerTBL>.Inst.Initialize());
            cardMgr.Cleanup();
            itemMgr.Initialize();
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
                    case ushort u: w.Write(u); break;
                    case short s: w.Write(s); break;
                    case int i: w.Write(i); break;
                    case long l: w.Write(l); break;
                    default: throw new ArgumentException(v.GetType().Name);
                }
            }
            return new PacketRead(stream.ToArray());
        }

        // Items 501 (item 9001) x3 and 502 (item 9002) x10, as the load reply gives them (unique ID,
        // item, run-out day, equipped, slot, count).
        static void LoadItems()
        {
            List<ItemTBLData> deleted = null;
            Assert.True(GProtocol.OnRecv_E_LOAD_ITEMINFO(Reply(
                (ushort)2,
                501, 9001, 0, (byte)0, 0, 3,
                502, 9002, 0, (byte)0, 0, 10,
                (byte)0, (short)0, (short)0), ref deleted).isOK);
        }

        /// <summary>
        /// The login's load packets from the stand-in server over loopback: E_LOAD_CARDINFO and
        /// E_LOAD_ITEMINFO, read by GProtocol, leave the user's cards, their lineup and items in
        /// the managers the scenes read.
        /// </summary>
        [Fact]
        public void LoadRepliesFillTheCardAndItemManagers()
        {
            Fresh();
            string dataDir = Path.Combine(Path.GetTempPath(), "inventory-load-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            File.WriteAllLines(Path.Combine(dataDir, "E_LOAD_GAMEINFO"), new[] { "byte 0" });
            File.WriteAllLines(Path.Combine(dataDir, "E_LOAD_CARDINFO"), new[]
            {
                "byte 1", "byte 1", "int 0", "int 0", "int 0", "int 0",        // roster 1 and its team deck
                "byte 2",                                                       // two cards
                "int 301", "int 10000001", "byte 5", "int 120", "int 7", "byte 2", "byte 1", "int 0", "long 4500", "byte 0", "int 3",
                "int 302", "int 10000002", "byte 1", "int 0", "int 0", "byte 0", "byte 0", "int 0", "long 0", "byte 0", "int 0",
                "ushort 0",                                                     // no stat rows
                "byte 1", "byte 1", "byte 2", "byte 0", "int 301", "byte 1",    // 301 catches in roster 1
                "byte 0", "byte 0",                                             // no training, no favorites
            });
            File.WriteAllLines(Path.Combine(dataDir, "E_LOAD_ITEMINFO"), new[]
            {
                "ushort 2",
                "int 501", "int 9001", "int 0", "byte 0", "int 0", "int 3",
                "int 502", "int 9002", "int 0", "byte 0", "int 0", "int 10",
                "byte 0", "short 0", "short 0",                                 // nothing deleted, no equips
            });

            AppNetwork app = new AppNetwork();
            NetworkManager net = Singleton<NetworkManager>.Inst;
            using (StandInServer stand = new StandInServer(app.packetKey, dataDir) { log = null })
            {
                net.Initialize(app);
                net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                Result cards = null, items = null;
                net.CallBackRecv((type, reader) =>
                {
                    List<ItemTBLData> deleted = null;
                    if (type == PROTOCOL_TYPE.E_LOAD_CARDINFO) cards = GProtocol.OnRecv_E_LOAD_CARDINFO(reader);
                    if (type == PROTOCOL_TYPE.E_LOAD_ITEMINFO) items = GProtocol.OnRecv_E_LOAD_ITEMINFO(reader, ref deleted);
                });
                bool? connected = null;
                net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                Pump(net, () => connected != null);
                PacketWriter login = net.PacketEx(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_AES);
                login.SerializeA("user");
                Assert.True(login.SendPacketEx(false));
                Pump(net, () => cards != null && items != null);
                net.Disconnect(SERVER_TYPE.GSERVER);
                Assert.True(cards.isOK);
                Assert.True(items.isOK);
            }
            Directory.Delete(dataDir, true);

            Assert.Equal(2, cardMgr.cardCount);
            PlayerBase card = cardMgr.FindCard(301);
            Assert.Equal(10000001, card.playerID);
            Assert.True(card.isLock);
            Assert.Equal(4500, card.price);
            Assert.Equal(2, card.remainRecharter);
            Assert.Equal(3, card.playerEnchantPoint);
            Assert.Same(card, cardMgr.FindCard2CardID(10000001));
            Assert.Equal(new[] { card }, cardMgr.GetRosterPlayers(1));
            Assert.Equal(new[] { cardMgr.FindCard(302) }, cardMgr.GetNonRosterPlayers(1));

            Assert.Equal(2, itemMgr.totalCount);
            ItemData item;
            Assert.True(itemMgr.GetItemByUniqueID(502, out item));
            Assert.Equal(9002, item.nItemID);
            Assert.Equal(10, item.nStackCount);
            Assert.Equal(3, itemMgr.GetItemByItemID(9001).nStackCount);
        }

        /// <summary>
        /// A card pack's cards join the cards held; a release takes them out again; buying a
        /// roster gives the bag the size the server sends.
        /// </summary>
        [Fact]
        public void CardsOpenedJoinAndReleasedLeave()
        {
            Fresh();
            CardOpenInfo open;
            Assert.True(GProtocol.OnRecv_E_CARD_OPEN(Reply(
                7001, (byte)2,
                401, 10000003, (byte)1, (byte)30, 0, 0L, (byte)0,
                402, 99999999, (byte)1, (byte)30, 0, 0L, (byte)0), out open).isOK);   // no such player: left out
            Assert.Single(open.obtainCards);
            Assert.Equal(1, cardMgr.cardCount);
            Assert.Equal(30, cardMgr.FindCard(401).remainRecharter);

            // A pack that brings no card the game knows is an error, and adds nothing.
            Assert.False(GProtocol.OnRecv_E_CARD_OPEN(Reply(7001, (byte)1, 403, 99999999, (byte)1, (byte)30, 0, 0L, (byte)0), out open).isOK);
            Assert.Equal(1, cardMgr.cardCount);

            List<PlayerBase> released = null;
            Assert.True(GProtocol.OnRecv_A_TEAMCARD_RELEASE(Reply((byte)0, (byte)1, 401, 900L), ref released).isOK);
            Assert.Equal(401, Assert.Single(released).uniqueID);
            Assert.Equal(0, cardMgr.cardCount);
            Assert.Null(cardMgr.FindCard(401));

            byte invenCount = 0;
            Assert.True(GProtocol.OnRecv_A_ROSTER_PURCHASE(Reply((byte)0, (byte)2, (byte)120, 0L), ref invenCount).isOK);
            Assert.Equal(120, invenCount);
            Assert.Equal(120, cardMgr.invenCount);
        }

        /// <summary>
        /// Exp items used on a card: each stack loses what was used, an emptied stack leaves the
        /// inventory, and the result lists what went.
        /// </summary>
        [Fact]
        public void ExpItemsUsedOnACardLeaveWhatRemains()
        {
            Fresh();
            LoadItems();
            GProtocol.OnRecv_E_CARD_OPEN(Reply(7001, (byte)1, 401, 10000003, (byte)1, (byte)30, 0, 0L, (byte)0), out _);

            PlayerExpResultInfo expInfo = null;
            Assert.True(GProtocol.OnRecv_A_TEAMCARD_USE_EXPITEM(Reply(
                (byte)0, 401, (byte)2,
                501, 3,
                502, 4,
                250, 6), ref expInfo).isOK);
            Assert.Equal(2, expInfo.useItems.Count);
            Assert.Equal(250, cardMgr.FindCard(401).trainingEXP);

            ItemData item;
            Assert.False(itemMgr.GetItemByUniqueID(501, out item));
            Assert.Null(itemMgr.GetItemByItemID(9001));
            Assert.True(itemMgr.GetItemByUniqueID(502, out item));
            Assert.Equal(6, item.nStackCount);
            Assert.Equal(1, itemMgr.totalCount);
        }

        /// <summary>
        /// The exp-up screen lets no more of an item be chosen than the stack holds, and none of an
        /// item not held; the reply's count left then stands, and at zero the stack goes.
        /// </summary>
        [Fact]
        public void ExpUpChoosesUpToTheStackThenTheRepliesCountStands()
        {
            Fresh();
            LoadItems();
            var tbl = new ItemTBLData { uID = 9001, itemEffectValue = 50, itemEffectCategory = (int)ITEM_EFFECT_CATEGORY.EquipExpUpItem };
            var help = new EquipExpUpHelper.HelpItem(tbl);
            Assert.Equal(501, help.uniqueID);
            Assert.Equal(3, help.holdCount);
            for (int i = 0; i < 3; i++)
                Assert.True(help.OnPlus());
            Assert.False(help.OnPlus());        // none left to choose
            Assert.False(help.isPlusEnable);
            Assert.Equal(3, help.usedCount);

            var notHeld = new EquipExpUpHelper.HelpItem(new ItemTBLData { uID = 9003, itemEffectValue = 10 });
            Assert.Equal(0, notHeld.uniqueID);
            Assert.False(notHeld.OnPlus());

            // The reply: no equip spent, items 501 and 502 with the counts left.
            var result = new GProtocol.EquipExpUpResultInfo();
            Assert.True(GProtocol.OnRecv_A_EQUIP_EXPUP(Reply((byte)0, 77, (byte)0, (byte)2, 501, 0, 502, 8, 0), ref result).isOK);
            Assert.False(itemMgr.GetItemByUniqueID(501, out _));
            Assert.Equal(8, itemMgr.GetItemByItemID(9002).nStackCount);

            // Throwing items away: the server's count left stands; an item not held is an error.
            ItemUseInfo useInfo = null;
            Assert.True(GProtocol.OnRecv_A_ITEM_DELETE(Reply((byte)0, 502, 5, 3), ref useInfo).isOK);
            Assert.Equal(9002, useInfo.useItemID);
            Assert.Equal(3, itemMgr.GetItemByItemID(9002).nStackCount);
            Assert.False(GProtocol.OnRecv_A_ITEM_DELETE(Reply((byte)0, 999, 1, 0), ref useInfo).isOK);
            Assert.Equal(1, itemMgr.totalCount);
        }

        static void Pump(NetworkManager net, Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                net.Update();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done(), "timed out waiting for the server");
        }
    }
}
