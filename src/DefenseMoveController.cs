/*
 * Runs at most one defender move at a time. Each SetMove variant builds a move wired to the shared
 * SetPos callback, and the curve move also gets LookAt and GetFront. It then starts a coroutine
 * that waits until the move's StartTime, then makes the move current and enables the component.
 * Update samples the current move against the defense clock, dispatching on its type tag because
 * Update isn't virtual. Reset clears the move, stops any waiting coroutines and disables the
 * component.
 */
using System.Collections;
using UnityEngine;

public class DefenseMoveController : MonoBehaviour
{
    public DefenseMove.SetPosDelegate SetPos;

    public LookAtDelegate LookAt;

    public GetFrontDelegate GetFront;

    private DefenseMove CurMove;

    private bool bHardReset;

    private void Init()
    {
    }

    public void Reset()
    {
        CurMove = null;
        // Pending MoveFunction coroutines started by SetMove are stopped here; bHardReset also
        // drops any move that would wake up afterwards.
        StopAllCoroutines();
        enabled = false;
        bHardReset = true;
    }

    public void SetMove(float StartTime, float EndTime, Vector3 startPos, Vector3 endPos)
    {
        // EndTime before StartTime is ignored; equal times are accepted, and the move ends at once
        // with its end position.
        if (EndTime < StartTime)
            return;
        bHardReset = false;
        var curTime = Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.CurTime;
        DefenseMove defenseMove = new DefenseMove();
        defenseMove.SetPos = SetPos;
        defenseMove.Setup(StartTime, EndTime, startPos, endPos);
        // The wait is StartTime minus the current defense time; when it is 0 or less the coroutine
        // has no yield, so the move becomes current during this call.
        StartCoroutine(MoveFunction(defenseMove, StartTime - curTime));
    }

    public void SetMove(float Speed, float StartTime, float EndTime, Vector3 startPos, Vector3 endPos, float AccelTime)
    {
        if (EndTime < StartTime)
            return;
        bHardReset = false;
        var curTime = Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.CurTime;
        var defenseMoveAccel = new DefenseMoveAccel();
        defenseMoveAccel.SetPos = SetPos;
        defenseMoveAccel.Setup(Speed, StartTime, EndTime, startPos, endPos, AccelTime);
        StartCoroutine(MoveFunction(defenseMoveAccel, StartTime - curTime));
    }

    public void SetMoveCurve(float StartTime, float EndTime, Vector3 startPos, Vector3 endPos)
    {
        if (EndTime < StartTime)
            return;
        bHardReset = false;
        var curTime = Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.CurTime;
        var defenseMoveCurve = new DefenseMoveCurve();
        defenseMoveCurve.SetPos = SetPos;
        defenseMoveCurve.LookAt = LookAt;
        defenseMoveCurve.GetFront = GetFront;
        defenseMoveCurve.Setup(StartTime, EndTime, startPos, endPos);
        StartCoroutine(MoveFunction(defenseMoveCurve, StartTime - curTime));
    }

    private IEnumerator MoveFunction(DefenseMove move, float delayTime)
    {
        if (delayTime > 0f)
        {
            // WaitForSeconds counts Unity's scaled time, while the move itself is sampled against
            // defenseAIMgr.CurTime.
            yield return new WaitForSeconds(delayTime);
        }

        if (!bHardReset)
        {
            CurMove = null;
            enabled = true;
            // Whichever waiting move starts last replaces the current one.
            CurMove = move;
        }

        move = null;
    }

    private void Update()
    {
        var curTime = Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.CurTime;
        if (CurMove != null)
        {
            enabled = true;
            switch (CurMove.type)
            {
                // A move whose type is not 1, 2 or 3 is never updated.
                case 1:
                    CurMove.Update(curTime);
                    break;
                case 2:
                    var defenseMoveAccel = (DefenseMoveAccel)CurMove;
                    defenseMoveAccel.Update(curTime);
                    break;
                case 3:
                    var defenseMoveCurve = (DefenseMoveCurve)CurMove;
                    defenseMoveCurve.Update(curTime);
                    break;
            }
        }
    }
}
