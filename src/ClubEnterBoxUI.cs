/*
 * Join-request dialog. Apply fills the frame, a club card, the club description and an empty
 * message input, stopping at the first part whose widget is missing. OnOK takes the typed message,
 * or default text if it is blank, checks that its length is 1 to 60 characters, and sends the join
 * request with the club's key.
 */
using UnityEngine;
using Manage;

public class ClubEnterBoxUI : UIBase
{
    [SerializeField]    Unit.StringUIs              unit_Strings;
    [SerializeField]    ClubBoxBaseFrameUI          frame_BoxUI;
    [SerializeField]    UILabel                     label_ClubDesc;
    [SerializeField]    UIInput                     input_UserDesc;
    [SerializeField]    GameObject                  root_ClubCard;


    #region Edit Property
    /// <summary>
    /// Created once under root_ClubCard and reused on later opens.
    /// </summary>
    ClubCardUI uiClubCard { get; set; }
    ClubEnterBoxUI.SetInfo setInfo { get; set; }
    #endregion

    /*  Layer Function		*/
    // ---------------------------------
    public static ClubEnterBoxUI Open(ClubEnterBoxUI.SetInfo setInfo)
    {
        ClubEnterBoxUI ui = MainUI.ActiveUI<ClubEnterBoxUI>(UI.ClubEnterBoxUI, new UIResc("Club/BoxUI/ClubEnterBoxUI"));
        if (null != ui)
        {
            ui.Apply(setInfo);
        }
        return ui;
    }

    public static void Close()
    {
        ClubEnterBoxUI ui = MainUI.GetUI<ClubEnterBoxUI>(UI.ClubEnterBoxUI);
        if (null != ui)
        {
            ui.OnClose();
        }
    }

    public override void Init()
    {
        base.Init();

        ApplyStrings();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    /*  Component Function  */
    // ---------------------------------
    public bool Apply(ClubEnterBoxUI.SetInfo setInfo)
    {
        // A null SetInfo or one without a club stops Apply before anything is shown.
        if (setInfo == null || setInfo.isValid == false)
            return false;

        this.setInfo = setInfo;

        if (ApplyBox() == false)
            return false;

        if (ApplyClubCard() == false)
            return false;

        if (ApplyClubDesc() == false)
            return false;

        if (ApplyUserDesc() == false)
            return false;

        return false;
    }

    private bool ApplyBox()
    {
        if (frame_BoxUI == null)
            return false;

        frame_BoxUI.SetTitle(970044);
        // The OK label depends on the club's join type: Auto clubs get one string and every other
        // type gets another.
        frame_BoxUI.SetOKButtonName((setInfo.clubBase.joinType != Club.JoinType.Auto) ? 970010 : 970009);
        frame_BoxUI.SetCancelButtonName(900082);
        frame_BoxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.OneButton);

        return true;
    }

    private bool ApplyClubCard()
    {
        if (root_ClubCard == null)
            return false;

        if (uiClubCard == null)
        {
            // The first open creates the card; later opens only refill it.
            uiClubCard = ClubCardUI.Add(root_ClubCard, this.setInfo.clubBase);
        }
        else
        {
            uiClubCard.Apply(this.setInfo.clubBase);
        }
        return ((uiClubCard != null) ? true : false);
    }

    private bool ApplyClubDesc()
    {
        if (label_ClubDesc == null)
            return false;

        UIUtil.SetLabel(label_ClubDesc, this.setInfo.clubBase.description);

        return true;
    }    
    
    private bool ApplyUserDesc()
    {
        if (input_UserDesc == null)
            return false;

        // The input is cleared on every open, and the default text serves as its placeholder.
        input_UserDesc.value = null;
        input_UserDesc.defaultText = Utility.GetString(970056);

        return true;
    }


    private void ApplyStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 970045);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 970046);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 970042);
    }

    /*  Event Function  */
    // ---------------------------------
    public void OnClose()
    {
        // Dropping setInfo means OnOK needs a fresh Apply before it can send again.
        setInfo = null;
        SetActive(false);
    }

    public void OnOK()
    {
        string value = (input_UserDesc != null) ? input_UserDesc.value : null;
        // A blank message is replaced by the default text, so the message sent is never empty.
        value = !string.IsNullOrEmpty(value) ? value : Utility.GetString(970056);

        // Message length must be 1 to 60 characters.
        if (60 < value.Length
            || value.Length < 1)
        {
            MessageUI.Active(970155, -1f, true);
            return;
        }


        ClubInterface.OnClubEnter(setInfo.clubBase.clubKey, value);
    }

    public void OnCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }

    public void OnOkSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }


    public class SetInfo
    {
        public SetInfo(Club.ClubBase clubBase)
        {
            this.clubBase = clubBase;
        }

        public Club.ClubBase clubBase { get; private set; }

        /// <summary>
        /// Valid only when a club was given to the constructor.
        /// </summary>
        public bool isValid { get { return (clubBase != null) ? true : false; } }
    }
}
