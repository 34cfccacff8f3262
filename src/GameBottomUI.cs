/*
 * Shows the bottom-of-screen broadcast line and mission notice during a match, and decides for
 * each match state whether the panel is visible. Each frame, Update pulls the next broadcast text
 * from BroadCastManager and the next mission title from MissionNoticeManager, but only while the
 * matching flag says nothing is playing. Showing a message sets its flag and restarts its tween.
 * The flag stays set, blocking further pulls, until OnFinishBroadCast or OnFinishMissionNotice
 * clears it. State changes reach the panel through OnEnter, which runs the state-to-visibility
 * switch.
 */
using UnityEngine;

public class GameBottomUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel label_BroadCast;                // 방송 문구
    [SerializeField] private TweenAlpha tween_BroadCast;             // 방송 문구 애니메이션
    [SerializeField] private UILabel label_Mission;                  // 미션 통보 문구
    [SerializeField] private UILabel label_MissionTitle;             // 미션 통보 문구
    [SerializeField] private GameObject object_MissionGroup;
    [SerializeField] private TweenPosition tween_Mission;

    //==========================================
    // 1) 게임 정보 변수 / 내부 함수
    //==========================================
    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    /// <summary>
    /// True from SetBroadCast until OnFinishBroadCast. While it is true, Update does not ask
    /// BroadCastManager for another message, so broadcasts show one at a time.
    /// </summary>
    private bool isPlayBroadCast { get; set; }
    /// <summary>
    /// The same gate for mission notices: SetNotice sets it and only OnFinishMissionNotice clears
    /// it.
    /// </summary>
    private bool isPlayMissionNotice { get; set; }

    //==========================================
    // Base
    //==========================================
    public override void Init()
    {
        base.Init();

        // Init starts with the mission group hidden and the broadcast label empty, so nothing
        // shows until Update pulls a message.
        if (label_MissionTitle != null)
            UIUtil.SetLabel(label_MissionTitle, 936010);

        if (object_MissionGroup != null)
            UIUtil.SetActive(object_MissionGroup, false);

        if (label_BroadCast != null)
            UIUtil.SetLabel(label_BroadCast, string.Empty);
    }

    public override void SetActive(bool value)
    {
        // Skips base.SetActive when visibility already has the requested value. The state-driven
        // SetActive overload below calls base.SetActive directly, so it does not pass through this
        // check.
        if (isActive == value)
            return;

        base.SetActive(value);
    }

    void Update()
    {
        if (isPlayBroadCast == false)
        {
            string broadcast = null;
            // The assignment inside the condition fetches once and tests for null. A null result
            // leaves the flag clear, so the next frame asks again.
            if ((broadcast = BroadCastManager.Inst.GetBroadCast()) != null)
                SetBroadCast(broadcast);
        }

        if (isPlayMissionNotice == false)
        {
            string missionTitle = null;
            if ((missionTitle = MissionNoticeManager.Inst.Get()) != null)
                SetNotice(missionTitle);
        }
    }

    void SetNotice(string text)
    {
        // A null or empty title returns before the flag is set, so Update keeps polling on the
        // following frames.
        if (string.IsNullOrEmpty(text))
            return;

        if (label_Mission != null)
            UIUtil.SetLabel(label_Mission, Manage.Utility.GetStringFormat(936034, new object[] { text }));

        if (object_MissionGroup != null)
            UIUtil.SetActive(object_MissionGroup, true);

        if (tween_Mission != null)
        {
            // Enabling and then rewinding the tween replays it from its start for each new notice,
            // even if it already ran to the end.
            tween_Mission.enabled = true;
            tween_Mission.ResetToBeginning();
        }

        isPlayMissionNotice = true;
    }

    void SetBroadCast(string text)
    {
        // Unlike SetNotice, there is no empty check here: any non-null text, including an empty
        // one, sets the flag.
        if (label_BroadCast != null)
            UIUtil.SetLabel(label_BroadCast, text);

        if (tween_BroadCast != null)
        {
            tween_BroadCast.enabled = true;
            tween_BroadCast.ResetToBeginning();
        }

        isPlayBroadCast = true;
    }

    public void OnFinishBroadCast()
    {
        // Clearing the label here keeps it blank between messages.
        if (label_BroadCast != null)
            UIUtil.SetLabel(label_BroadCast, string.Empty);

        isPlayBroadCast = false;
    }

    public void OnFinishMissionNotice()
    {
        if (object_MissionGroup != null)
            UIUtil.SetActive(object_MissionGroup, false);

        isPlayMissionNotice = false;
    }

    //==========================================
    // 2) 상태 함수
    //==========================================
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (this.isActive == false)
            return;
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        // Visible in the listed setup, inning-change and end states. In the in-play states it is
        // visible only for AI games, and it is hidden in any state not listed.
        bool value = false;
        switch (state)
        {
            case Match.StateType.None:
            case Match.StateType.StartWait:
            case Match.StateType.Wait:
            case Match.StateType.MatchInfo:
            case Match.StateType.AttackLineupInfo:
            case Match.StateType.DefenseLineupInfo:
            case Match.StateType.ChangeInning:
            case Match.StateType.ChangeInningEnd:
            case Match.StateType.GameEnd:
            case Match.StateType.GameExit:
                value = true;
                break;

            case Match.StateType.PitcherAdmission:
            case Match.StateType.BatterAdmission:
            case Match.StateType.PlayerStatusView:       // 선수 능력치 확인
            case Match.StateType.PitchAndSteal:          // 자동 투구 진행/스틸 입력
            case Match.StateType.ThrowWait:              // 수비블럭 판정 대기
            case Match.StateType.ThrowStart:             // 수비자가 볼을 처리하는 동작
            case Match.StateType.Throw:                  // 수비자는 볼을 송구하는 동작
            case Match.StateType.Hit:                    // 큰 타격의 경우 볼을 날리는 연출
            case Match.StateType.ThrowEnd:               // 타구의 위치가 확인된 후 타구처리 (송구/처리/단타연출)
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.TurnEnd:
            case Match.StateType.HomeRun:
            case Match.StateType.Score:
            case Match.StateType.ChangePlayer:
            case Match.StateType.Pause:
            {
                if (gameMgr.isAIGame)
                    value = true;

                break;
            }
        }
        base.SetActive(value);
    }
}
