/*
 * Builds a curve from a few 3D points and samples it with a parameter from 0 to 1. Initialize
 * blends the input points through a table from SplineData into padded control points.
 * FindSplinePoint weights four neighbouring control points with basis values interpolated from
 * SplineData's stepped tables. Outside the last segment it replaces y and z with an eased blend of
 * the original points, then scales z by the throw ratio. The FindPosition overloads rotate and
 * offset that local point, while FindABSPosition leaves it local.
 */
using UnityEngine;


public class Spline
{
    private int m_ctrlPoints;				// control points
    private int m_OrigNumPoints;
    private Vector3[] m_Points;
    private Vector3[] m_OrigPoints;
    private float m_fRatio;

    private Quaternion m_Rotation = Quaternion.identity;
    private Vector3 m_StartPos = Vector3.zero;

    /// <summary>
    /// Steps per segment in the SplineData basis tables; lookups read index j + 1, so each table
    /// needs SPL_WEIGHT + 1 entries.
    /// </summary>
    private const int SPL_WEIGHT = 256;
    private bool bInitialize;

    private bool m_bApplyRotate = false;

    private SplineData m_SplineData;

    private float m_fThrowRatio = 1.0f;     // 공 스피드 조절 : 공을 던지는 애니메이션이랑 전체 속도는 다르기에 조절 필요.

    #region 초기화

    public Spline()
    {
        m_ctrlPoints = 0;
        m_Points = null;
        m_OrigPoints = null;

        m_Rotation = Quaternion.identity;
    }

    ~Spline()
    {
        m_Points = null;
        m_OrigPoints = null;
    }

    /// <summary>
    /// Set Ratio
    /// </summary>
    /// <param name="fRatio"></param>
    public void SetRatio(float fRatio)
    {
        m_fRatio = fRatio;
    }

    /// <summary>
    /// Get Ratio
    /// </summary>
    /// <returns></returns>
    public float GetRatio()
    {
        return m_fRatio;
    }

    public void SetThrowRatio(float ratio)
    {
        m_fThrowRatio = ratio;
    }

    // Initialize
    public bool Initialize(int numPoints, Vector3[] Points, SplineData spData)
    {
        m_fRatio = 0f;

        // Two extra slots pad the ends so every segment has four neighbours; for example, 5 points
        // give 7 control points and 4 segments.
        m_ctrlPoints = numPoints + 2;
        m_OrigNumPoints = numPoints;

        m_Points = new Vector3[m_ctrlPoints];
        m_OrigPoints = new Vector3[numPoints];

        m_SplineData = spData;


        //Setting For Bazier Curve
        for (int i = 0; i < numPoints; ++i)
        {
            m_OrigPoints[i] = Points[i];
        }
        float[] rapG = m_SplineData.GetRapGTable(numPoints);

        // Because k and l both equal numPoints, every branch makes point i from row i of rapG
        // applied to all input points, so rapG must hold numPoints squared values.
        int k = numPoints;
        int l = numPoints;

        for (int i = 0; i < numPoints; ++i)
        {
            Vector3 tmpPos = Vector3.zero;
            if (i < k / 2)
            {
                for (int j = 0; j < k; j++)
                {
                    tmpPos += Points[j] * rapG[i * k + j];
                }
            }
            else if (i < l - k / 2)
            {
                for (int j = 0; j < k; j++)
                {
                    tmpPos += Points[i - k / 2 + j] * rapG[k * (k / 2) + j];
                }
            }
            else
            {
                for (int j = 0; j < k; j++)
                {
                    tmpPos += Points[l - k + j] * rapG[k * (k - l + i) + j];
                }
            }

            m_Points[i + 1] = tmpPos;
        }

        // Each end slot copies the point one step further in, so the first and last segments have
        // an outer neighbour to read.
        m_Points[0] = m_Points[2];
        m_Points[l + 1] = m_Points[l - 1];

        bInitialize = true;

        return true;
    }

    /// <summary>
    /// Set Rotate
    /// </summary>
    /// <param name="rot"></param>
    /// <returns></returns>
    public void SetRotation(Quaternion rot)
    {
        m_Rotation = rot;
    }

    /// <summary>
    /// Get Rotate
    /// </summary>
    /// <returns></returns>
    public Quaternion GetRotation()
    {
        return m_Rotation;
    }

    /// <summary>
    /// Set Apply Rotate
    /// </summary>
    /// <param name="bApply"></param>
    /// <returns></returns>
    public void SetApplyRotate(bool bApply)
    {
        m_bApplyRotate = bApply;
    }

    /// <summary>
    /// Get Apply Rotate
    /// </summary>
    /// <returns></returns>
    public bool GetApplyRotate()
    {
        return m_bApplyRotate;
    }

    /// <summary>
    /// Set StartPos
    /// </summary>
    /// <param name="Pos"></param>
    /// <returns></returns>
    public void SetStartPos(Vector3 Pos)
    {
        m_StartPos = Pos;
    }

    #endregion
    private Vector3 FindSplinePoint(float fDelta)
    {
        if (!bInitialize)
        {
            return Vector3.zero;
        }

        int i, j;
        float u, u2, fT;

        // An fDelta of 1 or more is pinned to the end of the last segment, where u = 1 reads the
        // final table entry. Below 1, fDelta is expected to be non-negative.
        if (fDelta >= 1)
        {
            fDelta = 1.0f;
            i = m_ctrlPoints - 4;
            j = SPL_WEIGHT - 1;
            u = 1;
        }
        else
        {
            // Example: 4 points give 6 control points and 3 segments. fDelta 0.5 gives fT 1.5, so
            // segment i = 1 reads control points 1 to 4, and the fraction 0.5 becomes table step j
            // = 128 with u = 0.
            fT = (m_ctrlPoints - 3) * fDelta;
            i = (int)fT;

            u2 = fT - i;
            fT = u2 * SPL_WEIGHT;

            j = (int)fT;
            u = fT - j;
        }

        Vector3 v1 = m_Points[i];
        Vector3 v2 = m_Points[i + 1];
        Vector3 v3 = m_Points[i + 2];
        Vector3 v4 = m_Points[i + 3];


        // Catmull-Rom? ?? ?? ??? 2^0, 2^1, 2^2, 2^3
        float B3, B2, B1, B0;
        B3 = m_SplineData.SPPosition3[j] + u * (m_SplineData.SPPosition3[j + 1] - m_SplineData.SPPosition3[j]);
        B2 = m_SplineData.SPPosition2[j] + u * (m_SplineData.SPPosition2[j + 1] - m_SplineData.SPPosition2[j]);
        B1 = m_SplineData.SPPosition1[j] + u * (m_SplineData.SPPosition1[j + 1] - m_SplineData.SPPosition1[j]);
        B0 = m_SplineData.SPPosition0[j] + u * (m_SplineData.SPPosition0[j + 1] - m_SplineData.SPPosition0[j]);

        Vector3 tmpPos;

        tmpPos = v1 * B3;
        tmpPos += v2 * B2;
        tmpPos += v3 * B1;
        tmpPos += v4 * B0;

        float fSlow = 0f;

        // Outside the last segment, y and z come from the original points, with t equal to the
        // segment fraction. fSlow is the next step divided by the current step, minus 1. Example
        // with z values 0, 1, 3: fSlow = 1, and at t = 0.5, z = 0.5 × (1 − 0.25) = 0.375. The
        // current step is a divisor, so consecutive original points should differ in y and z.
        if (i < m_OrigNumPoints - 2)
        {
            float t = (fDelta * (m_OrigNumPoints - 1)) - i;
            fSlow = ((m_OrigPoints[i + 2].z - m_OrigPoints[i + 1].z) / (m_OrigPoints[i + 1].z - m_OrigPoints[i].z)) - 1f;
            tmpPos.z = m_OrigPoints[i].z + t * (m_OrigPoints[i + 1].z - m_OrigPoints[i].z) * (1f - (fSlow * 0.5f) * (1.0f - t));

            fSlow = ((m_OrigPoints[i + 2].y - m_OrigPoints[i + 1].y) / (m_OrigPoints[i + 1].y - m_OrigPoints[i].y)) - 1f;
            tmpPos.y = m_OrigPoints[i].y + t * (m_OrigPoints[i + 1].y - m_OrigPoints[i].y) * (1f - (fSlow * 0.5f) * (1.0f - t));
        }

        // Only z is scaled, and after the y/z override, so the throw ratio applies in every
        // segment.
        tmpPos.z = tmpPos.z * m_fThrowRatio;

        return tmpPos;
    }

    public Vector3 FindPosition(Quaternion rot, Vector3 startPos, float fDelta)
    {

        // 스플라인 곡선 만들기, 0~1?
        Vector3 tmpPos = FindSplinePoint(fDelta);
        tmpPos = rot * tmpPos;
        tmpPos += startPos;

        return tmpPos;
    }

    public Vector3 FindPosition(float fDelta)
    {

        // 스플라인 곡선 만들기, 0~1?
        Vector3 tmpPos = FindSplinePoint(fDelta);

        // Without apply-rotate, the result stays in the spline's local frame, the same as
        // FindABSPosition.
        if (m_bApplyRotate == true)
        {
            tmpPos = m_Rotation * tmpPos;
            tmpPos += m_StartPos;
        }

        return tmpPos;
    }

    public Vector3 FindABSPosition(float fDelta)
    {

        // 스플라인 곡선 만들기, 0~1?
        return FindSplinePoint(fDelta);
    }

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        Vector3 startpos = FindPosition(0.0f);
        Vector3 endpos = Vector3.zero;
        // Draws 100 red segments in steps of 0.01, stopping just short of 1, through FindPosition
        // so the apply-rotate setting is honoured.
        for (float f = 0f, e = 0.01f; f < 1; f += e)
        {
            endpos = FindPosition(f);
            Gizmos.DrawLine(startpos, endpos);
            startpos = endpos;
        }


    }
}
