/*
 * Shows the remaining play time of a home-run derby or home-run mode, plus a bonus-time label.
 * Each OnEnter and OnUpdate redraws the clock from dataMgr.hrDerby.info.playTime. When a Hit state
 * has a home run that travels past the bonus distance, a local flag is set, and the next TurnEnd
 * clears it and shows the bonus time.
 */
using UnityEngine;

public class GameHRTimerUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel label_Timer;                      //남은 시간    ui
    [SerializeField] private UILabel label_AddTime;                    //추가 시간    ui

    //==========================================
    // 1) 게임 정보 변수 / 내부 함수
    //==========================================
    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    private Match.DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }

    /// <summary>
    /// A local flag, separate from gameMgr.isHomerun. It is set in Hit when a home run beats the
    /// bonus distance and consumed at TurnEnd.
    /// </summary>
    private bool isHomerun { get; set; }

    //==========================================
    // Base
    //==========================================
    public override void Init()
    {
        base.Init();

        // The bonus label starts hidden. Nothing in this class hides it again after OnAddTime
        // shows it.
        if (label_AddTime != null)
            UIUtil.SetActive(label_AddTime, false);
    }

    public void Apply()
    {
        float time = dataMgr.hrDerby.info.playTime;
        // At zero or below, the label keeps its last text, so the clock stays at its final drawn
        // value.
        if (time <= 0.0f)
            return;

        //분/초 세팅
        int min = (int)(time / 60.0f);
        // For example, 75.9 seconds gives min 1 and sec 15, drawn as "01:15"; fractions are
        // truncated.
        int sec = (int)(time % 60.0f);

        //라벨 색 세팅
        UIColor color = (min == 0 && sec <= 10) ? CustomColor.Color_15 : CustomColor.Color_07;

        //시계 세팅
        UIUtil.SetLabel(label_Timer, string.Format("{0:D2}:{1:D2}", min, sec), color);
        UIUtil.MarkAsChanged(label_Timer);
    }

    public void OnAddTime()
    {
        float time = 0.0f;

        if (gameMgr.isHomerunMode)
            time = HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BonusTime);

        // If both mode flags are set, the derby value replaces the home-run-mode value because it
        // is read second.
        if (gameMgr.isHomerunDerby)
            time = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.BonusTime);

        // A zero or negative bonus leaves the label untouched.
        if (0.0f < time)
        {
            UIUtil.SetActive(label_AddTime, true);
            UIUtil.SetLabel(label_AddTime, string.Format("+{0}", (int)time));
        }
    }

    //==========================================
    // 2) 상태 함수
    //==========================================
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (this.isActive == false)
            return;

        Apply();

        switch (state)
        {
            // 알림판 타격 판정
            case Match.StateType.Hit:
                {
                    if (gameMgr.gameInfo.hitResult == Match.HitResult.Homerun)
                    {
                        float distance = 0.0f;
                        if (gameMgr.isHomerunDerby)
                            distance = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.BonusTime_Distance);
                        if (gameMgr.isHomerunMode)
                            distance = HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BonusTimeDistance);

                        // The distance must be strictly greater, so a hit exactly at the threshold
                        // earns no bonus.
                        if (distance < gameMgr.gameInfo.impactDistance)
                            isHomerun = true;
                    }
                }
                break;

            case Match.StateType.TurnEnd:
                if (isHomerun)
                {
                    isHomerun = false;
                    OnAddTime();
                }
                break;
        }
    }

    public void OnUpdate(Match.StateType state)
    {
        // Redraws on every update call, so the clock follows playTime.
        Apply();
    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        bool value = false;

        switch (state)
        {
            case Match.StateType.PitchAndSteal:          // 자동 투구 진행/스틸 입력
            case Match.StateType.ThrowWait:              // 수비블럭 판정 대기
            case Match.StateType.ThrowStart:             // 수비자가 볼을 처리하는 동작
            case Match.StateType.Throw:                  // 수비자는 볼을 송구하는 동작
            case Match.StateType.Hit:                    // 큰 타격의 경우 볼을 날리는 연출
            case Match.StateType.ThrowEnd:               // 타구의 위치가 확인된 후 타구처리 (송구/처리/단타연출)
            case Match.StateType.TurnEnd:                //사이햇동끝나면 true
            {
                value = true;
            }
            break;

            // In MatchInfo, the timer shows only in home-run mode, not in the derby.
            case Match.StateType.MatchInfo:              // 경기 정보
            {
                value = gameMgr.isHomerunMode;
            }
            break;

        }
        base.SetActive(value);
    }
}
