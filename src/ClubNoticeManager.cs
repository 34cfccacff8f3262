/*
 * Queues club notice titles in a list capped at 10 entries, dropping the oldest when full. Get
 * hands out one title and then blocks further titles until Update has accumulated five seconds of
 * RealTime.deltaTime. While the gate is closed, or the list is empty, Get returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubNoticeManager : Singleton<ClubNoticeManager>
{
    private List<string> m_NotiList = new List<string>(10);

    private bool m_bTimer = false;
    private float m_fTime = 0;

    public void Clear()
    {
        if (m_NotiList != null)
        {
            m_NotiList.Clear();
        }
    }

    public void Update()
    {
        if (m_bTimer)
        {
            m_fTime += RealTime.deltaTime;
            if (m_fTime >= 5.0f)
            {
                m_fTime = 0f;
                m_bTimer = false;
            }
        }
    }

    public void Add(string szTitle)
    {
        if (m_NotiList.Count >= m_NotiList.Capacity)
        {
            m_NotiList.RemoveAt(0);
        }
        m_NotiList.Add(szTitle);
    }

    public string Get()
    {
        string szTitle = null;

        if (m_bTimer == false)
        {
            if (m_NotiList.Count > 0)
            {
                szTitle = m_NotiList[0];
                m_NotiList.RemoveAt(0);
            }

            // The gate closes even when the list was empty.
            m_bTimer = true;
        }

        return szTitle;
    }
}
