/*
 * Keeps notice values and on/off flags in one dictionary keyed by NoticeData.MakeKey, along with a
 * list of mark components to show or hide from that state. InitNoticeMarkManager creates both
 * collections and must run first; before it and after Destroy, registration and setters do nothing
 * and getters return 0 or false. The value setters replace a stored entry, whereas OnMarkState
 * updates only its flag. CheckNoticeMark pushes the stored flags onto the registered marks'
 * GameObjects.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class NoticeMarkManager : Singleton<NoticeMarkManager>
{
    private List<INoticeMark> markList { get; set; }
    private Dictionary<int, NoticeData> dataList { get; set; }

    public void InitNoticeMarkManager()
    {
        if (null == markList)
            markList = new List<INoticeMark>();
        if (null == dataList)
            dataList = new Dictionary<int, NoticeData>();
    }

    public void Destroy()
    {
        if (null != dataList)
            dataList.Clear();
        dataList = null;

        if (null != markList)
            markList.Clear();
        markList = null;
    }

    public void AddNoticeMarkUI(INoticeMark markUI)
    {
        if (null == markList)
            return;
        // The Contains check guards against double entries, since NoticeMarkUI.Refresh registers
        // the mark again each time it runs.
        if (markList.Contains(markUI) == false)
            markList.Add(markUI);
    }

    public void DeleteNoticeMarkUI(INoticeMark markUI)
    {
        if (null == markList)
            return;
        if (markList.Contains(markUI))
            markList.Remove(markUI);
    }

    public void CheckNoticeMark()
    {
        if (null == markList)
            return;
        for (int i = 0; i < markList.Count; i++)
        {
            int key = 0;
            GameObject obj = null;
            // The interface gives only markType, so each kind is cast to its concrete class to
            // read its Notice and GameObject.
            if (markList[i].markType == NoticeMarkType.Main)
            {
                key = NoticeData.MakeKey((markList[i] as NoticeMarkUI).Notice);
                obj = (markList[i] as NoticeMarkUI).gameObject;
            }
            else if (markList[i].markType == NoticeMarkType.Club)
            {
                key = NoticeData.MakeKey((markList[i] as ClubNoticeMarkUI).Notice);
                obj = (markList[i] as ClubNoticeMarkUI).gameObject;
            }

            // Marks with no stored entry keep their current visibility.
            if (dataList.ContainsKey(key))
                UIUtil.SetActive(obj, dataList[key].isActive);
        }
    }

    private void SetNoticeData(NoticeData data)
    {
        if (null == dataList)
            return;
        // Replaces the whole stored object, unlike OnMarkState, which changes only isActive on an
        // entry already present.
        if (dataList.ContainsKey(data.Key))
            dataList[data.Key] = data;
        else
            dataList.Add(data.Key, data);
    }

    public void SetNotiData(NoticeType eType, int value)
    {
        SetNoticeData(new NoticeData(eType, value));
    }

    public void SetNotiData(ClubNoticeType eType, int value)
    {
        SetNoticeData(new NoticeData(eType, value));
    }

    private int GetNoticeData(int key)
    {
        if (null == dataList || dataList.Count <= 0)
            return 0;
        // A missing key and a stored value of 0 both give 0.
        if (dataList.ContainsKey(key))
            return dataList[key].noticeVal;
        return 0;
    }

    public int GetNotiData(NoticeType eType)
    {
        return GetNoticeData(NoticeData.MakeKey(eType));
    }

    public int GetNotiData(ClubNoticeType eType)
    {
        return GetNoticeData(NoticeData.MakeKey(eType));
    }

    private bool GetActiveNoticeState(int key)
    {
        return null != dataList && dataList.ContainsKey(key) && dataList[key].isActive;
    }

    public bool GetActiveNoticeState(NoticeType eType)
    {
        return GetActiveNoticeState(NoticeData.MakeKey(eType));
    }

    public bool GetActiveNoticeState(ClubNoticeType eType)
    {
        return GetActiveNoticeState(NoticeData.MakeKey(eType));
    }

    private void OnMarkState(NoticeData data)
    {
        if (null == dataList || null == data)
            return;
        // An existing entry keeps its noticeVal and takes only the new isActive; a missing one is
        // stored as the new NoticeData.
        if (dataList.ContainsKey(data.Key))
            dataList[data.Key].isActive = data.isActive;
        else
            dataList.Add(data.Key, data);
    }

    public void OnMarkState(NoticeType eType, bool bActive)
    {
        OnMarkState(new NoticeData(eType, bActive));
    }

    public void OnMarkState(ClubNoticeType eType, bool bActive)
    {
        OnMarkState(new NoticeData(eType, bActive));
    }
}
