/*
 * Edits and previews the path a dummy object takes around four bases, which are placed by
 * Match.Utility.GetBasePos. Each leg in listBase runs from vSrc toward vDst. When its fDist is
 * nonzero, the dummy first moves straight until it is within fDist of vDst, then follows a
 * quadratic Bezier curve from that point through vMid to vDst. Play copies one leg into the m_v
 * working fields, SetBazier measures that curve, and Update moves the dummy leg after leg until
 * m_nCount legs have run. Load fills legs from OverrunPathTBL, SaveList turns them into rows in
 * listSave, and Save writes those rows as comma-separated text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

public class OverrunPathTool : MonoBehaviour
{

    /// <summary>
    /// Rows appended by SaveList (and so by Load and LoadAll), removed by index in DeleteList, and
    /// written out by Save.
    /// </summary>
    public List<OverrunPathData> listSave;

    /// <summary>
    /// Base markers, indexed like the legs; SetCount and SetStartPos read goBase[i + 1] up to index
    /// 3, so four entries are needed.
    /// </summary>
    [SerializeField] private GameObject[] goBase = null;
    /// <summary>
    /// Markers that SetMidPoint moves onto a leg's vMid.
    /// </summary>
    [SerializeField] private GameObject[] goMid = null;
    /// <summary>
    /// The object moved along the path during playback and repositioned by SetStartPos.
    /// </summary>
    [SerializeField] private GameObject goDummy = null;

    [HideInInspector] public Vector3 m_vSrcPos;
    [HideInInspector] public Vector3 m_vDstPos;
    /// <summary>
    /// Point where the straight run ends and the curve starts; Play sets it to m_vSrcPos and each
    /// straight-phase frame moves it forward.
    /// </summary>
    [HideInInspector] public Vector3 m_vOverrunPos;
    [HideInInspector] public Vector3 m_vMidPoint;

    [HideInInspector] public float m_fDist;
    /// <summary>
    /// Seconds a leg takes, set by SetBazier to a tenth of the straight source-to-destination
    /// distance, e.g. 30 units gives 3 s.
    /// </summary>
    [HideInInspector] public float m_ReachTime;

    /// <summary>
    /// One S_Overrun per leg; Start fills four null slots and SetCount creates the entries.
    /// </summary>
    [HideInInspector] public List<S_Overrun> listBase = new List<S_Overrun>();

    [HideInInspector]
    public bool bPlay = false;
    float fTime = 0f;
    /// <summary>
    /// Time at the last straight-phase frame; the curve's progress is measured from here to
    /// m_ReachTime.
    /// </summary>
    float fOverrunTime = 0f;
    /// <summary>
    /// Index of the leg being played, advanced by Update when a leg finishes.
    /// </summary>
    int nOrder = 0;

    [HideInInspector]
    public int m_nCount = 0;
    [HideInInspector]
    public int startBase = 0;

    [HideInInspector]
    public float m_fAngle = 0f;
    [HideInInspector]
    public float m_fDistD = 0f;
    [HideInInspector]
    public bool m_bLeft = false;
    //--------------------------------------------
    // Bezier Curve
    float TotalDist = 0;
    /// <summary>
    /// Lengths of the 20 equal-parameter sections of the current curve, with TotalDist as their
    /// sum; Update uses them to turn distance travelled into a curve parameter so the dummy moves
    /// at an even pace.
    /// </summary>
    List<float> SectionDist = new List<float>();
    [HideInInspector]
    public Vector3 vTmpStart;
    [HideInInspector]
    public Vector3 vTmpEnd;
    [HideInInspector]
    public float fTmpAngle;
    [HideInInspector]
    public float fTmpDist;
    [HideInInspector]
    public Vector3 vTmpMid;


    #region MonoBehaviour Functions
    // Use this for initialization
    void Start()
    {
        AppData.Initialize();
        listSave = new List<OverrunPathData>();
        bPlay = false;

        // The four slots must exist before SetCount indexes listBase[i] and checks for null.
        for (int i = 0; i < 4; ++i)
        {
            listBase.Add(null);
        }

        // Bases are placed before SetCount, because new legs copy the base positions.
        for (int i = 0; i < goBase.Length; i++)
        {
            goBase[i].transform.position = Match.Utility.GetBasePos(i);
        }

        SetCount(4);
    }

    // Update is called once per frame
    void Update()
    {
        // Keys A, S, D and F log the heading from vSrc to vMid of legs 0 to 3.
        if (Input.GetKeyUp(KeyCode.A))
        {
            Debug.Log(string.Format("SRC - MID : {0}", GetAngle(0)));
        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            Debug.Log(string.Format("SRC - MID : {0}", GetAngle(1)));
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            Debug.Log(string.Format("SRC - MID : {0}", GetAngle(2)));
        }
        if (Input.GetKeyUp(KeyCode.F))
        {
            Debug.Log(string.Format("SRC - MID : {0}", GetAngle(3)));
        }

        if (bPlay)
        {
            fTime += Time.deltaTime;

            float dist = Vector3.Distance(m_vDstPos, goDummy.transform.position);
            // Straight phase lasts while the dummy is farther than m_fDist from the destination;
            // an m_fDist of 0 skips it and the leg is all curve.
            if (0 != m_fDist && m_fDist < dist)
            {
                fOverrunTime = fTime;
                // Straight motion follows the source-to-destination line by elapsed time over
                // m_ReachTime, the same clock the curve uses.
                Vector3 pos = m_vSrcPos + (m_vDstPos - m_vSrcPos) * (fTime / m_ReachTime);
                m_vOverrunPos = pos;
                goDummy.transform.LookAt(pos);
                goDummy.transform.position = pos;
            }
            else
            {
                // Share of the remaining time spent on the curve; with no straight phase
                // fOverrunTime stays 0 and this is fTime / m_ReachTime.
                float ratio = (fTime - fOverrunTime) / (m_ReachTime - fOverrunTime);
                // At the end of a leg, timers reset and either the next leg starts through Play or
                // playback stops after m_nCount legs.
                if (ratio >= 1f)
                {
                    fTime = 0f;
                    fOverrunTime = 0f;
                    nOrder++;
                    if (nOrder >= m_nCount)
                    {
                        bPlay = false;
                        return;
                    }
                    else
                    {
                        Play(nOrder);
                        return;
                    }
                }

                // Target arc length along the curve; the loop finds the section holding it and
                // interpolates inside it, e.g. TotalDist 10 and ratio 0.5 give 5, and with 20
                // sections of 0.5 each, i = 9 matches with fBeforeTotal 4.5, so fPosRatio = 9/20 +
                // (0.5/0.5)/20 = 0.5.
                float fTotalRatio = TotalDist * ratio;
                // Stays 1, the curve's end, when no section is matched.
                float fPosRatio = 1f;

                bool bFind = false;
                float fTotal = 0;
                float fBeforeTotal = 0;
                for (int i = 0; i < 20; ++i)
                {
                    if (false == bFind)
                    {
                        fTotal += SectionDist[i];
                        if (fTotalRatio <= fTotal)
                        {
                            fPosRatio = (i / 20f) + ((fTotalRatio - fBeforeTotal) / SectionDist[i] / 20f);
                            bFind = true;
                        }
                        fBeforeTotal += SectionDist[i];
                    }
                }

                // Quadratic Bezier (1-t)²·P0 + 2t(1-t)·P1 + t²·P2, with the overrun point, mid
                // point and destination as P0, P1 and P2.
                Vector3 pos1 = m_vOverrunPos * (1f - fPosRatio) * (1f - fPosRatio);
                Vector3 pos2 = m_vMidPoint * 2f * fPosRatio * (1f - fPosRatio);
                Vector3 pos3 = m_vDstPos * fPosRatio * fPosRatio;
                // Facing the new point before moving there turns the dummy along its direction of
                // travel.
                goDummy.transform.LookAt(pos1 + pos2 + pos3);
                goDummy.transform.position = pos1 + pos2 + pos3;
            }
        }
    }
    #endregion

    /// <summary>
    /// Resets every leg to run from base i to the next base, wrapping to 0, with no straight phase
    /// and vMid on the destination, so each curve is a straight line until mid points are set.
    /// </summary>
    public void SetStartPos()
    {
        for (int i = 0; i < m_nCount; ++i)
        {
            int j = i + 1;
            if (j >= listBase.Count)
            {
                j = 0;
            }

            listBase[i].vSrc = goBase[i].transform.position;
            listBase[i].vDst = goBase[j].transform.position;
            listBase[i].fDist = 0;
            listBase[i].vMid = listBase[i].vDst;
        }

        // With start base 0, leg 0 starts at x = 0.75 or -0.75 by m_bLeft rather than at base 0's
        // marker.
        if (0 == startBase)
        {
            if (m_bLeft)
            {
                listBase[0].vSrc = new Vector3(0.75f, 0f, 0f);
            }
            else
            {
                listBase[0].vSrc = new Vector3(-0.75f, 0f, 0f);
            }
        }
        else
        {
            // Legs before startBase shrink to a single point at goBase[i + 1]; startBase 2 puts
            // leg 1 at base 2 and leg 0 at base 1.
            for (int i = startBase - 1; i >= 0;--i)
            {
                listBase[i].vSrc = goBase[i + 1].transform.position;
                listBase[i].vDst = goBase[i + 1].transform.position;
            }
            goDummy.transform.position = goBase[startBase].transform.position;
        }
    }

    /// <summary>
    /// Creates only the missing legs and keeps existing ones; nCount must not exceed
    /// listBase.Count.
    /// </summary>
    public void SetCount(int nCount)
    {
        m_nCount = nCount;
        for (int i = 0; i < m_nCount; ++i)
        {
            // Wraps the last leg's destination to base 0.
            if (null != listBase[i]) continue;

            int j = i + 1;
            if (j >= listBase.Count)
            {
                j = 0;
            }

            S_Overrun data = new S_Overrun();
            data.vSrc = goBase[i].transform.position;
            data.vDst = goBase[j].transform.position;
            data.fDist = 0;
            data.vMid = data.vDst;

            listBase[i] = data;
        }
    }

    public void Play()
    {
        nOrder = 0;
        Play(0);
    }

    /// <summary>
    /// Loads leg nIndex into the working fields and starts playback from its start.
    /// </summary>
    public void Play(int nIndex)
    {
        int nDst = nIndex + 1;
        if (nDst >= 4)
        {
            nDst = 0;
        }

        m_vSrcPos = listBase[nIndex].vSrc;
        m_vDstPos = listBase[nIndex].vDst;
        m_vMidPoint = listBase[nIndex].vMid;
        m_fDist = listBase[nIndex].fDist;
        // The curve starts at the source until the straight phase moves the overrun point forward.
        m_vOverrunPos = m_vSrcPos;

        // Must follow the field copies above, because SetBazier reads them.
        SetBazier();
        fTime = 0f;
        bPlay = true;
    }

    public void SetMidPoint(int nIndex)
    {
        goMid[nIndex].transform.position = listBase[nIndex].vMid;
    }

    public void SetBazier()
    {
       
        // Leg time is based on the straight source-to-destination distance, not on the curve
        // length.
        float dist = Vector3.Distance(m_vSrcPos, m_vDstPos);
        m_ReachTime = dist * 10f / 100f;

        TotalDist = 0;
        SectionDist.Clear();

        // Samples the curve at t = 1/20 to 20/20, starting from m_vOverrunPos, which Play has just
        // set equal to m_vSrcPos.
        Vector3 vBefore = m_vSrcPos;
        for (float index = 1; index <= 20; ++index)
        {
            float ratio = index / 20f;
            Vector3 pos1 = m_vOverrunPos * (1f - ratio) * (1f - ratio);
            Vector3 pos2 = m_vMidPoint * 2f * ratio * (1f - ratio);
            Vector3 pos3 = m_vDstPos * ratio * ratio;

            Vector3 pos = pos1 + pos2 + pos3;
            float fLen = Vector3.Distance(vBefore, pos);

            vBefore = pos;
            SectionDist.Add(fLen);

            TotalDist += fLen;
        }
    }

    /// <summary>
    /// For each leg, draws the straight part in blue, the control lines in red and, in yellow, the
    /// path stepped in 0.01 s increments by the same rules as Update. The summed yellow length goes
    /// into fTotal, which SaveList copies into fTotalDist.
    /// </summary>
    public void OnDrawGizmos()
    {
        for ( int i = 0; i < listBase.Count; ++i )
        {
            if ( null == listBase[i] ) continue;

            int nDstIndex = i + 1;
            // Unity calls this while drawing gizmos, so fTotal is refreshed only when gizmos are
            // drawn.
            if (nDstIndex >= 4)
            {
                nDstIndex = 0;
            }

            Vector3 vSrc = listBase[i].vSrc;
            Vector3 vDst = listBase[i].vDst;
            Vector3 vMid = listBase[i].vMid;
            Vector3 vOverrun = vSrc;
            float fDist = listBase[i].fDist;
            float fReachTime = Vector3.Distance(vSrc, vDst) * 10f / 100f;

            Gizmos.color = Color.blue;
            Vector3 vPos = vSrc;
            if ( 0 != fDist )
            {
                vPos = vDst - vSrc;
                vPos.Normalize();

                // The straight part stops fDist short of the destination, e.g. a leg of 20 with
                // fDist 5 ends 15 from the source.
                vPos *= (Vector3.Distance(vDst, vSrc) - fDist);
                vPos += vSrc;

                Gizmos.DrawLine(vSrc, vPos);
            }
            else
            {
                Gizmos.DrawLine(vSrc, vDst);
            }

            Gizmos.color = Color.red;
            Gizmos.DrawLine(vPos, vMid);
            Gizmos.DrawLine(vMid, vDst);

            Gizmos.color = Color.yellow;
            Vector3 vBefore = vSrc;
            Vector3 vPointPos = Vector3.zero;
            float fStart = 0f;
            float fEnd = fReachTime;
            float fOverrunTime = 0f;
            float fTotalDist = 0;
            for (float ftime = fStart; ftime < fEnd; ftime += 0.01f)
            {
                // The previous sample stands in for the dummy's position in the straight-phase
                // test.
                float dist = Vector3.Distance(vDst, vBefore);
                if (0 != fDist && fDist < dist)
                {
                    fOverrunTime = ftime;
                    Vector3 pos = vSrc + (vDst - vSrc) * (ftime / fReachTime);
                    vOverrun = pos;
                    vPointPos = pos;
                }
                else
                {
                    float ratio = (ftime - fOverrunTime) / (fReachTime - fOverrunTime);

                    Vector3 pos1 = vOverrun * (1f - ratio) * (1f - ratio);
                    Vector3 pos2 = vMid * 2f * ratio * (1f - ratio);
                    Vector3 pos3 = vDst * ratio * ratio;

                    vPointPos = pos1 + pos2 + pos3;
                }

                fTotalDist += Vector3.Distance(vBefore, vPointPos);
                Gizmos.DrawLine(vBefore, vPointPos);
                vBefore = vPointPos;
            }

            listBase[i].fTotal = fTotalDist;
        }


        // temp point
        Vector3 vSrcTmp = vTmpStart;
        Vector3 vDstTmp = vTmpEnd;
        Vector3 vMidTmp = vTmpMid;
        Vector3 vOverrunTmp = vSrcTmp;
        float fReachTimeTmp = Vector3.Distance(vSrcTmp, vDstTmp) * 10f / 100f;

        Gizmos.color = Color.red;
        Gizmos.DrawLine(vSrcTmp, vMidTmp);
        Gizmos.DrawLine(vMidTmp, vDstTmp);

        Gizmos.color = Color.yellow;
        Vector3 vBeforeTmp = vSrcTmp;
        Vector3 vPointPosTmp = Vector3.zero;
        float fStartTmp = 0f;
        float fEndTmp = fReachTimeTmp;
        for (float ftime = fStartTmp; ftime < fEndTmp; ftime += 0.01f)
        {
            float ratio = (ftime - fStartTmp) / (fEndTmp - fStartTmp);

            Vector3 pos1 = vOverrunTmp * (1f - ratio) * (1f - ratio);
            Vector3 pos2 = vMidTmp * 2f * ratio * (1f - ratio);
            Vector3 pos3 = vDstTmp * ratio * ratio;

            vPointPosTmp = pos1 + pos2 + pos3;

            Gizmos.DrawLine(vBeforeTmp, vPointPosTmp);
            vBeforeTmp = vPointPosTmp;
        }

    }


    

    /// <summary>
    /// Heading on the XZ plane in degrees from +Z toward +X, found with Atan2(dx, dz); a
    /// destination straight along +X gives 90.
    /// </summary>
    public float GetAngle(Vector3 vSrc, Vector3 vDst)
    {
        float fDeltaX = vDst.x - vSrc.x;
        float fDeltaZ = vDst.z - vSrc.z;
        float fRadian = Mathf.Atan2(fDeltaX, fDeltaZ);
        float fDegree = fRadian * 180 / Mathf.PI;

        return (fDegree);
    }

    /// <summary>
    /// Point at fDist from vSrc along the source-to-destination heading minus fAngle degrees, with
    /// y set to 0; for vSrc at the origin, vDst along +Z and fAngle -90, the heading becomes 90 and
    /// the result is (fDist, 0, 0).
    /// </summary>
    public Vector3 GetPosition(int nIndex, Vector3 vSrc, Vector3 vDst, float fAngle, float fDist)
    {
        float fDegree = -fAngle;

        float fSrcAngle = GetAngle(vSrc, vDst);
        float fMidAngle = fSrcAngle + fDegree;
        float fRadian = fMidAngle * Mathf.PI / 180;

        Debug.Log(string.Format("({0}) : Angle ({1}) / Degree({2}), Mid ({3})", nIndex, fSrcAngle, fRadian, fMidAngle));

        return (new Vector3(vSrc.x + fDist * Mathf.Sin(fRadian), 0f, vSrc.z + fDist * Mathf.Cos(fRadian)));
    }

    /// <summary>
    /// Same computation as the overload above, without logging.
    /// </summary>
    public Vector3 GetPosition(Vector3 vSrc, Vector3 vDst, float fAngle, float fDist)
    {
        float fDegree = -fAngle;

        float fSrcAngle = GetAngle(vSrc, vDst);
        float fMidAngle = fSrcAngle + fDegree;
        float fRadian = fMidAngle * Mathf.PI / 180;

        return (new Vector3(vSrc.x + fDist * Mathf.Sin(fRadian), 0f, vSrc.z + fDist * Mathf.Cos(fRadian)));
    }


    /// <summary>
    /// Rebuilds the leg's mid point from its stored angle and distance.
    /// </summary>
    public void ApplyData( int nIndex )
    {
        listBase[nIndex].vMid = GetPosition(nIndex, listBase[nIndex].vSrc, listBase[nIndex].vDst, listBase[nIndex].fBZAngle, listBase[nIndex].fBZDist);
    }

    /// <summary>
    /// Heading of leg nIndex from its source toward its mid point.
    /// </summary>
    public float GetAngle(int nIndex)
    {
        return GetAngle(listBase[nIndex].vSrc, listBase[nIndex].vMid);
    }

    /// <summary>
    /// Appends one row per leg from startBase to the last leg; the target base is the leg index
    /// plus one, so leg 3 gives target 4. The list is not cleared here.
    /// </summary>
    public void SaveList()
    {
        for (int i = startBase; i < listBase.Count; ++i )
        {
            OverrunPathData data = new OverrunPathData();

            data.nStartBase = startBase;
            data.nTargetBase = i + 1;
            data.fStartDist = listBase[i].fDist;
            data.fMidDist = listBase[i].fBZDist;
            data.fMidAngle = listBase[i].fBZAngle;
            data.fTotalDist = listBase[i].fTotal;
            data.vMidPos = listBase[i].vMid;

            listSave.Add(data);
        }
    }

    public void DeleteList( int nIndex )
    {
        listSave.RemoveAt(nIndex);
    }

    /// <summary>
    /// Overwrites the table file with every saved row; values use the invariant culture's number
    /// format.
    /// </summary>
    public void Save()
    {
        // Application.dataPath is the project's Assets folder in the editor. Each row holds start
        // base, target base, start distance, mid distance, mid angle, total distance and mid point
        // x, y and z.
        string sPath = Application.dataPath + "/Resources/TBL/OverrunPathTBL.txt";
        StreamWriter writer = new StreamWriter(sPath, false);

        foreach ( OverrunPathData data in listSave )
        {
            string line = data.nStartBase.ToString() + ",";
            line += data.nTargetBase.ToString() + ",";
            line += data.fStartDist.ToString(CultureInfo.InvariantCulture) + ",";
            line += data.fMidDist.ToString(CultureInfo.InvariantCulture) + ",";
            line += data.fMidAngle.ToString(CultureInfo.InvariantCulture) + ",";
            line += data.fTotalDist.ToString(CultureInfo.InvariantCulture) + ",";
            line += data.vMidPos.x.ToString(CultureInfo.InvariantCulture) + ",";
            line += data.vMidPos.y.ToString(CultureInfo.InvariantCulture) + ",";
            line += data.vMidPos.z.ToString(CultureInfo.InvariantCulture);

            writer.WriteLine(line);
            writer.Flush();
        }

        writer.Close();
    }

    /// <summary>
    /// Collects the rows for start bases 3 down to 0 into one list. Each Load calls SetStartPos, so
    /// listBase is left set up for start base 0.
    /// </summary>
    public void LoadAll()
    {
        listSave.Clear();

        Load(3, true);
        Load(2, true);
        Load(1, true);
        Load(0, true);
    }

    public void Load(int nStartBase, bool bAll = false)
    {
        // SetStartPos runs first so that vSrc and vDst match this start base before mid points are
        // computed from them.
        startBase = nStartBase;
        SetStartPos();

        if (false == bAll)
        {
            listSave.Clear();
        }

        for (int i = nStartBase; i < 4; ++i)
        {
            // Key is (start base, leg index + 1), the same target numbering SaveList writes; legs
            // with no row keep the reset values from SetStartPos.
            OverrunPathData data = OverrunPathTBL.GetData(nStartBase, (i + 1));
            if (null != data)
            {
                listBase[i].fBZAngle = data.fMidAngle;
                listBase[i].fDist = data.fStartDist;
                listBase[i].fBZDist = data.fMidDist;
                listBase[i].vMid = GetPosition(i, listBase[i].vSrc, listBase[i].vDst, listBase[i].fBZAngle, listBase[i].fBZDist);
            }
        }

        SaveList();
    }
}
