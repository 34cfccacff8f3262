/*
 * Builds a simulated season match from two eleven-player sides and drives the scoring hooks by
 * hand. The tests check what lands on the batter, pitcher and scoreboard records, and how GameInfo
 * moves through outs, half innings and the game's end. The match and the app data are static
 * singletons, so each test gets its own through the class's field initializer and releases it in
 * Dispose. Within a test, every outcome hook is preceded by OnEnterAtBat, which pairs the batter
 * with the pitcher he faces.
 */
using System;
using Xunit;
using Match;

namespace Game.Tests
{
    // A match as the season's simulated games set it up (Season.Utility.ApplySimulation): the two
    // sides in a DataManager, then Match.Instance with its GameManager, teams, players and recorders.
    // The sides are built as TeamFactory builds an AI team (pitchers first, then the batting order),
    // from the player table's cards: its lineup tables hold no rows here.
    static class MatchSetup
    {
        /// <summary>
        /// Fills the first 11 of 25 slots. Index 0 is the starting pitcher and index 1 the
        /// reliever; indexes 2 to 10 are batting order 0 to 8, with index 2 as DH and the rest at
        /// position value i - 1, so index 3 gets 2 and index 10 gets 9. Card IDs are teamID * 100 +
        /// i, which keeps the two sides apart: team 2's fourth card is 203.
        /// </summary>
        static TeamInfo Side(FieldType side, int teamID)
        {
            var team = new TeamInfo { teamID = teamID, userCode = teamID, fieldType = side, starter = 0,
                players = new PlayerBase[25], synergyIDs = new Synergy.IDs(), teamDeckIDs = new TeamDeck.IDs() };
            for (int i = 0; i < 11; ++i)
            {
                PlayerBase p = PlayerFactory.BuildNewCard(teamID * 100 + i, 10000001 + i);
                bool isPitcher = i < 2;
                p.pitcherIndex = isPitcher ? i : -1;
                p.pitcherPosition = isPitcher ? (i == 0 ? PlayerPosition.SP : PlayerPosition.RP) : PlayerPosition.None;
                p.batterIndex = isPitcher ? -1 : i - 2;
                p.batterPosition = isPitcher ? PlayerPosition.None : (i == 2 ? PlayerPosition.DH : (PlayerPosition)(i - 1));
                p.condition = ConditionState.Normal;
                p.staminaRate = 1f;
                team.players[i] = p;
            }
            return team;
        }

        public static GameManager Start()
        {
            // App data comes up before the DataManager and the match, and Stop tears them down in
            // the reverse order.
            AppData.Initialize();
            var data = new DataManager(GameMode.Season);
            data.Initialize();
            data.teamMgr.AddTeam(Side(FieldType.Away, 1));
            data.teamMgr.AddTeam(Side(FieldType.Home, 2));
            // The match is set up from the data's two teams, and Loading and OnGameStart both run
            // before any recorder hook the tests call.
            Assert.True(Match.Instance.Initialize(data, null, true));
            Match.Instance.Loading();
            GameRecorder.OnGameStart();
            return Match.Instance.gameMgr;
        }

        public static void Stop()
        {
            Match.Instance.Destroy();
            AppData.Destroy();
        }
    }

    public class MatchRecordTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts on a fresh match and
        /// Dispose ends it.
        /// </summary>
        readonly GameManager game = MatchSetup.Start();
        public void Dispose() { MatchSetup.Stop(); }

        static void Bat(Player batter, Player pitcher, Action<Player> play)
        {
            GameRecorder.OnEnterAtBat(batter, pitcher);
            play(batter);
        }

        [Fact]
        public void EachPlateAppearanceGoesOnTheBatterAndOnThePitcherHeFaced()
        {
            Player batter = game.awayTeam.batters[0], pitcher = game.homeTeam.pitcher;
            Bat(batter, pitcher, GameRecorder.OnSingleHit);
            Bat(batter, pitcher, GameRecorder.OnHomeRun);
            GameRecorder.OnRunsBattedIn(batter, 1);
            GameRecorder.OnRunsSocred(batter);
            Bat(batter, pitcher, GameRecorder.OnBaseOnBalls);
            Bat(batter, pitcher, GameRecorder.OnStrikeOut);
            Bat(batter, pitcher, GameRecorder.OnHitOut);
            Bat(batter, pitcher, GameRecorder.OnSacrificeHit);

            // Traced: 6 appearances give 4 at-bats and 2 hits (the single and the home run), so
            // AVG = 2 / 4 = 0.5, compared to three places.
            BatterRecord b = batter.recorder.batterRecord;
            Assert.Equal(6, b.GetRecord(BatterRecord.Type.Bat));
            Assert.Equal(4, b.AB);                          // the walk and the sacrifice are no at-bats
            Assert.Equal(2, b.HIT);
            Assert.Equal(0.5f, b.AVG, 3);
            Assert.Equal(1, b.GetRecord(BatterRecord.Type.RBI));
            Assert.Equal(1, b.GetRecord(BatterRecord.Type.Runs));

            // The pitcher's side mirrors this: the walk counts under Balls, and the strikeout, the
            // hit out and the sacrifice make 3 outs. The one run scored is charged to him.
            PitcherRecord p = pitcher.recorder.pitcherRecord;
            Assert.Equal(6, p.GetRecord(PitcherRecord.Type.OpponentBat));
            Assert.Equal(2, p.GetRecord(PitcherRecord.Type.PHit));
            Assert.Equal(1, p.GetRecord(PitcherRecord.Type.PHomerun));
            Assert.Equal(1, p.GetRecord(PitcherRecord.Type.Balls));
            Assert.Equal(1, p.GetRecord(PitcherRecord.Type.PStrikeOut));
            Assert.Equal(3, p.GetRecord(PitcherRecord.Type.Outs));
            Assert.Equal(1, p.GetRecord(PitcherRecord.Type.PRuns));

            // The batting side's line on the scoreboard.
            Assert.Equal(2, game.gameInfo.gameScore.awayRecord.hits);
            Assert.Equal(1, game.gameInfo.gameScore.awayRecord.balls);
        }

        [Fact]
        public void ARunnerWhoReachedOnAnErrorScoresARunNotChargedToThePitcher()
        {
            Player first = game.awayTeam.batters[0], second = game.awayTeam.batters[1], pitcher = game.homeTeam.pitcher;
            Bat(first, pitcher, GameRecorder.OnBaseByError);
            Bat(second, pitcher, GameRecorder.OnSingleHit);
            GameRecorder.OnRunsSocred(first);
            GameRecorder.OnRunsSocred(second);

            Assert.Equal(1, first.recorder.GetRecord(BatterRecord.Type.Runs));
            Assert.Equal(0, first.recorder.batterRecord.HIT);
            Assert.Equal(1, second.recorder.GetRecord(BatterRecord.Type.Runs));
            Assert.Equal(1, pitcher.recorder.GetRecord(PitcherRecord.Type.PRuns));
        }

        // The away starter goes 15 outs, his side leads 2-0 when a reliever comes on and finishes:
        // the win is the starter's, the loss the home pitcher's who gave up the runs, the save the
        // reliever's.
        [Fact]
        public void WinLossAndSaveGoToThePitchersTheLeadWasTakenAndKeptWith()
        {
            Player starter = game.awayTeam.pitcher, reliever = game.awayTeam.pitchers[1], loser = game.homeTeam.pitcher;
            for (int i = 0; i < 15; ++i)
                Bat(game.homeTeam.batters[i % 9], starter, GameRecorder.OnHitOut);

            Player batter = game.awayTeam.batters[0];
            Bat(batter, loser, GameRecorder.OnHomeRun);
            GameRecorder.OnRunsSocred(batter);
            GameRecorder.OnRunsSocred(batter);
            // Besides the run hooks, the side's score is raised with AddScore, and ChangeScore
            // tells the game recorder of the 2-0 lead before the pitching change.
            game.gameInfo.AddScore(2);
            game.gameRecorder.ChangeScore();

            game.gameInfo.ChangeInning();
            // The half inning changes before the reliever replaces the starter, so the 9 outs
            // after it are his. The order of 2 checked below marks him as the side's second
            // pitcher.
            GameRecorder.OnChangePlayer(reliever, starter, false);
            for (int i = 0; i < 9; ++i)
                Bat(game.homeTeam.batters[i % 9], reliever, GameRecorder.OnHitOut);
            GameRecorder.OnGameEnd();

            Assert.Equal(1, starter.recorder.GetRecord(PitcherRecord.Type.Win));
            Assert.Equal(1, loser.recorder.GetRecord(PitcherRecord.Type.Lose));
            Assert.Equal(1, reliever.recorder.GetRecord(PitcherRecord.Type.Save));
            Assert.Equal(0, reliever.recorder.GetRecord(PitcherRecord.Type.Win));
            Assert.Equal(2, reliever.recorder.pitcherRecord.order);
        }

        [Fact]
        public void RunsGoToTheSideAtBatAndTheThirdOutChangesTheHalfInning()
        {
            GameInfo info = game.gameInfo;
            info.AddScore(2);
            // Four outs are recorded but the count stops at 3, and the half stays the top until
            // ChangeInning.
            for (int i = 0; i < 4; ++i)
                info.IncOutCount();
            Assert.Equal(3, info.outCount);
            Assert.Equal(2, info.awayScore);
            Assert.Equal(2, info.gameScore.GetInningScore(1, InningType.Top));

            // Each ChangeInning resets the outs and the half's run count. The inning number rises
            // only when a bottom half ends, here from 1 to 2.
            info.ChangeInning();
            Assert.Equal(InningType.Bottom, info.inningType);
            Assert.Equal(1, info.inning);
            Assert.Equal(0, info.outCount);
            info.AddScore(1);
            Assert.Equal(1, info.homeScore);
            Assert.Equal(1, info.inningScore);

            info.ChangeInning();
            Assert.Equal(2, info.inning);
            Assert.Equal(InningType.Top, info.inningType);
            Assert.Equal(0, info.inningScore);
        }

        [Fact]
        public void FromTheNinthTheGameEndsOnceTheHomeSideIsAheadOrAHalfEndsWithAWinner()
        {
            GameInfo info = game.gameInfo;
            // The inning and scores are set directly, without play, to reach each end condition.
            info.inning = 9;
            info.homeScore = 1;
            Assert.False(info.IsGameEnd());                 // top of the ninth under way
            info.SetOutCount(3);
            Assert.True(info.IsGameEnd());                  // home ahead: the bottom is not played

            info.ChangeInning();
            info.awayScore = 1;
            Assert.False(info.IsGameEnd());
            info.AddScore(1);
            Assert.True(info.IsGameEnd());                  // walk-off, no outs needed

            info.homeScore = 1;
            info.SetOutCount(3);
            Assert.False(info.IsGameEnd());                 // tied: extra innings
            // A tie ends the game only once the inning reaches inningLimit.
            info.inning = info.inningLimit;
            Assert.True(info.IsGameEnd());                  // tied at the last inning: a draw
        }
    }
}
