extern alias server;

using System;
using System.Diagnostics;
using System.IO;
using Xunit;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    public class NetworkTests
    {
        /// <summary>
        /// The account login and team creation over loopback against the stand-in server, joined
        /// as the program joins them: the network set up as LoginScene does, the requests sent by
        /// GProtocol and TeamCreateSceneProtocol, the replies handed on NetworkManager.Update to the
        /// login and team-create scene protocols, which read the load packets into the game's data.
        /// </summary>
        [Fact]
        public void LoginThenTeamCreateLoadsTheTeam()
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            var log = new StringWriter();
            using (StandInServer stand = new StandInServer(app.packetKey, null) { log = log })
            {
                net.Initialize(app);
                net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                Singleton<ClubManager>.Inst.Initialize();
                Net.GServer.OnLogin(false);
                Net.GServer.OnLoadDataCount(0);
                var got = new System.Collections.Generic.List<PROTOCOL_TYPE>();
                LoginSceneProtocol login = new LoginSceneProtocol();
                net.CallBackRecv((type, reader) => { got.Add(type); login.OnRecvMessage(type, reader); });
                bool? connected = null;
                net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                Pump(net, () => connected != null);
                Assert.True(connected);

                // No team yet: the login answers 1 and no load packets follow.
                Assert.True(Login().isOK);
                Pump(net, () => got.Contains(PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN));
                Assert.True(Net.GServer.isLogin);
                Assert.Equal(0, Net.GServer.loadDataCount);

                // As TeamCreateScene's protocol takes over: logged out until the load packets.
                TeamCreateSceneProtocol create = new TeamCreateSceneProtocol();
                Net.GServer.OnLogin(false);
                net.CallBackRecv(create.OnRecvMessage);
                Assert.Equal(0, create.OnSend_R_TEAM_CREATE2("Tigers", 3, 1, 0, 0, 0));
                Pump(net, () => Net.GServer.isLogin);
                Assert.Equal("Tigers", Singleton<UserBase>.Inst.TeamName);
                Assert.Equal(3, Singleton<UserBase>.Inst.TeamNo);
                Assert.False(Singleton<ClubManager>.Inst.isJoin);

                // With the team made, the next login brings the load packets again.
                net.CallBackRecv(login.OnRecvMessage);
                Net.GServer.OnLogin(false);
                Net.GServer.OnLoadDataCount(0);
                Assert.True(Login().isOK);
                Pump(net, () => Net.GServer.isLogin);
                Assert.True(4 <= Net.GServer.loadDataCount);
                net.Disconnect(SERVER_TYPE.GSERVER);
                Assert.False(net.IsConnected(SERVER_TYPE.GSERVER));
            }
            Assert.Contains("team 3 \"Tigers\" created", log.ToString());
        }

        /// <summary>
        /// A message the server sends on its own: the data folder's N_CLUB_JOIN_SEND.push names
        /// E_CLUB_JOIN_FINISH, which follows the join notice and reaches the global handler as the
        /// scene protocols hand it on; the joiner takes the club's key and connects to the club
        /// server (R_CLUB_CONNECT, then R_CLUB_USERJOIN on the second connection).
        /// </summary>
        [Fact]
        public void PushedJoinFinishMakesTheJoinerAMember()
        {
            string dataDir = Path.Combine(Path.GetTempPath(), "club-join-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            File.WriteAllText(Path.Combine(dataDir, "N_CLUB_JOIN_SEND.push"), "E_CLUB_JOIN_FINISH\n");
            File.WriteAllText(Path.Combine(dataDir, "E_CLUB_JOIN_FINISH"), "byte 0\nint 77\n");
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            ClubManager clubMgr = Singleton<ClubManager>.Inst;
            var log = new StringWriter();
            using (StandInServer stand = new StandInServer(app.packetKey, dataDir) { log = log })
            {
                net.Initialize(app);
                net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                stand.Listen(ServerKind.Club, 0);
                clubMgr.Initialize();
                if (UIManager.uiMainMgr == null)
                    MainUI.Initialize();
                net.CallBackRecv(GlobalProtocol.OnRecvMessage);
                bool? connected = null;
                net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                Pump(net, () => connected != null);

                Assert.True(Net.GProtocol.OnSend_N_CLUB_JOIN_SEND(77, "hi", 80).isOK);
                Pump(net, () => log.ToString().Contains("Club: -> A_CLUB_USERJOIN"));
                net.Disconnect(SERVER_TYPE.CSERVER);
                net.Disconnect(SERVER_TYPE.GSERVER);
                Assert.Equal(77, clubMgr.clubBase.clubKey);
                // The notice's body: club key 77, "hi" (2 + 4 bytes), overall 80.
                Assert.Contains("<- N_CLUB_JOIN_SEND", log.ToString());
                Assert.Contains("11 bytes: 4D00000004006800690050", log.ToString());
                Assert.Contains("Game: -> E_CLUB_JOIN_FINISH", log.ToString());
                Assert.Contains("Game: <- R_CLUB_CONNECT", log.ToString());
                Assert.Matches("Club: <- R_CLUB_USERJOIN .*4D000000", log.ToString());
            }
            clubMgr.Initialize();
            PacketChecker.UnlockAll();
            Directory.Delete(dataDir, true);
        }

        static Net.Result Login()
        {
            return Net.GProtocol.OnSend_R_GAMEACCOUNT_LOGIN("guest_1000001", "token", "1000001", "1.0.0", 0, string.Empty, "device", 0, 1, true, DateTime.Now.ToOADate());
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
