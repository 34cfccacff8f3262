/*
 * Shows the outcome of each at-bat. On a turn-result event it fills every result item with the
 * batter, the attacking team and the result, and adds a record line. In manual or view games it
 * also marks a strike-out as swinging or looking. Init subscribes OnTurnResult to the game
 * interface, so results arrive through that handler rather than from state changes. The state
 * callbacks only control visibility, and entering PitchAndSteal while visible clears the previous
 * result through Reset, which also hides both strike-out markers.
 */
using UnityEngine;

#region MatchHitResultUI
public class MatchHitResultUI : UIBase, Match.IGameStateUI
{
    // UI COMPONENTS
    [SerializeField] private MatchHitResultItem[] item_Results;
    [SerializeField] private GameObject object_PStrike;
    [SerializeField] private GameObject object_Looking;
    [SerializeField] private Unit.StringUIs unit_Strings;

    // CACHE DATA
    private Match.TurnResult currResult { get; set; }

    // INTERFACE
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public override void Init()
    {
        base.Init();
        // Results reach Set through this delegate. The markers start hidden so nothing is shown
        // before the first result.
        gameMgr.gameInterface.AttachDelegate("OnTurnResult", OnTurnResult);
        if (object_PStrike != null)
            UIUtil.SetActive(object_PStrike, false);
        if (object_Looking != null)
            UIUtil.SetActive(object_Looking, false);
        SetStrings();
    }

    private void SetStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 910370); // 공격(초)
    }

    public void Set(Match.Player player, Match.TurnResult res, float rec)
    {
        if(item_Results != null)
        {
            currResult = res;

            for(int i = 0; i < item_Results.Length; ++i)
            {
                if (item_Results[i] == null)
                    continue;

                // 모두 닫고
                item_Results[i].SetActive(false);

                // 세팅
                item_Results[i].Set(player, gameMgr.attackTeam.teamInfo.teamID);
                // Hiding first means each item starts from off before SetActive(res) decides what
                // it shows.
                item_Results[i].SetActive(res);

                // 기록
                item_Results[i].SetRecord(GetRecord(player, res));
            }
        }

        // Strike-out markers appear only in manual or view games: isSwing picks the swinging
        // marker, otherwise the looking one is used. They are not hidden here, so Reset is what
        // turns them off again.
        if ((res == Match.TurnResult.StrikeOut) && (gameMgr.isManualGame || gameMgr.isViewGame))
        {
            if (gameMgr.gameInfo.isSwing)
            {
                if (object_PStrike != null)
                    UIUtil.SetActive(object_PStrike, true);
            }
            else
            {
                if (object_Looking != null)
                    UIUtil.SetActive(object_Looking, true);
            }
        }
    }

    public void Reset()
    {
        if (item_Results != null)
        {
            // Max is stored and passed to every item instead of a real turn result.
            currResult = Match.TurnResult.Max;
            
            for(int i = 0; i < item_Results.Length; ++i)
            {
                // 모두 닫고
                if (item_Results[i] == null)
                    continue;
                item_Results[i].SetActive(currResult);
            }
        }

        if (object_PStrike != null)
            UIUtil.SetActive(object_PStrike, false);
        if (object_Looking != null)
            UIUtil.SetActive(object_Looking, false);
    }

    #region HANDLE
    public void OnTurnResult(object[] args)
    {
        if (args == null)
        {
            Debug.LogErrorFormat("[ TURN RESULT ] NOT Parameter !! ");
            return;
        }

        // args[0] must be the TurnResult and args[1] the batter. A second argument that is not a
        // Player becomes null through the as cast, and GetRecord turns that into no record text.
        Match.TurnResult res    = (Match.TurnResult)args[0];
        Match.Player player     = args[1] as Match.Player;
        float rec               = 0f;

        Set(player, res, rec);
    }

    private string GetRecord(Match.Player player, Match.TurnResult res)
    {
        if (player == null)
            return null;

        // Returns text only for home runs, strike-outs and steals, and the number shown is the
        // stored count plus one. For example, a batter with 2 home runs gets 910083 formatted with
        // 3. Network games skip home runs and steals, all-star games skip steals, and any
        // turn-versus game clears whatever was built.
        string str = null;
        switch(res)
        {
            case Match.TurnResult.Homerun:
            case Match.TurnResult.Grandslam:
            {
                if (gameMgr.isNetworkGame)
                    break;
                
                var count = player.recorder.totalRecord.GetRecord(BatterRecord.Type.Homerun);
                str = Manage.Utility.GetStringFormat(910083, count + 1);
            }
            break;

            case Match.TurnResult.StrikeOut:
            {
                // Reads the pitcher record of the player passed in, not the batter totals used by
                // the other cases.
                var count = player.recorder.pitcherRecord.GetRecord(PitcherRecord.Type.PStrikeOut);
                str = Manage.Utility.GetStringFormat(910084, count + 1);
            }
            break;

            case Match.TurnResult.Safe:
            {
                if (gameMgr.isNetworkGame)
                    break;

                if (gameMgr.isAllStar)
                    break;

                var count = player.recorder.totalRecord.GetRecord(BatterRecord.Type.StealSuccess);
                str = Manage.Utility.GetStringFormat(910085, count + 1);
            }
            break;
        }

        if (gameMgr.isTurnVersus)
        {
            str = null;
        }

        return str;
    }

    #endregion

    #region Match.IGameStateUI
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        // Reset runs only when the UI is visible after the state check, so PitchAndSteal clears
        // the last result at the start of each pitch.
        if (isActive == false)
            return;

        switch (state)
        {
            case Match.StateType.PitchAndSteal:
                Reset();
                break;
        }
    }
    public void OnUpdate(Match.StateType state) { }
    public void OnExit(Match.StateType state) { }

    public void SetActive(Match.StateType state)
    {
        // States not listed in any case also stay hidden.
        var active = false;
        switch (state)
        {
            case Match.StateType.Hit:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.HomeRun:
            case Match.StateType.PitchAndSteal:
            case Match.StateType.BenchClearing_Test:
                active = true;
                break;

            case Match.StateType.TurnEnd:
                // 점수 UI때문에, 마지막 출력 유지
                active = isActive;
                break;

            case Match.StateType.Score:
            case Match.StateType.ChangeInning:
            case Match.StateType.ChangeInningEnd:
            case Match.StateType.ChangePlayer:
            case Match.StateType.Pause:
            case Match.StateType.GameEnd:
            case Match.StateType.GameExit:
                break;
        }

        SetActive(active);
    }
    #endregion
}
#endregion
