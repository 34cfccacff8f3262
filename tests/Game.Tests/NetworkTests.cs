extern alias server;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using Xunit;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    public class NetworkTests
    {
        /// <summary>
        /// The account login and team creation over loopback against the stand-in server: an
        /// encrypted request out through PacketWriter, the replies back through the callback on
        /// NetworkManager.Update, read with PacketRead.
        /// </summary>
        [Fact]
        public void LoginThenTeamCreateBringsTheLoadPackets()
        {
            // Both ends take the packet key from the settings (server_config).
            AppNetwork app = new AppNetwork();
            Assert.False(string.IsNullOrEmpty(app.packetKey));
            using (StandInServer stand = new StandInServer(app.packetKey, null) { log = null })
            {
                int port = stand.Listen(ServerKind.Game, 0);
                NetworkManager net = new NetworkManager();
                net.Initialize(app);
                net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)port);

                var got = new List<PROTOCOL_TYPE>();
                byte loginCode = 255;
                string teamName = null;
                net.CallBackRecv((type, reader) =>
                {
                    got.Add(type);
                    if (type == PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN) loginCode = reader.ReadByte();
                    if (type == PROTOCOL_TYPE.E_LOAD_GAMEINFO) { reader.ReadByte(); teamName = reader.ReadString(); }
                });

                bool? connected = null;
                net.ConnectToServerEx(result => connected = result.bResult, SERVER_TYPE.GSERVER);
                PacketWriter login = net.PacketEx(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_AES);
                login.SerializeA("user");
                Assert.True(login.SendPacketEx());
                Pump(net, () => got.Count == 1);
                Assert.True(connected);
                Assert.Equal(1, loginCode);   // logged in, no team yet: no load packets follow

                PacketWriter create = net.PacketEx(PROTOCOL_TYPE.R_TEAM_CREATE2, PACKET_ENCRYPT_TYPE.pET_AES);
                create.Serialize("Tigers");
                create.Serialize((byte)3);
                Assert.True(create.SendPacketEx(false));
                Pump(net, () => got.Count == 6);
                Assert.Equal(new[] { PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN, PROTOCOL_TYPE.A_TEAM_CREATE, PROTOCOL_TYPE.E_LOAD_GAMEINFO,
                    PROTOCOL_TYPE.E_LOAD_CARDINFO, PROTOCOL_TYPE.E_LOAD_ITEMINFO, PROTOCOL_TYPE.E_LOAD_CLUBINFO }, got);
                Assert.Equal("Tigers", teamName);

                // With the team made, the next login gets code 0 and the load packets.
                got.Clear();
                login = net.PacketEx(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_AES);
                login.SerializeA("user");
                Assert.True(login.SendPacketEx(false));
                Pump(net, () => got.Count == 5);
                Assert.Equal(0, loginCode);
                net.Disconnect(SERVER_TYPE.GSERVER);
                Assert.False(net.IsConnected(SERVER_TYPE.GSERVER));
                Assert.False(net.PacketEx(PROTOCOL_TYPE.R_TEAMNAME_CHECK).SendPacketEx(false));
            }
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
