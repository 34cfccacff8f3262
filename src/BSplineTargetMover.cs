/*
 * Moves two BSpline objects along their own curves at the same elapsed fraction and turns the
 * camera spline's object toward the target spline's object, so camera and focus travel together
 * over fMoveTime seconds.
 */
using UnityEngine;

public class BSplineTargetMover : MonoBehaviour
{
    public BSpline camTarget = null;                        //카메라 보는 타겟의 움직임.
    public BSpline moveCamera = null;                       //카메라 움직임. 
    public float fMoveTime = 0;                             //움직이는 시간.
    public bool bLoop = false;                              //반복 시킬것인가.
    protected float fAnimTime = 0;                          //현재 움직임 시간.
    protected bool bActive = false;                         //활성화 체크.
    public bool bAnimOnActive = true;

    private void Start()
    {
        if (bAnimOnActive)
        {
            bActive = true;
        }
    }

    public void SetActive()
    {
        bActive = true;
    }

    void Update()
    {
        if (bActive)
        {
            fAnimTime += Time.deltaTime;

            if (fMoveTime > fAnimTime)              //Animation 진행중.
            {
                float fPercent = fAnimTime / fMoveTime;
                // The target is placed before LookAt so the camera aims at this frame's target
                // position. With fMoveTime 0 nothing moves, and after a non-looping run both
                // objects stay at their last sampled points.
                camTarget.transform.position = camTarget.FindPosition(fPercent);
                moveCamera.transform.position = moveCamera.FindPosition(fPercent);
                moveCamera.transform.LookAt(camTarget.transform);
            }
            else                                    //Animation 진행이 다 끝났을경우.
            {
                if(bLoop)
                {
                    fAnimTime = 0;
                    return;
                }
            }
        }
    }
}
