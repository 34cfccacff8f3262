/*
 * Shows the club's live chat as a box. Open activates it, and Apply stores the SetInfo, titles the
 * frame in a no-button mode, enables the input only with board authority and rebuilds the message
 * list. Because the SetInfo is stored, the static Update can rebuild an open box in place through
 * Refresh. OnChat takes the input text, checks its length and sends it with
 * ClubInterface.OnWriteLiveTalk. Closing only deactivates the object through SetActive(false).
 */
using System;
using UnityEngine;

public class ClubChatBoxUI : UIBase
{
	//++
	//================================================================================
	//  Inspector
	//================================================================================
	[SerializeField]
	private Unit.StringUIs					unit_Strings	= null;

	[SerializeField]
	private ClubBoxBaseFrameUI				frame_BoxUI		= null;

	[SerializeField]
	private Unit.ScrollViewUI				unit_ScrollView = null;

	[SerializeField]
	private GameObject						object_None		= null;

	[SerializeField]
	private GameObject						object_Main		= null;

	[SerializeField]
	private UIInput							input_Chat		= null;
	//--
	//================================================================================
	//  Custom
	//================================================================================
	private SetInfo							setInfo			= null;
	//--
	//================================================================================
	//  Static Function
	//================================================================================
	public static ClubChatBoxUI Open(SetInfo setInfo)
	{
		ClubChatBoxUI obj = MainUI.ActiveUI<ClubChatBoxUI>(UI.ClubChatBoxUI,
																new UIResc("Club/BoxUI/ClubChatBoxUI"),
																true, false);
		if (null != obj) {
			obj.Apply(setInfo);
		}
		return obj;

	}

	/// <summary>
	/// Rebuilds an open box from its stored SetInfo; does nothing when the UI lookup finds no
	/// instance.
	/// </summary>
	public static void Update()
	{
		ClubChatBoxUI ui	= MainUI.GetUI<ClubChatBoxUI>(UI.ClubChatBoxUI);
		if (null != ui) {
			ui.Refresh();
		}
	}

	public static void Close()
	{
		ClubChatBoxUI ui = MainUI.GetUI<ClubChatBoxUI>(UI.ClubChatBoxUI);
		if (null != ui) {
			ui.OnClose();
		}

	}

	//++
	//================================================================================
	//  Property
	//================================================================================
	public bool isActive {
		// False when the GameObject is missing or inactive.
		get {
			return (null != base.gameObject) && (base.gameObject.activeSelf);
		}
	}



	//--
	//================================================================================
	//  일반
	//================================================================================
	public override void Init()
	{
		base.Init();
		
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(SetInfo setInfo)
	{
		// Null data hides the box instead of showing an empty list.
		if (null == setInfo) {
			SetActive(false);
			return;
		}

		this.setInfo = setInfo;
		ApplyBox();
		ApplyAuth();

		ApplyString();
		SettingInput();


		// The empty view shows when chattings is null or has no lines; otherwise the main view
		// shows.
		SetNone(null != setInfo.chattings ? 0 < setInfo.chattings.Count ? false : true : true);
		ApplyChat();

	}

	public void Refresh()
	{
		Apply(setInfo);
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	void SetNone(bool bNone)
	{

		if (null != object_None) {
			UIUtil.SetActive(object_None, bNone);
		}

		if(null != object_Main) {
			UIUtil.SetActive(object_Main, !bNone);
		}
	}

	void ApplyBox()
	{
		if (null == frame_BoxUI) {
			return;
		}

		frame_BoxUI.SetTitle(970108);
		frame_BoxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.NotButton);


	}


	void ApplyChat()
	{
		if (null == unit_ScrollView) {
			return;
		}

		// Clears the previous items first, so Refresh and Update rebuild the list without
		// duplicating lines.
		unit_ScrollView.RemoveAll();

		if (null == setInfo.chattings) {
			return;
		}

		for (int i = 0; i < setInfo.chattings.Count; ++i) {
			Club.Board.Line data = setInfo.chattings[i];
			// This returns rather than skipping. A null line or a failed AddItem stops the whole
			// fill and also skips Reposition. With five lines where the third is null, only the
			// first two are shown.
			if (null == data) {
				return;
			}

			ClubChatItemUI ui = unit_ScrollView.AddItem<ClubChatItemUI>();
			if (null == ui) {
				return;
			}
			ui.Apply(data);
		}

		Reposition();

	}




	void ApplyAuth()
	{
		// Members without board authority get no input field, so they cannot reach OnChat through
		// it.
		bool bEnableChat = Club.Utility.IsAuth(ClubAuthority.isUseBoard, Singleton<ClubManager>.Inst.myMemberInfo.authLevel);
		UIUtil.SetActive(input_Chat, bEnableChat);
	}


	void Reposition()
	{
		if(null == unit_ScrollView) {
			return;
		}

		unit_ScrollView.Reposition();
		// Repositions the items first, then resets the scroll position.
		unit_ScrollView.ResetPosition();

	}

	void SettingInput()
	{
		if (null == input_Chat) {
			return;
		}

		// Sets the typed text colour from three channel values of 243.
		input_Chat.activeTextColor = new UIColor(243, 243, 243);
		
	}

	void ApplyString()
	{
		Unit.StringUIs.SetLabel(unit_Strings, 0, 970133);
	}
    //--
    //================================================================================
    //  Event Function
    //================================================================================

    public void OnChat()
	{
		// The input is cleared before validation, so rejected text is discarded as well.
		string chat = null;
		if(null != input_Chat) {
			chat = input_Chat.value;
			input_Chat.value = null;
		}

		if(string.IsNullOrEmpty(chat)) {
			return;
		}

		// Line breaks become spaces so that a message stays on one line.
		chat = chat.Replace(Environment.NewLine, " ");

		// Accepts 1 to 60 characters after the replacement. A 61-character message shows message
		// 970173, and nothing is sent.
		if(60 < chat.Length || chat.Length < 1) {
			MessageUI.Active(970173);
			return;
		}

		ClubInterface.OnWriteLiveTalk(chat);

	}

	public void OnClose()
	{
		SetActive(false);
	}

	public void OnOKSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
	//--
	//================================================================================
	//  Custom Struct
	//================================================================================
	public class SetInfo
	{
		/// <summary>
		/// The lines to show; null or empty switches the box to its empty view.
		/// </summary>
		public Club.Board chattings = null;
	}

}
