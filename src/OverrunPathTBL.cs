/*
 * Loads overrun path rows into a list and finds them by start and target base number. GetData
 * wraps the private linear TryGetValue and logs when a pair has no row. Each row supplies nine
 * columns: two base numbers, four floats, and the three components of vMidPos.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class OverrunPathData
{
    public int nStartBase;      // 시작베이스 넘버
    public int nTargetBase;     // 타겟베이스 넘버
    public float fStartDist;    // 시작위치에서 Spline 회피시작 위치까지 거리
    public float fMidDist;      // Spline 중간위치까지 거리
    public float fMidAngle;     // 최종 타겟 위치를 바라보는 각도
    public float fTotalDist;    // 회피시작 위치에서 타겟 위치까지 거리
    public Vector3 vMidPos;     // Spline 중간 위치
    public Vector3 vSrcPos;     // 시작 Spline 포인트
    public Vector3 vDstPos;     // 종료 Spline 포인트
}

public class OverrunPathTBL : Singleton<OverrunPathTBL>, ITable
{
    /// <summary>
    /// Rows are keyed by a pair of bases and found by scanning. Duplicate pairs can coexist, and
    /// the earlier row wins on lookup.
    /// </summary>
    private List<OverrunPathData> lstData;

    public OverrunPathTBL()
    {
        this.lstData = new List<OverrunPathData>();
    }

    public string ToString()
    {
        return string.Format("OverrunPathTBL({0})", this.lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "OverrunPathTBL");
    }

    public void Destroy()
    {
        this.lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;
        
        string[] split;
        while (true == reader.ReadLine(out split))
        {
            OverrunPathData data = new OverrunPathData();
            int index = 0;
            data.nStartBase = int.Parse(split[index++]);
            data.nTargetBase = int.Parse(split[index++]);
            data.fStartDist = float.Parse(split[index++], CultureInfo.InvariantCulture);
            data.fMidDist = float.Parse(split[index++], CultureInfo.InvariantCulture);
            data.fMidAngle = float.Parse(split[index++], CultureInfo.InvariantCulture);
            data.fTotalDist = float.Parse(split[index++], CultureInfo.InvariantCulture);
            // Columns 6, 7 and 8 become the x, y and z of vMidPos, in that order.
            data.vMidPos = new Vector3(float.Parse(split[index++], CultureInfo.InvariantCulture), float.Parse(split[index++], CultureInfo.InvariantCulture), float.Parse(split[index++], CultureInfo.InvariantCulture));

            this.lstData.Add(data);
        }

        reader.Close();
        
        return true;
    }

    /// <summary>
    /// Scans rows in order and stops at the first whose start and target both match. Direction
    /// matters, so 1&gt;2 and 2&gt;1 are different paths.
    /// </summary>
    private bool TryGetValue(int startBase, int targetBase, out OverrunPathData data)
    {
        data = null;

        for (int i = 0; i < this.lstData.Count; i++)
        {
            data = this.lstData[i];

            if (data.nStartBase == startBase && data.nTargetBase == targetBase)
            {
                return true;
            }
        }

        // Resetting here keeps the out value from holding the last row checked after a miss.
        data = null;
        return false;
    }

    /// <summary>
    /// Logs and returns null when no row matches, so callers need a null check.
    /// </summary>
    public static OverrunPathData GetData(int nStartBase, int nTargetBase)
    {
        OverrunPathData data = null;
        if (false == Singleton<OverrunPathTBL>.Inst.TryGetValue(nStartBase, nTargetBase, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : Overrun path({1}>{2}) is not exists!", Singleton<OverrunPathTBL>.Inst.ToString(), nStartBase, nTargetBase);
        }

        return data;
    }
}
