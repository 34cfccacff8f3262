/*
 * Shows the home run derby result popup: the round bracket built from hrDerbyMgr.rounds and a
 * result line chosen by the result round. Open activates the popup through MainUI, then applies
 * the callback and animation flag. Closing by OK or by back hides the popup and passes MsgID.Ok to
 * the stored callback.
 */
using UnityEngine;

public class SeasonHRDerbyResultBoxUI : UIBase
{
    [SerializeField]
    private Unit.StringUIs unit_strings;
    [SerializeField]
    private UILabel label_result;
    [SerializeField]
    private GameObject root_RoundUIs;
    [SerializeField]
    private GameObject prefab_RoundUIs;

    private HRDerbyRoundUIs uiRoundUIs;

    SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
    dgMsgInvoke onMessage { get; set; }


    public static SeasonHRDerbyResultBoxUI Open(dgMsgInvoke onMsg, bool isAnim)
    {
        SeasonHRDerbyResultBoxUI ui = MainUI.ActiveUI<SeasonHRDerbyResultBoxUI>(UI.SeasonHRDerbyResultBoxUI, new UIResc("Season/SeasonHRDerbyResultBoxUI"), true);
        if (null != ui)
        {
            ui.Apply(onMsg, isAnim);
        }
        return ui;
    }

    public override void Init()
    {
        base.Init();
        // The round view is created once from the prefab under root_RoundUIs; SetRounds does
        // nothing if it is missing.
        uiRoundUIs = MakeUI<HRDerbyRoundUIs>(root_RoundUIs, new UIResc("Match/HRDerbyRoundUIs", prefab_RoundUIs));

        SmallBoxBaseFrameUI boxUI = GetComponent<SmallBoxBaseFrameUI>();
        if (null != boxUI) boxUI.SetTitleString(911710);
        unit_strings.Apply(0, 911711);
    }
    public override void Clear()
    {
        base.Clear();
    }
    /// <summary>
    /// Back closes the popup through OnOk and always counts as handled.
    /// </summary>
    public override bool Shuts()
    {
        OnOk();
        return true;
    }

    public void OnOk()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnMessage(MsgID.Ok);
    }
    /// <summary>
    /// Hides first, then calls the callback, which may be null; SeasonHRDerbyResultScene opens the
    /// box without one.
    /// </summary>
    void OnMessage(MsgID msgID)
    {
        SetActive(false);
        if (null != onMessage) onMessage(msgID);
    }


    public void Apply(dgMsgInvoke onMessage, bool isAnim)
    {
        this.onMessage = onMessage;

        SetRounds(seasonMgr.hrDerbyMgr.rounds, isAnim);
        SetResult(seasonMgr.hrDerbyMgr.info.resultRound);
    }
    void SetRounds(Match.HRDerbyRounds rounds, bool isAnim)
    {
        if (null == uiRoundUIs) return;

        // The animated display calls ApplyRounds with the rounds only; the static display passes
        // an extra true.
        if (isAnim)
            uiRoundUIs.ApplyRounds(seasonMgr.hrDerbyMgr.rounds);
        else
            uiRoundUIs.ApplyRounds(seasonMgr.hrDerbyMgr.rounds, true);
    }
    void SetResult(int result)
    {
        int noString = 0;
        UIColor color = CustomColor.Color_20;

        // Results 4 and 3 share one text, 2 and 1 each have their own, and any other value gets
        // the default text.
        switch (result)
        {
            case 4: noString = 911712; color = CustomColor.Color_20; break;
            case 3: noString = 911712; color = CustomColor.Color_20; break;
            case 2: noString = 911713; color = CustomColor.Color_20; break;
            case 1: noString = 911714; color = CustomColor.Color_20; break;
            default:noString = 911715; color = CustomColor.Color_20; break;
        }

        UIUtil.SetLabel(label_result, noString, color);
    }
}
