/*
 * Draws the batter and base runners as markers on a minimap while the match is in the Control
 * state. Apply measures the field once from the base positions and takes its size from the minimap
 * widget. Refresh, called on every update, places one marker per base by scaling each player's
 * foot position by the ratio of minimap size to field size. Markers for absent, out, scored or
 * idle-state players are hidden.
 */
using UnityEngine;



using Match;



public class MatchMinimapUI : UIBase, IGameStateUI {

    [SerializeField] private UIWidget widget_Minimap;



    /// <summary>
    /// Indexed by BaseType value: the Home slot holds the current batter's marker, and First,
    /// Second and Third hold the runners on those bases.
    /// </summary>
    [SerializeField] private GameObject[] item_MinimapItem;



    public Vector2 stadiumSize { get; private set; }



    public Vector2 minimapSize { get; private set; }



    public Vector2 minimapHB { get; private set; }



    private GameManager gameMgr { get { return Instance.gameMgr; } }



    private bool isInit = false;



    public void Apply() {

        #region Member

        // The measurement runs only once, so later Apply calls leave the stored sizes as they are.
        if (isInit == false) {

            // Stadium

            // 베이스 좌표가 변경될 수 있으니 이곳에 위치 시킨다.

            Vector3[] basePos = new Vector3[(int)BaseType.Max];

            for (int n = 0; n < basePos.Length; n++) {

                basePos[n] = Utility.GetBasePos((BaseType)n);

            }

            // Field width is measured along x from third base to first, and depth along z from
            // home to second.
            float x = basePos[(int)BaseType.First].x - basePos[(int)BaseType.Third].x;

            float y = basePos[(int)BaseType.Second].z - basePos[(int)BaseType.Home].z;

            stadiumSize = new Vector2(x, y);

            if (widget_Minimap != null) {

                minimapSize = new Vector2(widget_Minimap.width, widget_Minimap.height);

                minimapHB = widget_Minimap.transform.localPosition;

            }



            // Variable

            isInit = true;

        }

        #endregion

    }



    public void Refresh() {

        SetRunnerPosition((int)BaseType.Home, gameMgr.attackTeam.curBatter);

        SetRunnerPosition((int)BaseType.First, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B));

        SetRunnerPosition((int)BaseType.Second, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B));

        SetRunnerPosition((int)BaseType.Third, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B));

    }



    public void SetRunnerPosition(int nBase, Player runner) {

        // The checks run left to right, so the array's existence is tested before the indexed
        // check, and aiAttack is known to be non-null before IsShowRunner reads it.
        if (runner == null || runner.aiAttack == null || IsAvailable() == false || IsAvailable(nBase) == false || IsShowRunner(runner) == false) {

            item_MinimapItem[nBase].SetActive(false);

            return;

        }



        item_MinimapItem[nBase].SetActive(true);



        var footStepPos = runner.GetFootStepPos();

        // The scale ratios come from the sizes Apply stores. Example: a field 40 wide on a
        // 200-wide minimap gives a scale of 5, so a foot x of 4 puts the marker at x = 20; field z
        // maps to minimap y.
        var pos = new Vector2(footStepPos.x * (minimapSize.x / stadiumSize.x),

                              footStepPos.z * (minimapSize.y / stadiumSize.y));



        item_MinimapItem[nBase].transform.localPosition = pos;

    }



    private bool IsAvailable() {

        if (item_MinimapItem == null || item_MinimapItem.Length <= 0) {

            return false;

        }



        return true;

    }



    private bool IsAvailable(int nBase) {

        if (item_MinimapItem.Length <= nBase || item_MinimapItem[nBase] == null) {

            return false;

        }



        return true;

    }



    private bool IsShowRunner(Player runner) {

        if (runner == null) {

            return false;

        }



        if (runner.aiAttack.isOut || runner.aiAttack.isScore) {

            return false;

        }



        // A runner whose run state is None is hidden too.
        if (runner.runState == E_RUN_STATE.None) {

            return false;

        }



        return true;

    }



#region Match.IGameStateUI



    public void OnEnter(StateType state) {

        SetActive(state);

        if (!isActive) {

            return;

        }



        Apply();

    }



    public void OnUpdate(StateType state) {

        Refresh();

    }



    public void OnExit(StateType state) {

    }



    public void SetActive(StateType state) {

        bool bActive = false;



        // Only the Control state shows the minimap, and OnEnter runs Apply only after the minimap
        // has been shown.
        switch (state) {

            case StateType.Control:

                bActive = true;

                break;

            default:

                break;

        }



        SetActive(bActive);

    }



#endregion

}
