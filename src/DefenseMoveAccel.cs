/*
 * Moves from rest with constant acceleration until StartTime + AccelTime, reaching Speed there,
 * then moves linearly to the end position by EndTime. Both positions are flattened to y = 0.
 */
using UnityEngine;

public class DefenseMoveAccel : DefenseMove
{
    protected float m_Speed;

    protected float m_AccelEndTime;

    protected Vector3 m_AccelEndPos = Vector3.zero;

    public void Setup(float Speed, float StartTime, float EndTime, Vector3 startPos, Vector3 endPos, float AccelTime)
    {
        type = 2;
        m_Speed = Speed;
        m_StartTime = StartTime;
        m_EndTime = EndTime;
        m_StartPos = startPos;
        m_EndPos = endPos;
        m_StartPos.y = 0f;
        m_EndPos.y = 0f;
        // m_AccelEndTime is absolute time, so it is compared with StartTime here.
        m_AccelEndTime = StartTime + AccelTime;
        if (m_AccelEndTime <= StartTime)
        {
            m_AccelEndPos = m_StartPos;
        }
        else
        {
            // num is the acceleration and num3 the distance covered while accelerating, which
            // equals Speed * AccelTime / 2; Speed 6 with AccelTime 1 gives 3.
            var num = m_Speed / AccelTime;
            var num2 = AccelTime;
            var num3 = 0.5f * num * num2 * num2;
            m_AccelEndPos = Match.Utility.SetVectorDist(m_StartPos, m_EndPos, num3);
            // When the move is shorter than the acceleration, the end position is cut to the
            // distance reached at EndTime; a 0.5 duration with the numbers above gives 0.5 * 6 *
            // 0.25 = 0.75, and the move stays in the acceleration phase until it ends.
            if (AccelTime > EndTime - StartTime)
            {
                num2 = EndTime - StartTime;
                num3 = 0.5f * num * num2 * num2;
                m_EndPos = Match.Utility.SetVectorDist(m_StartPos, m_AccelEndPos, num3);
            }
        }

        m_End = false;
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
        else if (m_AccelEndTime > fTime && m_AccelEndTime > m_StartTime)
        {
            UpdateAcceleration(fTime);
        }
        else
        {
            UpdateMoveLinear_AfterAccel(fTime);
        }
    }

    private void UpdateMoveLinear_AfterAccel(float fTime)
    {
        if (SetPos == null) return;
        var vector = m_EndPos - m_AccelEndPos;
        var num = fTime - m_AccelEndTime;
        var num2 = m_EndTime - m_AccelEndTime;
        SetPos(m_AccelEndPos + vector * (num / num2));
    }

    private void UpdateAcceleration(float fTime)
    {
        if (SetPos == null) return;
        var num = m_AccelEndTime - m_StartTime;
        var num2 = m_Speed / num;
        var num3 = fTime - m_StartTime;
        var num4 = 0.5f * num2 * num3 * num3;
        SetPos(Match.Utility.SetVectorDist(m_StartPos, m_AccelEndPos, num4));
    }
}
