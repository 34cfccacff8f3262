/*
 * Shows a warning or penalty message box during network matches. On each state entry,
 * SetActive(StateType) reads the penalty type from the game interface. When it changes to a new
 * warning or penalty, the title, message and title color are filled in and a close timer starts,
 * which OnUpdate advances every tick while it runs. The box stays hidden in non-network modes and
 * in the pre-game info states, and OnClose stops the timer and hides the box.
 */
using UnityEngine;



using Match;



public class MatchMessageUI : UIBase, IGameStateUI {

    [SerializeField] private UILabel label_Title;



    [SerializeField] private UILabel label_Message;



    [SerializeField] private UILabel label_Touch;



    [SerializeField] private float closeTime = 0f;



    /// <summary>
    /// Values line up with the integer penalty type from the game interface, which is compared
    /// against Warning and Panelty and then cast to this enum.
    /// </summary>
    private enum type {

        None = 0,

        Warning = 1,

        Panelty = 2,

        MessageMax = 3,

    }



    /// <summary>
    /// Last warning or penalty type read from the game interface; SetMessage picks its text and
    /// color from this value.
    /// </summary>
    private type preType;



    /// <summary>
    /// Type currently on screen; reading the same penalty type again does not reopen or refresh the
    /// box.
    /// </summary>
    private type curType;



    private CustomTimer closeTimer;



    private GameManager gameMgr { get { return Instance.gameMgr; } }

    private GameInterface gameInterface { get { return gameMgr.gameInterface; } }



	public override void Init(){

		base.Init();



        closeTimer = new CustomTimer();



        // 고정 메세지 출력

        SetStatic();

        

        // 메세지 박스 출력 여부

        SetActive(false);

    }



	public override void Clear(){

		base.Clear();

    }



    public void Apply() {

        // 메세지 적용

        SetMessage();

    }



    private void SetStatic() {

        // 고정 메세지 세팅

        UIUtil.SetLabel(label_Touch, 910375);

    }



    private void SetMessage() {

        // 메세지 타입에 따른 메세지 반영

        int nTitleID = -1;

        int nMessageID = -1;

        Color color = new Color();



        // For None or any other value, both IDs stay at -1 and the color keeps its default.
        switch (preType) {

            case type.Warning:

                nTitleID = 910371;

                nMessageID = 910373;

                color = ContentsColorTBL.GetColor(ContentsColorType.Messagebox_Warning);

                break;

            case type.Panelty:

                nTitleID = 910372;

                nMessageID = 910374;

                color = ContentsColorTBL.GetColor(ContentsColorType.Messagebox_Panelty);

                break;

        }



        // Title

        UIUtil.SetLabel(label_Title, nTitleID, color);

        // Message

        UIUtil.SetLabel(label_Message, nMessageID);

    }



    public void OnClose() {

        if (closeTimer.Active == true)

            closeTimer.Active = false;



        SetActive(false);

    }



#region Match.IGameStateUI



    public void OnEnter(StateType state) {

        SetActive(state);

    }



    public void OnUpdate(StateType state) {

        if (closeTimer != null && closeTimer.Active)

            closeTimer.AddDeltaTime();

    }



    public void OnExit(StateType state) {

    }



    public void SetActive(StateType state) {

        bool bActive = true;



        // While no message has been shown yet, the box is hidden before the mode checks run.
        if (curType == type.None)

            SetActive(false);



        if (gameMgr.curModuleType == PlayModuleType.Network || gameMgr.curModuleType == PlayModuleType.NetworkView) {

            switch(state){

                case StateType.StartWait:

                case StateType.Wait:

                case StateType.MatchInfo:

                case StateType.AttackLineupInfo:

                case StateType.DefenseLineupInfo:

                    SetActive(false);

                    break;

                case StateType.PlayerStatusView:

                case StateType.PitchAndSteal:

                    if (gameInterface.paneltyType == (int)type.Warning || gameInterface.paneltyType == (int)type.Panelty) {

                        preType = (type)gameInterface.paneltyType;



                        // The box opens once per change of type: a warning followed by a penalty
                        // opens it twice, but repeated warnings open it only once.
                        if (curType != preType && preType != type.None) {

                            curType = preType;

                            bActive = true;

                            Apply();

                            if (closeTimer.Active == false) 

                                closeTimer.Active = true;

                            SetActive(bActive);

                        }

                    }

                    break;

            }



            // Once the timer's Time reaches 3, it is stopped, so OnUpdate no longer advances it.
            if (closeTimer.Time >= 3) {

                if (bActive == true) {

                    bActive = false;

                    closeTimer.Active = false;

                }

            }



        }

        else {

            bActive = false;

            SetActive(bActive);

        }

    }



#endregion



}
