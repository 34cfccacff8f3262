/*
 * Lists per-swing homerun-derby results as rows laid out by a grid. Init registers "OnHRHitResult"
 * and hides every row. The event handler unpacks a result type and three ints, reveals each row
 * whose type matches, fills it with the values and the current impact distance, and then
 * repositions the grid. Rows stay up across the swing states and are hidden again each time
 * PitchAndSteal is entered, so each pitch starts with an empty list.
 */
using UnityEngine;

/** @brief 홈런 더비 타격단계별 결과
 */

/*
 * 홈런 여부, 불스아이, 킬러, 버닝모드
 */
public class GameHRModeHitResultUI : UIBase, Match.IGameStateUI
{
    [SerializeField]  private GameHRModeHitResultItem[]     item_HitResults;

    [SerializeField]  private UIGrid                        grid_Object;

    #region Field

    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    public  Match.DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }

    public  Match.HRDerby        hrData
    {
        get { return dataMgr.hrDerby; }
    }

    private Match.HRDerbyRound playerRound
    {
        get { return (hrData == null) ? null : hrData.GetPlayerRound(); }
    }

    private Match.HRDerbyPlayerEx hrPlayer
    {
        get { return (playerRound == null) ? null : playerRound.GetUserPlayer(); }
    }

    /// <summary>
    /// Impact distance truncated toward zero; for example, 123.9 becomes 123.
    /// </summary>
    private int curDistance
    {
        get { return (int)(gameMgr.gameInfo.impactDistance); }
    }


    #endregion

    #region 오버라이드 함수

    public override void Init()
    {
        base.Init();

        //  게임 이벤트 등록
        gameMgr.gameInterface.AddDelegate("OnHRHitResult", OnHRHitResult);

        Reset();
    }

    /// <summary>
    /// 타자의 타격별 홈런 히트 결과
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    /// <param name="subValue"></param>
    /// <param name="rate"></param>
    private void OnHRHitResult(Match.HRGameResult type, int value, int subValue, int rate)
    {
        if(item_HitResults != null)
        {
            for(int i=0; i<item_HitResults.Length; ++i)
            {
                // More than one row may match a type, and each matching row is updated.
                if(item_HitResults[i].IsEqualType(type))
                {
                    item_HitResults[i].SetActive(true);
                    // Values are applied only if the row reports active after being switched on.
                    if(item_HitResults[i].isActive)
                    {
                        item_HitResults[i].Apply(value, subValue);
                        // The distance is read when the event arrives, so it reflects the impact
                        // of the swing being reported.
                        item_HitResults[i].SetRecord(curDistance, rate);
                    }
                }
            }
        }

        Reposition();
    }

    /// <summary>
    /// 상태 초기화
    /// </summary>
    private void Reset()
    {
        // Hides every row; called from Init and on each PitchAndSteal entry.
        for(int i=0; i<item_HitResults.Length; ++i)
        {
            item_HitResults[i].SetActive(false);
        }
    }


    /// <summary>
    /// 타자의 타격별 홈런 히트 결과 이벤트 등록 - event-
    /// </summary>
    /// <param name="args"></param>
    private void OnHRHitResult(object[] args)
    {
        if(args == null || args.Length <= 0)
        {
            return;
        }

        // Arguments are read by position as result type, value, subValue and rate, then forwarded
        // to the typed overload.
        Match.HRGameResult  type = (Match.HRGameResult)args[0];
        int                 value = (int)args[1];
        int                 subValue = (int)args[2];
        int                 rate= (int)args[3];
        OnHRHitResult(type, value, subValue, rate);
    }
    #endregion

    /// <summary>
    /// item들 reposition
    /// </summary>
    private void Reposition()
    {
        if(grid_Object != null)
        {
            // Sets the grid's repositionNow flag and also repositions immediately.
            grid_Object.repositionNow = true;
            grid_Object.Reposition();
        }
    }

    #region 게임상태

    public void OnEnter(Match.StateType state)
    {
        this.SetActive(state);

        if(!isActive)
        {
            return;
        }

        switch(state)
        {
            case Match.StateType.PitchAndSteal:
            {
                // Clearing on PitchAndSteal empties the result list at the start of each pitch.
                this.Reset();
            }
            break;
        }
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {}


    public void SetActive(Match.StateType state)
    {
        // The panel stays visible in every listed state; any state not listed hides it.
        bool isActive = false;
        switch(state)
        {
            case Match.StateType.None:
            case Match.StateType.StartWait:
            case Match.StateType.Wait:              
            case Match.StateType.MatchInfo:         
            case Match.StateType.AttackLineupInfo:
            case Match.StateType.DefenseLineupInfo: 
            case Match.StateType.PitcherAdmission:  
            case Match.StateType.BatterAdmission:   
            case Match.StateType.PlayerStatusView:  
            case Match.StateType.PitchAndSteal:     
            case Match.StateType.ThrowWait:         
            case Match.StateType.ThrowStart:        
            case Match.StateType.Throw:             
            case Match.StateType.Hit:               
            case Match.StateType.ThrowEnd:          
            case Match.StateType.Hold:              
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.TurnEnd:
            case Match.StateType.HomeRun:
            case Match.StateType.Score:
            case Match.StateType.ChangeInning:
            case Match.StateType.ChangeInningEnd:
            case Match.StateType.ChangePlayer:
            case Match.StateType.Pause:
            case Match.StateType.GameEnd:
            case Match.StateType.GameExit:
                isActive = true;
                break;
        }

        base.SetActive(isActive);
    }
    #endregion
}
