/*
 * Shapes pitch trajectories in a scene: it sets up the match objects in editor mode, loads ball
 * data records and shows each record's two control-point sets (SPMax in yellow, SPMin in blue) as
 * movable point objects. Keys read in Update and buttons drawn in OnGUI drive the same actions:
 * throw, load, save, reset, step through records, and write edited points and inspector values
 * back. curBallData is the shared state, and every switch of record is followed by
 * RefreshSplineData on both splines and then RefreshInspectorData so the scene and the BallDataED
 * inspector match it. OnThrow sets a flight duration that FixedUpdate then plays the ball through.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallTool : MonoBehaviour
{
    /// <summary>
    /// These three properties read through Match.Instance on every access instead of caching, so
    /// they only reach working objects once Start has run Match.Instance.Initialize.
    /// </summary>
    Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    Match.GameCamera gameCamera
    {
        get { return gameMgr.gameCamera; }
    }

    BallManager ballMgr
    {
        get { return gameMgr.ballMgr; }
    }
    
    public Match.Player pitcher;
    public Match.Player catcher;
    public Match.Player batter;

    public GameObject splineMax;
    public GameObject splineMin;
    public GameObject ballDataED;
    public GameObject SPPoint;

    /// <summary>
    /// Blend factor used by OnThrow for both speed and start position; Mathf.Lerp and Vector3.Lerp
    /// clamp it, so 0 gives the min values and 1 the max values.
    /// </summary>
    public float m_fRatio = 0.5f;
    public float timeScale = 1f;

    BallDataManager ballDataMgr;

    /// <summary>
    /// throwTime counts seconds since the last OnThrow and secPrtMeter is the flight duration it is
    /// compared with in FixedUpdate; both start at 0, so no flight plays before the first throw.
    /// </summary>
    float throwTime = 0f;
    float secPrtMeter = 0f;

    BallData curBallData;

    bool bFreeMode = false;
    bool bThrowCamera = true;
    public bool bLeft = false;

    /// <summary>
    /// Scene object found by name in Start; its rotation is what UpdateRotation pushes to the ball
    /// and both splines.
    /// </summary>
    GameObject pitchingPosObj;
    /// <summary>
    /// Last point hit on the pick plane; it stays at the origin until PickThrowPosition runs, and
    /// it is the throw target only in free mode.
    /// </summary>
    Vector3 throwPos = Vector3.zero;

    /// <summary>
    /// pitchingPosY is the target height and homeDistance the z coordinate treated as the home line
    /// by FindZeroPosition, AdjustPos, ResetPointer and AIPointer.
    /// </summary>
    const float pitchingPosY = 0.8f;
    const float homeDistance = 18.44f;

    public TextAsset ballDataFile;
    public PlayerViewer viewer;

    void Start()
    {
        // 기록 관련 테이블
        AppTables.Initialize();

        // Editor
        Match.DataManager dataMgr = new Match.DataManager(Match.GameMode.Editor);
        dataMgr.Initialize();

        // 팀 구성원
        List<SeasonTeamLineupData> lineupDatas = SeasonTeamLineupTBL.GetDataList();
        SeasonTeamLineupData reInfo = null;
        // Builds one AI team per FieldType value from the lineup entry at the same index, so the
        // lineup table must hold at least (int)FieldType.Max entries; only index 0 passes true as
        // the last argument.
        for (int i = 0; i < (int)FieldType.Max; ++i)
        {
            reInfo = lineupDatas[i];
            TeamFactory.BuildSeasonAITeam(dataMgr, (FieldType)i, reInfo.teamID, 0, 1, 1, (i == 0 ? true : false));
        }

        // Match Object
        Match.Instance.Initialize(dataMgr, null);
        
        gameCamera.Initialize();
        ballMgr.Initialize();

        // Falls back to the "BallData" asset only when no file was assigned in the inspector.
        if (ballDataFile == null)
        {
            ballDataFile = AssetLoader.LoadAsset<TextAsset>("TBL", "BallData");
        }
        ballDataMgr = new BallDataManager(ballDataFile);

        // inTime and outTime are recomputed from the rebuilt splines, replacing loaded values;
        // RefreshSplineData has to run first because FindZeroPosition samples the spline it
        // builds.
        curBallData = ballDataMgr.GetFirstBallData();
        RefreshSplineData(splineMax, curBallData.SPMax, Color.yellow);
        splineMax.GetComponent<BSpline>().SetSplineColor(Color.yellow);
        curBallData.inTime = FindZeroPosition(splineMax);

        RefreshSplineData(splineMin, curBallData.SPMin, Color.blue);
        splineMin.GetComponent<BSpline>().SetSplineColor(Color.blue);
        curBallData.outTime = FindZeroPosition(splineMin);

        RefreshInspectorData();

        // Found after the RefreshInspectorData call above, so that first call skips moving the
        // pitching center because of its null check.
        pitchingPosObj = GameObject.Find("PitchingCenter");

        SetActiveCamera();
        SetModelViewer();

        viewer.ReplaceAnimator("Animator/PlayerSpecial/Common", "P11000000", true, false);
        viewer.player.parameter.SetParameterBOOL("leftPitch", false);
        viewer.player.parameter.SetParameterBOOL("startPitch", false);
        viewer.player.parameter.SetParameterTRIGGER("tBallTool", false);
        viewer.ResetModelTransform();
    }
    
    /// <summary>
    /// Shifts the points in x and y so the point at posCount - 1 lands on targetPos, spreading the
    /// shift linearly by index: with 5 points and an x shift of 2, points get 0, 0.5, 1, 1.5 and 2.
    /// The array is changed in place and returned, and the target point is then set exactly to
    /// targetPos, z included.
    /// </summary>
    public static Vector3[] AdjustBallSplinePosition(int ID, Vector3 targetPos, int posCount, Vector3[] SPPosition)
    {
        Vector3 adjust = SPPosition[posCount - 1];
        adjust.x = targetPos.x - adjust.x;
        adjust.y = targetPos.y - adjust.y;

        int Length = SPPosition.Length;
        for(int i = 0; i < SPPosition.Length; ++i)
        {
            SPPosition[i].x += adjust.x * i / (Length - 1);
            SPPosition[i].y += adjust.y * i / (Length - 1);
        }

        SPPosition[posCount - 1] = targetPos;
        return SPPosition;
    }// AdjustBallSplinePosition

    /// <summary>
    /// Moves the first point to the throw position's x and y and fades the same offset to zero
    /// along z: t = (z - 1) / homeDistance, so with an x offset of 0.4 a point at z = 10.22 gets
    /// 0.2. Lerp clamps t, so points at z ≤ 1 get the full offset and those past 19.44 get none;
    /// splineData must be at least as long as sourceData.
    /// </summary>
    void AdjustPos(Vector3 v3ThrowPos, Vector3[] splineData, BSplineControlPoint[] sourceData)
    {
        Vector3 newControlPos = sourceData[0].transform.position;
        float fModY = v3ThrowPos.y - newControlPos.y;
        float fModX = v3ThrowPos.x - newControlPos.x;

        newControlPos.x = v3ThrowPos.x;
        newControlPos.y = v3ThrowPos.y;

        splineData[0] = newControlPos;

        float fAdjustX = 0f;
        float fAdjustY = 0f;
        for (int i = 1; i < sourceData.Length; ++i)
        {
            newControlPos = sourceData[i].transform.position;
            fAdjustX = Mathf.Lerp(fModX, 0f, (newControlPos.z - 1f) / homeDistance);
            fAdjustY = Mathf.Lerp(fModY, 0f, (newControlPos.z - 1f) / homeDistance);

            splineData[i] = new Vector3(newControlPos.x + fAdjustX, newControlPos.y + fAdjustY, newControlPos.z);
        }
    }

    /// <summary>
    /// Resetting throwTime restarts playback in FixedUpdate; the duration is a constant times
    /// throwViewThrowRatio divided by speed, so a faster blend gives a shorter flight. With
    /// minSpeed 120, maxSpeed 140 and ratio 0.5 the speed is 130.
    /// </summary>
    public void OnThrow(bool pitcherThrow = false)
    {
        throwTime = 0f;

        float throwSpeed = Mathf.Lerp(curBallData.minSpeed, curBallData.maxSpeed, m_fRatio);

        secPrtMeter = 66384.0f * curBallData.throwViewThrowRatio / throwSpeed;

        Vector3 startPos = Vector3.Lerp(curBallData.SPMin[0], curBallData.SPMax[0], m_fRatio);

        // The animation-driven throw from BallTool_StateMachine starts the ball at the pitcher's
        // throw hand instead of the blended spline start.
        if(pitcherThrow)
        {
            startPos = viewer.throwHand.transform.position;
        }

        Vector3 endPos = new Vector3(0, pitchingPosY, 18.44f);
        // Free mode aims at the picked throwPos; otherwise the target is fixed at height
        // pitchingPosY on the home line.
        if (bFreeMode)
        {
            ballMgr.BuildSplinePoint_Tool(curBallData, m_fRatio, startPos, throwPos);
        }
        else
        {
            ballMgr.BuildSplinePoint_Tool(curBallData, m_fRatio, startPos, endPos);
        }
    }

    void SetActiveCamera()
    {
        if (bThrowCamera)
        {
            gameCamera.ActiveCamera(CameraType.Pitcher_View_01, false, null);
        }
        else
        {
            gameCamera.ActiveCamera(CameraType.Batter_View_02, false, null);
        }
    }

    /// <summary>
    /// Lays points evenly on the line from the origin to (0, pitchingPosY, 19.44): with 5 points
    /// the z values are 0, 4.86, 9.72, 14.58 and 19.44. The loops stop before the last index
    /// because it was already set to end. splineMin is indexed with splineMax's count, so both need
    /// the same number of points.
    /// </summary>
    public void OnResetBasicSpline()
    {
        BSpline spline = splineMax.GetComponent<BSpline>();
        int controlCountMax = spline.m_controlPoints.Length;
        Vector3[] nSplineMaxPos = new Vector3[controlCountMax];
        Vector3 start = Vector3.zero;
        Vector3 end = new Vector3(0, pitchingPosY, 19.44f);
        for (int i = 0; i < controlCountMax; ++i)
        {
            nSplineMaxPos[i] = start + (end - start) * i / (controlCountMax - 1);
        }

        start.x = 0;
        spline.m_controlPoints[0].gameObject.transform.position = start;
        spline.m_controlPoints[controlCountMax - 1].gameObject.transform.position = end;
        for (int i = 0; i < controlCountMax - 1; ++i)
        {
            spline.m_controlPoints[i].gameObject.transform.position = nSplineMaxPos[i];
        }

        spline = splineMin.GetComponent<BSpline>();

        start.x = 0;
        spline.m_controlPoints[0].gameObject.transform.position = start;
        spline.m_controlPoints[controlCountMax - 1].gameObject.transform.position = end;
        for (int i = 0; i < controlCountMax - 1; ++i)
        {
            spline.m_controlPoints[i].gameObject.transform.position = nSplineMaxPos[i];
        }

        ballMgr.ballObject.transform.position = new Vector3(0, pitchingPosY, 18.44f);
    }

    /// <summary>
    /// Destroys every existing point object, then makes curBallData.count new ones from the SPPoint
    /// prefab at SPPos, named "&lt;spline&gt;[i]", parented and coloured, before Initialize. The
    /// count comes from curBallData, not SPPos, so SPPos must hold at least that many entries.
    /// </summary>
    void RefreshSplineData(GameObject SPObject, Vector3[] SPPos, Color color)
    {
        BSpline spline = SPObject.GetComponent<BSpline>();

        int count = spline.m_controlPoints.Length;

        int i = 0;
        for (i = 0; i < count; ++i)
        {
            Destroy(spline.m_controlPoints[i].gameObject);
        }
        spline.m_controlPoints = null;

        count = curBallData.count;
        GameObject cPoint = null;

        spline.m_controlPoints = new BSplineControlPoint[count];

        for (i = 0; i < count; ++i)
        {
            cPoint = GameObject.Instantiate(SPPoint, Vector3.zero, Quaternion.identity) as GameObject;
            cPoint.transform.position = SPPos[i];
            cPoint.name = SPObject.name + "[" + i + "]";
            cPoint.transform.parent = SPObject.transform;
            spline.m_controlPoints[i] = cPoint.GetComponent<BSplineControlPoint>();
            spline.m_controlPoints[i].SetSplineColor(color);
        }
        spline.Initialize();
    }

    /// <summary>
    /// Reads the points' current world positions back into fresh SPMax and SPMin arrays, using
    /// splineMax's point count for both.
    /// </summary>
    void UpdateSplineData()
    {
        BSpline spline = splineMax.GetComponent<BSpline>();
        curBallData.count = spline.m_controlPoints.Length;
        curBallData.SPMax = new Vector3[curBallData.count];
        for (int i = 0; i < curBallData.count; ++i)
        {
            curBallData.SPMax[i] = spline.m_controlPoints[i].transform.position;
        }

        spline = splineMin.GetComponent<BSpline>();
        curBallData.SPMin = new Vector3[curBallData.count];
        for (int i = 0; i < curBallData.count; ++i)
        {
            curBallData.SPMin[i] = spline.m_controlPoints[i].transform.position;
        }
    }

    /// <summary>
    /// Pushes the record into the inspector and moves the pitching center to the z of SPMin's first
    /// point, at target height.
    /// </summary>
    void RefreshInspectorData()
    {
        ballDataED.GetComponent<BallDataED>().SetData(curBallData);

        if (pitchingPosObj != null)
        {
            pitchingPosObj.transform.position = new Vector3(0, pitchingPosY, curBallData.SPMin[0].z);
        }
    }

    /// <summary>
    /// Copies the editable fields the other way; for key U and its button the inspector's inTime
    /// and outTime overwrite the record, then RefreshInspectorData pushes the merged record back.
    /// </summary>
    void UpdateInspectorData()
    {
        BallDataED editData = ballDataED.GetComponent<BallDataED>();
        
        curBallData.uID = editData.uID;
        curBallData.dataName = editData.dataName;
        curBallData.inTime = editData.inTime;
        curBallData.outTime = editData.outTime;
        curBallData.minSpeed = editData.minSpeed;
        curBallData.maxSpeed = editData.maxSpeed;
        curBallData.throwViewThrowRatio = editData.throwViewThrowRatio;
        curBallData.hitViewThrowRatio = editData.hitViewThrowRatio;
    }

    /// <summary>
    /// Recomputes the crossing times, puts the ball where the max spline crosses the home line,
    /// then reapplies rotation before refreshing the inspector.
    /// </summary>
    void ZeroPosition()
    {
        curBallData.inTime = FindZeroPosition(splineMax);
        curBallData.outTime = FindZeroPosition(splineMin);

        Vector3 new_pos = splineMax.GetComponent<BSpline>().FindPosition(curBallData.inTime);
        ballMgr.ballObject.transform.position = new_pos;

        UpdateRotation();
        RefreshInspectorData();
    }

    /// <summary>
    /// Adds a record named by the inspector's dataName and makes it current.
    /// </summary>
    void NewData()
    {
        BallDataED editData = ballDataED.GetComponent<BallDataED>();
        curBallData = ballDataMgr.InsertData(editData.dataName);

        RefreshSplineData(splineMax, curBallData.SPMax, Color.yellow);
        RefreshSplineData(splineMin, curBallData.SPMin, Color.blue);
        RefreshInspectorData();
    }

    /// <summary>
    /// Deletes by name, so records sharing a name are told apart only by BallDataManager; the
    /// current record is then whatever it reports.
    /// </summary>
    void DeleteData()
    {
        ballDataMgr.DeleteData(curBallData.dataName);

        curBallData = ballDataMgr.GetCurBallData();

        RefreshSplineData(splineMax, curBallData.SPMax, Color.yellow);
        RefreshSplineData(splineMin, curBallData.SPMin, Color.blue);
        RefreshInspectorData();
    }

    void ResetRotation()
    {
        splineMax.transform.rotation = Quaternion.identity;
        splineMin.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Actions fire on key release; Z and X clear spline rotation before switching so the new
    /// record is shown unrotated.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.T))
        {
            OnThrow();
        }
        if (Input.GetKeyUp(KeyCode.L))
        {
            ballDataMgr.LoadData(ballDataFile);
        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            ballDataMgr.SaveData(ballDataFile.name + ".txt");
        }
        if (Input.GetKeyUp(KeyCode.R))
        {
            OnResetBasicSpline();
        }
        if (Input.GetKeyUp(KeyCode.Z))
        {
            ResetRotation();
            
            curBallData = ballDataMgr.GetPrevBallData();

            RefreshSplineData(splineMax, curBallData.SPMax, Color.yellow);
            RefreshSplineData(splineMin, curBallData.SPMin, Color.blue);
            RefreshInspectorData();
        }
        if (Input.GetKeyUp(KeyCode.X))
        {
            ResetRotation();

            curBallData = ballDataMgr.GetNextBallData();

            RefreshSplineData(splineMax, curBallData.SPMax, Color.yellow);
            RefreshSplineData(splineMin, curBallData.SPMin, Color.blue);
            RefreshInspectorData();
        }
        if (Input.GetKeyUp(KeyCode.U))
        {
            UpdateSplineData();
            UpdateInspectorData();
            RefreshInspectorData();
        }
    }

    /// <summary>
    /// Scans t from 0 in steps of 0.001, about 1000 samples, and returns the first t whose point
    /// reaches homeDistance in z, or 1 when the spline never gets there.
    /// </summary>
    float FindZeroPosition(GameObject SPObject)
    {
        BSpline spline = SPObject.GetComponent<BSpline>();

        for (float t = 0f; t < 1f; t += 0.001f)
        {
            if (spline.FindPosition(t).z >= homeDistance)
            {
                return t;
            }
        }
        return 1f;
    }
    
    /// <summary>
    /// Points the pitching center straight at the home-line target, then pushes that rotation out.
    /// </summary>
    void ResetPointer()
    {
        pitchingPosObj.transform.LookAt(new Vector3(0, pitchingPosY, homeDistance));
        UpdateRotation();
    }

    /// <summary>
    /// Applies the pitching center's rotation to the flight spline and both display splines; the
    /// apply flag follows bFreeMode.
    /// </summary>
    void UpdateRotation()
    {
        ballMgr.splineBall.SetApplyRotate(bFreeMode);

        ballMgr.splineBall.SetRotation(pitchingPosObj.transform.rotation);

        BSpline semax = splineMax.GetComponent<BSpline>();
        semax.SetApplyRotation(bFreeMode);
        semax.SetRotation(pitchingPosObj.transform.rotation);

        BSpline semin = splineMin.GetComponent<BSpline>();
        semin.SetApplyRotation(bFreeMode);
        semin.SetRotation(pitchingPosObj.transform.rotation);
    }

    /// <summary>
    /// Turns each spline object toward the crossing point mirrored in x, offset in y from
    /// pitchingPosY: a crossing at (0.3, 1.0, 18.44) on a spline at y = 0 aims at (-0.3, -0.2,
    /// 18.44).
    /// </summary>
    void AIPointer()
    {
        BSpline semax = splineMax.GetComponent<BSpline>();
        BSpline semin = splineMin.GetComponent<BSpline>();

        Vector3 vapos = semax.FindPosition(curBallData.inTime);
        Vector3 vbpos = semin.FindPosition(curBallData.outTime);

        splineMax.transform.LookAt(new Vector3(-vapos.x, splineMax.transform.position.y + pitchingPosY - vapos.y, homeDistance));
        splineMin.transform.LookAt(new Vector3(-vbpos.x, splineMin.transform.position.y + pitchingPosY - vbpos.y, homeDistance));
    }

    /// <summary>
    /// Casts up to 1000 units from the cursor and acts only when the hit object is the one named
    /// "PickPlane"; it then moves the ball, aims the pitching center and stores throwPos.
    /// </summary>
    void PickThrowPosition()
    {
        RaycastHit hit;
        Ray ray = gameCamera.camera.ScreenPointToRay(Input.mousePosition);
        
        if (Physics.Raycast(ray, out hit, 1000))
        {
            if (hit.collider.gameObject == GameObject.Find("PickPlane"))
            {
                Debug.DrawLine(ray.origin, hit.point, new Color());
                ballMgr.ballObject.transform.position = hit.point;


                pitchingPosObj.transform.LookAt(hit.point);
                throwPos = hit.point;
                UpdateRotation();
            }
        }
    }

    /// <summary>
    /// Shows the current record as labels, then a column of 80×30 buttons 40 pixels apart at the
    /// right edge; most repeat the keyboard actions in Update.
    /// </summary>
    void OnGUI()
    {        
        GUILayout.Label(Singleton<BallDataTBL>.Inst.ToString());

        // CURRENT.
        GUILayout.Label("[CURRENT]-------------");
        
        int curSPCount = 0;
        if(curBallData.SPMax != null)
        {
            curSPCount = curBallData.SPMax.Length;
        }
        GUILayout.Label("ID : " + curBallData.uID +
            ", Name : " + curBallData.dataName + ", SPCount : " + curSPCount);

        GUILayout.Label("Speed Max : " + curBallData.maxSpeed +
            ", Min : " + curBallData.minSpeed + ", THRatio : " + curBallData.throwViewThrowRatio);
        
        int x = Screen.width - 100;
        int y = 10;

        if (GUI.Button(new Rect(x, y, 80, 30), "던지기(T)"))
        {
            OnThrow();            
        }

        y += 40;
        if (GUI.Button(new Rect(x, y, 80, 30), "로드(L)"))
        {
            ballDataMgr.LoadData(ballDataFile);
        }

        y += 40;
        if (GUI.Button(new Rect(x, y, 80, 30), "저장(S)"))
        {
            ballDataMgr.SaveData(ballDataFile.name + ".txt");
        }

        y += 40;
        if (GUI.Button(new Rect(x, y, 80, 30), "리셋(R)"))
        {            
            OnResetBasicSpline();
        }

        y += 40;
        if (GUI.Button(new Rect(x, y, 80, 30), "이전(Z)"))
        {
            ResetRotation();

            curBallData = ballDataMgr.GetPrevBallData();

            RefreshSplineData(splineMax, curBallData.SPMax, Color.yellow);
            RefreshSplineData(splineMin, curBallData.SPMin, Color.blue);
            RefreshInspectorData();
        }

        y += 40;
        if (GUI.Button(new Rect(x, y, 80, 30), "다음(X)"))
        {
            ResetRotation();

            curBallData = ballDataMgr.GetNextBallData();

            RefreshSplineData(splineMax, curBallData.SPMax, Color.yellow);
            RefreshSplineData(splineMin, curBallData.SPMin, Color.blue);
            RefreshInspectorData();
        }

        y += 40;
        if (GUI.Button(new Rect(x, y, 80, 30), "수정(U)"))
        {
            UpdateSplineData();
            UpdateInspectorData();
            RefreshInspectorData();
        }
        
        y += 40;
        // The label shows the current mode, and each click flips bFreeMode and reapplies rotation.
        if (bFreeMode)
        {
            if (GUI.Button(new Rect(x, y, 80, 30), "자유모드"))
            {
                bFreeMode = !bFreeMode;
                UpdateRotation();
            }
        }
        else
        {
            if (GUI.Button(new Rect(x, y, 80, 30), "제작모드"))
            {
                bFreeMode = !bFreeMode;
                UpdateRotation();
            }
        }
        
        y += 40;
        if (GUI.Button(new Rect(x, y, 80, 30), "제로위치"))
        {
            ZeroPosition();
        }
        
        y += 40;
        if (GUI.Button(new Rect(x, y, 80, 30), "구질추가"))
        {
            NewData();
        }
        
        y += 40;
        if (GUI.Button(new Rect(x, y, 80, 30), "구질삭제"))
        {
            DeleteData();
        }
        
        y += 40;
        if (bThrowCamera)
        {
            if (GUI.Button(new Rect(x, y, 80, 30), "투수카메라"))
            {
                bThrowCamera = !bThrowCamera;
                SetActiveCamera();
            }
        }
        else
        {
            if (GUI.Button(new Rect(x, y, 80, 30), "타자카메라"))
            {
                bThrowCamera = !bThrowCamera;
                SetActiveCamera();
            }
        }
        
        y += 40;
        if (GUI.Button(new Rect(x, y, 80, 30), "포인터중심"))
        {
            ResetPointer();
        }
        
        y += 40;
        if (GUI.Button(new Rect(x, y, 80, 30), "AI BALL"))
        {            
            ZeroPosition();
            AIPointer();
        }
        
        // Runs the AI aim, stores the result in the current record, then moves on to the next
        // record.
        y += 140;
        if (GUI.Button(new Rect(x - 100, y, 180, 30), "AI볼 수정+다음(TEST)"))
        {            
            ZeroPosition();
            AIPointer();
            UpdateSplineData();
            UpdateInspectorData();
            RefreshInspectorData();
            ResetRotation();

            curBallData = ballDataMgr.GetNextBallData();

            RefreshSplineData(splineMax, curBallData.SPMax, Color.yellow);
            RefreshSplineData(splineMin, curBallData.SPMin, Color.blue);
            RefreshInspectorData();
        }

        // In the editor, keys 1 and 2 set Time.timeScale to 0.1 or back to 1.
        if(Application.isEditor)
        {
            if (Input.GetKeyUp(KeyCode.Alpha1))
            {
                Time.timeScale = 0.1f;
            }
            if (Input.GetKeyUp(KeyCode.Alpha2))
            {
                Time.timeScale = 1f;
            }
        }
    }

    /// <summary>
    /// Holding the left mouse button keeps re-picking the throw target; the ball moves along its
    /// flight until throwTime reaches secPrtMeter, after which its type is set to None once.
    /// </summary>
    void FixedUpdate()
    {
        if (Input.GetMouseButton(0))
        {
            PickThrowPosition();
        }

        throwTime += (Time.deltaTime);        
        if (throwTime < secPrtMeter)
        {
            ballMgr.UpdateBallLocation(throwTime, secPrtMeter);
        }
        else
        {
            if (ballMgr.ballType != BallType.None)
            {
                ballMgr.SetBallType(BallType.None);
            }
        }       
    }

    /// <summary>
    /// Builds the pitcher model shown by the viewer from numeric character and part IDs.
    /// </summary>
    public void SetModelViewer()
    {
        viewer.Initialize(10000001, 100001);

        viewer.resourceMgr.LoadParts_PartsID(30700001);
        viewer.resourceMgr.LoadParts_PartsID(30600001);
        viewer.SetDefault_Test_Parts(true, false);
        viewer.SetDefaultPosition(new Vector3(0f, 0.23f, 0f));

        viewer.player.parameter.SetParameterTRIGGER("tBallTool", false);
    }

    public void OnDrawGizmos()
    {

        // Forwards gizmo drawing only when ballMgr resolves to an object.
        if (ballMgr != null)
        {
            ballMgr.OnDrawGizmos();
        }
    }
}
