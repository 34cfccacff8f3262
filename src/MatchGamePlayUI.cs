/*
 * Owns the match-screen panels and forwards game state changes to them. Init reserves one base
 * slot per MatchUI entry, loads each panel by resource name, and registers every panel that
 * implements IGameStateUI in a shared GameStateUI collection. OnEnter, OnUpdate and OnExit then
 * pass each state to that collection, where panels such as GameResultUI decide from the state
 * whether to show. Clear drops the panel references and empties the collection before the base
 * clear runs.
 */
using UnityEngine;
using Match;

public class MatchGamePlayUI : UIManager, IGameStateUI
{
    /// <summary>
    /// Each member is also the slot index passed to Active, and Max sets how many slots NewBases
    /// reserves. A new panel needs its entry placed before Max.
    /// </summary>
    enum MatchUI
    {
        GameStart,
        OffenceLineup,
        DefenceLineup,
        GameResult,
        StartWait,
        Wait,
        NameCard,
        Bottom,
        Max,
    }

    [HideInInspector] public MatchGameStartUI startUI { get; private set; }
    [HideInInspector] public MatchOffenceLineupUI offenceLineupUI { get; private set; }
    [HideInInspector] public MatchDefenceLineupUI defenceLineupUI { get; private set; }
    [HideInInspector] public GameResultUI resultUI { get; private set; }
    [HideInInspector] public GameStartWaitUI startWaitUI { get; private set; }
    [HideInInspector] public GameWaitUI waitUI { get; private set; }
    [HideInInspector] public GameNameCardUI nameCardUI { get; private set; }
    [HideInInspector] public GameBottomUI bottomUI { get; private set; }

    GameStateUI stateUIs { get; set; }
    GameManager gameMgr { get { return Instance.gameMgr; } }
    GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    GameInterface gameInterface { get { return gameMgr.gameInterface; } }

    public override void Init()
    {
        // Created before the LoadUI calls, because LoadUI registers state panels only while
        // stateUIs is non-null.
        stateUIs = new GameStateUI();

        // NewBases runs before any LoadUI so that every MatchUI index already has a slot.
        NewBases((int)MatchUI.Max);
        base.Init();

        startUI = LoadUI<MatchGameStartUI>(MatchUI.GameStart, "StartUI");
        offenceLineupUI = LoadUI<MatchOffenceLineupUI>(MatchUI.OffenceLineup, "OffenceLineupUI");
        defenceLineupUI = LoadUI<MatchDefenceLineupUI>(MatchUI.DefenceLineup, "DefenceLineupUI");
        resultUI = LoadUI<GameResultUI>(MatchUI.GameResult, "ResultUI");
        startWaitUI = LoadUI<GameStartWaitUI>(MatchUI.StartWait, "StartWaitUI");
        waitUI = LoadUI<GameWaitUI>(MatchUI.Wait, "WaitUI");
        nameCardUI = LoadUI<GameNameCardUI>(MatchUI.NameCard, "NameCardUI");
        bottomUI = LoadUI<GameBottomUI>(MatchUI.Bottom, "BottomUI");
    }

    public override void Clear()
    {
        startUI = null;
        offenceLineupUI = null;
        defenceLineupUI = null;
        resultUI = null;
        startWaitUI = null;
        waitUI = null;
        nameCardUI = null;
        bottomUI = null;
        // Emptied and then nulled, so state calls stop forwarding until Init runs again.
        stateUIs.Clear();
        stateUIs = null;

        base.Clear();
    }

    public void Update()
    {
    }

    T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        var ui = Active<T>((int)type, new UIResc(path), null, true, false);
        if (stateUIs != null)
        {
            // A panel without an IGameStateUI component is still loaded and returned, but it is
            // not registered for state calls.
            var gameStateUI = ui != null ? ui.GetComponent<IGameStateUI>() : null;
            if (gameStateUI != null)
            {
                stateUIs.Add(gameStateUI);
            }
        }
        return ui;
    }



    public void OnEnter(StateType state)
    {
        SetActive(state);
        // When this manager is hidden for a state, the child panels do not get OnEnter for that
        // state, though OnUpdate and OnExit are still forwarded.
        if (!isActive) return;
        if (stateUIs != null)
        {
            stateUIs.OnEnter(state);
        }
    }

    public void OnUpdate(StateType state)
    {
        if (stateUIs != null)
        {
            stateUIs.OnUpdate(state);
        }
    }

    public void OnExit(StateType state)
    {
        if (stateUIs != null)
        {
            stateUIs.OnExit(state);
        }
    }

    /// <summary>
    /// Active for every state listed below, and any other state hides the whole play UI.
    /// </summary>
    public void SetActive(StateType state)
    {
        bool value = false;
        switch (state)
        {
            case StateType.None:
            case StateType.StartWait:
            case StateType.Wait:
            case StateType.MatchInfo:
            case StateType.AttackLineupInfo:
            case StateType.DefenseLineupInfo:
            case StateType.PitcherAdmission:
            case StateType.BatterAdmission:
            case StateType.PlayerStatusView:
            case StateType.PitchAndSteal:
            //플레이볼
            case StateType.ThrowWait:
            case StateType.ThrowStart:
            case StateType.Throw:
            case StateType.Hit:
            case StateType.ThrowEnd:
            case StateType.Hold:
            case StateType.Control:
            case StateType.ControlEnd:
            //결과
            case StateType.TurnEnd:
            case StateType.HomeRun:
            case StateType.Score:
            case StateType.ChangeInning:
            case StateType.ChangeInningEnd:
            case StateType.ChangePlayer:
            case StateType.Pause:
            case StateType.GameEnd:
            case StateType.GameExit:
            case StateType.BenchClearing_Test:
                value = true; break;
        }
        SetActive(value);
    }
}
