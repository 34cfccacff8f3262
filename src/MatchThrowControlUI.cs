/*
 * Throw buttons for first, second, third and home, plus a relay button, shown only when the local
 * player controls throws manually on defense. Each button handler passes a base to
 * gameInterface.OnThrow, and OnEnter hides the relay button during a steal attempt.
 */
using UnityEngine;

public class MatchThrowControlUI : UIBase, Match.IGameStateUI
{
    [SerializeField] UIButton button_Throw_FB;
    [SerializeField] UIButton button_Throw_SB;
    [SerializeField] UIButton button_Throw_TB;
    [SerializeField] UIButton button_Throw_HB;
    [SerializeField] UIButton button_Relay;
    [SerializeField] Unit.StringUIs unit_StaticString;

    //==========================================
    // 1) 게임 정보 변수 / 내부 함수
    //==========================================
    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }
    private Match.GameInterface gameInterface
    {
        get { return gameMgr.gameInterface; }
    }
    private PlayerManager playerMgr
    {
        get { return gameMgr.playerMgr; }
    }

    private bool isSteal                // 스틸시도여부
    {
        // True only when a steal is being attempted and the player's team is defending.
        get { return gameMgr.gameInfo.isSteal && gameMgr.defenseTeam.isMyTeam; }
    }
    //==========================================
    // Base
    //==========================================
    public override void Init()
    {
        base.Init();
        SetStrings();
    }

    public override void Clear()
    {
        // Button references are dropped before base.Clear runs.
        button_Throw_FB = null;
        button_Throw_SB = null;
        button_Throw_TB = null;
        button_Throw_HB = null;
        button_Relay = null;
        base.Clear();
    }

    //==========================================
    // 4) 텍스트 세팅 함수
    //==========================================
    private void SetStrings()
    {
        // Indices 0 to 4 address the slots of unit_StaticString in its own order.
        Unit.StringUIs.SetLabel(unit_StaticString, 0, 910030);//송구 조작
        Unit.StringUIs.SetLabel(unit_StaticString, 1, 910033);//1루
        Unit.StringUIs.SetLabel(unit_StaticString, 2, 910034);//2루
        Unit.StringUIs.SetLabel(unit_StaticString, 3, 910035);//3루
        Unit.StringUIs.SetLabel(unit_StaticString, 4, 910036);//홈
    }

    //==========================================
    // 5) 조작 함수
    //==========================================
    public void OnThrow_FB()
    {
        gameInterface.OnThrow(Match.BaseType.Base_1);
    }

    public void OnThrow_SB()
    {
        gameInterface.OnThrow(Match.BaseType.Base_2);
    }

    public void OnThrow_TB()
    {
        gameInterface.OnThrow(Match.BaseType.Base_3);
    }

    public void OnThrow_HB()
    {
        gameInterface.OnThrow(Match.BaseType.Base_H);
    }

    public void OnRelay()
    {
        // The relay button passes BaseType.Max rather than a base, so OnThrow receives that value
        // for a relay.
        gameInterface.OnThrow(Match.BaseType.Max);
    }

    
    //==========================================
    // 6) 상태 함수
    //==========================================
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (this.isActive == false)
            return;

        // The panel is visible only when the player's team defends, so this hides the relay button
        // exactly when gameInfo.isSteal is true.
        if (button_Relay != null)
            UIUtil.SetActive(button_Relay, !isSteal);
    }

    public void OnUpdate(Match.StateType state)
    {

    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        bool value = false;
        switch (state)
        {
            case Match.StateType.Control:
                // Shown only in Control, and then only in a manual game where the player's team is
                // defending and automatic throwing is off.
                value = (gameMgr.isManualGame && gameMgr.defenseTeam.isMyTeam && !gameMgr.isAutoThrow) ? true : false;
                break;
        }
        base.SetActive(value);
    }
}
