using System.Collections.Generic;
using System;
using UnityEngine;
using Xunit;
using Match;

namespace Game.Tests
{
    public class MatchPlayTests
    {
        // A hit at 150 km/h, 30 degrees up, from 1 m over home plate toward right field (LR 20), on
        // the ball physics the fielding AI keeps (DefenseAIManager.Initialize), set up as
        // BallManager.MakeHitBall sets it. No stadium is loaded: the field here is open.
        [Fact]
        public void AHitBallFliesItsArcThenHopsOnAlongItsLineEachHopShorterAndRollsToRest()
        {
            const float lh = 30f, lr = 20f, drag = 3f, startY = 1f;
            MatchSetup.Start();
            try
            {
                var ball = new GameObject("BallCalculator").AddComponent<BallPhysics>();
                ball.Initialize();
                ball.SetLRDegree(lr);
                ball.SetRotation(Quaternion.Euler(0f, lr, 0f));
                ball.SetMass(0.145f);
                ball.SetLHDegree(lh);
                ball.SetStartPos(new Vector3(0f, startY, 0f));
                Assert.True(ball.AddForce(150f, false, false));

                // Its first flight lands at 2 cm, slowed by the batted ball's air resistance.
                double v = 150.0 / 3.6, g = 9.81, rad = lh * Math.PI / 180.0;
                double vx = v * Math.Cos(rad), vy = v * Math.Sin(rad);
                double t = (vy + Math.Sqrt(vy * vy + 2 * g * (startY - 0.02))) / g;
                double dist = (2 * vx - drag * t) / 2 * t;
                Assert.Equal(t, ball.GetImpactTime(0), 2);
                Vector3 land = ball.GetImpactPosition(0);
                Assert.Equal(dist * Math.Sin(lr * Math.PI / 180.0), land.x, 1);
                Assert.Equal(dist * Math.Cos(lr * Math.PI / 180.0), land.z, 1);
                Assert.True(ball.GetPosition((float)t / 2).y > startY);

                // Then it hops on along its line, each hop shorter and quicker than the one before.
                Vector3 from = land;
                float fromTime = ball.GetImpactTime(0), lastHop = float.MaxValue, lastTime = float.MaxValue;
                for (int i = 1; i < PhysicsUtil.cfBallImpactCount; ++i)
                {
                    Vector3 to = ball.GetImpactPosition(i);
                    float hop = Vector3.Distance(from, to), time = ball.GetImpactTime(i) - fromTime;
                    Assert.InRange(hop, 0.01f, lastHop);
                    Assert.InRange(time, 0.01f, lastTime);
                    Assert.Equal(lr, Math.Atan2(to.x, to.z) * 180.0 / Math.PI, 1);
                    from = to; fromTime = ball.GetImpactTime(i); lastHop = hop; lastTime = time;
                }

                // And rolls on along it to rest.
                Vector3 rest = ball.GetPosition(ball.GetLiveTime());
                Assert.True(rest.magnitude > from.magnitude);
                Assert.Equal(lr, Math.Atan2(rest.x, rest.z) * 180.0 / Math.PI, 1);
                Assert.Equal(rest, ball.GetPosition(ball.GetLiveTime() + 1f));
            }
            finally
            {
                MatchSetup.Stop();
            }
        }

        // Stadium 1 as the match loads it (StadiumManager: its view file's fences, floor and
        // home-run checker): a ball hit hard to center (170 km/h, 30 degrees up) clears the 122 m
        // fence and is a home run; one hit flatter (165 km/h, 20 degrees) meets the fence below its
        // top and comes back onto the floor, a ball in play.
        [Fact]
        public void AHardHitBallClearsTheFenceForAHomeRunAndALowerOneComesOffIt()
        {
            GameManager game = MatchSetup.Start();
            List<GameObject> scene = MatchFieldingTests.PlaceBall();
            scene.Add(new GameObject("Directional Light"));
            try
            {
                Singleton<SeasonManager>.Inst.Initialize();
                Match.Instance.dataMgr.setInfo.stadiumID = 1;
                game.stadiumMgr.Initialize();
                Assert.True(Match.Instance.Loading());
                scene.Add(game.stadiumMgr.stadium);
                game.ballMgr.Initialize();
                BallPhysics ball = game.ballMgr.ballPhysics;
                HitResult Hit(float lh, float force)
                {
                    game.ballMgr.MakeHitBall(new Vector3(0f, 1f, 0.5f), lh, 0f, force);
                    game.gameInfo.isHit = true;
                    game.gameInfo.isFoul = game.playerMgr.CheckFoulBall();
                    game.playerMgr.SetHitReport();
                    return game.gameInfo.hitResult;
                }

                Assert.Equal(HitResult.Homerun, Hit(30f, 170f));
                Assert.True(ball.GetImpactPosition(0).z > 122f);
                Assert.Equal(HitResult.GroundBall, Hit(20f, 165f));
                Assert.True(ball.GetBallBounceItem(0).GetFenceCollision());
                Assert.True(Utility.IsFloor(ball.GetImpactPosition(1)));
            }
            finally
            {
                MatchSetup.Stop();
                foreach (GameObject go in scene)
                    UnityEngine.Object.DestroyImmediate(go);
            }
        }

        // A fastball as the AI throws it (BallManager.BuildSplinePoint: the pitch table's points
        // through SplineData's curve weights), released at the mound and aimed at the middle of
        // the zone: it comes nearer the plate at every step of its path, ends past the plate, and
        // crosses it at the height aimed at.
        [Fact]
        public void AFastballRunsItsPathFromTheMoundToPastThePlate()
        {
            GameManager game = MatchSetup.Start();
            List<GameObject> scene = MatchFieldingTests.PlaceBall();
            try
            {
                game.ballMgr.Initialize();
                Spline path = game.ballMgr.BuildSplinePoint_Sample(BallDataTBL.GetBallData(1, true), 0.5f, new Vector3(0f, 1.8f, 18.4f), Utility.strikeZoneCenter, true);
                float z = path.FindPosition(0f).z;
                for (int i = 1; i <= 50; ++i)
                {
                    Vector3 p = path.FindPosition(i / 50f);
                    Assert.True(p.z < z, $"at {i / 50f} the ball is at {p}, back from {z}");
                    z = p.z;
                }
                Assert.True(z < 0f);
                Assert.True(GameUtil.IsStrike(game.ballMgr.splineZeroPos));
            }
            finally
            {
                MatchSetup.Stop();
                foreach (GameObject go in scene)
                    UnityEngine.Object.DestroyImmediate(go);
            }
        }

        // The loader picks where a local match goes on from: a fresh one from its match info (where
        // the play modules begin), a resumed one at the pitch, one saved on its third out at the
        // inning change.
        [Fact]
        public void ALoadedMatchStartsAtItsInfoResumesAtThePitchAndChangesInningOnTheThirdOut()
        {
            GameManager game = MatchSetup.Start();
            try
            {
                var loader = new GameLoader { playInning = 1 };
                Assert.True(loader.ApplyMatchGame(game, true));
                Assert.Equal(StateType.MatchInfo, game.GetNextGameState());
                Assert.Equal(1, game.gameInfo.inning);

                loader.isContinue = true;
                loader.strikeCount = 2;
                Assert.True(loader.ApplyMatchGame(game, true));
                Assert.Equal(StateType.PitchAndSteal, game.GetNextGameState());
                Assert.Equal(2, game.gameInfo.strikeCount);

                loader.outCount = 3;
                Assert.True(loader.ApplyMatchGame(game, true));
                Assert.Equal(StateType.ChangeInning, game.GetNextGameState());
            }
            finally
            {
                MatchSetup.Stop();
            }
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
                MatchSetup.Stop();
            }
        }
    }
}
