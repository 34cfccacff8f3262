/*
 * Shows a roulette event banner: SetInfo stores the data, SetUI shows or hides the object by the
 * event's active state and sets the banner text, and Start and OnDestroy register and unregister
 * this UI with DynamicEventManager.
 */
using System;
using UnityEngine;

public class EventUIRoulette : DynamicEventUI
{
	public RouletteEvent m_data;

	public override void Init()
	{
	}

	public override void SetInfo(DynamicEvent.Type eType, DynamicEvent data)
	{
		if (data == null)
		{
			base.gameObject.SetActive(false);
			return;
		}
		eventType = eType;
		// A non-roulette event leaves m_data null, so SetUI hides the object.
		m_data = data as RouletteEvent;
	}

	public override void Refresh()
	{
		SetUI();
	}

	public override void SetUI()
	{
		if (m_data == null || !m_data.IsActive())
		{
			base.gameObject.SetActive(false);
			return;
		}
		base.gameObject.SetActive(true);
		SetRouletteUI();
	}

	private void Start()
	{
		Singleton<DynamicEventManager>.Inst.UI_AddEventData(this);
	}

	private void OnDestroy()
	{
		Singleton<DynamicEventManager>.Inst.UI_RemoveEventData(this);
		if (m_data != null)
		{
			m_data = null;
		}
	}

	private void SetRouletteUI()
	{
		// Event roulette wins when both flags are set; with neither, the ID stays 0.
		uint stringID = 0u;
		if (m_data.isEventRoulette)
		{
			stringID = 900301u;
		}
		else if (m_data.isFreeRoulette)
		{
			stringID = 942013u;
		}
		UIUtil.SetLabel(base.gameObject, "Label_RouletteEvent", stringID);
	}
}
