/*
 * Shows the homerun-derby round numbers and a round progress widget built from a prefab. Init
 * creates the HRDerbyRoundUIs child under root_RoundUIs. Apply then writes the current and next
 * round labels and passes the derby's rounds to that child, with or without animation. The class
 * does not follow game states, and Init must run before Apply for the rounds to show.
 */
using UnityEngine;

/** @brief  홈런 더비 모드 뷰어 컨텐츠 단
 */
public class HRDerbyScheduleUI : UIBase
{
    [SerializeField] private UILabel label_RoundNo;     // 라운드수
    [SerializeField] private UILabel label_NextRoundNo; // 다음라운드수
    [SerializeField] private GameObject root_RoundUIs;  // 라운드 ui들의 부모
    [SerializeField] private GameObject prefab_RoundUIs;

    private HRDerbyRoundUIs uiRoundUIs;                         // 홈런더비 라운드 상태표시창

    private dgMsgInvoke onMessage { get; set; }

    #region 프로퍼티
    /// 인터페이스 데이터
    public Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    public Match.DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }

    public Match.HRDerby hrDerby
    {
        get { return this.dataMgr.hrDerby; }
    }

    /// <summary>
    /// 현재 진행 회차
    /// </summary>
    public int roundNumber
    {
        get { return hrDerby.GetRoundNumber(); }
    }

    /// <summary>
    /// 다음 진행 회차
    /// </summary>
    public int nextNoRound
    {
        // Always the current round plus one; for example, round 2 shows 3 as next.
        get { return roundNumber + 1; }
    }
    #endregion
    
    #region 오버라이드


    public override void Init()
    {
        base.Init();
        // Apply skips the round widget when this creation yields null.
        uiRoundUIs = MakeUI<HRDerbyRoundUIs>(root_RoundUIs, new UIResc("Match/HRDerbyRoundUIs", prefab_RoundUIs), true, false);
    }

    public override void Clear()
    {
        base.Clear();

    }

    public override bool Shuts()
    {
        return true;
    }
    #endregion

    /// <summary>
    /// 적용
    /// </summary>
    public void Apply(bool isAnim)
    {
        SetRoundNo();
        SetRounds(hrDerby.rounds, isAnim);
    }

    /// <summary>
    /// 라운드 세팅
    /// </summary>
    /// <param name="rounds"></param>
    void SetRounds(Match.HRDerbyRounds rounds, bool isAnim)
    {
        if (null == uiRoundUIs)
        {
            return;
        }

        // With isAnim, ApplyRounds gets the rounds alone; without it, true is passed as a second
        // argument.
        if (isAnim)
        {
            uiRoundUIs.ApplyRounds(hrDerby.rounds);
        }
        else
        {
            uiRoundUIs.ApplyRounds(hrDerby.rounds, true);
        }
    }

    /// <summary>
    /// 라운드넘버 세팅
    /// </summary>
    void SetRoundNo()
    {
        // Both labels are formatted from string table entries with the round numbers.
        UIUtil.SetLabel(label_RoundNo, Manage.Utility.GetStringFormat(910110, roundNumber));
        UIUtil.SetLabel(label_NextRoundNo, Manage.Utility.GetStringFormat(910111, nextNoRound));
    }
}
