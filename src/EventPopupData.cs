/*
 * Holds one event popup entry read from a packet, and the list that collects these entries.
 * BuildEventPopup reads one entry per call, numbers it in arrival order and stamps it with the
 * list's isupcomming value. OnClickLink on an entry acts according to its event type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EventPopupData
{
    public int isupcomming = 0;
    public int index;       // 0 부터 시작함! 
    public int eventType;
    public int expireSecond;
    public string title;
    public string desc;
    public int mainLink;
    public int subLink;
    public string url;

    public ExpireTimer expireTimer = new ExpireTimer();

    public void OnClickLink()
    {
        // Types other than the three handled cases do nothing.
        EventElementType eEvent = (EventElementType)eventType;

        switch (eEvent)
        {
            case EventElementType.eEvent_Cafe:
                Application.OpenURL(url);
                break;
            case EventElementType.eEvent_WebView:
                Singleton<ServiceModule>.Inst.ShowEvent();
                break;
            case EventElementType.eEvent_Game:
                // A mainLink of 0 or less skips the move.
                if (0 < mainLink)
                {
                    AppMove.Action(mainLink, subLink);
                }
                break;
        }
    }
}

public class EventPopupList
{
    public int isupcomming = 0;
    public List<EventPopupData> events { get; private set; }

    private int index;

    public void Cleanup()
    {
        // Resetting index restarts numbering at 0 for the next batch.
        events = new List<EventPopupData>();
        index = 0;
    }

    public void BuildEventPopup(PacketRead reader)
    {
        // events stays null until Cleanup or the first BuildEventPopup; EventPopupUI.Apply treats
        // null as no data.
        if (null == events)
        {
            events = new List<EventPopupData>();
        }

        // Fields are read in this fixed order, which must match the packet layout; the link IDs
        // are unsigned 16-bit values widened to int.
        EventPopupData data = new EventPopupData()
        {
            eventType = reader.ReadByte(),
            expireSecond = reader.ReadInt32(),
            title = reader.ReadString(),
            desc = reader.ReadString(),
            mainLink = reader.ReadUInt16(),
            subLink = reader.ReadUInt16(),
            url = reader.ReadStringA(),
        };

        data.index = index++;
        // isupcomming must be set on the list before reading, because each entry copies it when it
        // is built.
        data.isupcomming = isupcomming;
        events.Add(data);
    }
}
