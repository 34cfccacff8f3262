/*
 * Keeps the list of event panels and feeds each one the event of its type, fetched from the
 * manager set in Initialize. A panel is registered, given its event data and built in
 * UI_AddEventData. Update then refreshes active panels whose event reports itself inactive. After
 * Destroy the list is null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// DynamicEventUI 들 관리.
/// </summary>
public class DynamicEventUIs
{
	public DynamicEventManager m_Mgr { get; set; }
    List<DynamicEventUI> m_eventUIList;

	public DynamicEventUIs()
    {
        m_eventUIList = new List<DynamicEventUI>();
    }

	public void Initialize( DynamicEventManager manager )
	{
		m_Mgr = manager;

        if ( m_eventUIList != null )
            m_eventUIList.Clear();

        m_eventUIList = new List<DynamicEventUI>();
	}

	public void Destroy()
	{
        if ( m_eventUIList != null )
            m_eventUIList.Clear();

        m_eventUIList = null;
	}


	public void Update()
	{
		// Only panels whose GameObject is active are checked, and a panel is refreshed only when
		// its event's IsActive returns false.
		for ( int i = 0 ; i < m_eventUIList.Count ; i++ )
		{
			if ( m_eventUIList[ i ].gameObject.activeSelf )
			{
                DynamicEvent data = m_Mgr.GetEventData( m_eventUIList[ i ].eventType );
                if ( !data.IsActive() )
					m_eventUIList[ i ].Refresh();
			}
		}
	}




	/// <summary>
	/// 타입별로 추가해줍니다.
	/// </summary>
	public void UI_AddEventData( DynamicEventUI data )
	{
		// The panel is set up right away with whatever event is stored for its type, which is null
		// if none has been added yet.
		m_eventUIList.Add( data );

        DynamicEvent eData = m_Mgr.GetEventData( data.eventType );
        data.SetInfo( data.eventType, eData );
		data.SetUI();
	}

	public void UI_RemoveEventData( DynamicEventUI data )
	{
		if ( m_eventUIList.Contains(data) )
		{
			m_eventUIList.Remove(data);
		}
	}



	public void UI_RefreshAll()
	{
		for ( int i = 0 ; i < m_eventUIList.Count ; i++ )
		{
			m_eventUIList[ i ].Refresh();
		}
	}

	/// <summary>
	/// eType에 해당하는 UI 갱신
	/// </summary>
	public void UI_Refresh( DynamicEvent.Type eType )
	{
		// Each matching panel gets the latest event data again before Refresh, so it picks up an
		// event that was replaced in the manager.
		for ( int i = 0 ; i < m_eventUIList.Count ; i++ )
		{
			if ( eType == m_eventUIList[ i ].eventType )
			{
                m_eventUIList[ i ].SetInfo( eType, m_Mgr.GetEventData<DynamicEvent>( eType ) );
				m_eventUIList[ i ].Refresh();
			}
		}
	}
}
