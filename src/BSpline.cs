using UnityEngine;

/// <summary>
/// A curve through control point objects placed in the scene (the ball and camera tools draw
/// and move along it): FindPosition(0) is the first point, FindPosition(1) the last, and the
/// curve passes through every point between, smoothly. With rotation applied, the curve turns
/// about this object's position.
/// </summary>
public class BSpline : MonoBehaviour
{
	public BSplineControlPoint[] m_controlPoints = null;

	private Vector3[] points = null;
	private Quaternion rotation = Quaternion.identity;
	private bool applyRotation = false;
	private Color splineColor = Color.white;

	void Awake()
	{
		Initialize();
	}

	// Reads the control points' places.
	public void Initialize()
	{
		if (m_controlPoints == null)
		{
			points = null;
			return;
		}
		points = new Vector3[m_controlPoints.Length];
		for (int i = 0; i < m_controlPoints.Length; ++i)
			points[i] = (m_controlPoints[i] != null) ? m_controlPoints[i].transform.position : Vector3.zero;
	}

	public void SetApplyRotation(bool apply) { applyRotation = apply; }
	public void SetRotation(Quaternion rot) { rotation = rot; }

	public void SetSplineColor(Color color)
	{
		splineColor = color;
		if (m_controlPoints == null)
			return;
		foreach (BSplineControlPoint point in m_controlPoints)
		{
			if (point != null)
				point.SetSplineColor(color);
		}
	}

	// The point a share t (0 to 1) along the curve.
	public Vector3 FindPosition(float t)
	{
		Initialize();
		if (points == null || points.Length == 0)
			return transform.position;
		if (points.Length == 1)
			return Rotate(points[0]);

		int segments = points.Length - 1;
		float f = Mathf.Clamp01(t) * segments;
		int i = Mathf.Min((int)f, segments - 1);
		float u = f - i;

		// Catmull-Rom over the segment's neighbours; the ends mirror their inner neighbour.
		Vector3 p1 = points[i];
		Vector3 p2 = points[i + 1];
		Vector3 p0 = (0 < i) ? points[i - 1] : p1 + (p1 - p2);
		Vector3 p3 = (i + 2 < points.Length) ? points[i + 2] : p2 + (p2 - p1);

		float u2 = u * u, u3 = u2 * u;
		Vector3 pos = 0.5f * ((2.0f * p1) + (-p0 + p2) * u + (2.0f * p0 - 5.0f * p1 + 4.0f * p2 - p3) * u2 + (-p0 + 3.0f * p1 - 3.0f * p2 + p3) * u3);
		return Rotate(pos);
	}

	private Vector3 Rotate(Vector3 pos)
	{
		if (!applyRotation)
			return pos;
		Vector3 origin = transform.position;
		return origin + rotation * (pos - origin);
	}
}
