using UnityEngine;

/// <summary>
/// 도루 견제 UI 입니다.
/// </summary>
public class GameStealThrowUI : UIBase, Match.IGameStateUI {



    //----- Prefab or Object Variables -----
    /// <summary>
    /// 도루 표시
    /// </summary>
    [SerializeField]
    private GameObject  object_isSteal;

    /// <summary>
    /// 도루 견제 버튼
    /// </summary>
    [SerializeField]
    private UIButtonEx  button_Throw;



    #region 프로퍼티



    //게임매니져
    private Match.GameManager   gameMgr
    {
        get
        {
            return Match.Instance.gameMgr;
        }
    }

    //게임정보
    private Match.GameInfo  gameInfo
    {
        get
        {
            return gameMgr.gameInfo;
        }
    }

    //플레이어 매니져
    private PlayerManager   playerMgr
    {
        get
        {
            return gameMgr.playerMgr;
        }
    }

    //도루 시도 여부
    private bool isSteal
    {
        get
        {
            // A steal counts here only when the local player's team is fielding.
            return ( gameMgr.gameInfo.isSteal && gameMgr.defenseTeam.isMyTeam );
        }
    }



    #endregion



    #region  함수



    /// <summary>
    /// UI를 초기화 한다.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if(button_Throw != null)
        {
            UIUtil.SetLabel(button_Throw.textLabel, 910037);
        }

        // 비활성화
        ApplyActive(false, false);
    }

    /// <summary>
    /// 정보를 UI에 갱신 한다.
    /// </summary>
    public void Apply()
    {
        switch(gameMgr.GetGameState())
        {
            case Match.StateType.ThrowStart:
            {
                ApplyActive(true, false);
            }
            break;

            case Match.StateType.Throw:
            {
                // The throw button shows only when throwing is not automatic. At ThrowEnd the
                // steal mark hides, but the button keeps that same rule.
                ApplyActive(true, !gameMgr.isAutoThrow);
            }
            break;

            case Match.StateType.ThrowEnd:
            {
                ApplyActive(false, !gameMgr.isAutoThrow);
            }
            break;
        }
    }

    /// <summary>
    /// 도루, 견제 버튼에 대한 정보를 갱신한다.
    /// </summary>
    /// <param name="isStealActive"> 도루 표시 활성화 유무 </param>
    /// <param name="throwActive"> 견제 버튼 활성화 유무 </param>
    private void ApplyActive(bool isStealActive, bool throwActive)
    {
        if(object_isSteal != null)
            UIUtil.SetActive(object_isSteal, isStealActive);

        if(button_Throw != null)
            UIUtil.SetActive(button_Throw, throwActive);
    }

    /// <summary>
    /// 견제버튼이 선택되었을 경우 호출된다.
    /// </summary>
    public void OnThrow()
    {
        // 수동 진행
        gameMgr.gameInterface.OnStealThrow();
    }



    #endregion



    #region 인터페이스



    /// <summary>
    /// 해당상태 진입 시 인터페이스
    /// </summary>
    /// <param name="state"> 진입하는 상태 </param>
    public void OnEnter(Match.StateType state)
    {
        // 상태에 대한 활성화 여부를 판별한다.
        SetActive(state);

        if(!isActive)
            return;

        // 최신 정보 갱신
        Apply();
    }

    /// <summary>
    /// 해당상태 유지 시 인터페이스
    /// </summary>
    /// <param name="state"> 지속되고 있는 상태 </param>
    public void OnUpdate(Match.StateType state)
    {
    }

    /// <summary>
    /// 해당상태 종료 시 인터페이스
    /// </summary>
    /// <param name="state"> 종료되는 상태 </param>
    public void OnExit(Match.StateType state)
    {
    }

    /// <summary>
    /// 메뉴 활성화에 대한 설정
    /// </summary>
    /// <param name="state"> 게임상태 </param>
    public void SetActive(Match.StateType state)
    {
        bool bActive = false;

        switch(state)
        {
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Control:
            {
                bActive = isSteal;
                
                // 2아웃 투스트라이크 풀카운트일때는 도루가 1루가 아니면 버튼이 안나오도록
                if(gameInfo.outCount == 2 && gameInfo.ballCount == 3 && gameInfo.strikeCount == 2)
                {
                    switch(playerMgr.runnerMgr.GetBaseRunnerState())
                    {
                        case BaseRunnerState.Base1B:
                        case BaseRunnerState.Base1B2B:
                        case BaseRunnerState.BaseFull:
                        {
                            bActive = false;
                        }
                        break;

                        case BaseRunnerState.Base1B3B:
                        {
                            // 3루에서 홈 도루 시도 시
                            bActive = gameInfo.stealInfo.steal3BtoHome && isSteal;
                        }
                        break;
                    }
                }
            }
            break;
        }

        SetActive(bActive);
    }



    #endregion
}
