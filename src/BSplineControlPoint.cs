using UnityEngine;

/// <summary>
/// One control point of a BSpline, placed in the scene, in the colour of its curve.
/// </summary>
public class BSplineControlPoint : MonoBehaviour
{
	public Color splineColor = Color.white;

	public void SetSplineColor(Color color)
	{
		splineColor = color;
	}
}
