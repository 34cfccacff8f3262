/*
 * Holds broadcast strings in two bounded first-in-first-out lists: one for notifications and one
 * for ordinary broadcasts. It hands them out no more than once per five seconds of accumulated
 * RealTime.deltaTime. GetBroadCast takes from the notification list before the broadcast list and
 * starts a cooldown. Update must be called each frame to advance that cooldown and reopen the
 * gate. A GetBroadCast call made while both lists are empty still starts the cooldown and returns
 * null.
 */
using UnityEngine;
using System.Collections.Generic;

public class BroadCastManager : Singleton<BroadCastManager>
{
    private List<string> m_NotiList = new List<string>(10);
    private List<string> m_BroadCastList = new List<string>(20);

    private bool m_bBroadCastTimer = false;
    private float m_fBroadCastTime = 0;

    public void Clear()
    {
        if (m_NotiList != null)
        {
            m_NotiList.Clear();
        }
        if (m_BroadCastList != null)
        {
            m_BroadCastList.Clear();
        }
    }

    public void Update()
    {
        if (m_bBroadCastTimer)
        {
            // The elapsed time resets to zero rather than carrying the overshoot forward, so each
            // cooldown lasts at least five seconds.
            m_fBroadCastTime += RealTime.deltaTime;
            if (m_fBroadCastTime >= 5.0f)
            {
                m_fBroadCastTime = 0f;
                m_bBroadCastTimer = false;
            }
        }
    }

    public void AddBroadCast(string szBroadCast, bool bNotification = false)
    {
        if (bNotification)
        {
            // The remove-then-add keeps Count at or below the initial capacity of 10, so the
            // capacity never grows. The eleventh notification drops the oldest one.
            if (m_NotiList.Count >= m_NotiList.Capacity)
            {
                m_NotiList.RemoveAt(0);
            }
            m_NotiList.Add(szBroadCast);
        }
        else
        {
            if (m_BroadCastList.Count >= m_BroadCastList.Capacity)
            {
                m_BroadCastList.RemoveAt(0);
            }
            m_BroadCastList.Add(szBroadCast);
        }
    }

    public string GetBroadCast()
    {
        string szBroadCastText = null;

        if (m_bBroadCastTimer == false)
        {
            if (m_NotiList.Count > 0)
            {
                szBroadCastText = m_NotiList[0];
                m_NotiList.RemoveAt(0);
            }
            else if (m_BroadCastList.Count > 0)
            {
                szBroadCastText = m_BroadCastList[0];
                m_BroadCastList.RemoveAt(0);
            }

            // The cooldown starts even when nothing was dequeued, so callers polling an empty
            // queue still wait five seconds.
            m_bBroadCastTimer = true;
        }

        return szBroadCastText;
    }
}
