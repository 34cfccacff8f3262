/*
 * Shows a confirmation box for creating a season at a chosen difficulty. Open activates the box,
 * fills in the difficulty name, the game count and the reward panel, and stores a result callback.
 * Either button, or OnBreak, goes through OnMessage, which hides the box and passes Ok or Cancel
 * to that callback once. Shuts and OnClose only hide the box and leave the callback unused. Init
 * clears the callback and writes the fixed titles and the default button captions.
 */
using UnityEngine;

/// <summary>
/// Season create confirm box UI.
/// </summary>
public class SeasonCreateConfirmBoxUI : UIBase
{
    [SerializeField]
    UILabel label_Title;

    [SerializeField]
    UILabel label_LevelTitle;

    [SerializeField]
    UILabel label_LevelName;

    [SerializeField]
    UILabel label_GameCountTitle;

    [SerializeField]
    UILabel label_GameCountValue;

    [SerializeField]
    UILabel label_Desc;

    [SerializeField]
    GameObject go_1stBtn;

    [SerializeField]
    GameObject go_2ndBtn;

    [SerializeField]
    SeasonRewardInfoUI uiRewardInfo;


    /// <summary>
    /// Holds the caller's result callback from Open until the first result. OnMessage clears it
    /// before invoking it, and Init resets it to null.
    /// </summary>
    dgMsgInvoke onMessage
    {
        get;
        set;
    }

    /// <summary>
    /// Opens the confirm box for the given level.
    /// </summary>
    /// <param name="level">Level.</param>
    /// <param name="onMsg">Result callback.</param>
    public static SeasonCreateConfirmBoxUI Open(int level, dgMsgInvoke onMsg )
    {
        SeasonCreateConfirmBoxUI ui = MainUI.ActiveUI<SeasonCreateConfirmBoxUI>(UI.SeasonCreateConfirmBoxUI, new UIResc("Season/SeasonCreateConfirmBoxUI"));
		if( null != ui )
		{
	        ui.Apply( level );
			// Assigned after Apply. It replaces any callback left over from an earlier Open that
			// ended through Shuts or OnClose, since those paths never clear it.
			ui.onMessage = onMsg;
		}
        ui.SetActive(true);

        return ui;
    }

    public static void Close()
    {
		MainUI.InactiveUI<SeasonCreateConfirmBoxUI>(UI.SeasonCreateConfirmBoxUI);
    }

    public override void Init()
    {
        base.Init();

        onMessage = null;

        if(uiRewardInfo != null)
        {
            uiRewardInfo.Init();
        }

        SetDefaultUI();

        SetButtonText();
    }
    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        // Back handling plays the cancel sound and hides the box without invoking the stored
        // callback, so the opener receives neither Ok nor Cancel.
        AppSound.PlayUISound(UIEffectSound.Cancel);
        
        OnClose();
        return true;
    }

    /// <summary>
    /// Raises the close event.
    /// </summary>
    public void OnClose()
    {
		SetActive(false);
    }
    /// <summary>
    /// Raises the click1st btn event.
    /// </summary>
    public void OnClick1stBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        OnMessage(MsgID.Ok);
    }
    /// <summary>
    /// Raises the click2nd btn event.
    /// </summary>
    public void OnClick2ndBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnMessage( MsgID.Cancel );
    }

    /// <summary>
    /// With both buttons active, the Ok call takes and clears the callback. The following Cancel
    /// call then finds it null and only hides the box again, so the caller sees only Ok.
    /// </summary>
    public void OnBreak()
    {
        if( go_1stBtn != null && go_1stBtn.activeSelf == true)
        {
            OnMessage( MsgID.Ok );
        }
        if( go_2ndBtn != null && go_2ndBtn.activeSelf == true)
        {
            OnMessage( MsgID.Cancel );
        }
    }

    private void OnMessage(MsgID msgID)
    {
        SetActive(false);

        if(onMessage != null)
        {
            // Copying the delegate and clearing the field before the call means a repeated press
            // cannot report twice. If the callback reopens the box through Open, the new callback
            // it stores is not wiped afterwards.
            dgMsgInvoke onMsg = onMessage;
            onMessage = null;
            onMsg(msgID);
        }
    }


    /// <summary>
    /// Sets the default UI.
    /// </summary>
    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_Title, 911007);
        UIUtil.SetLabel(label_LevelTitle, 911008);
        UIUtil.SetLabel(label_GameCountTitle, 911009);
        UIUtil.SetLabel(label_Desc, 911004);
    }
    /// <summary>
    /// Sets the button text.
    /// </summary>
    /// <param name="btn1Text">Button1 text.</param>
    /// <param name="btn2Text">Button2 text.</param>
    private void SetButtonText(string btn1Text = "", string btn2Text = "")
    {
        // Captions are written only for active buttons. Init calls this with no arguments, so both
        // captions come from the string table defaults.
        if (go_1stBtn != null && go_1stBtn.activeSelf == true)
        {
            UILabel btn1Label = GameObjectUtil.FindChildInComponent <UILabel>(go_1stBtn.transform);

            if (string.IsNullOrEmpty(btn1Text))
            {
                btn1Text = Manage.Utility.GetString(900081);
            }

            if (btn1Label != null && string.IsNullOrEmpty(btn1Text) == false)
            {
                btn1Label.text = btn1Text;
            }
        }
        
        if (go_2ndBtn != null && go_2ndBtn.activeSelf == true)
        {
            UILabel btn2Label = GameObjectUtil.FindChildComponentByName<UILabel>(go_2ndBtn.transform, "Label");

            if (string.IsNullOrEmpty(btn2Text))
            {
                btn2Text = Manage.Utility.GetString(900082);
            }

            if (btn2Label != null && string.IsNullOrEmpty(btn2Text) == false)
            {
                btn2Label.text = btn2Text;
            }
        }
    }

    private void Apply(int level)
    {
		string levelName = string.Empty;
		string gameCountName = string.Empty;
		// If the difficulty has no data, both labels are set to empty strings, but the reward
		// panel is still applied for the level.
		SeasonSettingDifficult tempDifficult = Season.Utility.GetSeasonDifficultData(level);
		if( null != tempDifficult )
		{
			levelName = Manage.Utility.GetString(tempDifficult.nameStringID);
			gameCountName = Manage.Utility.GetString(tempDifficult.gameCountStringID);
		}

		UIUtil.SetLabel(label_LevelName, levelName);
		UIUtil.SetLabel(label_GameCountValue, gameCountName);

        if(uiRewardInfo != null)
        {
            uiRewardInfo.Apply(level);
        }
    }
}
