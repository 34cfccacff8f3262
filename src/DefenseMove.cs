/*
 * Moves a point linearly between two positions over an absolute time span, sending each position
 * through the SetPos callback when DefenseMoveController calls Update with the defense clock.
 */
using UnityEngine;

public class DefenseMove
{
    public delegate void SetPosDelegate(Vector3 vPos);

    /// <summary>
    /// Because Update isn't virtual, DefenseMoveController switches on this tag: 1 for this linear
    /// move, 2 as set by DefenseMoveAccel.
    /// </summary>
    public int type = 1;

    protected Vector3 m_StartPos = Vector3.zero;

    protected Vector3 m_EndPos = Vector3.zero;

    protected float m_StartTime;

    protected float m_EndTime;

    protected bool m_End;

    public SetPosDelegate SetPos;

    public void Setup(float StartTime, float EndTime, Vector3 startPos, Vector3 endPos)
    {
        m_StartTime = StartTime;
        m_EndTime = EndTime;
        m_StartPos = startPos;
        m_EndPos = endPos;
        m_End = false;
    }

    public void End()
    {
        if (SetPos == null) return;
        // m_End makes sure the end position is sent only once; Setup clears it.
        if (m_End) return;
        SetPos(m_EndPos);
        m_End = true;
    }

    public void Update(float fTime)
    {
        if (SetPos == null) return;
        if (m_EndTime <= fTime)
        {
            End();
            return;
        }

        if (m_EndTime <= m_StartTime)
        {
            End();
        }
        else if (fTime <= m_StartTime)
        {
            SetPos(m_StartPos);
        }
        else
        {
            UpdateMoveLinear(fTime);
        }
    }

    private void UpdateMoveLinear(float fTime)
    {
        if (SetPos == null) return;
        var vector = m_EndPos - m_StartPos;
        var num = fTime - m_StartTime;
        var num2 = m_EndTime - m_StartTime;
        // Example: start (0,0,0), end (10,0,0), times 1 to 3; at fTime 2 the point is (5,0,0).
        var value = m_StartPos + vector * (num / num2);
        SetPos(value);
    }
}
