using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Match;

namespace Game.Tests
{
    public class MatchFieldingTests
    {
        // The scene's ball as BallManager.Initialize finds it: "BaseBall" with its ball physics,
        // animation, trails, shadow and blur, and the landing marker "BallPos".
        internal static List<GameObject> PlaceBall()
        {
            var ball = new GameObject("BaseBall");
            ball.AddComponent<BallPhysics>();
            ball.AddComponent<Animation>();
            foreach (string child in new[] { "Eff_Trail_1", "Eff_Trail_2", "Eff_Trail_3", "SHProjector", "MotionBlur" })
                new GameObject(child).transform.parent = ball.transform;
            var marker = new GameObject("BallPos");
            marker.AddComponent<Projector>();
            return new List<GameObject> { ball, marker };
        }

        // A fielder's body as Player.Initialize reads it (its animator, the pelvis bone under
        // Root_Dummy as its foot step), at his default position (the formation table holds no rows
        // here). The tables that rate his run and reaction hold none either: all run 100 m in 14 s
        // and start after 0.3 s (infield) or 0.5 s (outfield).
        static GameObject Field(Player player, E_PLAYER_POSITION role)
        {
            var body = new GameObject(role.ToString());
            body.AddComponent<Animator>();
            var root = new GameObject("Root_Dummy");
            root.transform.parent = body.transform;
            new GameObject("Bip001 Pelvis").transform.parent = root.transform;
            player.Initialize(body, role, false);
            player.SetPosition(Utility.GetDefaultPosition(role), false, false);
            player.playerStatus.SetStatus(PlayerStatusType.D_MoveSpeedTime, 14f);
            player.playerStatus.SetStatus(PlayerStatusType.D_ReactionTime, 0.3f);
            player.playerStatus.SetStatus(PlayerStatusType.D_ReactionTimeOutField, 0.5f);
            return body;
        }

        // A high fly to shallow right-center, as a played (not simulated) match has it: the ball
        // and the fielding AI set up (GameManager.Initialize), the hit ball made and the fielding
        // plan drawn from it (PlayerManager.Pre_Calculate_Defense). The second baseman stands
        // nearest to where it comes down and the first baseman and center fielder reach it too,
        // but an infielder leaves a fly beyond his area (AIDefenseConst's limit, none here) to an
        // outfielder who reaches it, and of those the right fielder gets there first.
        [Fact]
        public void AShallowFlyToRightCenterGoesToTheRightFielderNotTheNearerSecondBaseman()
        {
            GameManager game = MatchSetup.Start();
            List<GameObject> scene = PlaceBall();
            try
            {
                game.ballMgr.Initialize();
                game.defenseAIMgr.Initialize();
                Team side = game.defenseTeam;
                scene.Add(Field(side.pitcher, E_PLAYER_POSITION.ePP_P));
                scene.Add(Field(side.catcher, E_PLAYER_POSITION.ePP_C));
                for (int i = 0; i < 7; ++i)
                    scene.Add(Field(side.defender[PlayerPosition.FB + i], E_PLAYER_POSITION.ePP_1B + i));
                DefenseAIManager ai = game.defenseAIMgr;
                ai.SetDefensePlayer();

                game.ballMgr.MakeHitBall(new Vector3(0f, 1f, 0.5f), 60f, 14f, 130f);
                ai.MakeDefenseSenario_HitBall(false);

                BallPhysics ball = game.ballMgr.ballPhysics;
                Vector3 land = ball.GetImpactPosition(0);
                float Reach(E_PLAYER_POSITION pos)
                {
                    DefenseAI f = ai.GetDefensePlayer(pos);
                    return f.Calc_ReachTime_WithAccelerate(Vector3.Distance(f.Position, land));
                }
                Assert.InRange(land.magnitude, 50f, 60f);
                Assert.True(Reach(E_PLAYER_POSITION.ePP_2B) < Reach(E_PLAYER_POSITION.ePP_RF));
                Assert.True(Reach(E_PLAYER_POSITION.ePP_CF) < ball.GetImpactTime(0));

                Assert.Equal(E_PLAYER_POSITION.ePP_RF, ai.CatchPlayerPosition);
                Assert.True(ai.CatchTargetTime < ball.GetImpactTime(0));       // caught in the air
                Assert.Equal(HITBALL_CATCH_TYPE.EasyOutfieldFly_Short, ai.HitBallCatchType);

                // Caught, the play is over; the next hit's plan starts from a cleared one, its clock
                // stopped until the hit starts it.
                ai.SetPlay(true);
                ai.CatchBall();
                Assert.True(ai.BallCatchDone);
                game.ballMgr.MakeHitBall(new Vector3(0f, 1f, 0.5f), 60f, 14f, 130f);
                ai.MakeDefenseSenario_HitBall(false);
                Assert.False(ai.BallCatchDone);
                Assert.False(ai.Play);
                Assert.Equal(0f, ai.CurTime);
            }
            finally
            {
                MatchSetup.Stop();
                foreach (GameObject go in scene)
                    Object.DestroyImmediate(go);
            }
        }
    }
}
