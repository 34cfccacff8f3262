/*
 * Holds the settings of one ball type and derives a time between outTime and inTime from a ratio.
 */
using UnityEngine;

public class BallData
{
    public int uID;
    public string dataName;
    public int count;
    public Vector3[] SPMax;
    public Vector3[] SPMin;

    public float inTime;
    public float outTime;

    public float minSpeed;
    public float maxSpeed;

    public float throwViewThrowRatio;
    public float hitViewThrowRatio;

    /// <summary>
    /// Mathf.Lerp clamps fRatio to 0..1, where 0 gives outTime and 1 gives inTime; outTime 2,
    /// inTime 1 and ratio 0.25 give 1.75.
    /// </summary>
    public float GetZeroPosTime(float fRatio)
    {
        return Mathf.Lerp(outTime, inTime, fRatio);
    }
}
