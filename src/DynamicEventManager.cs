/*
 * Holds runtime events keyed by their type, at most one per type, plus a homerun event that is
 * live only while its special-ball group exists in the loaded table. The manager owns a single
 * DynamicEventUIs instance, which it creates in Initialize and drops in Destroy. The UI_ methods
 * forward to that instance only between those two calls, and the instance reads events back
 * through GetEventData.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomerunEvent : DynamicEvent
{
    public int specialBallGroupID { get; private set; }

    public HomerunEvent( int specialBallGroupID ) : base( DynamicEvent.Type.Homerun )
    {
        this.specialBallGroupID = specialBallGroupID;
    }

    /// <summary>
    /// Only a group ID above zero counts as valid; zero and negative IDs do not.
    /// </summary>
    public bool isValid { get { return ( 0 < specialBallGroupID ); } }

    /// <summary>
    /// Returns true only when the table singleton exists and holds data for this group ID.
    /// </summary>
    public override bool IsActive()
    {
        // Tool 리스트 값에 맞는 특수구좌 ID 같이 존재하는지도 체크.
        if ( Singleton<HomerunSpecialBallTBL>.Inst != null && HomerunSpecialBallTBL.IsExistSpecialBallDataByGroupID( specialBallGroupID ) )
            return true;

        return false;
    }
}

/// <summary>
/// 동적 EventData 들 관리.
/// </summary>
public class DynamicEventManager : Singleton<DynamicEventManager>
{
    Dictionary<DynamicEvent.Type, DynamicEvent> m_eventList;
	DynamicEventUIs						m_UI;

	public DynamicEventManager()
    {
        m_eventList = new Dictionary<DynamicEvent.Type, DynamicEvent>();
    }

	/// <summary>
	/// Each call builds a new UI manager and empties the event dictionary, so events added earlier
	/// are dropped.
	/// </summary>
	public void Initialize()
	{
		m_UI = new DynamicEventUIs();
		m_UI.Initialize( this );

        if ( m_eventList != null )
            m_eventList.Clear();
	}


	public void Destroy()
	{
		if ( m_UI != null )
			m_UI.Destroy();
		m_UI = null;

        if ( m_eventList != null )
            m_eventList.Clear();
	}


	public void Update()
	{
		if ( m_UI != null )
			m_UI.Update();
	}




    /// <summary>
    /// DynamicEvent 참조의 경우 클래스 not null 체크해주어야 한다.
    /// </summary>
    public void AddEvent(DynamicEvent.Type eType, DynamicEvent data)
    {
        if (m_eventList != null)
            m_eventList.Add(eType, data);
    }

    public void RemoveEventData(DynamicEvent.Type eType)
    {
        if (m_eventList.ContainsKey(eType))
            m_eventList.Remove(eType);
    }
    public void ClearEventData()
    {
        if ( m_eventList != null )
            m_eventList.Clear();
    }

    /// <summary>
    /// Returns null when no event of this type is stored.
    /// </summary>
    public DynamicEvent GetEventData( DynamicEvent.Type eType )
    {
        if ( !m_eventList.ContainsKey( eType ) )
            return null;

        return m_eventList[ eType ];
    }
    /// <summary>
    /// Returns null both when the type is missing and when the stored event is not a T, because of
    /// the as cast.
    /// </summary>
    public T GetEventData<T>( DynamicEvent.Type eType ) where T : DynamicEvent
    {
        if ( m_eventList.ContainsKey( eType ) )
            return m_eventList[ eType ] as T;

        return default(T);
    }



    /// <summary>
    /// UI 갱신.
    /// eType : DynamicEvent Type
    /// </summary>
    public void UI_Refresh( DynamicEvent.Type eType )
	{
		if (m_UI != null)
			m_UI.UI_Refresh(eType);
	}

	public void UI_AddEventData( DynamicEventUI data )
	{
		if (m_UI != null)
			m_UI.UI_AddEventData(data);
	}

	public void UI_RemoveEventData( DynamicEventUI data )
	{
		if ( m_UI != null )
			m_UI.UI_RemoveEventData( data );
	}
}
