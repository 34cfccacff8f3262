/*
 * Pause popup that forwards its config and change clicks to actions set by a caller. Continue and
 * cancel close it, and exit hands off to the game interface. Entering any match state hides it.
 * Outside the Pause state, the change button is enabled only during PitchAndSteal, and only when
 * the game is not an AI game.
 */
using System;

using UnityEngine;



using Match;



public class MatchPausePopupUI : UIBase, IGameStateUI {

	[SerializeField] private UIButton button_Change;



    [SerializeField] private Unit.StringUIs unit_Strings;



    public Action onClickConfig;



    public Action onClickChange;    // 매치 중 타자 조작팀 변경 (AI vs Player)



    public Action onClickContinue;



    public Action onClickExit;



    private GameManager gameMgr { get { return Instance.gameMgr; } }

    private GameInterface gameInterface { get { return gameMgr.gameInterface; } }



    public override void Init() {

        base.Init();



        if (unit_Strings != null) {

            Unit.StringUIs.SetLabel(unit_Strings, 0, 910050);

            Unit.StringUIs.SetLabel(unit_Strings, 1, 910038);

            Unit.StringUIs.SetLabel(unit_Strings, 2, 910039);

            Unit.StringUIs.SetLabel(unit_Strings, 3, 910040);

            Unit.StringUIs.SetLabel(unit_Strings, 4, 910041);

            // The sixth label's text depends on whether the match is in home-run mode.
            Unit.StringUIs.SetLabel(unit_Strings, 5, gameMgr.isHomerunMode ? 910343 : 910340);

        }

    }



    public override bool Shuts() {

        Close();

        return true;

    }



    /// <summary>
    /// Continue, cancel and Shuts all go through here, so every one of them both hides the popup
    /// and calls OnTime(false, true).
    /// </summary>
    public void Close() {

        SetActive(false);

        gameInterface.OnTime(false, true);

    }



    public void OnClickConfig() {

        if (onClickConfig != null) {

            onClickConfig();

        }

    }



    public void OnClickChange() {

        if (onClickChange != null) {

            onClickChange();

        }

    }



    public void OnClickContinue() {

        Close();

    }



    /// <summary>
    /// Exit goes straight to the game interface with the current mode and module type, without
    /// closing the popup first.
    /// </summary>
    public void OnClickExit() {

        gameInterface.OnGameExit(Match.Instance.gameMode, gameMgr.curModuleType);

    }



    public void OnCancel() {

        Close();

    }



    private void SetEnableButton(StateType state) {

        if (button_Change == null) {

            return;

        }



        switch (state) {

            case StateType.PitchAndSteal:

                SetEnable(button_Change, !gameMgr.isAIGame);

                break;

            default:

                SetEnable(button_Change, false);

                break;

        }

    }



    private void SetEnable(UIButton btn, bool bEnable) {

        if (btn == null) {

            return;

        }



        UIUtil.SetButtonEnable(btn, bEnable);



        UIWidget widget = btn.GetComponent<UIWidget>();

        if (widget != null) {

            // A disabled button is also dimmed to 40% alpha.
            widget.alpha = bEnable ? 1f : 0.4f;

        }

    }



#region Match.IGameStateUI



    public void OnEnter(StateType state) {

        SetActive(state);



        // In the Pause state, the change button keeps whatever enabled state it already had.
        if (state != StateType.Pause) {

            SetEnableButton(state);

        }

    }



    public void OnUpdate(StateType state) {

    }



    public void OnExit(StateType state) {

    }



    public void SetActive(StateType state) {

        // Every state maps to hidden, so entering any state hides the popup without going through
        // Close.
        bool bActive = false;



        SetActive(bActive);

    }



#endregion

}
