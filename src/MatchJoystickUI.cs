using UnityEngine;

using System;

using System.Runtime.CompilerServices;



using Match;

public class MatchJoystickUI : UIBase, IGameStateUI {

    [SerializeField] private GameObject go_Joystick;



    [SerializeField] private UISprite sprite_StickMain;



    [SerializeField] private UIWidget widget_StickBack;



    [SerializeField] private UIWidget widget_InputArea;



    [SerializeField] private UIWidget widget_AnchorObj;



    private Joystick_N joystick;



    private Rect inputArea;



    private Vector3 centerPos = Vector2.zero;



    private Vector3 orgnalPos = Vector3.zero;



    public Action<Joystick_N.Result> onBeginEvent;



    public Action<Joystick_N.Result> onMoveEvent;



    public Action<Joystick_N.Result> onEndEvent;



    private bool isResize { get; set; }



    public bool isEnable {

        get {

            return joystick.options.isAvailable;

        }

    }



    public bool isReleaseReset { get; set; }



    public bool isDraging {

        get {

            return joystick.caches.isDragStart;

        }

    }



    public override void Init() {

        base.Init();



        if (go_Joystick != null) {

            orgnalPos = go_Joystick.transform.position;

        }



        joystick = new Joystick_N();



        var pos = GameUtil.NGUIWorldToScreen(widget_InputArea.transform.position);

        inputArea = new Rect(pos.x - widget_InputArea.width * 0.5f * GameUtil.resolutionToNGUI,

                             pos.y - widget_InputArea.height * 0.5f * GameUtil.resolutionToNGUI,

                             widget_InputArea.width * GameUtil.resolutionToNGUI,

                             widget_InputArea.height * GameUtil.resolutionToNGUI);



        joystick.Init(inputArea);

        joystick.onInit = OnInitStickEvent;

        joystick.onBegin = OnBeginStickEvent;

        joystick.onMove = OnMoveStickEvent;

        joystick.onEnd = OnEndStickEvent;



        isResize = true;



        if (go_Joystick != null) {

#if UNITY_EDITOR || UNITY_STANDALONE



#else

            go_Joystick.transform.position = Vector3.zero;

#endif

        }

    }



    public override void Clear() {

        go_Joystick = null;

        sprite_StickMain = null;

        widget_StickBack = null;

        widget_InputArea = null;



        joystick.Clear();

        joystick = null;



        base.Clear();

    }



    public override void SetActive(bool value) {

        if (isActive == value) {

            return;

        }



        base.SetActive(value);

        isResize = value;



    }



    void LateUpdate() {

        if (isResize) {

            if (widget_AnchorObj != null) {

                widget_AnchorObj.ResetAndUpdateAnchors();

            }



            if (widget_InputArea != null) {

                var pos = GameUtil.NGUIWorldToScreen(widget_InputArea.transform.position);

                inputArea = new Rect(pos.x - widget_InputArea.width * 0.5f * GameUtil.resolutionToNGUI,

                                     pos.y - widget_InputArea.height * 0.5f * GameUtil.resolutionToNGUI,

                                     widget_InputArea.width * GameUtil.resolutionToNGUI,

                                     widget_InputArea.height * GameUtil.resolutionToNGUI);



                joystick.OnResize(inputArea);

            }



            isResize = false;

        }

    }



    public void Refresh() {

        if (UIUtil.IsOverUI() || TutorialManager.Inst.IsTutorial()) {

            return;

        }



        joystick.OnUpdate();

    }



    public void ForceRefresh() {

        joystick.OnUpdate();

    }



    public void MoveStick(Vector3 deltaPos) {

        sprite_StickMain.transform.localPosition = deltaPos;

    }



    public void SetEnable(bool bEnable) {

        if (joystick != null) {

            joystick.options.isAvailable = bEnable;

        }

    }



    void OnInitStickEvent(Vector2 centerPosition) {

        if (go_Joystick != null && inputArea.Contains(centerPosition)) {

            go_Joystick.transform.position = GameUtil.ScreenToNGUIWorld(centerPosition);

        }



        centerPos = centerPosition;

        var stickBackRect = new Rect(centerPosition.x - widget_StickBack.width * 0.5f,

                                      centerPosition.y - widget_StickBack.height * 0.5f,

                                      widget_StickBack.width,

                                      widget_StickBack.height);



        joystick.OnRePotiion(stickBackRect, centerPos);

    }



    void OnBeginStickEvent(Joystick_N.Result result) {

        MoveStick(result.deltaPosition);



        if (onBeginEvent != null) {

            onBeginEvent(result);

        }

    }



    void OnMoveStickEvent(Joystick_N.Result result) {

        MoveStick(result.deltaPosition);



        if (onMoveEvent != null) {

            onMoveEvent(result);

        }

    }



    void OnEndStickEvent(Joystick_N.Result result) {

        ResetBack();



        if (onEndEvent != null) {

            onEndEvent(result);

        }

    }



    void ResetBack() {

        if (isReleaseReset == false) {

            return;

        }



        if (go_Joystick != null) {

            go_Joystick.transform.localPosition = Vector3.zero;

        }

    }



#region Match.IGameStateUI



    private GameManager gameMgr { get { return Instance.gameMgr; } }

    private GameInfo gameInfo { get { return gameMgr.gameInfo; } }



    public void OnEnter(StateType state) {

        SetActive(state);



        switch (state) {

            case StateType.PitchAndSteal:

                MoveStick(Vector3.zero);



                if (gameMgr.attackTeam.isMyTeam) {

                    bool isEnable = gameMgr.isAutoTracking ? false : true;

                    SetEnable(isEnable);

                }

                else if (gameMgr.defenseTeam.isMyTeam) {

                    SetEnable(true);

                }



                joystick.ResetData();

                break;

            default:

                if (gameMgr.defenseTeam.isMyTeam) {

                    SetEnable(false);

                }

                break;

        }

    }



    public void OnUpdate(StateType state) {

    }



    public void OnExit(StateType state) {

    }



    public void SetActive(StateType state) {

        bool bActive = false;



        switch (state) {

            case StateType.PitchAndSteal:

                if (gameMgr.attackTeam.isMyTeam) {

                    bActive = !gameMgr.isAutoTracking;

                }

                else if (gameMgr.defenseTeam.isMyTeam) {

                    bActive = true;

                }

                break;

            case StateType.ThrowWait:

            case StateType.ThrowStart:

            case StateType.Throw:

                if (gameMgr.attackTeam.isMyTeam) {

                    if (!gameMgr.isAutoTracking && gameInfo.hitResult != HitResult.Balls) {

                        if (joystick.options.isAvailable) {

                            bActive = true;

                        }

                    }

                }

                break;

        }



        SetActive(bActive);

    }



#endregion

}
