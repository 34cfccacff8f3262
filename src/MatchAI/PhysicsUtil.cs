using UnityEngine;

/// <summary>
/// Called by BallPhysics when the ball lands, reaches the infield-fly call, dies or ends.
/// </summary>
public delegate void BallReportCallBack(ObjectReportType reportType);

/// <summary>
/// The ball's physics constants and the angle, force and flight arithmetic the ball, the
/// fielders and the camera share.
///
/// Angles: an LR degree turns about the Y axis from +Z (home to second) toward +X, as
/// Quaternion.Euler(0, deg, 0) does; an LH degree is the elevation above the ground.
/// Forces: a "converted" force is the ball's momentum (speed in m/s times its mass, 0.145 kg),
/// which the flight items divide by the mass; an unconverted one is the speed in km/h.
/// </summary>
public static partial class PhysicsUtil
{
	// 공의 질량 (kg)
	private const float cfBallMass = 0.145f;

	// 바운드 / 롤링 구간 수
	public const int cfBallImpactCount = 5;
	public const int cfBallRollCount = 3;

	// 바운드 각도별 감쇠 (0, 15, 30, 90도): a shallow bounce keeps more of its speed.
	public const float cfBoundAtten1 = 0.85f;
	public const float cfBoundAtten2 = 0.7f;
	public const float cfBoundAtten3 = 0.55f;
	public const float cfBoundAtten4 = 0.4f;

	// 재질별 바운드 감쇠
	public const float cfBoundNormal = 0.75f;	// 잔디, 흙
	public const float cfBoundMound = 0.65f;	// 마운드
	public const float cfBoundCement = 0.8f;	// 시멘트 (담장 아래)
	public const float cfBoundStand = 0.5f;		// 관중석
	public const float cfBoundFence = 0.45f;	// 펜스 (패딩)
	public const float cfBoundWire = 0.3f;		// 철망
	public const float cfBoundWeb = 0.2f;		// 그물

	// 송구 첫 바운드 감쇠
	public const float cfThrowFirstBound = 0.6f;

	// 구르던 공이 부딪혔을 때 감쇠
	public const float cfRollingFence = 0.3f;
	public const float cfRollingNormal = 0.5f;

	// 중력 (송구의 첫 비행은 절반의 중력으로 난다)
	private const float cfGravity = 9.81f;
	private const float cfThrowGravity = cfGravity * 0.5f;

	// 송구의 수평 감속 (m/s²)
	public const float cfThrowAirResist = 3.0f;

	// 슬라이스: the most a batted ball's line curves, and where on its flight the curve starts.
	private const float cfSliceMaxAngle = 12.0f;
	private const float cfSliceForceMin = 80.0f;
	private const float cfSliceForceMax = 200.0f;

	private const float kmhToMs = 1.0f / 3.6f;

	public static float ConvertForce(float force)
	{
		return force * kmhToMs * cfBallMass;
	}

	public static float RevertForce(float force)
	{
		return force / cfBallMass / kmhToMs;
	}

	public static int MakeLayer(params GameObjectLayer[] layers)
	{
		int mask = 0;
		foreach (GameObjectLayer layer in layers)
			mask |= 1 << (int)layer;
		return mask;
	}

	// The LR degree of the direction from 'from' to 'to' on the ground.
	public static float XZNormalAngle(Vector3 from, Vector3 to)
	{
		return Mathf.Atan2(to.x - from.x, to.z - from.z) * Mathf.Rad2Deg;
	}

	// Turns a vector about the Y axis by deg degrees.
	public static Vector3 RotateVectorToAngle(Vector3 vec, float deg)
	{
		return Quaternion.Euler(0.0f, deg, 0.0f) * vec;
	}

	// The signed turn on the ground from one direction to another, in -180..180 degrees;
	// RotateVectorToAngle(from, result) points along 'to'.
	public static float GetAngleXZ(Vector3 from, Vector3 to)
	{
		float angle = XZNormalAngle(Vector3.zero, to) - XZNormalAngle(Vector3.zero, from);
		while (180.0f < angle)
			angle -= 360.0f;
		while (angle <= -180.0f)
			angle += 360.0f;
		return angle;
	}

	// The direction halfway through a turn from start to end: through the negative side when
	// turnLeft, through the positive side otherwise, the long way round if that side is longer.
	public static Vector3 CalcMidRotPosition(Quaternion start, Quaternion end, bool turnLeft)
	{
		Vector3 startDir = start * Vector3.forward;
		float angle = GetAngleXZ(startDir, end * Vector3.forward);
		if (turnLeft && 0.0f < angle)
			angle -= 360.0f;
		else if (!turnLeft && angle < 0.0f)
			angle += 360.0f;
		return RotateVectorToAngle(startDir, angle * 0.5f);
	}

	// The time a ball launched at velocity and elevation angleDeg (throw gravity) falls through
	// targetY from startY; NaN when it never reaches that height.
	public static float CalcImpactTime(float velocity, float angleDeg, float startY, float targetY)
	{
		float a = 0.5f * cfThrowGravity;
		float b = -velocity * Mathf.Sin(angleDeg * Mathf.Deg2Rad);
		float c = targetY - startY;
		float root = Mathf.Sqrt(b * b - 4.0f * a * c);
		return Mathf.Max((-b + root) / (2.0f * a), (-b - root) / (2.0f * a));
	}

	// A throw that covers distance on the ground in time and comes down at its release height:
	// its speed (m/s) and elevation (degrees). airResistRate scales the throw's horizontal
	// slowing (a toss slows as a throw does; 0 flies straight through).
	public static void CalcDegreeAndVel_ByTime(float airResistRate, float distance, float time, out float velocity, out float angleDeg)
	{
		if (time <= 0.0f)
		{
			velocity = 0.0f;
			angleDeg = 0.0f;
			return;
		}
		// distance = (vH + (vH - k t)) / 2 * t
		float vH = distance / time + 0.5f * cfThrowAirResist * airResistRate * time;
		// 0 = vV t - g t² / 2
		float vV = 0.5f * cfThrowGravity * time;
		velocity = Mathf.Sqrt(vH * vH + vV * vV);
		angleDeg = Mathf.Atan2(vV, vH) * Mathf.Rad2Deg;
	}

	// A batted ball that is height above its start when it has covered distance on the ground
	// after time: its unconverted force and elevation (degrees).
	public static void CalcDegreeAndVel_ByTime_HitBall(float height, float distance, float time, out float force, out float angleDeg)
	{
		if (time <= 0.0f)
		{
			force = 0.0f;
			angleDeg = 0.0f;
			return;
		}
		float vH = distance / time;
		float vV = (height + 0.5f * cfGravity * time * time) / time;
		force = RevertForce(Mathf.Sqrt(vH * vH + vV * vV) * cfBallMass);
		angleDeg = Mathf.Atan2(vV, vH) * Mathf.Rad2Deg;
	}

	// The distance on the ground from pos to the first wall in the LR direction, and the point
	// hit; -1 when no wall is in reach.
	public static float GetFenceImpactDistance(Vector3 pos, float lrDegree, out Vector3 fencePos)
	{
		const float reach = 300.0f;
		Vector3 dir = RotateVectorToAngle(Vector3.forward, lrDegree);
		RaycastHit hit;
		if (Physics.Raycast(pos, dir, out hit, reach, MakeLayer(GameObjectLayer.VisCollision)))
		{
			fencePos = hit.point;
			Vector3 flat = hit.point - pos;
			flat.y = 0.0f;
			return flat.magnitude;
		}
		fencePos = Vector3.zero;
		return -1.0f;
	}

	// 슬라이스 각: how far a batted ball curves away from center (BallBounceItem.SetSlice adds it
	// on the side of the ball's LR angle). A harder hit, a flatter line and a ball nearer the foul
	// line curve more; a ball pulled to the batter's own side (left field for a right-handed
	// batter) curves twice as much as one pushed the other way.
	public static float CalculateHitBallSliceValue(float lhDegree, float lrDegree, float force, bool isLeftHand)
	{
		float power = Mathf.Clamp01((force - cfSliceForceMin) / (cfSliceForceMax - cfSliceForceMin));
		float flat = 1.0f - Mathf.Clamp01(Mathf.Abs(lhDegree) / 90.0f);
		float line = Mathf.Clamp01(Mathf.Abs(lrDegree) / 45.0f);
		bool pulled = isLeftHand ? (0.0f < lrDegree) : (lrDegree < 0.0f);
		return cfSliceMaxAngle * power * flat * line * (pulled ? 1.0f : 0.5f);
	}

	// 슬라이스 시작 지점: the share of the flight before the curve starts; a harder hit holds its
	// line longer.
	public static float CalculateHitBallSliceTimeRate(float force)
	{
		return Mathf.Lerp(0.3f, 0.7f, Mathf.Clamp01((force - cfSliceForceMin) / (cfSliceForceMax - cfSliceForceMin)));
	}
}
