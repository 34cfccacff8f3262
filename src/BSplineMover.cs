/*
 * Flies a camera along a BSpline for fMoveTime seconds while keeping it turned toward a target
 * object. Playback starts in Start when bAnimOnActive is set, or later through SetActive. Each
 * Update advances the clock, places the camera at the spline point for the elapsed fraction and
 * aims it at the target, dropped to y 0 in ground mode.
 */
using UnityEngine;

public class BSplineMover : MonoBehaviour
{
    public GameObject m_CameraTarget = null;                //m_MoveSpline가 바라볼 대상.
    public BSpline m_MoveSpline = null;                     //카메라의 움직임.
    public Camera m_RenderCamera = null;                    //움직일 대상.
    public float fMoveTime = 0;                             //움직이는 시간.
    public bool bLoop = false;                              //반복 시킬것인가.
    public bool bAnimOnActive = true;
    protected float fAnimTime = 0;                          //현재 움직임 시간.
    protected bool bActive = false;                         //활성화 체크.
    protected bool bComplete = false;                       //작동 끝 체크.
    protected bool m_bGroundMode = false;
                                                            //지면에서만 카메라 작동하게 만들것인가.

    private void Start()
    {
        if (bAnimOnActive)
        {
            bActive = true;
            bComplete = false;
        }
    }

    public void SetActive()
    {
        bActive = true;
        fAnimTime = 0;
        bComplete = true;
    }

    public void SetGroundMode(bool bGround)
    {
        m_bGroundMode = bGround;
    }

    void Update()
    {
        if (bActive)
        {
            // Without a target there is nothing to aim at, so the move stops until SetActive is
            // called again.
            if(m_CameraTarget == null)
            {
                bComplete = true;
                bActive = false;
                return;
            }

            fAnimTime += Time.deltaTime;

            // The fraction stays below 1: with fMoveTime 2 and 0.5 s elapsed the camera sits at
            // fraction 0.25. With fMoveTime 0 this branch never runs, so no division by zero
            // happens.
            if (fMoveTime > fAnimTime)              //Animation 진행중.
            {
                float fPercent = fAnimTime / fMoveTime;
                m_RenderCamera.transform.position = m_MoveSpline.FindPosition(fPercent);
                
                //지면 모드면 y를 0으로 하여라.
                Vector3 pos = m_CameraTarget.transform.position;
                
                if(m_bGroundMode)
                {
                    pos.y = 0.0f;
                }
                
                m_RenderCamera.transform.LookAt(pos);
            }
            else                                    //Animation 진행이 다 끝났을경우.
            {
                if(bLoop)
                {
                    // Resetting the clock and returning leaves the camera unmoved for this frame,
                    // and the next frame starts near the spline start.
                    fAnimTime = 0;
                    return;
                }
                else
                {
                    // bActive stays true, so this branch runs every frame afterwards. The camera
                    // keeps turning toward a moving target while its position stays where the last
                    // in-progress frame left it.
                    bComplete = true;

                    //지면 모드면 y를 0으로 하여라.
                    Vector3 pos = m_CameraTarget.transform.position;
                    
                    if(m_bGroundMode)
                    {
                        pos.y = 0.0f;
                    }

                    m_RenderCamera.transform.LookAt(pos);
                    return;
                }
            }
        }
    }
}
