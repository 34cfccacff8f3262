/*
 * Places the base markers in Start and, in the scene view, draws a red polyline through 100
 * samples of a curve computed from vP0, vP1 and vP2 for t from 0 to 0.99.
 */
using UnityEngine;
using Match;


public class OverrunPath_CatmullRom : MonoBehaviour
{
    public GameObject[] goBase;

    public Vector3 vP0;
    public Vector3 vP1;
    public Vector3 vP2;
    public Vector3 vP3;

    float fTime = 0f;

    public bool bPlay = false;

    // Use this for initialization
    private void Start()
    {
        for (int i = 0; i < goBase.Length; i++)
        {
            goBase[i].transform.position = Match.Utility.GetBasePos(i);
        }
    }

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        Vector3 vBefore = vP0;
        Vector3 vCurr = vP0;
         
        for (float t = 0; t < 1f; t += 0.01f)
        {
            vCurr = (1f - t) * 2f * vP0 + 2f * (1f - t) * vP1 + t * t * vP2;
            Gizmos.DrawLine(vBefore, vCurr);
            vBefore = vCurr;
        }
    }
}
