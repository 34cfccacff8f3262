/*
 * Plain record of a biped name with its position, scale and solo flag.
 */
using UnityEngine;

using Match;

public class ScaleToolData
{
	public string szBipedName;
	public Vector3 vPos = Vector3.zero;
	public Vector3 vScale;
	public bool bSolo = false;
};
