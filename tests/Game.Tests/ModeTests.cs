using System;
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class ModeTests
    {
        /// <summary>
        /// The club's manager hands the Manager rank to an athlete (A_CLUB_MEMBER_LEVEL_CHANGE
        /// names the target's new rank and the caller's own): both members change rank and the
        /// club still counts one Manager, which the rank limit of the authority box reads.
        /// </summary>
        [Fact]
        public void HandingOverTheManagerRankKeepsOneManager()
        {
            ClubManager clubMgr = Singleton<ClubManager>.Inst;
            clubMgr.Initialize();
            var me = new Club.User { userKey = 11, authLevel = ClubMemberLevel.Manager };
            var athlete = new Club.User { userKey = 22, authLevel = ClubMemberLevel.Athlete };
            clubMgr.members.Add(me);
            clubMgr.members.Add(athlete);
            clubMgr.myMemberInfo = me;

            Net.Result result = Net.GProtocol.OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE(Reply(w =>
            {
                w.Write((byte)0);
                w.Write(22);                                    // the member changed
                w.Write((byte)ClubMemberLevel.HeadCoach);       // my rank now
                w.Write((byte)ClubMemberLevel.Manager);         // the member's rank now
            }));

            Assert.True(result.isOK);
            Assert.Equal(ClubMemberLevel.Manager, athlete.authLevel);
            Assert.Equal(ClubMemberLevel.HeadCoach, clubMgr.myMemberInfo.authLevel);
            Assert.Equal(1, Club.Utility.GetAuthMemberCount(ClubMemberLevel.Manager));
            Assert.Equal(1, Club.Utility.GetAuthMemberCount(ClubMemberLevel.HeadCoach));
            Assert.Equal(0, Club.Utility.GetAuthMemberCount(ClubMemberLevel.Athlete));
        }

        /// <summary>
        /// A team may add rosters up to Roster.maxRosterNo: with only the first roster another may
        /// be bought; once the purchase reply has built roster 2, no more can be added.
        /// </summary>
        [Fact]
        public void NoRosterCanBeAddedPastTheSecond()
        {
            RosterManager rosterMgr = Singleton<RosterManager>.Inst;
            rosterMgr.Initialize();
            rosterMgr.BuildRoster(Roster.defRosterNo);
            Assert.True(Roster.IsAddable());

            Net.Result result = Net.GProtocol.OnRecv_A_ROSTER_PURCHASE(Reply(w =>
            {
                w.Write((byte)0);
                w.Write((byte)(rosterMgr.rosterCount + 1));    // the roster bought
                w.Write((byte)60);                              // inventory size
                w.Write(100L);                                  // cash left
            }), ref Unused);

            Assert.True(result.isOK);
            Assert.Equal(2, rosterMgr.rosterCount);
            Assert.False(Roster.IsAddable());
            rosterMgr.Initialize();
        }

        /// <summary>
        /// The post-season reply seeds three teams and holds two wins of seed 3 over seed 2 in the
        /// best-of-three first series (SeasonPostSeasonTBL rows from the patch's TBL bundle): the
        /// series ends there and its winner meets seed 1 in the next series.
        /// </summary>
        [Fact]
        public void PostSeasonSeriesWinnerMeetsTheTopSeed()
        {
            string data = Path.Combine(Path.GetTempPath(), "postseason-" + Guid.NewGuid().ToString("N"));
            string tables = Path.Combine(data, "tables");
            Directory.CreateDirectory(tables);
            Directory.CreateDirectory(Path.Combine(data, "AssetBundle"));
            File.WriteAllLines(Path.Combine(tables, "SeasonPostSeasonTBL.txt"), new[]
            {
                // id, case, series, name, match, first seed, second seed, wins, bonus, next match, next slot, emblem
                "1,1,2,0,1,2,3,2,0,1,2,c",
                "2,1,3,0,1,1,0,2,0,1,1,b",
            });
            File.WriteAllLines(Path.Combine(tables, "SeasonPostSeasonScheduleTBL.txt"), new[]
            {
                // series, round, home slot, away slot
                "2,1,1,2", "2,2,1,2", "2,3,2,1",
                "3,1,1,2", "3,2,1,2", "3,3,2,1",
            });
            System.IO.Compression.ZipFile.CreateFromDirectory(tables, Path.Combine(data, "AssetBundle", "TBL"));
            string dataPath = Config.dataPath;
            Config.OnDataPath(data);
            SeasonPostSeasonTBL table = Singleton<SeasonPostSeasonTBL>.Inst;
            try
            {
                Assert.True(table.Initialize());
                SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
                seasonMgr.Initialize();
                seasonMgr.Start(2026, 1, 0, false);
                for (int teamID = 101; teamID <= 103; ++teamID)
                    seasonMgr.teamMgr.AddTeam(new Season.Team(teamID, teamID, 1, 1, false));
                seasonMgr.Reset(SeasonSeries.PostSeason_C);

                Net.Result result = Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_INFO(Reply(w =>
                {
                    w.Write((byte)0);
                    w.Write((byte)3);
                    for (int seed = 1; seed <= 3; ++seed)
                    {
                        w.Write(100 + seed);                    // team
                        w.Write((byte)seed);                    // ranking
                        w.Write((byte)seed);                    // seed
                    }
                    w.Write((byte)2);
                    for (byte round = 1; round <= 2; ++round)
                    {
                        w.Write((byte)SeasonSeries.PostSeason_C);
                        w.Write(round);
                        w.Write(102); w.Write(103);             // home, away
                        w.Write((short)1); w.Write((short)5);   // home, away score
                        w.Write(0); w.Write(0);                 // pitchers
                    }
                }));

                Assert.True(result.isOK);
                Assert.Equal(2, seasonMgr.GetSeasonModeValue(SeasonSeries.PostSeason_C, 103));
                Season.MatchSchedule next = seasonMgr.GetMatchSchedule(SeasonSeries.PostSeason_B, 1);
                Assert.NotNull(next);
                Assert.All(next.matchInfos, m => Assert.Equal(new[] { 101, 103 }, new[] { Math.Min(m.awayTeamID, m.homeTeamID), Math.Max(m.awayTeamID, m.homeTeamID) }));
            }
            finally
            {
                table.Destroy();
                Config.OnDataPath(dataPath);
                AssetLoader.UnloadUnstaticBundle();
                Directory.Delete(data, true);
            }
        }

        static byte Unused;

        static PacketRead Reply(Action<BinaryWriter> write)
        {
            var body = new MemoryStream();
            using (var w = new BinaryWriter(body))
                write(w);
            return new PacketRead(body.ToArray());
        }
    }
}
