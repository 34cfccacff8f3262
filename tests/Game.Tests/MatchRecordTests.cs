using Xunit;

namespace Game.Tests
{
    // Season records take each game's team record through Season.TeamRecordInfo.
    public class MatchRecordTests
    {
        static TeamRecord Game(int teamID)
        {
            return new TeamRecord(teamID, teamID, true);
        }

        // One game's line for batter 7: single, home run, walk, strikeout, sacrifice.
        static void BatterGame(TeamRecord game)
        {
            BatterRecord b = game.MakeBatterRecord(7, 1007, game.teamID);
            b.SetGamePlay(2, 1);
            b.SetRecord(BatterRecord.Type.Game, 1);
            b.AddRecord(BatterRecord.Type.Bat, 5);
            b.AddRecord(BatterRecord.Type.Hit1, 1);
            b.AddRecord(BatterRecord.Type.Homerun, 1);
            b.AddRecord(BatterRecord.Type.Balls, 1);
            b.AddRecord(BatterRecord.Type.StrikeOut, 1);
            b.AddRecord(BatterRecord.Type.SacrificeHit, 1);
        }

        [Fact]
        public void SeasonBatterLineSumsGamesAndRatesComeFromTheSums()
        {
            var season = new Season.TeamRecordInfo(3, true, true);
            var g1 = Game(3); BatterGame(g1);
            var g2 = Game(3); BatterGame(g2);

            season.ApplyGameRecord(g1);
            season.ApplyGameRecord(g2);

            BatterRecord b = season.FindBatterRecord(7);
            Assert.Equal(2, b.GetRecord(BatterRecord.Type.Game));
            Assert.Equal(10, b.GetRecord(BatterRecord.Type.Bat));
            Assert.Equal(4, b.HIT);
            Assert.Equal(6, b.AB);                      // 10 appearances - 2 walks - 2 sacrifices
            Assert.Equal(4f / 6f, b.AVG, 4);
            Assert.Equal(6f / 10f, b.OBP, 4);           // hits and walks over appearances
            Assert.Equal(10f / 6f, b.SLG, 4);           // 2 singles + 2 home runs = 10 bases
            Assert.Equal(b.OBP + b.SLG, b.OPS, 4);
            // The season total of the team holds the same batting.
            Assert.Equal(4, season.totalRecord.batterRecords.HIT);
        }

        [Fact]
        public void SeasonPitcherLineGivesInningsEraAndWhip()
        {
            var season = new Season.TeamRecordInfo(3, true, true);
            foreach (int outs in new[] { 18, 8 })
            {
                var game = Game(3);
                PitcherRecord p = game.MakePitcherRecord(11, 1011, 3);
                p.SetGamePlay(1);
                p.AddRecord(PitcherRecord.Type.Outs, outs);
                p.AddRecord(PitcherRecord.Type.PRuns, 2);
                p.AddRecord(PitcherRecord.Type.PHit, 4);
                p.AddRecord(PitcherRecord.Type.Balls, 1);
                season.ApplyGameRecord(game);
            }

            PitcherRecord rec = season.FindPitcherRecord(11);
            Assert.Equal(26, rec.GetRecord(PitcherRecord.Type.Outs));
            Assert.Equal("8 2/3", rec.InningString);
            Assert.Equal(4f * 27f / 26f, rec.ERA, 4);   // 4 runs over 8 2/3 innings, per nine
            Assert.Equal(10f * 3f / 26f, rec.WHIP, 4);  // 8 hits and 2 walks per inning
        }

        [Fact]
        public void StreaksOfTheGameReplaceTheSeasonStreaks()
        {
            var season = new Season.TeamRecordInfo(3, true, false);
            var game = Game(3);
            StreakRecord s = game.MakeStreakRecord(7, 1007, 3);
            StreakRecord.Value hits = s.GetRecord(StreakRecord.Type.Game_Hit);
            hits.Renew(1);
            hits.Renew(1);
            s.GetRecord(StreakRecord.Type.Bat_Out).Break();

            season.ApplyGameRecord(game);
            Assert.Equal(2, season.FindStreakRecord(7).GetRecord(StreakRecord.Type.Game_Hit).ongoing);

            hits.Break();
            season.ApplyGameRecord(game);
            StreakRecord.Value after = season.FindStreakRecord(7).GetRecord(StreakRecord.Type.Game_Hit);
            Assert.Equal(0, after.ongoing);
            Assert.Equal(2, after.total);
        }
    }
}
