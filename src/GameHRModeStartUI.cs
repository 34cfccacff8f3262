/*
 * Countdown panel shown only during PitcherAdmission. Entering that state, and every update,
 * passes the game's home run mode start time to the timer item.
 */
using UnityEngine;

using Match;

public class GameHRModeStartUI : UIBase, IGameStateUI
{
    #region ########## variables ##########
    [SerializeField]
    ControlTimerUI item_TimerUI;

    #region ##### GameMgr ##########################################################################################################################
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    #endregion ##########################################################################################################################

    #endregion ##########################################################################################################################

    #region ########## public ##########
    #region ##### Method ##########################################################################################################################
    public void Refresh()
    {
        if (item_TimerUI != null)
        {
            // Negative start times are clamped, so -0.4 shows as 0 instead of a negative count.
            item_TimerUI.Apply(Mathf.Max(0f, gameMgr.gameInfo.hrModeStartTime));
        }
    }
    #endregion ##########################################################################################################################

    #region ##### IGameStateUI ##########################################################################################################################
    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (isActive == false) { return; }

        // detail
        {
            Refresh();
        }
    }

    public void OnUpdate(StateType state)
    {
        // Runs on every update, even while the panel is hidden; Refresh still writes to the timer
        // item then.
        Refresh();
    }
    public void OnExit(StateType state)
    {

    }

    public void SetActive(StateType state)
    {
        bool bActive = false;

        switch (state)
        {
            // PitcherAdmission is the only state that shows this panel.
            case StateType.PitcherAdmission:
            {
                bActive = true;
            }
            break;
        }

        SetActive(bActive);
    }
    #endregion ##########################################################################################################################
    #endregion ##########################################################################################################################
}
