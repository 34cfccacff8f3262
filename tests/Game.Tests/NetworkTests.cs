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
            var log = new ServerLog();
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
