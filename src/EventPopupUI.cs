/*
 * Event popup window that lists EventPopupList entries and shows the selected entry's title,
 * description, remaining time and link button. Open activates the window and calls Apply, which
 * rebuilds the pooled rows, checks the first row and selects it. A row click calls
 * OnClickEventPopup, which refreshes the detail panel and the entry that OnClickLink uses. The two
 * toggle buttons send a new popup info request with the current language.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class EventPopupUI : UIBase {
	
	/// <summary>
	/// The entry shown in the detail panel, which OnClickLink acts on. It stays unset until Apply
	/// selects a first entry or a row is clicked.
	/// </summary>
	EventPopupData mSelectEventData;
	GameObjectPool	mPool = null;

	public GameObject eventPopup_Item;
	public UIGrid eventGrid;
	public UIScrollView eventSV;
	public UILabel label_Title;
	public UILabel label_RemainTime;
	public UILabel label_Desc;
	public UILabel label_Toggle_1;
	public UILabel label_Toggle_2;
	public UIButton btn_Link;
	public UIToggle[] toggle_btn;
	public GameObject goCenter;
	public UILabel label_None;
	ExpireTimer	mTimer = new ExpireTimer();

	public override void Init ()
	{
		base.Init ();		
		if (null == mPool) {
			// Created once, on the first Init, and reused by later Apply calls.
			mPool = GameObjectPool.MakeComponent(this.gameObject, eventPopup_Item, 10, 4);			
		}
		UIUtil.SetLabel(label_Toggle_1, 900921);
		UIUtil.SetLabel(label_Toggle_2, 900922);
	}

	public override void Clear ()
	{
		base.Clear ();
	}

	public override bool Shuts ()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnClose();
		return true;
	} 

	public void OnClose()
	{
		UIUtil.SetActive(this.gameObject, false);
	}

	void ClearEventPopup()
	{
		// Returns the rows under the grid to the pool, so Apply starts from an empty list.
		mPool.Remove(eventGrid.gameObject);
	}

	void OnDataNone()
	{
		UIUtil.SetActive(goCenter, false);
		UIUtil.SetActive(label_None, true);
		UIUtil.SetLabel(label_None, 900920);
	}



	public void Apply(EventPopupList e)
	{	
		ClearEventPopup ();
		// A null list shows the no-data label and hides the detail panel.
		if (e.events == null) {
			OnDataNone();
			return;
		}
		UIUtil.SetActive(goCenter, true);
		UIUtil.SetActive(label_None, false);
		
		int pos = 0;
		for (int idx=0; idx<e.events.Count; ++idx) {		
			GameObject instance = mPool.AddChild (eventGrid.gameObject);
			if (instance != null) {
				EventPopupItemUI cmp = instance.GetComponent<EventPopupItemUI> ();
				// pos is 0, so only the first row starts checked.
				cmp.Adjust (e.events[idx], (idx == pos ? true : false));
				cmp.clickEvent = OnClickEventPopup;
				
				if(idx == 0) {
					// Selecting the first entry fills the detail panel without a click.
					OnClickEventPopup(e.events[idx]);
				}
			}
		}
		eventSV.ResetPosition();
		eventGrid.Reposition ();
	}

	public void OnClickEventPopup(EventPopupData data)
	{
		mSelectEventData = data;
		UIUtil.SetLabel(label_Title, mSelectEventData.title);			
		UIUtil.SetLabel (label_Desc, mSelectEventData.desc);
		mTimer.Active (mSelectEventData.expireSecond);

		string strRemainTime = string.Empty;
		// The first matching branch wins. A timer with totalHours 30 shows days and hours, one
		// with totalMinutes 90 shows hours, and one with totalSeconds 120 shows minutes. At 60
		// seconds or less, a fixed string is shown without the prefix.
		if (mTimer.totalHours > 24) {
			strRemainTime = string.Format(Utility.GetString(912006), (int)mTimer.totalDays, mTimer.hours);
			UIUtil.SetLabel(label_RemainTime, string.Format("{0} {1}", Utility.GetString(931008), strRemainTime));
		} else
		if (mTimer.totalMinutes > 60) {
			strRemainTime = string.Format(Utility.GetString(912007), mTimer.hours);
			UIUtil.SetLabel(label_RemainTime, string.Format("{0} {1}", Utility.GetString(931008), strRemainTime));
		} else
		if (mTimer.totalSeconds > 60) {
			strRemainTime = string.Format(Utility.GetString(929008), (int)mTimer.totalMinutes);
			UIUtil.SetLabel(label_RemainTime, string.Format("{0} {1}", Utility.GetString(931008), strRemainTime));
		} else {
			strRemainTime = Utility.GetString(900938);
			UIUtil.SetLabel(label_RemainTime, strRemainTime);
		}

		// Entries with isupcomming above 0 get a disabled link button; all others get it enabled.
		if(data.isupcomming > 0) {
			UIUtil.SetButtonEnable(btn_Link.gameObject, false);
		}
		else {
			UIUtil.SetButtonEnable(btn_Link.gameObject, true);
		}
	}
	
	public void OnClickLink()
	{							
		// 클릭시 이동.
		AppSound.PlayUISound(UIEffectSound.Ok);
		mSelectEventData.OnClickLink ();
	}
	
	public void OnClickToggle1 ()
	{
		AppSound.PlayUISound (UIEffectSound.Ok);	
		// The second argument, 0 here and 1 in OnClickToggle2, is the only difference between the
		// two requests.
		Net.GProtocol.OnSend_R_EVENT_POPUP_INFO ((byte)GameSetting.Language, 0);		
	}
	
	public void OnClickToggle2 ()
	{
		AppSound.PlayUISound (UIEffectSound.Ok);
		Net.GProtocol.OnSend_R_EVENT_POPUP_INFO ((byte)GameSetting.Language, 1);
	}

	public static EventPopupUI Open(EventPopupList e)
	{
		var nui = MainUI.ActiveUI<EventPopupUI>(
			UI.EventPopupUI, new UIResc("MainMenu/EventPopupUI"), _active:true
		);
		// Apply runs only when MainUI returns an instance.
		if (nui != null) nui.Apply (e);
		return nui;
	}
}
