/*
 * Models one flight segment of a ball as a projectile in a vertical plane, which is then rotated
 * into the world, and finds where that segment ends. A caller sets mass, launch angles, rotation,
 * start position and start time, then calls AddForce. AddForce derives speed, apex time and
 * ground-contact time, runs the home-run wall test, and sweeps the path against floor and visible
 * collision layers to choose either an obstacle hit or a ground bounce. The impact point, time,
 * outgoing angles and hit attribute are kept in fields for the getters and for queries such as
 * GetYPosTime and GetCatchableRange. Position queries take the time since the segment began, while
 * m_fStartTime and m_fEndTime use the caller's clock, with the end set to start plus impact time.
 */
using System;
using UnityEngine;
using LitJson;

public class BallBounceItem
{
	/// <summary>
	/// Rotation applied to the in-plane path, which CalcNoWind builds with forward distance on Z
	/// and height on Y.
	/// </summary>
	private Quaternion  m_Rotate= Quaternion.identity;
	public Vector3		m_v3StartPos = Vector3.zero;
	private float		m_fForce = 0;
	private float		m_fVelocity = 0;
	private float		m_fLRDegree = 0;
	private float		m_fLHDegree = 0;
	private float		m_fMass = 0;

	/// <summary>
	/// Time from segment start to the chosen impact: the ground crossing, or the shortened time of
	/// an obstacle hit.
	/// </summary>
	private float		m_fImpactTime = 0;
	private bool		m_bFenceCollision = false;
	private Vector3		m_v3ImpactPos = Vector3.zero;
	/// <summary>
	/// Raw hit point. m_v3ImpactPos may later be moved back onto the curve just short of it.
	/// </summary>
	private Vector3		m_v3RealPickImpactPos = Vector3.zero;
	private float		m_fImpactLRDegree = 0;
	private float		m_fImpactLHDegree = 0;
	/// <summary>
	/// Apex time, v·sin(angle)/g. It is negative for a downward launch, so the height clamp in
	/// CalcPosition then applies from time zero.
	/// </summary>
	private float		m_fMaxTime = 0;
	/// <summary>
	/// Time since segment start at which the path crosses 0.02 m. It bounds the slice blend.
	/// </summary>
	private float		m_fGroundImpactTime = 0f;

	private MeshAttribute	m_MAttribute = MeshAttribute.Max;
	private int				targetID = 0;

	private bool		m_bHomeRunChecker = false;
    private bool		m_bOutFence = false;
	private float		m_fStartTime = 0;
	private float		m_fEndTime = 0;
    public bool AfterFence { get; set; }

	private float		m_HomeRunTime = 0;
	private bool		m_bUse = false;

	/// <summary>
	/// Set by AddForce for a throw's first segment. It halves the outgoing elevation in
	/// CalcReflectDir.
	/// </summary>
	public bool m_bIsThrowNoBoundBall = false;
	/// <summary>
	/// Constant horizontal deceleration, used by CalcNoWind and GetZPosTime.
	/// </summary>
	private float m_fAirResist = 0;
	private float m_fGravity = 0;

	private Vector3 m_HomeRunPos = Vector3.zero;

	//slice ball
	private bool m_bSlice = false;
	private float m_fSliceBaseAngle = 0.0f;
	private float m_fSliceAngle = 0.0f;

	/// <summary>
	/// Fraction of the way from start to ground contact at which the slice turn begins.
	/// </summary>
	private float SliceStartPoint = 0.0f;

	~BallBounceItem()   {
	}
	/// <summary>
	/// Clears flight results and slice state. Start and end time, mass, air resistance, gravity,
	/// home-run time and position, the raw pick point and the throw flag keep their values.
	/// </summary>
	public void Initialize()
	{
		m_Rotate= Quaternion.identity;
		m_v3StartPos = Vector3.zero;
		m_fForce = 0.0f;
		m_fVelocity = 0.0f;
		m_fLRDegree = 0.0f;
		m_fLHDegree = 0.0f;

		m_fImpactTime = 0.0f;
		m_bFenceCollision = false;
		m_v3ImpactPos = Vector3.zero;
		m_fImpactLHDegree = 0.0f;
		m_fImpactLRDegree = 0.0f;
		m_fMaxTime = 0.0f;

		m_MAttribute = MeshAttribute.Max;
		targetID = 0;
		m_bHomeRunChecker = false;
		m_bUse = false;

		m_bSlice = false;
		m_fSliceBaseAngle = 0.0f;
		m_fSliceAngle = 0.0f;
		SliceStartPoint = 0.0f;

		m_fGroundImpactTime = 0;
		m_bOutFence = false;
	}
	public bool	IsOverFence()	{
		return m_bHomeRunChecker;
	}

	public void SetOverFence(bool bOverFence = true)	{
		m_bHomeRunChecker = bOverFence;
	}

	public bool IsOutFence()	{
		return m_bOutFence;
	}

	public void SetOutFence(bool bOutFence = true)	{
		m_bOutFence = bOutFence;
	}

	public void	SetHomeRunTime(float fTime)		{
		m_HomeRunTime = fTime;
	}
	/// <summary>
	/// Reads m_fLRDegree at call time, so SetLRDegree must come first. The extra angle pushes the
	/// heading further from zero: base -10 with 5 gives -15, base 10 gives 15, and a base of 0
	/// counts as positive.
	/// </summary>
	public void SetSlice(bool bSlice, float fSliceAngle, float fSlicePoint)	{
		m_bSlice = bSlice;
		m_fSliceBaseAngle = m_fLRDegree;
		if (m_bSlice)	{

			if (m_fSliceBaseAngle < 0.0f)	{
				m_fSliceAngle = m_fSliceBaseAngle - fSliceAngle;
			}
			else	{
				m_fSliceAngle = m_fSliceBaseAngle + fSliceAngle;
			}

			SliceStartPoint = fSlicePoint;
		}
	}
	public float		GetImpactTime()	{
		return m_fImpactTime;
	}

	/// <summary>
	/// Home-run time is measured from segment start, so the start time is added to put it on the
	/// caller's clock.
	/// </summary>
	public float		GetOverFenceTime()	{
		return (m_fStartTime + m_HomeRunTime);
	}

	public Vector3 GetImpactPos()	{
		return m_v3ImpactPos;
	}

	public bool GetFenceCollision()	{
		return m_bFenceCollision;
	}

	/// <summary>
	/// The plane path from CalcNoWind is turned by m_Rotate, or by the slice yaw once that applies,
	/// then offset by the start point.
	/// </summary>
	public Vector3		CalcPosition(float fTime)	{
		Vector3 v3Result = Vector3.zero;

		v3Result = CalcNoWind(fTime);
		Vector3 v3Rot = m_Rotate * v3Result;

		Quaternion qrt;
		if (m_bSlice && CalcSlice(fTime, out qrt))	{
			// The slice yaw replaces m_Rotate rather than being combined with it.
			v3Rot = qrt * v3Result;
		}
		Vector3 v3CurPos = m_v3StartPos + v3Rot;

		// After the apex, height may not sink below the stored impact height, so queries past
		// impact stay at that level. A NaN apex time skips this clamp.
		if (!float.IsNaN (m_fMaxTime) && fTime > m_fMaxTime && v3CurPos.y < m_v3ImpactPos.y) {
			v3CurPos.y = m_v3ImpactPos.y;
		}

		return v3CurPos;
	}

	/// <summary>
	/// Yields a yaw only between the slice start point and ground contact. Example: start 0,
	/// contact 2 and SliceStartPoint 0.5 give a slice point of 1. At time 1.5 the blend is (0.5/1)²
	/// = 0.25, so the yaw lies a quarter of the way from m_fLRDegree to m_fSliceAngle. Squaring
	/// makes the turn grow late in the flight.
	/// </summary>
	private bool CalcSlice(float fTIme, out Quaternion qrt)	{
		qrt = Quaternion.identity;
		if (m_fGroundImpactTime < m_fStartTime)	{
			return false;
		}

		float slicePoint = (m_fGroundImpactTime - m_fStartTime) * SliceStartPoint + m_fStartTime ;
		if (fTIme < slicePoint)	{
			return false;
		}
		if (m_fGroundImpactTime < slicePoint)	{
			return false;
		}
		float fD = (fTIme - slicePoint) / (m_fGroundImpactTime - slicePoint);
		fD *= fD;
		// A 0/0 blend arises when time, slice point and contact all coincide. Values above 1, past
		// contact, are clamped by Mathf.Lerp.
		if (float.IsNaN(fD))	{
			return false;
		}

		float fAngle = Mathf.Lerp(m_fLRDegree, m_fSliceAngle, fD);

		qrt = Quaternion.Euler(0.0f, fAngle, 0.0f);
		return true;
	}
	/// <summary>
	/// Apex time is vy/g. The absolute value keeps a downward launch from sampling negative time,
	/// while fTime keeps its sign.
	/// </summary>
	private void CalcMaxY(out Vector3 v3Pos, out float fTime)	{
		fTime = m_fVelocity * Mathf.Sin (m_fLHDegree * Mathf.Deg2Rad) / m_fGravity;
		v3Pos = CalcPosition (Mathf.Abs (fTime));
	}

	private	Vector3		CalcNoWind(float fTime)	{
		// The cosine, so velX is the horizontal share of launch speed.
		float cos = Mathf.Cos (m_fLHDegree * Mathf.Deg2Rad);
		float velX = m_fVelocity * cos;
		// Horizontal distance is the mean of start and current speed times time, i.e. velX·t −
		// ½·k·t². Example: velX 20, k 2, t 1 gives 19.
		float lenZ = (velX - (m_fAirResist * fTime) + velX) / 2.0f * fTime;

		// Ballistic height: speed 20 at 30° after 1 s gives 10 − 4.905 = 5.095.
		float lenY = (m_fVelocity * Mathf.Sin(m_fLHDegree * Mathf.Deg2Rad) * fTime) - (0.5f * m_fGravity * fTime * fTime);

		return new Vector3(0.0f, lenY, lenZ);
	}

	/// <summary>
	/// Solves ½g·t² − vy·t + (target − start) = 0 and returns the later root, the descending
	/// crossing. Example: vy 10, g 9.81, start 1, target 0.02 give a root of √119.23 ≈ 10.92 and
	/// times 2.13 and −0.09, so 2.13 is returned. A target above the apex makes the root NaN.
	/// </summary>
	private float CalcImpactTime(float fStartY, float fTargetY)  {
		float a = 0.5f * m_fGravity;
		float b = -((m_fVelocity) * Mathf.Sin(m_fLHDegree * Mathf.Deg2Rad));
		float c = (fTargetY - fStartY);

		float root = Mathf.Sqrt(b * b - 4 * a * c);

		float firstRoot = (-b + root) / (2 * a);
		float secondRoom = (-b - root) / (2 * a);
		
		if (firstRoot > secondRoom) return firstRoot;
		return secondRoom;
	}

	private bool		CalcGroundImpactPos(out float fTime, out Vector3 position)	{
		fTime = this.CalcImpactTime(m_v3StartPos.y, 0.02f);
		// A start below 0.02 m (height in whole centimetres at most 1) with a flat or downward
		// launch counts as already resting, so no flight is reported.
		if (((int)(m_v3StartPos.y * 100) <= 1) && (m_fLHDegree <= 0.0f))	{
			fTime = 0.0f;
			position = m_v3StartPos;
			return false;
		}
		// A crossing at or before time zero also gives no flight.
		if (fTime < 0.000001f)	{
			fTime = 0.0f;
			position = m_v3StartPos;
			return false;
		}
		fTime = Mathf.Abs(fTime);

		// Stored before CalcPosition so the slice blend uses this contact time.
		m_fGroundImpactTime = fTime;
		position = CalcPosition(fTime);
		return true;
	}

	public Vector3 GetYPos(float fY, out float fTime)	{
		fTime = CalcImpactTime(m_v3StartPos.y, fY);
		return CalcPosition(fTime);
	}

	/// <summary>
	/// Without air resistance the time is distance over v·cos. Otherwise it solves k·t² − 2·vx·t +
	/// 2·d = 0 and takes the smaller root, the first time the distance is reached. Example: vx 20,
	/// k 2, d 30 give about 1.63 s. Distances beyond vx²/(2k) give NaN, which callers test for.
	/// </summary>
	public float GetZPosTime(float fZPos)	{
		float sin = Mathf.Cos (m_fLHDegree * Mathf.Deg2Rad);

		float fTime = fZPos / (m_fVelocity * sin);

		if (m_fAirResist <= 0.0f)	{
			return fTime;
		}

		float a = m_fVelocity * sin;
		float aa = m_fAirResist ;
		float bb = -2 * a;
		float cc = 2 * fZPos;

		float t = (-bb - Mathf.Sqrt(bb * bb - 4 * aa * cc)) / (2 * aa);


		return t;
	}

	/// <summary>
	/// Forward distance in the unrotated plane at the segment's end. It is 0 for an empty or
	/// reversed time range.
	/// </summary>
	public float GetImpactZPos()		{
		if (m_fEndTime <= m_fStartTime)	{
			return 0.0f;
		}
		return CalcNoWind(m_fEndTime - m_fStartTime).z;
	}

	/// <summary>
	/// Splits the path from time 0 to fImpactTime into 20 straight chords and tests each with
	/// Match.Utility.IsBallCollideToObject. Only the first chord that reports a hit is refined.
	/// With no hit it returns false, time −1 and zeroed outputs.
	/// </summary>
	public bool CollisionCheck(
		int Mask,
		out float fTime,
		out Vector3 v3ImpactPos, 
		out Vector3 v3Dir,
		out Attribute pickAttr,
		out Vector3	v3PickedNormal, float fImpactTime = 0.0f, bool CheckSphere = false) {
		float fTest = 0.0f;
		Vector3 v3CheckPoint = CalcPosition(fTest);
		for (int i = 0; i < 20; ++i)	{
			float fCur = fImpactTime * (i + 1) / 20.0f;
			Vector3 v3End = CalcPosition(fCur);
			if (Match.Utility.IsBallCollideToObject(Mask, v3CheckPoint, v3End, out v3ImpactPos, out pickAttr, out v3PickedNormal, CheckSphere)) {
				v3Dir = v3End - v3CheckPoint;

				float fDist = Vector3.Distance(v3CheckPoint, v3End);

				const float fLength = 0.1f;
				// On a short chord, time is interpolated by how far along the chord the hit lies.
				if (fDist < fLength)	{
					if (fDist <= 0.0f)	{
						v3ImpactPos = v3CheckPoint;
						fTime = fTest;
					}
					else	{
						float fD = Vector3.Distance(v3CheckPoint, v3ImpactPos);
						fTime = fTest + (fCur - fTest) * (fD / fDist);
					}
					return true;
				}

				// A long chord is retested in pieces of 0.1 units. Example: fImpactTime 2 and the
				// chord from 0.3 to 0.4 s with length 1.25 give 12 pieces. A hit in piece j=4
				// gives time 2·(3 + 5/12)/20 ≈ 0.342.
				float fAverageCollisionLength = 0.1f;
				int loopNum = (int)(fDist / fAverageCollisionLength);
				float fRestLength = fDist % fAverageCollisionLength;
				for (int j = 0; j < loopNum; ++j)	{
					Vector3 v3RayStart = (v3CheckPoint) + (j * fAverageCollisionLength) * Vector3.Normalize(v3Dir);
					Vector3 v3RayEnd = (v3CheckPoint) + ((j+1) * fAverageCollisionLength) * Vector3.Normalize(v3Dir);
					Vector3 v3Pos;
					Attribute pAttr;
					Vector3 v3n;
					if (Match.Utility.IsBallCollideToObject(Mask, v3RayStart, v3RayEnd, out v3Pos, out pAttr, out v3n, CheckSphere))	{
						float fChangedFrame = (float)(j + 1) / loopNum;
						v3ImpactPos = v3Pos;
						fTime = fImpactTime * (i + fChangedFrame) / 20.0f;
						pickAttr = pAttr;
						v3PickedNormal = v3n;
						return true;
					}
				}

				// If no piece reports a hit, the point becomes the end of the last whole piece and
				// the time 0.9 of the way along the chord. The attribute and normal from the chord
				// test are kept.
				v3ImpactPos = v3CheckPoint + (fDist - fRestLength) * Vector3.Normalize (v3Dir);
				fTime = fImpactTime * (i+0.9f) / 20.0f;
				return true;
			}
			fTest = fCur;
			v3CheckPoint = v3End;
		}
		fTime = -1;
		v3ImpactPos = Vector3.zero;
		v3Dir = Vector3.zero;
		pickAttr = null;
		v3PickedNormal = Vector3.zero;
		return false;
	}

	/// <summary>
	/// Raycasts from start to end on the mask, limited to their distance. A hit object without an
	/// Attribute component counts as no hit.
	/// </summary>
	public bool WorldInterSection(
		Vector3 v3StartPos,
		Vector3 v3EndPos,
		int Mask,
		out Vector3 v3ImpactPos, 
		out Attribute pickAttr,
		out Vector3	v3PickedNormal)
	{
		Vector3 v3Dir = v3EndPos - v3StartPos;
		Ray ray = new Ray(v3StartPos, v3Dir);
		RaycastHit hit = new RaycastHit();

		if (Physics.Raycast(ray, out hit, Vector3.Distance(v3StartPos, v3EndPos), Mask))
		{
            Attribute obstacleAttribu = hit.transform.gameObject.GetComponent<Attribute>();
            if (obstacleAttribu == null)
            {
                v3ImpactPos = Vector3.zero;
                pickAttr = null;
                v3PickedNormal = Vector3.zero;
                return false;
            }

			v3ImpactPos = hit.point;
            pickAttr = obstacleAttribu;

			v3PickedNormal = hit.normal;
			return true;
		}
		v3ImpactPos = Vector3.zero;
		pickAttr = null;
		v3PickedNormal = Vector3.zero;
		return false;
	}

	/// <summary>
	/// Horizontal (XZ) distance, because the end's height is replaced by the start's.
	/// </summary>
	float TriangleXDist(Vector3 v3Start, Vector3 v3End)	{
		Vector3 v3A = new Vector3(v3End.x, v3Start.y, v3End.z);
		return Vector3.Distance(v3Start, v3A);
	}

	float TriangleYDist(Vector3 v3Start, Vector3 v3End)	{
		Vector3 v3A = new Vector3(v3Start.x, v3End.y, v3Start.z);
		return Vector3.Distance(v3Start, v3A);
	}

	/// <summary>
	/// Mirrors the incoming direction about the normal. The elevation is atan(vertical/horizontal),
	/// signed by whether the reflection rises, and the heading comes from
	/// PhysicsUtil.XZNormalAngle. Example: (0,−1,1) on an upward normal reflects to
	/// (0,0.707,0.707), giving 45°. A purely vertical reflection gives atan of infinity, 90°.
	/// </summary>
	void CalcReflectDir(
		Vector3 v3Direction,
		Vector3 v3ImpactPos,
		Vector3 v3Normal,
		bool	bIsThrowBall,
		out float fLHDegree,
		out float fLRDegree,
		bool bGroundReflect = false,
		MeshAttribute meshAttrib = MeshAttribute.Max
	)	{
		v3Direction.Normalize();

		Vector3 v3Reflect = Vector3.Reflect(v3Direction, v3Normal);

		Vector3 v3End = v3ImpactPos + v3Reflect;
		float xDist = TriangleXDist(v3ImpactPos, v3End);
		float yDist = TriangleYDist(v3ImpactPos, v3End);

		// Ground bounces of non-thrown balls rescale both legs by the correction constants, which
		// changes the elevation but not the heading.
		if (bGroundReflect)	{
			if (bIsThrowBall == false)	{
				xDist *= DefenseConst_No_TBL.Ground_Bound_Angle_Correction_X;
				yDist *= DefenseConst_No_TBL.Ground_Bound_Angle_Correction_Y;
			}
		}

		float fAngle = Mathf.Atan(yDist / xDist) * Mathf.Rad2Deg;
		if (v3Reflect.y > 0.0f)	{
			fLHDegree = fAngle;
		}
		else	{
			fLHDegree = -fAngle;
		}

		fLRDegree = PhysicsUtil.XZNormalAngle(Vector3.zero, v3Reflect);

		// Reads the field set by AddForce, not the bIsThrowBall argument.
		if (m_bIsThrowNoBoundBall)	{
			fLHDegree = fLHDegree / 2.0f;
		}
	}

	/// <summary>
	/// Sweeps up to the time needed to reach the ground-contact point horizontally, or up to the
	/// impact time if that estimate is NaN, infinite or negative. A home run is recorded only when
	/// the home-run checker is the first invisible-layer hit and is still first once visible
	/// geometry is added, so a visible obstacle in front blocks it. Needs m_v3ImpactPos to still
	/// hold the ground contact.
	/// </summary>
	private void HomeRunWallCheck()	{
		Vector3 v3Pos=Vector3.zero;
		float fTime=0;
		Attribute pickAttr = null;

		// 1. Invisible 충돌 체크
		int mask = PhysicsUtil.MakeLayer (GameObjectLayer.InvCollision);

		Vector3 v3Temp1 = m_v3StartPos;
		Vector3 v3Temp2 = m_v3ImpactPos;
		v3Temp1.y = v3Temp2.y = 0;

		float temp = GetZPosTime(Vector3.Distance(v3Temp1, v3Temp2));
		if (float.IsNaN (temp) || float.IsInfinity (temp) || temp < 0) {
			temp = m_fImpactTime;
		}

		bool bCollision = CollisionCheck (mask, out fTime, out v3Pos, out _, out pickAttr, out _, temp);

		if (bCollision &&
			pickAttr.m_MeshAttrib == MeshAttribute.HR_HomerunChecker) {

			// 2. 가시 충돌 체크
			mask = PhysicsUtil.MakeLayer (GameObjectLayer.VisCollision, GameObjectLayer.InvCollision);
			bool bCollision2 = CollisionCheck (mask, out fTime, out v3Pos, out _, out pickAttr, out _, temp);
			if (bCollision2 &&
				pickAttr.m_MeshAttrib == MeshAttribute.HR_HomerunChecker) {

				// Homer성공!!
				m_bHomeRunChecker = true;
				// This time is since segment start; GetOverFenceTime adds the start time.
				m_HomeRunPos = v3Pos;
				m_HomeRunTime = fTime;
			}
		}
	}

	/// <summary>
	/// For a non-thrown ball, the floor layer is tested first and a mound hit wins. Otherwise the
	/// first visible-layer hit with an Attribute is used. Outgoing angles come from CalcReflectDir
	/// using the chord direction and hit normal.
	/// </summary>
	private bool BallCollisionCheck(bool bIsThrowBall, out Vector3 v3ImpactPos, out float fLRDegree, out float fLHDegree, out float fImpactTime, out MeshAttribute meshAttrib, out int tID)	{
		Vector3 v3Result=Vector3.zero;
		Vector3 dirO = Vector3.zero;
		Vector3 v3Normal = Vector3.zero;
		float fTime = 0;
		Attribute pickAttr;

		// 1. Mound collision check
		if (bIsThrowBall == false)	{
			int moundMask = PhysicsUtil.MakeLayer (GameObjectLayer.Floor);
			if (CollisionCheck (moundMask, out fTime, out v3Result, out dirO, out pickAttr, out v3Normal, m_fImpactTime)) {
				if (pickAttr != null)	{
					if (pickAttr.m_MeshAttrib == MeshAttribute.MD_Mound) {
						fImpactTime = fTime;
						v3ImpactPos = v3Result;
						meshAttrib = pickAttr.m_MeshAttrib;
                        tID = pickAttr.targetID;
						CalcReflectDir(dirO, v3ImpactPos, v3Normal, bIsThrowBall, out fLHDegree, out fLRDegree);
						return true;
					}
				}
			}
		}

		// 2. Vsibile collision
		int Mask = PhysicsUtil.MakeLayer (GameObjectLayer.VisCollision);
		if (CollisionCheck(Mask, out fTime, out v3Result, out dirO, out pickAttr, out v3Normal, m_fImpactTime)) {
			if (pickAttr != null)	{
				fImpactTime = fTime;
				v3ImpactPos = v3Result;
				meshAttrib = pickAttr.m_MeshAttrib;
				tID = pickAttr.targetID;
				CalcReflectDir(dirO, v3ImpactPos, v3Normal, bIsThrowBall, out fLHDegree, out fLRDegree, false, meshAttrib);
				return true;
			}
		}

		v3ImpactPos = Vector3.zero;
		fLRDegree = fLHDegree = 0;
		fImpactTime = 0;
		meshAttrib = MeshAttribute.Max;
		tID = 0;
		return false;
	}

	/// <summary>
	/// Needs SetMass, angles, rotation, start position and start time set first. Speed is force
	/// over mass, so a zero mass gives an infinite or NaN speed. Returns false when no positive
	/// impact time results. A ball resting on the ground returns true with zero impact and end
	/// time.
	/// </summary>
	public bool AddForce(float fForce, bool bConverted, bool bIsThrowBall = false, int BounceIdx = 0, float fAirResist = 0.0f)
	{
		if (bConverted == true) {
			m_fForce = fForce;
		} else {
			m_fForce = PhysicsUtil.ConvertForce (fForce);
		}

		m_fVelocity = m_fForce / m_fMass;
		m_fAirResist = fAirResist;
		m_fGravity = 9.81f;

		m_bIsThrowNoBoundBall = false;
		// The first segment of a throw uses half gravity and turns on the halved bounce elevation.
		if (bIsThrowBall && BounceIdx == 0) {
			m_bIsThrowNoBoundBall = true;
			m_fGravity = 4.905f;
		}

		m_bUse = true;
		m_fMaxTime = 0.0f;
		// Reset first because CalcMaxY goes through CalcPosition, whose height clamp reads
		// m_fMaxTime.
		CalcMaxY (out _, out m_fMaxTime);

		// With no flight, the outgoing path is flat with the same heading and slicing is turned
		// off.
		if (!CalcGroundImpactPos(out m_fImpactTime, out m_v3ImpactPos))	{
			m_fImpactLHDegree = 0.0f;
			m_fImpactLRDegree = m_fLRDegree;
			m_fEndTime = m_fImpactTime;
			SetSlice(false, 0.0f, 0.0f);
			return true;
		}
		m_fGroundImpactTime = m_fImpactTime;

		if (m_bIsThrowNoBoundBall) {
			float fSin = Mathf.Cos (m_fLHDegree * Mathf.Deg2Rad);
			float fVelX = m_fVelocity * fSin;
			// Keeps the deceleration from reversing horizontal motion before contact. Example: vx
			// 30, contact at 2 s and resistance 20 would need 40, so resistance becomes 15.
			if (fVelX < (m_fAirResist * m_fImpactTime)) {
				m_fAirResist = fVelX / m_fImpactTime;
			}
		}
			
		Vector3 v3ImpactPos			= Vector3.zero;
		float fImpactLRDegree		= 0.0f;
		float fImpactLHDegree		= 0.0f;
		float fImapctTime			= 0.0f;
		MeshAttribute MAttribute	= MeshAttribute.Max;
		int tid = 0;

		m_bFenceCollision = false;
		// Must run before the obstacle check, while the impact point is still the ground contact.
		HomeRunWallCheck();

		if (BallCollisionCheck (bIsThrowBall, out v3ImpactPos, out fImpactLRDegree, out fImpactLHDegree, out fImapctTime, out MAttribute, out tid)) {
			m_v3RealPickImpactPos = v3ImpactPos;
			m_v3ImpactPos = v3ImpactPos;
			m_fImpactLRDegree = fImpactLRDegree;
			m_fImpactLHDegree = fImpactLHDegree;
			m_fImpactTime = fImapctTime;
			m_MAttribute = MAttribute;
			targetID = tid;

			// 펜스 및 그린 전광판 체크
			Vector3 v3Temp1 = m_v3StartPos;
			Vector3 v3Temp2 = m_v3ImpactPos;
			v3Temp1.y = v3Temp2.y = 0;
			// Re-derives the hit time from horizontal distance and trims it by 0.1%, so the stored
			// point lies on the curve just short of the obstacle.
			float temp = GetZPosTime(Vector3.Distance(v3Temp1, v3Temp2));
			if (float.IsNaN (temp) || float.IsInfinity (temp) || temp < 0) {
				temp = m_fImpactTime;
			} else {
				temp *= 0.999f;
				m_v3ImpactPos = CalcPosition (temp);
			}
			m_fImpactTime = temp;

			// Any obstacle other than the mound counts as a fence collision.
			if (MAttribute != MeshAttribute.MD_Mound)	{
				m_bFenceCollision = true;
			}
		} else {
			// For a ground bounce, the incoming direction is the chord over the last 0.1 s,
			// reflected off an upward normal.
			Vector3 pos1 = CalcPosition (m_fImpactTime - 0.1f);
			Vector3 pos2 = m_v3ImpactPos;
			m_v3RealPickImpactPos = m_v3ImpactPos;
			Vector3 v3Normal = new Vector3(0.0f, 1.0f, 0.0f);
			// Equal points leave no direction to reflect.
			if (pos2 == pos1)	{
				return false;
			}

			CalcReflectDir(pos2 - pos1,	m_v3ImpactPos, v3Normal, bIsThrowBall, out m_fImpactLHDegree, out m_fImpactLRDegree, true);
		}

		if (m_fImpactTime <= 0.0f)	{
			return false;	
		}
		if (float.IsNaN (m_fImpactTime))	{
			return false;
		}

		SetEndTime(m_fStartTime + m_fImpactTime);
		return true;
	}

	public void SetMass(float fMass)	{
		m_fMass = fMass;
	}

	public void SetLHDegree(float fDegree)	{
		m_fLHDegree = fDegree;
	}

	public float GetLHDegree()	{
		return m_fLHDegree;
	}

	public void SetLRDegree(float fLRDegree)	{
		m_fLRDegree = fLRDegree;
	}

	public float GetLRDegree()	{
		return m_fLRDegree;
	}

	public void SetRotate(Quaternion qt)	{
		m_Rotate = qt;
	}

	public Quaternion GetRoate()	{
		return m_Rotate;
	}

	public void SetStartPos(Vector3 v3Pos)	{
		m_v3StartPos = v3Pos;
	}

	public Vector3 GetStartPos()	{
		return m_v3StartPos;
	}

	public float GetImpactLRDegree()	{
		return m_fImpactLRDegree;
	}

	public float GetImpactLHDegree()	{
		return m_fImpactLHDegree;
	}

	public MeshAttribute GetImapctMeshAttribute()	{
		return m_MAttribute;
	}

	public int GetTargetID()	{
		return targetID;
	}

	public void SetStartTime(float fTime)	{
		m_fStartTime = fTime;
	}

	public float GetStartTime()	{
		return m_fStartTime;
	}

	public void SetEndTime(float fTime)		{
		m_fEndTime = fTime;
	}

	public float GetEndTime() 		{
		return m_fEndTime;
	}

	public float GetMaxTime()	{
		return m_fMaxTime;
	}

	public bool GetUsedItem()	{
		return m_bUse;
	}

	public float GetMaxY()	{
		Vector3 v3Result = Vector3.zero;
		CalcMaxY (out v3Result, out _);
		return (v3Result.y);
	}

	/// <summary>
	/// Uses the caller's clock. A zero-length segment accepts every time.
	/// </summary>
	public bool CheckMyTimeRange(float fTime)	{
		if (m_fStartTime == m_fEndTime) {
			return true;
		}
		
		if (fTime >= m_fStartTime && fTime <= m_fEndTime) {
			return true;
		}

		return false;
	}

	public void OnDrawGizmos()
	{
	}

	/// <summary>
	/// Steps in 0.05 s. fTime1 is the first rising time above yPos, searched up to the apex in at
	/// most 999 steps. fTime2 is the first time after the apex below yPos, searched up to impact. A
	/// yPos above the apex returns true with the end time and 0. Fails if either search finds
	/// nothing.
	/// </summary>
	public bool GetYPosTime(float yPos, out float fTime1, out float fTime2)	{
		fTime1 = -1;
		fTime2 = -1;

		if (float.IsNaN (m_v3StartPos.y) || float.IsNaN (m_fMaxTime)) {
			return false;
		}

		float maxTime = m_fVelocity * Mathf.Sin (m_fLHDegree * Mathf.Deg2Rad) / m_fGravity;
		Vector3 v3MaxPos = CalcPosition(maxTime);
		if (float.IsNaN(v3MaxPos.x) || float.IsNaN(v3MaxPos.y) || float.IsNaN(v3MaxPos.z))	{
			return false;
		}

		if (yPos > (v3MaxPos.y)) {
			fTime1 = m_fEndTime;
			fTime2 = 0.0f;
			return true;
		}

		int i;
		float fTime;
		Vector3 v3Pos;

		for (i = 1; i < 1000; ++i)	{
			fTime = 0.05f * i;
			if (fTime > m_fMaxTime)	{
				fTime = m_fMaxTime;
			}
			v3Pos = CalcPosition(fTime);
			if (v3Pos.y > yPos) {
				fTime1 = fTime;
				break;
			}

			if (fTime == m_fMaxTime)	{
				break;
			}
		}

		// This loop has no step cap; it stops once time reaches m_fImpactTime.
		i = 1;
		for( ; ; )	{
			fTime = maxTime + (0.05f * i);
			if (fTime > m_fImpactTime)	{
				fTime = m_fImpactTime;
			}
			v3Pos = CalcPosition(fTime);
			if (v3Pos.y < yPos) {
				fTime2 = fTime;
				break;
			}

			if (fTime == m_fImpactTime)	{
				break;
			}
			i++;
		}

		if (fTime1 < 0 || fTime2 < 0)	{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Gives two windows: from 0 until the ball rises past fHeight, and from when it falls back
	/// below it until impact. If the apex is lower than fHeight, both windows cover the whole
	/// segment. On failure the windows run from −1 to float.MaxValue.
	/// </summary>
	public bool GetCatchableRange(float fHeight, out float start1, out float end1, out float start2, out float end2)
	{
		if (GetMaxY() < fHeight)	{
			start1 = 0;
			start2 = 0;
			end1 = m_fImpactTime;
			end2 = m_fImpactTime;
		}
		else	{
			float a, b;
			if (!GetYPosTime(fHeight, out a, out b))	{
				start1 = -1;
				end1 = float.MaxValue;
				start2 = -1;
				end2 = float.MaxValue;
				return false;
			}

			start1 = 0;
			end1 = a;
			start2 = b;
			end2 = m_fImpactTime;
		}

		return true;
	}

	public Vector3 GetHomeRunPos()	{
		return m_HomeRunPos;
	}

	public Vector3 GetRealPickImpactPos()	{
		return m_v3RealPickImpactPos;
	}

	public float GetForce()		{
		return m_fForce;
	}
}
