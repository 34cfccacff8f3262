/*
 * Confirmation popup shown before the home run derby. It displays the derby rounds, an auto-mode
 * toggle and Ok and Cancel buttons. Apply stores the caller's callback, fills the round display
 * from the derby manager and syncs the toggle. Ok, Cancel and a close request each play a sound,
 * hide the box and then pass Ok or Cancel to the stored callback.
 */
using UnityEngine;
using Manage;
using Season;
using Match;
using Unit;

public class SeasonHRDerbyStartBoxUI : UIBase
{
    [SerializeField]
    private StringUIs unit_strings;
    //----------------------------------------------------------
    [SerializeField]
    private GameObject root_RoundUIs;

    [SerializeField]
    private GameObject prefab_RoundUIs;

    [SerializeField]
    private UIToggle toggle_AutoMode;

    private HRDerbyRoundUIs uiRoundUIs;

    // ================================================================== //
    public static SeasonHRDerbyStartBoxUI Open(dgMsgInvoke onMsg)
    {
        SeasonHRDerbyStartBoxUI ui = MainUI.ActiveUI<SeasonHRDerbyStartBoxUI>(UI.SeasonHRDerbyStartBoxUI, new UIResc("Season/SeasonHRDerbyStartBoxUI"));
        if (ui != null)
        {
            ui.Apply(onMsg);
        }
        return ui;
    }
    // ================================================================== //
    SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    private dgMsgInvoke onMessage { get; set; }
    // ================================================================== //
    public override void Init()
    {
        base.Init();

        uiRoundUIs = MakeUI<HRDerbyRoundUIs>(root_RoundUIs, new UIResc("Match/HRDerbyRoundUIs", prefab_RoundUIs != null));

        SmallBoxBaseFrameUI baseFrameUI = GetComponent<SmallBoxBaseFrameUI>();
        if (null != baseFrameUI)
        {
            baseFrameUI.SetTitleString((int)Message.SEASON_HRDERBY_TITLE_START);
        }
        unit_strings.Apply((int)StringUIs.UI.MoveRound, (int)Message.SEASON_HRDERBY_START_MOVE);
        unit_strings.Apply((int)StringUIs.UI.StartRound, (int)Message.SEASON_HRDERBY_START_PLAY);
        unit_strings.Apply((int)StringUIs.UI.AutoMode, (int)Message.SEASON_HRDERBY_START_AUTO);
    }

    public override void Clear()
    {
        base.Clear();
    }
    //----------------------------------------------------------
    public override bool Shuts()
    {
        // A close request counts as Cancel, so the caller gets an answer either way.
        OnCancel();
        return true;
    }

    public void OnOk()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        OnMessage(MsgID.Ok);
    }

    public void OnCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnMessage(MsgID.Cancel);
    }

    //----------------------------------------------------------

    private void OnMessage(MsgID msgID)
    {
        // The box is already inactive by the time the callback runs.
        SetActive(false);
        if (onMessage != null)
        {
            onMessage(msgID);
        }
    }

    //----------------------------------------------------------
    public void Apply(dgMsgInvoke onMessage)
    {
        // Replaces any callback from an earlier Apply, so only the latest caller hears the answer.
        this.onMessage = onMessage;

        if (null != uiRoundUIs)
        {
            // The round display is filled only if Init managed to create it.
            uiRoundUIs.ApplyRounds(seasonMgr.hrDerbyMgr.rounds);
        }

        SetAutoMode();
    }
    //----------------------------------------------------------
    void SetAutoMode()
    {
        // The toggle shows the season's quick-derby choice; OnAutoMode sets it from the toggle.
        UIUtil.SetActive(toggle_AutoMode, true);
        toggle_AutoMode.Set(seasonMgr.isQuickHRDerby, false);
    }
    //----------------------------------------------------------
    public void OnAutoMode()
    {
        // The setting changes as soon as the toggle moves, before Ok or Cancel, and cancelling
        // does not restore the earlier value.
        seasonMgr.SetQuickHRDerby(toggle_AutoMode.value);
    }

}
