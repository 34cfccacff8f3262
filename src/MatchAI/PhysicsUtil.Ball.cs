using UnityEngine;

public static partial class PhysicsUtil
{
	// The point of the ball's line on the ground (from where it started, along its LR
	// direction) nearest pos, at ground height.
	public static Vector3 GetNearestPosition2(BallPhysics ball, Vector3 pos)
	{
		Vector3 start = ball.GetStartPos();
		start.y = 0.0f;
		Vector3 dir = RotateVectorToAngle(Vector3.forward, ball.GetLRDegree());
		Vector3 toPos = pos - start;
		toPos.y = 0.0f;
		float along = Mathf.Max(0.0f, Vector3.Dot(toPos, dir));
		return start + dir * along;
	}
}
