/*
 * Runs the club create and club setup dialog as a small state machine. Six child panels are stored
 * in an IState array indexed by the State enum. ChangeState calls OnExit on the old panel, then
 * turns on only the new panel's object, then calls OnEnter with the shared frame and SetInfo. One
 * SetInfo object is passed by ref to every panel, so the values a panel writes in Adjust (which
 * OnOK calls first) are the ones CheckCreateClub and CheckChangeName validate. Nation, Emblem and
 * BackSkin act as sub-screens that return to prevState. Init must run before Apply, because Init
 * builds the state array.
 */
using System;
using UnityEngine;
using Manage;
using Club;

public class ClubCreateBoxUI : UIBase
{
	[SerializeField]	ClubBoxBaseFrameUI			uiBoxFrame;
    
    [SerializeField]    ClubCreateBoxMainUI         uiCreateMain;
    [SerializeField]    ClubSetupBoxMainUI          uiSetupMain;

    [SerializeField]    ClubCreateNationUI          uiNation;
    [SerializeField]    ClubCreateBoxEmblemUI       uiEmblem;
    [SerializeField]    ClubCreateBoxBackSkinUI     uiBackSkin;
    [SerializeField]    ClubCreateBoxResultUI       uiResult;

	/// <summary>
	/// Indexed by (int)State and filled in Init; OnOK checks both the array and the slot for null
	/// before calling Adjust.
	/// </summary>
	IState[]				stateMachine;
    /// <summary>
    /// State.Max means no panel has been entered yet, so the first ChangeState skips OnExit.
    /// </summary>
    State                   _curState = State.Max;
    /// <summary>
    /// The state the sub-screens (Nation, Emblem, BackSkin) return to on OK, cancel or close.
    /// </summary>
    State                   _prevState = State.Max;

    #region Edit Property
    /// <summary>
    /// Shared with every panel through ref parameters; its state field is the panel that Refresh
    /// enters.
    /// </summary>
    SetInfo                 _setInfo;

    private State curState { get { return _curState; } }
    private State prevState { get { return _prevState; } }
    #endregion

	/*  Layer Function		*/
    // --------------------------------
    public static ClubCreateBoxUI Open(SetInfo setInfo)
    {
        // Apply runs only when ActiveUI hands back an instance; the caller still gets null
        // otherwise.
        ClubCreateBoxUI ui = MainUI.ActiveUI<ClubCreateBoxUI>(UI.ClubCreateBoxUI, new UIResc("Club/BoxUI/ClubCreateBoxUI"));
        if (null != ui)
        {
            ui.Apply(setInfo);
        }
        return ui;
    }

    /// <summary>
    /// Routes to the open instance; does nothing when the dialog is not open.
    /// </summary>
    public static void Change(State state, bool bForce = false)
    {
        ClubCreateBoxUI ui = MainUI.GetUI<ClubCreateBoxUI>(UI.ClubCreateBoxUI);
        if (null != ui)
        {
            ui.ChangeState(state, bForce);
        }
    }

    public static void Close()
    {
        ClubCreateBoxUI ui = MainUI.GetUI<ClubCreateBoxUI>(UI.ClubCreateBoxUI);
        if (null != ui)
        {
            ui.OnClose();
        }
    }

    // --------------------------------
    // Member Function

    ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        if (uiCreateMain != null) uiCreateMain.Init();
        if (uiSetupMain != null) uiSetupMain.Init();
        if (uiNation != null) uiNation.Init();
        if (uiEmblem != null) uiEmblem.Init();
        if (uiBackSkin != null) uiBackSkin.Init();
        if (uiResult != null) uiResult.Init();

        // Sized by State.Max, so every enum value before Max has a slot.
        stateMachine = new IState[(int)State.Max];
        stateMachine[(int)State.CreateMain] = uiCreateMain;
        stateMachine[(int)State.SetupMain] = uiSetupMain;
        stateMachine[(int)State.Nation] = uiNation;
        stateMachine[(int)State.Emblem] = uiEmblem;
        stateMachine[(int)State.BackSkin] = uiBackSkin;
        stateMachine[(int)State.Result] = uiResult;

    }

    public override void Clear()
    {
        uiCreateMain.Clear();
        uiSetupMain.Clear();
        uiEmblem.Clear();
        uiBackSkin.Clear();
        uiResult.Clear();

        base.Clear();
    }

    /// <summary>
    /// Back or close handling goes through OnClose, so a sub-screen steps back to its parent
    /// instead of hiding the whole dialog.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    #region Action Function
    public void Apply(SetInfo setInfo)
    {
        _setInfo = setInfo;

        // Refresh forces re-entry, so the panel's OnEnter runs again even if the dialog already
        // shows that state.
        Refresh();
    }
    public void Refresh()
    {
        ChangeState(_setInfo.state, true);
    }
    public void ChangeState(State state, bool bForce = false)
    {
        // Without bForce, asking for the current state does nothing and OnEnter is not repeated.
        if (!bForce && curState == state)
            return;

        // OnExit runs while curState still names the panel being left.
        if (curState != State.Max)
            stateMachine[(int)curState].OnExit(ref _setInfo);

        // Overwritten on every change. Example: CreateMain then Emblem gives prev=CreateMain, and
        // OK on Emblem goes back to CreateMain, leaving prev=Emblem.
        _prevState = curState;
        _curState = state;

        // Visibility is switched before OnEnter, so the entering panel is already active when it
        // fills itself in.
        ChangeObject();
      
        // The frame goes to the panel so the panel can set the title, button names and button
        // mode.
        stateMachine[(int)curState].OnEnter(ref uiBoxFrame, ref _setInfo);
    }

    private void ChangeObject()
    {
        if(uiCreateMain != null)    UIUtil.SetActive(uiCreateMain, curState == State.CreateMain);
        if(uiSetupMain != null)     UIUtil.SetActive(uiSetupMain, curState == State.SetupMain);

        if(uiNation != null)        UIUtil.SetActive(uiNation, curState == State.Nation);
        if(uiEmblem != null)        UIUtil.SetActive(uiEmblem, curState == State.Emblem);
        if(uiBackSkin != null)      UIUtil.SetActive(uiBackSkin, curState == State.BackSkin);

        if(uiResult != null)        UIUtil.SetActive(uiResult, curState == State.Result);
    }

    /// <summary>
    /// From a sub-screen this only steps back to prevState and returns early, with no clearing or
    /// hiding. From any other state it does that state's step, calls Clear on the edited club data,
    /// then hides the dialog.
    /// </summary>
    public void OnClose()
    {
        switch (curState)
        {
            case State.CreateMain:
                uiCreateMain.Reset();
                break;
            
            case State.SetupMain:
                uiSetupMain.Reset();
                break;
            
            case State.Result:
                // From the Result panel, closing reports completion to ClubInterface before the
                // data is cleared.
                ClubInterface.OnEnterCompelte();
                break;
            
            case State.Nation:
            case State.Emblem:
            case State.BackSkin:
                ChangeState(prevState, false);
                return;
        }

        _setInfo.clubBase.Clear();

        SetActive(false);
    }

    /// <summary>
    /// Plays the cancel sound, then closes from a main panel or steps back from a sub-screen; in
    /// Result it does nothing more.
    /// </summary>
    public void OnCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        switch (curState)
        {
            case State.CreateMain:
                OnClose();
                break;

            case State.SetupMain:
                OnClose();
                break;

            case State.Nation:
            case State.Emblem:
            case State.BackSkin:
                // If prevState is not a main panel, cancel leaves the sub-screen open.
                if (prevState == State.CreateMain || prevState == State.SetupMain)
                {
                    ChangeState(prevState, false);
                }
                break;
        }
    }

    public void OnOK()
    {
      
        // Adjust copies the panel's current selection into _setInfo first, so the checks below and
        // the return to prevState see the edited values.
        if (stateMachine != null && stateMachine[(int)curState] != null)
        {
            stateMachine[(int)curState].Adjust(ref _setInfo);
        }

        switch (curState)
        {
            case State.CreateMain:
                CheckCreateClub();
                break;

            case State.SetupMain:
                CheckChangeName();
                break;

            case State.Nation:
            case State.Emblem:
            case State.BackSkin:
                if (prevState == State.CreateMain || prevState == State.SetupMain)
                {
                    ChangeState(prevState, false);
                }
                break;
        }
    }

    #endregion
    #region Club Create & Change Name Function
    /// <summary>
    /// Confirm callback for a paid rename; only Ok sends the change request.
    /// </summary>
    private void OnChangeName(MsgID msgID)
    {
        switch (msgID)
        {
            case MsgID.Ok:
                ClubInterface.OnClubInfoChange(_setInfo);
                break;
        }
    }

    /// <summary>
    /// Validates the new club in a fixed order, stopping with a message at the first failure, then
    /// checks funds and asks for confirmation.
    /// </summary>
    private void CheckCreateClub()
    {
        //  Minumum
        if (_setInfo.clubBase == null
            || string.IsNullOrEmpty(_setInfo.clubBase.clubName)
            || _setInfo.clubBase.emblem.iconID <= 0
            || _setInfo.clubBase.emblem.skinID <= 0
            || _setInfo.clubBase.emblem.designColorID <= 0
            || _setInfo.clubBase.joinType == JoinType.Max
            || _setInfo.clubBase.accessType == AccessType.Max)
        {
            // Any missing required field, such as an empty name or an emblem ID of 0, shows one
            // shared message.
            MessageUI.Active(970414, -1, true);
            return;
        }

        // An empty description is replaced by default text before the length check, so leaving it
        // blank still passes.
        if (string.IsNullOrEmpty(_setInfo.clubBase.description))
            _setInfo.clubBase.description = Manage.Utility.GetString(970190);

        // Name must be 1 to 16 characters; a 17-character name fails here.
        if (16 < _setInfo.clubBase.clubName.Length
            || _setInfo.clubBase.clubName.Length < 1)
        {
            MessageUI.Active(970158, -1, true);
            return;
        }
        // Description must be 1 to 60 characters.
        if (60 < _setInfo.clubBase.description.Length
            || _setInfo.clubBase.description.Length < 1)
        {
            MessageUI.Active(970156, -1, true);
            return;
        }

        // A nation of 0 means none was picked; the user's own nation is used, cast to byte.
        if (_setInfo.clubBase.nationNO <= 0)
        {
            _setInfo.clubBase.nationNO = (byte)Singleton<UserBase>.Inst.nNation;
        }

        float dia = ClubDefineTBL.GetData(ClubDefine.Found_Cash);
        float gold = ClubDefineTBL.GetData(ClubDefine.Found_Gold);
        // The founding costs come from the club table; CheckMoney shows its own prompt and stops
        // here on a shortfall.
        if (CheckMoney(dia, gold, 970434))
        {
            // The confirmation shows the club name, and the create request is sent only on Ok.
            MessageBoxUI.Open(MsgType.OkCancel, string.Format(Manage.Utility.GetString(970415), _setInfo.clubBase.clubName), false,
                msgID =>
                {
                    switch (msgID)
                    {
                        case MsgID.Ok:
                            ClubInterface.OnClubCreate(_setInfo.clubBase);
                            break;
                    }
                }
            );
        }
    }

    /// <summary>
    /// Runs the same checks as creation, except that here the name length is checked before the
    /// default description is filled in.
    /// </summary>
    private void CheckChangeName()
    {
        //  Minumum
        if (_setInfo.clubBase == null
            || string.IsNullOrEmpty(_setInfo.clubBase.clubName)
            || _setInfo.clubBase.emblem.iconID <= 0
            || _setInfo.clubBase.emblem.skinID <= 0
            || _setInfo.clubBase.emblem.designColorID <= 0
            || _setInfo.clubBase.joinType == JoinType.Max
            || _setInfo.clubBase.accessType == AccessType.Max)
        {
            MessageUI.Active(970414, -1, true);
            return;
        }

        if (16 < _setInfo.clubBase.clubName.Length
            || _setInfo.clubBase.clubName.Length < 1)
        {
            MessageUI.Active(970158, -1, true);
            return;
        }
        if (string.IsNullOrEmpty(_setInfo.clubBase.description))
            _setInfo.clubBase.description = Manage.Utility.GetString(970190);

        if (60 < _setInfo.clubBase.description.Length
            || _setInfo.clubBase.description.Length < 1)
        {
            MessageUI.Active(970156, -1, true);
            return;
        }

        // If nothing differs from the current club, the dialog just closes and sends no request.
        // Name and description are compared with clubMgr.userClub.clubBase; the other fields are
        // compared with clubMgr.clubBase.
        if (_setInfo.clubBase.clubName == clubMgr.userClub.clubBase.clubName
            && _setInfo.clubBase.description == clubMgr.userClub.clubBase.description
            && _setInfo.clubBase.joinType == clubMgr.clubBase.joinType
            && _setInfo.clubBase.accessType == clubMgr.clubBase.accessType
            && _setInfo.clubBase.emblemKey == clubMgr.clubBase.emblemKey
            && _setInfo.clubBase.nationNO == clubMgr.clubBase.nationNO)
        {
            //  창닫기
            OnClose();
        }
        else
        {
            // Only a rename has a cost, read from change-table row 1; if that row is missing, the
            // method returns without a message.
            if (_setInfo.clubBase.clubName != clubMgr.userClub.clubBase.clubName)
            {
                ClubChangeData data = ClubChangeTBL.GetChangeData(1);

                if (data == null)
                    return;

                if (CheckMoney(data.DiaCount, data.GoldCount, 970435))
                {
                    // The confirmation shows the old name, the new name, a currency label and the
                    // diamond count; OnChangeName sends the request on Ok.
                    ClubMessageBoxUI.Open(OnChangeName,
                      string.Format(Manage.Utility.GetString(970416),
                      Singleton<ClubManager>.Inst.userClub.clubBase.clubName, _setInfo.clubBase.clubName, Manage.Utility.GetString(970215), data.DiaCount));
                }
            }
            else
            {
                // Changes that keep the name are sent directly, with no cost prompt.
                ClubInterface.OnClubInfoChange(_setInfo);
            }
        }
    }

    /// <summary>
    /// Checks cash against dia first, then points against gold. It shows a shop prompt with
    /// stringID and returns false at the first shortfall. Example: dia 100 with 80 cash shows the
    /// cash prompt, and gold is not checked.
    /// </summary>
    private bool CheckMoney(float dia, float gold, int stringID)
    {
        if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) < dia)
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnShopMove_Cash, NotiType.Notification, 0, stringID);
            return false;
        }

        if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) < gold)
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnShopMove_Gold, NotiType.Notification, 0, stringID);
            return false;
        }

        return true;
    }

    private void OnShopMove_Gold(MsgID id)
    {
        // Only an Ok answer opens the shop; any other answer leaves the dialog as it is.
        if (id != MsgID.Ok) return;
        ShopPopUp.Open(6, 1);
    }
    
    private void OnShopMove_Cash(MsgID id)
    {
        if (id != MsgID.Ok) return;
        ShopPopUp.Open(6, 0);
    }
    #endregion

    #region Event Function
    /// <summary>
    /// These handlers open sub-screens without force, so the current panel becomes prevState.
    /// </summary>
    public void OnClickNationGroup()
    {
        ChangeState(State.Nation);
    }

    public void OnClickEmblemGroup()
    {
        ChangeState(State.Emblem);
    }

    public void OnClickImageGroup()
    {
        ChangeState(State.BackSkin);
    }

    public void OnClickCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }

    public void OnClickOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    #endregion

	/// <summary>
	/// The draft state for one dialog session; panels read it and write into it through ref
	/// parameters.
	/// </summary>
	public class SetInfo 
	{
        public Club.ClubBase    myClub;
        public ClubMemberLevel  myAuthLevel;        
		public Club.ClubBase	clubBase;			//	등록 클럽
		public State			state;              //  호출 UI Layer
		public Action<SetInfo>  onCreate;      		
		public Action			onMoveClubMain;
    }

    /// <summary>
    /// The contract each panel implements: OnEnter sets up the panel and the frame, Adjust writes
    /// the selection into SetInfo on OK, and OnExit runs when the panel is left.
    /// </summary>
    public interface IState
	{
        void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref SetInfo setInfo);
        void OnExit(ref SetInfo setInfo);
        void Adjust(ref SetInfo setInfo);
    }
    
	/// <summary>
	/// The values index stateMachine, and Max serves as both the array length and the "no state"
	/// marker.
	/// </summary>
	public enum State
	{
        CreateMain,
        SetupMain,
		Nation,
        Emblem,
        BackSkin,
        Result,
		Max,
	}
}
