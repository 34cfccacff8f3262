/*
 * Plain container of three positions and four float values, with no behavior of its own.
 */
using UnityEngine;

public class S_Overrun
{
	public Vector3 vSrc;
	public Vector3 vDst;
	public Vector3 vMid;
	public float fDist = 0;
	public float fBZAngle = 0;
	public float fBZDist = 0;
	public float fTotal = 0;
}
