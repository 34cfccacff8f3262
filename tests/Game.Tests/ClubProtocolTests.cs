extern alias server;

using System;
using System.Diagnostics;
using System.IO;
using Xunit;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    public class ClubProtocolTests
    {
        /// <summary>
        /// A club search as the search screen sends it (Club.SearchInfo.OnSearch through GProtocol)
        /// against the stand-in over loopback, whose A_CLUB_SEARCH holds one club; the reply's
        /// reader leaves that club in the search info that the search screen lists.
        /// </summary>
        [Fact]
        public void ClubSearchReplyFillsTheSearchList()
        {
            string dataDir = Path.Combine(Path.GetTempPath(), "club-search-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            File.WriteAllLines(Path.Combine(dataDir, "A_CLUB_SEARCH"), new[]
            {
                "byte 0", "byte 2", "byte 1", "byte 1",                  // result, sent, invites, one club
                "int 77", "string Bears", "string Welcome", "int 0",     // key, name, description, emblem
                "byte 1", "byte 0", "byte 3", "byte 12", "byte 30",      // join, access, level, members, max
                "long 5000", "long 900", "byte 82", "int 4", "int 71", "int 0",
                "bool true",                                              // join request pending
                "int 0", "int 0", "int 0", "int 0", "int 0",             // buff slots
            });

            AppNetwork app = new AppNetwork();
            NetworkManager net = Singleton<NetworkManager>.Inst;
            ClubManager clubMgr = Singleton<ClubManager>.Inst;
            clubMgr.Initialize();
            var log = new ServerLog();
            using (StandInServer stand = new StandInServer(app.packetKey, dataDir) { log = log })
            {
                net.Initialize(app);
                net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                Net.Result result = null;
                net.CallBackRecv((type, reader) =>
                {
                    if (type == PROTOCOL_TYPE.A_CLUB_SEARCH) result = Net.GProtocol.OnRecv_A_CLUB_SEARCH(reader);
                });
                bool? connected = null;
                net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                Pump(net, () => connected != null);

                clubMgr.searchInfo.clubName = "Bears";
                clubMgr.searchInfo.OnSearch();
                Pump(net, () => result != null);
                net.Disconnect(SERVER_TYPE.GSERVER);

                Assert.True(result.isOK);
                // The name (2 + 10 bytes), level, filter, sort and page, in the caller's order.
                Assert.Matches(@"<- R_CLUB_SEARCH \(\d+\), 16 bytes", log.ToString());
                Club.SearchInfo info = clubMgr.searchInfo;
                Assert.Equal(2, info.joinSendCount);
                Assert.Single(info.lstResult);
                Assert.Equal("Bears", info.lstResult[0].clubBase.clubName);
                Assert.Equal(77, info.lstResult[0].clubKey);
                Assert.Equal((uint)12, info.lstResult[0].clubBase.curMemberCnt);
                Assert.True(info.lstResult[0].isWait);
                Assert.True(info.isLastPage);
            }
            Directory.Delete(dataDir, true);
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
