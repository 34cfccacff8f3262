using System;
using UnityEngine;
using Xunit;
using Match;

namespace Game.Tests
{
    public class MatchPlayTests
    {
        // A batted ball's first flight: hit at 150 km/h, 30 degrees up, from 1 m over home plate
        // toward right field (LR 20), with the batted ball's air resistance, on an open field.
        [Fact]
        public void BattedBallFliesItsArcAndLandsWhereThePhysicsPutsIt()
        {
            const float lh = 30f, lr = 20f, drag = 3f, startY = 1f;
            var ball = new BallBounceItem();
            ball.Initialize();
            ball.SetMass(0.145f);
            ball.SetLHDegree(lh);
            ball.SetLRDegree(lr);
            ball.SetRotate(Quaternion.Euler(0f, lr, 0f));
            ball.SetStartPos(new Vector3(0f, startY, 0f));
            ball.SetStartTime(0f);

            Assert.True(ball.AddForce(150f, false, false, 0, drag));

            double v = 150.0 / 3.6, g = 9.81, rad = lh * Math.PI / 180.0;
            double vx = v * Math.Cos(rad), vy = v * Math.Sin(rad);
            // lands at 2 cm: startY + vy t - g t^2 / 2 = 0.02
            double t = (vy + Math.Sqrt(vy * vy + 2 * g * (startY - 0.02))) / g;
            double dist = (2 * vx - drag * t) / 2 * t;

            Assert.Equal(t, ball.GetImpactTime(), 2);
            Assert.Equal(t, ball.GetEndTime(), 2);
            Vector3 land = ball.GetImpactPos();
            Assert.Equal(dist * Math.Sin(lr * Math.PI / 180.0), land.x, 1);
            Assert.Equal(dist * Math.Cos(lr * Math.PI / 180.0), land.z, 1);
            Assert.Equal(0.02, land.y, 2);

            // Halfway there it is at the top of its arc's curve, above both ends.
            Vector3 mid = ball.CalcPosition((float)t / 2);
            Assert.True(mid.y > startY);
            // It comes off the grass rising, flatter than it came down, in its own line.
            double descent = Math.Atan2(g * t - vy, vx - drag * t) * 180.0 / Math.PI;
            Assert.InRange(ball.GetImpactLHDegree(), 0.1, descent);
            Assert.Equal(lr, ball.GetImpactLRDegree(), 1);
            Assert.False(ball.GetFenceCollision());
        }

        // Runners as the simulated games move them: the batter comes up, each runner is sent to a
        // base, and at the turn's end each takes the base he was sent to; one sent home leaves.
        // Only runners with every base behind them filled are forced.
        [Fact]
        public void AtTheTurnsEndRunnersTakeTheBasesTheyWereSentToAndTheForceFollows()
        {
            GameManager game = MatchSetup.Start();
            try
            {
                AttackAIManager runners = game.playerMgr.runnerMgr;
                Player[] b = game.attackTeam.batters;
                void Up(Player batter, int toBase)
                {
                    batter.Initialize(E_PLAYER_POSITION.ePP_BATTER, false);
                    runners.SetRunnerPlayer(batter);
                    batter.aiAttack.SetTargetBase(toBase, true);
                }

                Up(b[0], 1);
                runners.TurnEnd();
                Assert.Equal(E_PLAYER_POSITION.ePP_RUNNER_1B, b[0].playerRole);
                Assert.True(b[0].aiAttack.isForce);

                Up(b[1], 1);                                // a single, first to third
                b[0].aiAttack.SetTargetBase(3, true);
                runners.TurnEnd();
                Assert.Equal(E_PLAYER_POSITION.ePP_RUNNER_3B, b[0].playerRole);
                Assert.Equal(E_PLAYER_POSITION.ePP_RUNNER_1B, b[1].playerRole);
                Assert.False(b[0].aiAttack.isForce);        // second is empty
                Assert.True(b[1].aiAttack.isForce);

                Up(b[2], 2);                                // a double: third scores, first to third
                b[0].aiAttack.SetTargetBase(4, true);
                b[1].aiAttack.SetTargetBase(3, true);
                runners.TurnEnd();
                Assert.Null(runners.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B));
                Assert.Same(b[2].aiAttack, runners.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B));
                Assert.Same(b[1].aiAttack, runners.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B));
                Assert.Equal(2, runners.runnerCount);
                Assert.False(b[1].aiAttack.isForce);
            }
            finally
            {
                Match.Instance.Destroy();
            }
        }
    }
}
