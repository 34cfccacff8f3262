/*
 * Moves a defender along a cubic Bezier curve from a start to an end position over a time window,
 * bending the path sideways through a midpoint. Setup flattens both ends to y = 0 and derives the
 * midpoint by rotating the start-to-end vector by 40, negated when the flip angle taken from
 * GetFront's front direction is positive. Update is called each tick with the current time: it
 * ends the move once the window has passed or is empty, pins the start before it opens, and
 * otherwise feeds curve points to SetPos, and to LookAt after the first 0.1 seconds.
 */
using UnityEngine;


public class DefenseMoveCurve : DefenseMove
{
	//MOVING
	public GetFrontDelegate GetFront;
	public LookAtDelegate LookAt;	
	public Vector3 m_vMidPointPos = Vector3.zero;
	
	private System.Collections.Generic.List<Vector3> posList = new System.Collections.Generic.List<Vector3>();
	private float beforeTime = 0.0f;
	
	public DefenseMoveCurve() : base()
	{
	}
	
	public void Setup(float StartTime, float EndTime, Vector3 startPos, Vector3 endPos)
	{
		type = 3;
		
		m_StartTime = StartTime;
		m_EndTime = EndTime;
	
		m_StartPos = startPos;
		m_EndPos = endPos;
		
		m_StartPos.y = 0.0f;
		m_EndPos.y = 0.0f;

		m_End = false;
		
		beforeTime = StartTime;

		SetUpMoveCurve(40.0f);
	}
	
	void SetUpMoveCurve(float fAngle)
	{
		Vector3 vDelta = m_EndPos - m_StartPos;
		float fDist = Vector3.Distance(m_EndPos, m_StartPos);
		
		Vector3 vCameraPos = GetFront();
		Vector3 vTargetDir = m_EndPos - m_StartPos;
		Vector3 vNormCameraPos = -1.0f * vCameraPos;
		vTargetDir.Normalize(); 

		float fFlipAngle = PhysicsUtil.GetAngleXZ(Vector3.zero - vNormCameraPos, vTargetDir - vNormCameraPos);
		
		if(fFlipAngle > 0.0f)
		{
			fAngle *= -1.0f;
		}

		vDelta = PhysicsUtil.RotateVectorToAngle(vDelta, fAngle);
		vDelta.Normalize();
		// The midpoint sits at 0.75 of the start-end distance along the rotated direction; a
		// 10-unit move puts it 7.5 units from the start.
		m_vMidPointPos = vDelta * fDist * 0.75f + m_StartPos;
	}
	
	public void Update(float fTime)
	{
		if(SetPos == null)
		{
			return;
		}
		else if(m_EndTime <= fTime)
		{
			End();
			return;
		}		
		else if(m_EndTime <= m_StartTime)
		{
			End();
			return;
		}		
		else if(fTime <= m_StartTime)
		{
			SetPos(m_StartPos);
			return;
		}
		UpdateMoveCurve(fTime);
	}

	void UpdateMoveCurve(float fTime)
	{
		if(SetPos == null)
		{
			return;
		}
		if(fTime < beforeTime + 0.016666666f)	//60프레임 이하.. 즉 16미리 초 이하는 보정을 거치지 않는다
		{
			return;
		}
		
		beforeTime = fTime;

		// Control points lie a quarter of the way from the start to the midpoint and three
		// quarters of the way from the midpoint to the end, so the curve bends toward the midpoint
		// without passing through it.
		Vector3 v1 = m_vMidPointPos - m_StartPos;
		v1 *= 0.25f; // p1
		v1 += m_StartPos;
		Vector3 v2 = m_EndPos - m_vMidPointPos;
		v2 *= 0.75f; // p2;
		v2 += m_vMidPointPos;

		// Runs from 0 to 1 across the window; Update's earlier checks keep the divisor positive.
		float fRatio = (fTime - m_StartTime) / (m_EndTime - m_StartTime);

		Vector3 v3 = m_StartPos * ((1 - fRatio) * (1 - fRatio) * (1 - fRatio));
		Vector3 v4 = v1 * 3 * fRatio * ((1 - fRatio) * (1 - fRatio));
		Vector3 v5 = v2 * 3 * fRatio * fRatio * (1 - fRatio);
		Vector3 v6 = m_EndPos * fRatio * fRatio * fRatio;

		Vector3 v = v3 + v4 + v5 + v6;

        if (fTime > m_StartTime + 0.1f)
        {
			LookAt(v);
		}
        SetPos(v);
	}
}
