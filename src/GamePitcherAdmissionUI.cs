using UnityEngine;
using Unit;

/// <summary>
/// 투수 등판 정보를 표시하고 있는 UI
/// </summary>
public class GamePitcherAdmissionUI : UIBase, Match.IGameStateUI {



    //----- Prefab or Object Variables -----
    /// <summary>
    /// 마운드에 표시하는 투수정보
    /// </summary>
    [SerializeField]
    private PlayerBaseUI unit_playerBase;

    /// <summary>
    /// 승, 패, 세이브 기록 유닛
    /// </summary>
    [SerializeField]
    private PlayerRecordUI unit_playerRecord;

    /// <summary>
    /// 텍스트들
    /// </summary>
    [SerializeField]
    private StringUIs unit_Strings;

    /// <summary>
    /// Every sprite in this array gets tinted with the pitcher's team color in Apply.
    /// </summary>
    [SerializeField]
    private UISprite[] sprite_TeamColors;



    #region 프로퍼티



    //온라인 게임매니져
    private Match.GameManager gameMgr
    {
        get
        {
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

        // 문자열 설정
        SetString();
    }

    public void Apply()
    {
        // 선발/불펜 투수 정보 설정
        if(unit_playerBase != null)
        {
            // Apply reads the defending team's current pitcher, so it has to run after the pitcher
            // change has been made in the game manager.
            unit_playerBase.Apply(gameMgr.defenseTeam.pitcher.playerBase);
            unit_playerBase.SetTeamEmblemFromTeamID(gameMgr.defenseTeam.teamInfo.teamID, UnitEnum.TeamEmblem.Emblem_Primart);
            unit_playerBase.SetTeamSubColorFromTeamID(gameMgr.defenseTeam.teamInfo.teamID, 0.4f);
        }

        // 승, 패, 세이브 기록 설정
        if(unit_playerRecord != null)
        {
            // The false argument is passed as it stands and is not interpreted here.
            unit_playerRecord.Apply(Manage.Utility.GetRecord(false));
        }

        if (sprite_TeamColors != null)
        {
            // The team number is cast to byte, so values above 255 would wrap around.
            var color = Manage.Utility.GetTeamColor((byte)gameMgr.defenseTeam.pitcher.playerBase.teamNo);
            for (int i = 0; i < sprite_TeamColors.Length; ++i)
            {
                UIUtil.SetColor(sprite_TeamColors[i], color);
            }
        }
    }

    /// <summary>
    /// 문자열 갱신
    /// </summary>
    private void SetString()
    {
        StringUIs.SetLabel(unit_Strings, 0, 910011);
        StringUIs.SetLabel(unit_Strings, 1, 910012);
        StringUIs.SetLabel(unit_Strings, 2, 910013);
        StringUIs.SetLabel(unit_Strings, 3, 910014);
        StringUIs.SetLabel(unit_Strings, 4, 910015);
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
        {
            return;
        }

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
            // 등판할때 활성화
            case Match.StateType.PitcherAdmission:
            {
                bActive = true;
            }
            break;
            // 교체모드 일때 포지션이 투수일때
            case Match.StateType.ChangePlayer:
            {
                // During a substitution this screen shows only when the defense is changing its
                // pitcher; other position changes are handled by other screens.
                bActive = gameMgr.defenseTeam.changePlayerRole == E_PLAYER_POSITION.ePP_P;
            }
            break;
        }

        SetActive(bActive);
    }



    #endregion
}
