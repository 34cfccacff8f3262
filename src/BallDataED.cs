using UnityEngine;

public class BallDataED : MonoBehaviour
{
    /// <summary>
    /// Values loaded from the table start above 1000000; new records take the next number after the
    /// highest ID seen.
    /// </summary>
    public int uID;			// 던져진 볼의 고유 ID. 테이블에서 지정된 ID와는 관계 없음.
    public string dataName;		// 던져진 볼의 고유 이름.
    public int count;				// SPMax, SPMin 와 타겟 엘리 개수
    public Vector3[] SPMax;
    public Vector3[] SPMin;
    public float inTime;
    public float outTime;
    public float minSpeed;
    public float maxSpeed;
    public float throwViewThrowRatio;		// 던지는 볼카메라의 거리 비율
    public float hitViewThrowRatio;		// 응원 볼카메라의 거리 비율

    /// <summary>
    /// The arrays are assigned as references, so edits to SPMax or SPMin here change the same
    /// arrays the BallData holds.
    /// </summary>
    public void SetData(BallData data)
    {
        uID = data.uID;
        dataName = data.dataName;
        count = data.count;
        SPMax = data.SPMax;
        SPMin = data.SPMin;
        inTime = data.inTime;
        outTime = data.outTime;
        minSpeed = data.minSpeed;
        maxSpeed = data.maxSpeed;
        throwViewThrowRatio = data.throwViewThrowRatio;
        hitViewThrowRatio = data.hitViewThrowRatio;
    }
}
