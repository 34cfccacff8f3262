/*
 * Shows a popup message through the static main instance. Active shows the popup, sets its text
 * and starts two timers: a hide timer for the display time, and a 0.5 s skip timer. Update closes
 * the popup when the hide timer runs out. A click can close it early only if it is skippable and
 * the skip timer has run out. Inactive hides the popup and runs the stored callback once.
 */
using UnityEngine;
using Manage;

public class MessageUI : UIBase
{
	[SerializeField]
	private UILabel label_Message;
	[SerializeField]
	private UISprite sprite_Block;
	[SerializeField]
	private UISprite sprite_Border_Normal;
	[SerializeField]
	private UISprite sprite_Border_Alert;
	System.Action onEvent;

	bool isSkip = true;

	ExpireTimer hideTimer = new ExpireTimer ();
	ExpireTimer skipTimer = new ExpireTimer ();

	public override void Init()
	{
		base.Init ();

		if (null == label_Message) {
			// Missing references are found by child name. The alert border is not looked up, so it
			// stays null unless it is assigned in the inspector.
			label_Message = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Message");
		}

		if (null == sprite_Block) {
			sprite_Block = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Block");
		}

		if (null == sprite_Border_Normal) {
			sprite_Border_Normal = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Border");
		}
	}

	public override void Clear()
	{
		base.Clear ();
	}

	public override bool Shuts() { return true; }

	public void Update()
	{
		// Returning while hidden stops an expired timer from calling Inactive on every frame.
		if (false == isActive) {
			return;
		}

		if (false == hideTimer.isExpire) {
			return;
		}

		Inactive ();

		return;
	}

	public void SetMessage(string message)
	{
		if( null != label_Message)
		{
			label_Message.text = message;
		}
	}

	public void SetActiveTime(float seconds, System.Action onEvent = null, bool isSkip = true)
	{
		this.isSkip = isSkip;
		this.onEvent = onEvent;
		// Clicks in the first 0.5 s after showing are ignored by OnClickClose.
		skipTimer.Active(0.5f);
		hideTimer.Active (seconds);
	}

	public void SetActiveBlock(bool value)
	{
		if (null != sprite_Block) {
			sprite_Block.gameObject.SetActive (value);
		}
	}

	public void SetBackground(bool alert)
	{
		// The alert border is used only when that sprite exists; otherwise the normal border is
		// shown.
		alert = alert & (null != sprite_Border_Alert);
 
		if (null != sprite_Border_Alert) {
			sprite_Border_Alert.gameObject.SetActive (alert);
		}

		if (null != sprite_Border_Normal) {
			sprite_Border_Normal.gameObject.SetActive (!alert);
		}
	}

	public void OnClickClose()
	{
		if( !isSkip )
			return;

		if( !skipTimer.isExpire )
			return;

		Inactive();
	}

	void Inactive()
	{
		SetActive (false);
		if (null != onEvent) {
			// The callback is cleared before it runs. If the callback calls Active with a new
			// callback, that new one survives, and a later Inactive does not run the old one
			// again.
			System.Action _onEvent = onEvent;
			onEvent = null;
			_onEvent ();
		}
	}

    public static MessageUI main { get; set; }

    public static void Active(string message, float activeTime = -1.0f, bool isActiveBlock = true, bool isAlert = false, System.Action onEvent = null, bool isSkip = true)
	{
		if (null != main) 
		{
			main.SetActive (true);
			main.SetMessage (message);
			main.SetActiveTime (activeTime >= 0.0f ? activeTime : GameCommonTBL.GetData (GameCommonData.POPUP_CLOSE_MAX) / 1000.0f, onEvent, isSkip);
			main.SetActiveBlock (isActiveBlock);
			main.SetBackground (isAlert);
		}
	}

	/// <summary>
	/// The int overload turns a string ID into text with Utility.GetString and then shows it the
	/// same way.
	/// </summary>
	public static void Active(int message, float activeTime = -1.0f, bool isActiveBlock = true, bool isAlert = false, System.Action onEvent = null, bool isSkip = true)
	{
		Active (Utility.GetString (message), activeTime, isActiveBlock, isAlert, onEvent, isSkip);
	}

    public static void Break()
    {
        if (null != main)
        {
			// Break hides the popup without running onEvent. The stored callback stays until a
			// later Inactive runs it or SetActiveTime replaces it.
			main.SetActive (false);
        }
    }
		
}
