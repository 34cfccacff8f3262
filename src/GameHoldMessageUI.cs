using UnityEngine;

/// <summary>
/// 견제/이닝교대 메시지 UI
/// </summary>
public class GameHoldMessageUI : UIBase, Match.IGameStateUI {

    /// <summary>
    /// 화면에 표시되는 텍스트 라벨
    /// </summary>
    [SerializeField]
    private UILabel label_Text;



    #region 프로퍼티



    //온라인 게임매니져
    private Match.GameManager gameMgr
    {
        get
        {
            // The manager is looked up on every access, so this screen holds no reference that
            // could go stale between matches.
            return Match.Instance.gameMgr;
        }
    }



    #endregion



    #region 함수



    /// <summary>
    /// UI를 초기화 한다.
    /// </summary>
    public override void Init()
    {
        base.Init();

        // 문구 설정
        Apply();
    }

    /// <summary>
    /// 정보를 UI에 갱신 한다.
    /// </summary>
    public void Apply()
    {
        if(label_Text != null)
        {
            // 온라인일때
            if(gameMgr.isNetworkGame)
            {
                // Online text is formatted with the pickoff limit from the rule table and the
                // current hold count, and it is rebuilt on each entry so the count stays current.
                UIUtil.SetLabel(label_Text, Manage.Utility.GetStringFormat(910311, (int)GameRuleTBL.GetData(GameRuleData.PickOffLimitCount), gameMgr.gameInfo.holdCount));
            }
            // 오프라인일때
            else
            {
                // Offline play shows a fixed message with no counts.
                UIUtil.SetLabel(label_Text, 910310);
            }
        }
    }

    /// <summary>
    /// 활성상태를 변경한다.
    /// </summary>
    override public void SetActive(bool value)
    {
        // 이미 활성화 여부가 일치할 경우엔 진행하지 않는다
        if (isActive == value)
        {
            // Returning early keeps the base class from re-running its show or hide work when
            // nothing changes.
            return;
        }

        base.SetActive(value);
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

        // 비활성화 상태일 경우 로직을 건너 뛴다.
        if(!isActive)
        {
            return;
        }

        // 최신 정보로 갱신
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
            // 수비일 때
            case Match.StateType.Hold:
            {
                // The warning appears only when the local player's team is fielding.
                bActive = gameMgr.defenseTeam.isMyTeam;
            }
            break;
            // 이닝교대 중일 때
            case Match.StateType.Control:
            {
                // 견제 중일 경우에 유지
                bActive = isActive;
            }
            break;
        }

        // Any other state hides the message.
        SetActive(bActive);
    }



    #endregion
}
