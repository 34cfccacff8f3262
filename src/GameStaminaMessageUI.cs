using UnityEngine;

/// <summary>
/// 스테미너 경고 메시지 UI
/// </summary>
public class GameStaminaMessageUI : UIBase, Match.IGameStateUI {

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
            return Match.Instance.gameMgr;
        }
    }

    //현재 투수
    private Match.Player    pitcher
    {
        get
        {
            return gameMgr.defenseTeam.pitcher;
        }
    }



    #endregion



    #region 함수



    /// <summary>
    /// 라벨 정보를 갱신한다.
    /// </summary>
    public void Apply()
    {
        int remainStamina = 0;

        // The remaining stamina is filled in by the out parameter, and the visibility that call
        // decides overrides what OnEnter set.
        bool isShow = pitcher.IsShowPitcherStaminaWarning(out remainStamina);

        SetActive(isShow);

        if(label_Text != null)
        {
            UIUtil.SetLabel(label_Text, Manage.Utility.GetStringFormat(910339, remainStamina));
        }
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
            case Match.StateType.PitchAndSteal:
            {
                // The warning is considered only in PitchAndSteal during manual games, and Apply
                // then checks the pitcher's stamina.
                bActive = gameMgr.isManualGame;
            }
            break;
        }

        SetActive(bActive);
    }



    #endregion
}
