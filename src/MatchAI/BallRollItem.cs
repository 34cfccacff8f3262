using UnityEngine;

/// <summary>
/// One rolling stretch of a ball on the ground: it leaves its start point along its rotation at
/// force / mass and slows by acceleration / mass until it stops, or until it runs into a wall,
/// where the stretch ends and the next one starts off the wall.
/// </summary>
public class BallRollItem
{
	private Quaternion	m_Rotate = Quaternion.identity;
	private Vector3		m_v3StartPos = Vector3.zero;
	private float		m_fForce = 0;
	private float		m_fVelocity = 0;
	private float		m_fAcceleration = 0;
	private float		m_fLRDegree = 0;
	private float		m_fMass = 0;

	private float		m_fImpactTime = 0;
	private Vector3		m_v3ImpactPos = Vector3.zero;
	private float		m_fImpactForce = 0;
	private float		m_fImpactLRDegree = 0;
	private bool		m_bCollision = false;
	private MeshAttribute m_MAttribute = MeshAttribute.Max;

	private float		m_fStartTime = 0;
	private float		m_fEndTime = 0;
	private bool		m_bUse = false;

	public bool AfterFence { get; set; }

	public void Initialize()
	{
		m_Rotate = Quaternion.identity;
		m_v3StartPos = Vector3.zero;
		m_fForce = 0.0f;
		m_fVelocity = 0.0f;
		m_fAcceleration = 0.0f;
		m_fLRDegree = 0.0f;

		m_fImpactTime = 0.0f;
		m_v3ImpactPos = Vector3.zero;
		m_fImpactForce = 0.0f;
		m_fImpactLRDegree = 0.0f;
		m_bCollision = false;
		m_MAttribute = MeshAttribute.Max;

		m_fStartTime = 0.0f;
		m_fEndTime = 0.0f;
		m_bUse = false;
		AfterFence = false;
	}

	public void SetMass(float fMass)			{ m_fMass = fMass; }
	public void SetRotate(Quaternion qt)		{ m_Rotate = qt; }
	public void SetStartPos(Vector3 v3Pos)		{ m_v3StartPos = v3Pos; }
	public void SetStartTime(float fTime)		{ m_fStartTime = fTime; }
	public void SetEndTime(float fTime)			{ m_fEndTime = fTime; }
	public void SetLRDegree(float fLRDegree)	{ m_fLRDegree = fLRDegree; }
	// A negative acceleration slows the ball.
	public void SetAcceleration(float fAccel)	{ m_fAcceleration = fAccel; }

	public Vector3 GetStartPos()		{ return m_v3StartPos; }
	public float GetStartTime()			{ return m_fStartTime; }
	public float GetEndTime()			{ return m_fEndTime; }
	public float GetImpactTime()		{ return m_fImpactTime; }
	public Vector3 GetImpactPos()		{ return m_v3ImpactPos; }
	public float GetImpactForce()		{ return m_fImpactForce; }
	public float GetImpactLRDegree()	{ return m_fImpactLRDegree; }
	public MeshAttribute GetImpactMeshAttribute() { return m_MAttribute; }
	public bool GetCollision()			{ return m_bCollision; }
	public float GetForce()				{ return m_fForce; }
	public bool GetUseItem()			{ return m_bUse; }

	// Only a stretch in use answers for a time, from its start to its end.
	public bool CheckMyTimeRange(float fTime)
	{
		return m_bUse && m_fStartTime <= fTime && fTime <= m_fEndTime;
	}

	private float Decel { get { return m_fMass <= 0.0f ? 0.0f : m_fAcceleration / m_fMass; } }

	private float DistanceAt(float fTime)
	{
		return m_fVelocity * fTime + 0.5f * Decel * fTime * fTime;
	}

	// The time the ball needs to roll fDist from the start, or the stretch's end time past its
	// reach.
	private float TimeAt(float fDist)
	{
		float a = Decel;
		if (a == 0.0f)
			return m_fVelocity <= 0.0f ? m_fImpactTime : fDist / m_fVelocity;
		float disc = m_fVelocity * m_fVelocity + 2.0f * a * fDist;
		if (disc < 0.0f)
			return m_fImpactTime;
		return Mathf.Min((-m_fVelocity + Mathf.Sqrt(disc)) / a, m_fImpactTime);
	}

	// Starts the roll with an already converted force (momentum). False when the ball has too
	// little speed, or nothing to slow it, to make a stretch.
	public bool AddConvertForce(float fForce)
	{
		m_fForce = fForce;
		if (m_fMass <= 0.0f)
			return false;
		m_fVelocity = fForce / m_fMass;
		if (m_fVelocity <= 0.01f || 0.0f <= Decel)
			return false;

		m_bUse = true;
		float stopTime = -m_fVelocity / Decel;
		float stopDist = DistanceAt(stopTime);
		Vector3 dir = m_Rotate * Vector3.forward;

		RaycastHit hit;
		int mask = PhysicsUtil.MakeLayer(GameObjectLayer.VisCollision);
		Attribute attr = null;
		if (0.0f < stopDist && Physics.Raycast(m_v3StartPos, dir, out hit, stopDist, mask) && hit.transform != null)
			attr = hit.transform.gameObject.GetComponent<Attribute>();
		else
			hit = new RaycastHit();

		// A wall in the way: the stretch ends there, and the ball comes off it by the wall's normal.
		if (attr != null)
		{
			float dist = Vector3.Distance(m_v3StartPos, hit.point);
			m_bCollision = true;
			m_MAttribute = attr.m_MeshAttrib;
			m_fImpactTime = stopTime;
			m_fImpactTime = TimeAt(dist);
			m_v3ImpactPos = m_v3StartPos + dir * dist;
			m_fImpactForce = (m_fVelocity + Decel * m_fImpactTime) * m_fMass;
			Vector3 flatNormal = hit.normal;
			flatNormal.y = 0.0f;
			Vector3 reflect = (flatNormal == Vector3.zero) ? -dir : Vector3.Reflect(dir, flatNormal.normalized);
			m_fImpactLRDegree = PhysicsUtil.XZNormalAngle(Vector3.zero, reflect);
		}
		else
		{
			m_bCollision = false;
			m_MAttribute = MeshAttribute.Max;
			m_fImpactTime = stopTime;
			m_v3ImpactPos = m_v3StartPos + dir * stopDist;
			m_fImpactForce = 0.0f;
			m_fImpactLRDegree = m_fLRDegree;
		}

		m_fEndTime = m_fStartTime + m_fImpactTime;
		return true;
	}

	// Where the ball is fTime after the stretch started; it stays at the end point after.
	public Vector3 CalcPosition(float fTime)
	{
		float t = Mathf.Clamp(fTime, 0.0f, m_fImpactTime);
		return m_v3StartPos + (m_Rotate * Vector3.forward) * DistanceAt(t);
	}

	// The time after the stretch's start at which the ball has rolled fZPos.
	public float CalcZPosTime(float fZPos)
	{
		return TimeAt(fZPos);
	}

	// How far the stretch rolls.
	public float GetImpactZPos()
	{
		return m_bUse ? DistanceAt(m_fImpactTime) : 0.0f;
	}
}
