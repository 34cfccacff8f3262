/*
 * Shows one exclamation or question mark effect over a player, placed under that player's pitcher
 * or defender anchor. Init creates a single hidden instance of each mark from its prefab and
 * registers OnShowError with the game interface under "OnShowError", so the game raises marks by
 * passing an object array. Showing a mark reparents that single instance, so a second request
 * moves the existing mark rather than adding another. Marks stay visible until OnEnter reaches one
 * of the states that hides both.
 */
using UnityEngine;

public class GameErrorUI : UIBase, Match.IGameStateUI
{
    public enum MarkType
    {
        Exclamation = 0,          // 느낌표
        Question,                 // 물음표
    }

    public enum ShowType
    {
        Pitcher = 0,              // 투수
        Defender,                 // 수비수비
    }

    [SerializeField] private GameObject prefab_Exclamation;        // 느낌표
    [SerializeField] private GameObject prefab_Question;           // 물음표

    /// <summary>
    /// Runtime instances created in Init. There is at most one of each, shared by every player.
    /// </summary>
    private GameObject eff_Exclamation;
    private GameObject eff_Question;

    //==========================================
    // 1) 게임 정보 변수 / 내부 함수
    //==========================================
    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    //==========================================
    // Base
    //==========================================
    public override void Init()
    {
        base.Init();

        // Checking the instance for null keeps a repeated Init from instantiating a second copy.
        if (prefab_Exclamation != null && eff_Exclamation == null)
        {
            eff_Exclamation = GameObject.Instantiate(prefab_Exclamation);
            UIUtil.SetActive(eff_Exclamation, false);
        }

        if (prefab_Question != null && eff_Question == null)
        {
            eff_Question = GameObject.Instantiate(prefab_Question);
            UIUtil.SetActive(eff_Question, false);
        }

        // The handler is registered during Init, so marks cannot be raised through the interface
        // before Init has run.
        gameMgr.gameInterface.AddDelegate("OnShowError", OnShowError);
    }

    public void OnShow(Match.Player player, MarkType markType, ShowType showType)
    {
        // If showType matches neither case, parent stays null, and assigning it moves the mark to
        // the scene root.
        Transform parent = null;
        switch (showType)
        {
            case ShowType.Pitcher://투수
                {
                    parent = player.pitchBadRoot.transform;
                    break;
                }
            case ShowType.Defender://수비수
                {
                    parent = player.defenderBadRoot.transform;
                    break;
                }
        }
        switch (markType)
        {
            case MarkType.Exclamation://느낌표
                {
                    if (eff_Exclamation != null)
                    {
                        eff_Exclamation.transform.parent = parent;
                        // Resetting local position and scale after reparenting puts the mark
                        // exactly on the anchor at unit scale, whatever its previous parent was.
                        eff_Exclamation.transform.localPosition = Vector3.zero;
                        eff_Exclamation.transform.localScale = Vector3.one;
                        UIUtil.SetActive(eff_Exclamation, true);
                    }
                    break;
                }
            case MarkType.Question://물어표
                {
                    if (eff_Question != null)
                    {
                        eff_Question.transform.parent = parent;
                        eff_Question.transform.localPosition = Vector3.zero;
                        eff_Question.transform.localScale = Vector3.one;
                        UIUtil.SetActive(eff_Question, true);
                    }
                    break;
                }
        }
    }

    public void OnShowError(object[] args)
    {
        if (args == null)
            return;

        // Expected layout: index 0 is the Player, index 1 a MarkType and index 2 a ShowType. A
        // null array or a non-Player first element returns without showing anything.
        Match.Player player = args[0] as Match.Player;
        if (player == null)
            return;

        MarkType markType = (MarkType)args[1];
        ShowType showType = (ShowType)args[2];

        OnShow(player, markType, showType);
    }

    //==========================================
    // 2) 상태 함수
    //==========================================
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (this.isActive == false)
            return;

        // These states begin a new pitch or turn, so both marks are hidden here. In other active
        // states, any mark shown earlier stays up.
        switch (state)
        {
            case Match.StateType.StartWait:              // 시작 대기 상태
            case Match.StateType.Wait:                   // 대기
            case Match.StateType.MatchInfo:              // 경기 정보
            case Match.StateType.AttackLineupInfo:       // 공격팀 라인업
            case Match.StateType.DefenseLineupInfo:      // 수비팀 라인업
            case Match.StateType.PitcherAdmission:
            case Match.StateType.BatterAdmission:
            case Match.StateType.PitchAndSteal:          // 자동 투구 진행/스틸 입력
            case Match.StateType.ThrowWait:              // 수비블럭 판정 대기
            case Match.StateType.TurnEnd:                //사이햇동끝나면 true
            {
                UIUtil.SetActive(eff_Exclamation, false);
                UIUtil.SetActive(eff_Question, false);
            }
            break;
        }
    }

    public void OnUpdate(Match.StateType state)
    {

    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        // The panel is visible in every state listed here and hidden in any state not listed.
        bool value = false;

        switch (state)
        {
            case Match.StateType.None:
            case Match.StateType.StartWait:
            case Match.StateType.Wait:
            case Match.StateType.MatchInfo:
            case Match.StateType.AttackLineupInfo:
            case Match.StateType.DefenseLineupInfo:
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
            case Match.StateType.TurnEnd:                //사이햇동끝나면 true
            case Match.StateType.HomeRun:
            case Match.StateType.Score:
            case Match.StateType.ChangeInning:
            case Match.StateType.ChangeInningEnd:
            case Match.StateType.ChangePlayer:
            case Match.StateType.Pause:
            case Match.StateType.GameEnd:
            case Match.StateType.GameExit:
                value = true;
                break;
        }
        base.SetActive(value);
    }
}
