/*
 * Shows a club community popup with a notice tab and a paged news feed tab, driven by one shared
 * SetInfo. Open activates the popup through MainUI and calls Apply. Apply sets the frame and
 * labels, picks the starting tab and registers Refresh for notice and news-feed refresh events.
 * ActiveTab switches the toggle and panels and hands SetInfo to NoticeUI or NewsFeedUI for
 * drawing. The news-feed tab and page buttons only set curTab and ask ClubInterface for a page, so
 * the redraw comes from a later Refresh. OnClose removes the refresh keys and hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubCommunityBoxUI : UIBase
{
	#region static functions

	/// <summary>
	/// Returns the popup's SetInfo only while the popup exists and is active, otherwise null, so
	/// callers can tell whether that data is on screen.
	/// </summary>
	public static SetInfo GetSetInfo ()
	{
		ClubCommunityBoxUI uiBox = MainUI.GetUI<ClubCommunityBoxUI> (UI.ClubCommunityBoxUI);
		if (null != uiBox && uiBox.isActive)
			return uiBox.setInfo;
		return null;
	}

	/// <summary>
	/// 1회에 한개만 열수 있다. 팝업된 UI가 실행되고 나머지는 OnPause하도록 한다.
	/// </summary>
	public static ClubCommunityBoxUI Open (SetInfo setInfo)
	{
		ClubCommunityBoxUI uiBox	= MainUI.ActiveUI<ClubCommunityBoxUI> (UI.ClubCommunityBoxUI, new UIResc ("Club/BoxUI/ClubCommunityBoxUI"), true, false);
		// Apply ignores a null setInfo, so in that case the popup keeps whatever it showed before.
		if (null != uiBox)
			uiBox.Apply (setInfo);
		
		return uiBox;
	}

	public static void Close ()
	{
		ClubCommunityBoxUI uiBox	= MainUI.GetUI<ClubCommunityBoxUI> (UI.ClubCommunityBoxUI);
		if (null != uiBox)
		{
			uiBox.OnClose ();
		}
	}
	#endregion
	#region member variables

	[SerializeField]	ClubBoxBaseFrameUI	uiBox			= null;
	[SerializeField]	Unit.StringUIs		unit_Strings	= null;
	[SerializeField]	TabUI				uiTab			= null;
	[SerializeField]	NoticeUI			uiNotice		= null;
	[SerializeField]	NewsFeedUI			uiNewsFeed		= null;

	#endregion
	#region property

	SetInfo					setInfo		{ get; set; }
	TabType					curTab		{ get; set; }
	#endregion
	#region functions

	/// <summary>
	/// Shuts goes through OnClose, so the refresh keys are removed as well before it returns true.
	/// </summary>
	public override bool Shuts ()
	{
		OnClose ();
		return true;
	}

	public void Apply (SetInfo setInfo)
	{
		if (setInfo == null)
			return;

		this.setInfo = setInfo;

		ApplyBox ();
		ApplyString ();
		// The news feed is not drawn here: OnNewsFeedTab only requests the stored page through
		// ClubInterface, and the Refresh registered below redraws using curTab.
		if (setInfo.openTab == TabType.NewsFeed)
			OnNewsFeedTab ();
		else
			ActiveTab (setInfo.openTab);
		// Both keys call Refresh, which redraws whatever tab curTab names; OnClose removes these
		// keys again.
		RefreshUI.Register ("Club_CommunityBox_Notice",		RefreshType.Club_Notice,	Refresh, false);
		RefreshUI.Register ("Club_CommunityBox_NewsFeed",	RefreshType.Club_NewsFeed,	Refresh, false);
	}

	public void Refresh ()
	{
		// Redraws the tab last chosen by ActiveTab, OnNewsFeedTab or the page buttons, using the
		// current setInfo.
		ActiveTab (curTab);
	}
	
	void ApplyString ()
	{
		// The first argument is the slot in unit_Strings and the second is the string id, so slot
		// order must match the labels held by unit_Strings.
		Unit.StringUIs.SetLabel (unit_Strings, 0, 970123);	// "커뮤니티"
		Unit.StringUIs.SetLabel (unit_Strings, 1, 970255);	// "실시간 톡"
		Unit.StringUIs.SetLabel (unit_Strings, 2, 970126);	// "공지사항"
		Unit.StringUIs.SetLabel (unit_Strings, 3, 970127);	// "소식"
		Unit.StringUIs.SetLabel (unit_Strings, 4, 970130);	// "아무런 공지사항이 없습니다."
		Unit.StringUIs.SetLabel (unit_Strings, 5, 970124);	// "공지사항 작성하기"
		Unit.StringUIs.SetLabel (unit_Strings, 6, 970132);	// "아직 작성된 소식이 없습니다."
	}
	
	void ApplyBox ()
	{
		if (uiBox == null)
			return;

		uiBox.SetTitle (970122);		// "커뮤니티"
		uiBox.ChangeMode (ClubBoxBaseFrameUI.Mode.NotButton);
	}

	/// <summary>
	/// curTab is set first so a later Refresh returns to this tab. The toggle index is the enum's
	/// int value (Notice 0, NewsFeed 1). Only the panel that matches tabType stays active, and only
	/// that panel is redrawn.
	/// </summary>
	void ActiveTab (TabType tabType)
	{
		curTab = tabType;
		if (uiTab != null)
			uiTab.Active ((int)tabType);

		if (uiNotice != null)
		{
			uiNotice.SetActive (tabType == TabType.Notice);
			if (uiNotice.isActive)
			{
				uiNotice.Apply (setInfo);
				// Showing the notice tab resets the news-feed page to 0, so the next OnNewsFeedTab
				// requests the first page. This writes through SetInfo into
				// community.newsfeed.pageNo, so newsfeed must exist.
				setInfo.newFeedPageNo = 0;
			}
		}

		if (uiNewsFeed != null)
		{
			uiNewsFeed.SetActive (tabType == TabType.NewsFeed);
			if (uiNewsFeed.isActive)
				uiNewsFeed.Apply (setInfo);
		}
	}

	public void OnNoticeTab ()
	{
		ActiveTab (TabType.Notice);
	}

	public void OnNewsFeedTab ()
	{
		// Only records the tab and requests the stored page; the panel switches when the
		// registered Refresh runs ActiveTab(curTab).
		curTab = TabType.NewsFeed;
		ClubInterface.OnRecvNewsFeedInfo (setInfo.newFeedPageNo);
	}

	void OnNotice (int no)
	{
		string message = null;
		// Reads and clears the input for slot no, and the input is emptied even when the text is
		// then rejected. A missing or out-of-range input leaves message null, so nothing is sent.
		if (uiNotice != null && uiNotice.input_Notice != null && no < uiNotice.input_Notice.Length && uiNotice.input_Notice[no] != null)
		{
			message = uiNotice.input_Notice[no].value;
			uiNotice.input_Notice[no].value = string.Empty;
		}

		// 60자제한
		if (string.IsNullOrEmpty (message))
			return;
		// Newlines become spaces before the length check, so each line break counts as one
		// character. More than 60 characters shows message 970171 and sends nothing: 61 characters
		// is rejected, while 60 is sent.
		message = message.Replace (System.Environment.NewLine, " ");
		if (60 < message.Length || message.Length < 1)
		{
			MessageUI.Active (970171);
			return;
		}

		// Slot no is sent with the text: 0 is the main notice and 1 to 4 are the sub notices, the
		// same idx values that NoticeUI.ApplyNotice reads back.
		ClubInterface.OnWriteNotice (no, message);
	}
	// 0번 공지
	public void OnMainNotice ()
	{
		OnNotice (0);
	}

	public void OnNotice_1 ()
	{
		OnNotice (1);
	}

	public void OnNotice_2 ()
	{
		OnNotice (2);
	}

	public void OnNotice_3 ()
	{
		OnNotice (3);
	}

	public void OnNotice_4 ()
	{
		OnNotice (4);
	}

	public void OnPrevFeeds ()
	{
		curTab = TabType.NewsFeed;
		if (setInfo != null)
		{
			// On page 0 this gives -1, so the request is skipped, in line with the Prev button
			// being disabled there.
			int pageNo = setInfo.newFeedPageNo - 1;
			if (0 <= pageNo)
				ClubInterface.OnRecvNewsFeedInfo (pageNo);
		}
	}

	public void OnNextFeeds ()
	{
		curTab = TabType.NewsFeed;
		if (setInfo != null)
		{
			// 마지막이면 안됨
			if (setInfo.isLastPage)
				return;
			// Requests the next page only while isLastPage in setInfo is false.
			ClubInterface.OnRecvNewsFeedInfo (setInfo.newFeedPageNo + 1);
		}
	}

	public void OnOKSound () 
	{ 
		AppSound.PlayUISound (UIEffectSound.Ok);
	}

	public void OnSelectSound () 
	{ 
		AppSound.PlayUISound (UIEffectSound.MenuSelect);
	}

	public void OnClose ()
	{
		RefreshUI.Remove ("Club_CommunityBox_LiveTalk");
		RefreshUI.Remove ("Club_CommunityBox_Notice");
		RefreshUI.Remove ("Club_CommunityBox_NewsFeed");

		SetActive (false);
	}
	#endregion
	#region struct (class)

	/// <summary>
	/// Shared state for the popup: community data, the starting tab and the last-page flag. The
	/// same instance goes to NoticeUI and NewsFeedUI and is returned by GetSetInfo.
	/// </summary>
	public class SetInfo
	{
		#region member variable

		public Club.Community		community	= null;
		public Club.Users			online		= null;			// 현재 데이터는 렌더링 할 수 없는 상태, community에 openid가 빠져 있다.
		public TabType				openTab		= TabType.Notice;
		public bool					isLastPage	= false;

		#endregion
		#region property

		/// <summary>
		/// 소식페이지번호.
		/// </summary>
		public int	newFeedPageNo { get { return community.newsfeed.pageNo; } set { SetNewFeedPage (value); } }
		#endregion
		#region functions

		/// <summary>
		/// The page number is stored in community.newsfeed rather than here, so community and its
		/// newsfeed must both be set before newFeedPageNo is read or written.
		/// </summary>
		public void SetNewFeedPage (int pageNo)
		{
			community.newsfeed.pageNo = pageNo;
		}
		#endregion
	}

	/// <summary>
	/// The int values double as TabUI toggle indices, so their order must match the toggles array.
	/// </summary>
	public enum TabType
	{
		Notice	= 0,
		NewsFeed,
	}

	[System.Serializable]
	public class TabUI
	{
		public UIToggleEx[]	toggles		= null;

		public void Active (int idx)
		{
			// An empty array or an index past its end does nothing.
			if (toggles == null || toggles.Length <= 0 || toggles.Length <= idx)
				return;
			toggles[idx].Set (true);
		}
	}

	[System.Serializable]
	public class NoticeUI
	{
		public GameObject						gameObject	= null;
		public UILabel							label_Notice= null;
		public GameObject						object_None	= null;
		public GameObject						object_Main	= null;
		public ClubChatItemUI[]					item_Notices= null;
		public UIInput[]						input_Notice= null;

		public bool isActive { get { return gameObject != null && gameObject.activeSelf; } }

		public void Apply (SetInfo setInfo)
		{
			// Always resets to the empty state first, so stale sub notices vanish. With no notice
			// list the panel stays empty and the inputs keep their previous visibility.
			Initialize ();
			if (setInfo.community.notice == null)
				return;
			ApplyNotice (setInfo);
			ApplyAuth ();
		}

		public void SetActive (bool bActive)
		{
			if (gameObject != null)
				UIUtil.SetActive (gameObject, bActive);
		}

		void Initialize ()
		{
			// Empty state: the none object is shown, the main object hidden, the label set to
			// default string 970129 and every sub item hidden.
			SetNoneNotice (true);
			if (label_Notice != null)
				UIUtil.SetLabel (label_Notice, 970129);
			if (item_Notices != null)
			{
				for (int i = 0; i < item_Notices.Length; ++i)
					item_Notices[i].SetActive (false);
			}
		}

		void ApplyNotice (SetInfo setInfo)
		{
			for (int i = 0; i < setInfo.community.notice.Count; ++i)
			{
				Club.Board.Line board = setInfo.community.notice[i];
				if (board == null)
					continue;

				// idx 0 is the main notice shown in label_Notice, and empty text falls back to the
				// default string.
				if (board.idx == 0)
				{		// Main
					if (label_Notice != null)
					{
						if (string.IsNullOrEmpty (board.desc))
							UIUtil.SetLabel (label_Notice, 970129);		// "아무런 공지사항이 없습니다."
						else
							UIUtil.SetLabel (label_Notice, board.desc);
					}
				}
				else		// Sub
				{
					if (string.IsNullOrEmpty (board.desc))
						continue;
					// Any non-empty sub notice switches from the empty view to the main view. Sub
					// idx is 1-based, so idx 3 fills item_Notices[2]; an idx past the array is
					// skipped.
					SetNoneNotice (false);
					int subIdx	= board.idx - 1;
					if (item_Notices == null || item_Notices.Length <= 0 || item_Notices.Length <= subIdx)
						continue;
					item_Notices[subIdx].SetActive (true);
					item_Notices[subIdx].Apply (board);
				}
			}
		}

		void ApplyAuth ()
		{
			// Notice inputs are shown only when the local member's authLevel grants isNotice; this
			// relies on input_Notice being assigned.
			bool bActive	= Club.Utility.IsAuth (ClubAuthority.isNotice, Singleton<ClubManager>.Inst.myMemberInfo.authLevel);
			for (int i = 0; i < input_Notice.Length; ++i)
				UIUtil.SetActive (input_Notice[i], bActive);
		}
		
		void SetNoneNotice (bool bNone)
		{
			if (object_None != null)
				UIUtil.SetActive (object_None, bNone);
			if (object_Main != null)
				UIUtil.SetActive (object_Main, !bNone);
		}
	}

	[System.Serializable]
	public class NewsFeedUI
	{
		public GameObject						gameObject	= null;
		public GameObject						object_None	= null;
		public GameObject						object_Main	= null;
		public Unit.ScrollViewUI				unit_ScrollView = null;
		public UILabel							label_Page	= null;
		public UIButton							button_Prev	= null;
		public UIButton							button_Next	= null;

		Club.NewsFeeds							feeds		= null;
		public bool isActive { get { return gameObject != null && gameObject.activeSelf; } }
		#region functions

		public void Apply (SetInfo setInfo)
		{
			Initialize ();
			// Page info is applied before the empty check, so the page label and the Prev and Next
			// buttons still work on an empty page.
			ApplyPageInfo (setInfo);
			if (setInfo.community.newsfeed == null || setInfo.community.newsfeed.Count <= 0)
				return;
			SetNone (false);
			ApplyNewsFeed (setInfo);
		}

		public void SetActive (bool bActive)
		{
			if (gameObject != null)
				UIUtil.SetActive (gameObject, bActive);
		}

		void Initialize ()
		{
			SetNone (true);
		}

		void ApplyNewsFeed (SetInfo setInfo)
		{
			if (unit_ScrollView == null)
				return;
			// Items are rebuilt from scratch each time. A null feed or a failed AddItem ends the
			// whole loop and skips Reposition, while a feed with an empty color string is just
			// skipped.
			feeds	= setInfo.community.newsfeed;
			unit_ScrollView.RemoveAll ();
			for (int i = 0; i < feeds.Count; ++i)
			{
				Club.NewsFeeds.Feed feed	= feeds[i];
				if (feed == null)
					return;
				if (string.IsNullOrEmpty (feed.GetColorString ()))
					continue;
				ClubChatItemUI item	= unit_ScrollView.AddItem<ClubChatItemUI> ();
				if (item == null)
					return;
				item.Apply (feed);
				// The item name is the source index, so skipped feeds leave gaps; for example,
				// items 0 and 2 remain when feed 1 was skipped.
				item.name = i.ToString ();
			}
			Reposition ();
		}

		void ApplyPageInfo (SetInfo setInfo)
		{
			if (label_Page	!= null)
				UIUtil.SetLabel (label_Page, (setInfo.newFeedPageNo + 1).ToString ());
			if (button_Prev != null)
				UIUtil.SetButtonEnable (button_Prev, 0 < setInfo.newFeedPageNo);
			if (button_Next != null)
				UIUtil.SetButtonEnable (button_Next, !setInfo.isLastPage);
		}

		void SetNone (bool bNone)
		{
			if (object_None != null)
				UIUtil.SetActive (object_None, bNone);
			if (object_Main != null)
				UIUtil.SetActive (object_Main, !bNone);
		}

		void Reposition ()
		{
			if (unit_ScrollView == null)
				return;
			// Lays out the new items first, then resets the scroll position.
			unit_ScrollView.Reposition ();
			unit_ScrollView.ResetPosition ();
		}
		#endregion
	}
	#endregion
}
