using System;
using UnityEngine;
using Xunit;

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
    }
}
