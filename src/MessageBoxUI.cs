/*
 * Shows one shared notification box, held in the static main, that callers fill through the Open
 * overloads. Every overload ends in the string-based Open, which passes everything to Apply on the
 * live instance. Apply first settles whatever the box was showing, so the earlier caller's
 * callback is answered. It then stores the new callback, sets the message, button and title text
 * and the outline colour, and adds one cost row for each amount that is not -1. A button press,
 * Break, Close or Shuts goes through OnMessage, which clears the cost rows, hides the box and
 * fires the stored callback at most once. Init must run before Apply so the child lookups are in
 * place.
 */
using UnityEngine;
using Manage;

/// <summary>
/// Simple Notification message box
/// </summary>

public class MessageBoxUI : UIBase
{
	/// <summary>
	/// Callback for the current opening. Each Apply replaces it and OnMessage clears it before
	/// calling, so one opening reports at most one MsgID.
	/// </summary>
	private  dgMsgInvoke onMessage { get; set; }

    private UILabel uiTitle { get; set; }
	private UILabel uiMessage { get; set; }
    private UISprite uiOutLine { get; set; }

    private GameObject grupCost { get; set; }
    private UIGrid gridCost { get; set; }
	private GameObject goOneBtn { get; set; }
	private GameObject goTwoBtn { get; set; }

	private Animation animation { get; set; }

    /// <summary>
    /// Shared instance that every static Open and Close acts on. When it is null, those calls
    /// change nothing and Open returns null.
    /// </summary>
    public static MessageBoxUI main { get; set; }

    /// <summary>
    /// Resolves the child widgets by name under this box. Any that are missing stay null, and Apply
    /// skips the title, message or button step for them. Apply needs grupCost and gridCost whenever
    /// an amount other than -1 is given.
    /// </summary>
    public override void Init( )
	{
        base.Init( );

		onMessage		= null;

        uiTitle         = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Title");
		uiMessage		= GameObjectUtil.FindChildComponentByName<UILabel>( transform,  "Message" );
        uiOutLine       = GameObjectUtil.FindChildComponentByName<UISprite>( transform, "Sp.OutLine");

        grupCost        = GameObjectUtil.FindChildByName( gameObject, "Group_Cost" );
        gridCost        = GameObjectUtil.FindChildComponentByName<UIGrid>( transform, "Grid_Cost" );

        animation       = GameObjectUtil.FindChildComponentByName<Animation>( transform,  "BoxArea" );
		goOneBtn		= GameObjectUtil.FindChildByName( gameObject, "OneBtn" );
		goTwoBtn		= GameObjectUtil.FindChildByName( gameObject, "TwoBtn" );
    }

    public override void Clear( )
    {
        // The cost grid is emptied while its reference is still set; after the references are
        // dropped, Init is needed again before the box can be filled.
        UtilityUI.ClearGridList( gridCost );

        onMessage       = null;
        uiTitle         = null;
        uiMessage       = null;
        uiOutLine       = null;
        grupCost        = null;
        gridCost        = null;
        goOneBtn        = null;
        goTwoBtn        = null;

        base.Clear( );
    }

    public override bool Shuts( )
    {
        // Closing from outside counts as a break: the visible button decides whether Ok or Cancel
        // is reported to the callback.
        AppSound.PlayUISound(UIEffectSound.Cancel);

        Break( );
        return true;
    }
	
	/// <summary>
	/// Every Open overload ends here: the shared box is filled through Apply and returned.
	/// </summary>
	public static MessageBoxUI Open( MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string contents = null, string ok = null, string cancel = null, long nCash = -1, long nGold = -1, long nMileage = -1)
    {
        // Example: Open(MsgType.OkCancel, "Quit?", cb) arrives here with every amount at -1, so
        // Apply sets the text and buttons but adds no cost rows.
        if (main != null)
            main.Apply(msgType, onMsg, notiType, title, contents, ok, cancel, nCash, nGold, nMileage);
        return main;
    }

    public static MessageBoxUI Open( MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, int title = 0, int stringID = 0, int ok = 0, int cancel = 0, long nCash = -1, long nGold = -1, long nMileage = -1)
    {
        // A string ID of 0 means none: the box's own default text is used.
        return Open(msgType, onMsg, notiType, 0 == title ? null : Utility.GetString(title), 0 == stringID ? null : Utility.GetString(stringID),
            0 == ok ? null : Utility.GetString(ok), 0 == cancel ? null : Utility.GetString(cancel), nCash, nGold, nMileage);
    }

    public static MessageBoxUI Open( MsgType msgType, string msg, dgMsgInvoke onMsg = null, NotiType notiType = NotiType.Notification, string title = null, string ok = null, string cancel = null, long nCash = -1, long nGold = -1, long nMileage = -1)
	{
		return Open(msgType, onMsg, notiType, title, msg, ok, cancel, nCash, nGold, -1 );
	}

	public static MessageBoxUI Open( MsgType msgType, int stringID, dgMsgInvoke onMsg = null, NotiType notiType = NotiType.Notification, int title = 0, int ok = 0, int cancel = 0, long nCash = -1, long nGold = -1, long nMileage = -1)
	{
		return Open(msgType, onMsg, notiType, title, stringID, ok, cancel, nCash, nGold, -1 );
	}

    public static MessageBoxUI Open( MsgType msgType, string msg, bool isPlayAni, dgMsgInvoke onMsg = null, NotiType notiType = NotiType.Notification, string title = null, string ok = null, string cancel = null, long nCash = -1, long nGold = -1, long nMileage = -1)
    {
        // With isPlayAni false, the box clip is stopped and moved to its last frame before the new
        // contents are applied.
        if(main != null && !isPlayAni )
            main.StopAnimation( );

		return Open( msgType, onMsg, notiType, title, msg, ok, cancel, nCash, nGold, -1 );
    }

	public static MessageBoxUI Open( MsgType msgType, int msg, bool isPlayAni, dgMsgInvoke onMsg = null, NotiType notiType = NotiType.Notification, int title = 0, int ok = 0, int cancel = 0, long nCash = -1, long nGold = -1, long nMileage = -1)
	{
		if(main != null && !isPlayAni )
			main.StopAnimation( );

		return Open( msgType, onMsg, notiType, title, msg, ok, cancel, nCash, nGold, -1 );
	}

	public static void Close()
	{
		// Break reports the visible button's result, so a box closed this way still answers its
		// caller.
		if(main != null)
			main.Break();
	}

	public void Apply( MsgType msgType, dgMsgInvoke onMsg, NotiType notiType, string title, string msg, string ok, string cancel, long nCash, long nGold, long nMileage)
	{
        // The previous opening is settled first: its callback gets Ok or Cancel and its cost rows
        // are cleared before the new callback replaces it.
        OnBreak( );

        // OnBreak may have hidden the box through OnMessage, so the box is shown only after that
        // step.
        SetActive( true );
		if(onMessage != null) 
		{
			onMessage = null;
		}
		onMessage		= onMsg;

		if( uiMessage != null )
		{
            UIUtil.SetLabel(uiMessage, msg, null);
		}

		if(goOneBtn != null)
		{
			// Only MsgType.Ok shows the single button, and only OkCancel shows the pair. Any other
			// type leaves both hidden, and OnBreak then reports nothing.
			goOneBtn.SetActive( msgType == MsgType.Ok );
			if(goOneBtn.activeSelf )
			{
				// The single button's label is found by component type, while the pair's labels
				// are looked up by name.
				UILabel buttonLabel = GameObjectUtil.FindChildInComponent<UILabel> ( goOneBtn.transform);
				// An empty ok falls back to a string-table entry. If that is also empty, the label
				// keeps its previous text.
				if(string.IsNullOrEmpty(ok))
				{
                    ok = Utility.GetString( 900951 );
				}

				if(buttonLabel != null && !string.IsNullOrEmpty(ok))
				{
					buttonLabel.text = ok;
				}
			}
		}

		if(goTwoBtn != null)
		{
			goTwoBtn.SetActive(	msgType == MsgType.OkCancel );
			if(goTwoBtn.activeSelf )
			{
				UILabel okLabel		= GameObjectUtil.FindChildComponentByName<UILabel> ( goTwoBtn.transform, "Label.Ok");
				if(string.IsNullOrEmpty(ok))
				{
                    ok = Utility.GetString( 900951 );
				}

				if(okLabel != null && !string.IsNullOrEmpty(ok))
				{
					okLabel.text = ok;
				}

                UILabel cancelLabel	= GameObjectUtil.FindChildComponentByName<UILabel>(goTwoBtn.transform, "Label.Cancel");
				// Cancel text falls back the same way as ok, but from its own string-table entry.
				if(string.IsNullOrEmpty(cancel))
				{
                    cancel = Utility.GetString( 900952 );
				}
				if(cancelLabel != null && !string.IsNullOrEmpty(cancel))
				{
					cancelLabel.text = cancel;
				}
			}
		}  

        if ( uiTitle != null)
        {
            // Each of the three known notice types falls back to the same title string when none
            // is given and sets its own outline colour. Any other type keeps the previous title
            // text and uses the notification colour.
            switch (notiType)
            {
                case NotiType.Question:
                    string questionTitle = title;
                    if (string.IsNullOrEmpty(title) == true)
                    {
                        questionTitle = Utility.GetString(900958);
                    }
                    uiTitle.text = questionTitle;

                    if ( null != uiOutLine ) {
                        uiOutLine.color = new Color( 0, 1, 54f/255f );
                    }

                    break;

                case NotiType.Alert:
                    string alertTitle = title;
                    if (string.IsNullOrEmpty(title) == true)
                    {
                        alertTitle = Utility.GetString(900958);
                    }

                    uiTitle.text = alertTitle;

                    if ( null != uiOutLine ) {
                        uiOutLine.color = new Color( 1, 0, 0 );
                    }
                    break;

                case NotiType.Notification:
                    string notiTitle = title;
                    if (string.IsNullOrEmpty(title) == true)
                    {
                        notiTitle = Utility.GetString(900958);
                    }

                    uiTitle.text = notiTitle;

                    if ( null != uiOutLine ) {
                        uiOutLine.color = new Color( 28f/255f, 101f/255f, 181f/255f );
                    }
                    break;
                default:
                    if ( null != uiOutLine ) {
                        uiOutLine.color = new Color( 28f/255f, 101f/255f, 181f/255f );
                    }
                    break;
            }
        }

        // -1 means no amount, so 0 still adds a row. Example: nCash 500 and nGold 200 add two
        // clones of grupCost, appended in cash, gold, mileage order.
        if (nCash != -1)
        {
            GameObject cost = Instantiate(grupCost);

            UILabel costLabel = null;
            if (null != (costLabel = GameObjectUtil.FindChildComponentByName<UILabel>(cost.transform, "Label_Cost")))
            {
                UIUtil.SetLabel(costLabel, Utility.GetMoneyText( nCash ), null);
            }

            UISprite costSprite = null;
            if (null != (costSprite = GameObjectUtil.FindChildComponentByName<UISprite>(cost.transform, "Sprite_CostIcon")))
            {
                costSprite.spriteName = "CASH_GOLD_002";
            }

            UIUtil.SetLabel(cost, "Label_CostTitle", 900415, null);

            // Assigning transform.parent keeps the world placement, so local position and scale
            // are reset to seat the clone in the grid at its own size.
            cost.transform.parent = gridCost.transform;
            cost.transform.localPosition = Vector3.zero;
            cost.transform.localScale = Vector3.one;

            // Asks the grid to lay out its children again on its next update, so several rows
            // added in one Apply share a single relayout.
            gridCost.repositionNow = true;
        }

        if (nGold != -1 )
        {
            GameObject cost = Instantiate(grupCost);

            UILabel costLabel = null;
            if (null != (costLabel = GameObjectUtil.FindChildComponentByName<UILabel>(cost.transform, "Label_Cost")))
            {
                UIUtil.SetLabel(costLabel, Utility.GetMoneyText( nGold ), null);
            }

            UISprite costSprite = null;
            if (null != (costSprite = GameObjectUtil.FindChildComponentByName<UISprite>(cost.transform, "Sprite_CostIcon")))
            {
                costSprite.spriteName = "CASH_GOLD_001";
            }

            UIUtil.SetLabel(cost, "Label_CostTitle", 900415, null);

            cost.transform.parent = gridCost.transform;
            cost.transform.localPosition = Vector3.zero;
            cost.transform.localScale = Vector3.one;

            gridCost.repositionNow = true;
        }

        if (nMileage != -1 )
        {
            GameObject cost = Instantiate(grupCost);

            UILabel costLabel = null;
            if (null != (costLabel = GameObjectUtil.FindChildComponentByName<UILabel>(cost.transform, "Label_Cost")))
            {
                UIUtil.SetLabel(costLabel, Utility.GetMoneyText( nMileage ), null);
            }

            UISprite costSprite = null;
            if (null != (costSprite = GameObjectUtil.FindChildComponentByName<UISprite>(cost.transform, "Sprite_CostIcon")))
            {
                costSprite.spriteName = "MILEAGE";
            }

            // The mileage row sets no cost title label, so it shows whatever text the template
            // holds.
            cost.transform.parent = gridCost.transform;
            cost.transform.localPosition = Vector3.zero;
            cost.transform.localScale = Vector3.one;

            gridCost.repositionNow = true;
        }
	}

	public void Break()
    {
        OnBreak( );
    }

    public void OnOk()
    {
        // The result is reported and the box hidden before the sound plays.
        OnMessage( MsgID.Ok );

        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnCancel()
    {
        OnMessage( MsgID.Cancel );

        AppSound.PlayUISound(UIEffectSound.Cancel);
    }

    /// <summary>
    /// Picks the result from whichever button group is visible: Ok for the single button, Cancel
    /// for the pair. With neither visible, nothing is reported and the box is not hidden.
    /// </summary>
    public void OnBreak()
    {
		if(goOneBtn != null && goOneBtn.activeSelf )
        {
            OnMessage( MsgID.Ok );
        }

		if(goTwoBtn != null && goTwoBtn.activeSelf )
        {
            OnMessage( MsgID.Cancel );
        }
    }

    private void OnMessage( MsgID msgID )
	{
        // Cost rows are cleared and the box hidden before the callback runs.
        UtilityUI.ClearGridList( gridCost );

		SetActive(false);
		if(onMessage != null)
		{
            // The callback is copied and the field cleared before the call. A callback that opens
            // the box again therefore keeps its new callback instead of having it wiped.
            dgMsgInvoke _onMessage = onMessage;

            onMessage = null;

            _onMessage( msgID );
		}
	}

    private void StopAnimation( )
    {
        // Nothing to stop when no Animation was found under BoxArea.
        if( animation == null )
            return;

        animation.Stop( );
        // Setting the state time to the clip length leaves the box on its final frame rather than
        // its starting pose.
        animation[ animation.clip.name ].time = animation[ animation.clip.name ].length;
    }

    private void PlayAnimation( )
    {
        // Rewinding and sampling puts the first frame on screen before playback begins.
        animation.Rewind( );
        animation.Sample( );
        animation[ animation.clip.name ].time = 0;
        animation.Play( );
    }
}
