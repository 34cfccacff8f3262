/*
 * Shows up to four homerun-derby buff slots and marks shield use. Apply fills the serialized item
 * slots from the derby info's buff list: each index the list covers gets a visible entry, and each
 * remaining slot is hidden after being loaded with table data. Apply then repositions the grid.
 * Init subscribes to the game's "OnShield" event, which walks the grid's children and calls
 * SetUsing on items whose buffID is 2. OnEnter sets visibility from the match state and runs Apply
 * only on entering MatchInfo.
 */
using UnityEngine;

/** @brief 홈런 더비 버프 UI
 */
public class GameHRModeBuffUI : UIBase, Match.IGameStateUI
{
    /// <summary>
    /// Optional layout grid. Apply repositions it and OnShield searches its children, so buff items
    /// must sit under it for OnShield to reach them.
    /// </summary>
    [SerializeField] private UIGrid                     grid_Object;

    [SerializeField] private GameHRModeBuffItem[]       item_Buffs;


    #region Field

    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    private Match.DataManager dataMgr
    {
        get{ return Match.Instance.dataMgr; }
    }

    private Match.HRModeInfo hrInfo
    {
        get { return this.dataMgr.hrDerby.hrInfo; }
    }

    #endregion

    #region 오버라이드 함수

    public override void Init()
    {
        base.Init();

        //  게임 이벤트 등록
        gameMgr.gameInterface.AddDelegate("OnShield", OnShield);
    }

    /// <summary>
    /// 적용
    /// </summary>
    public void Apply()
    {
        // With no slots assigned, the whole panel is hidden and no buff data is read.
        if(item_Buffs == null || item_Buffs.Length <= 0)
        {
            SetActive(false);
            return;
        }

        // The loop stops at the smaller of four and the slot count; for example, three assigned
        // slots fill indices 0 to 2 only.
        const int buffCount = 4;    // 가능한 버프 개수
        for(int i=0; i< buffCount; ++i)
        {
            if (item_Buffs.Length <= i)
            {
                break;
            }

            HomerunBuffItemData static_itemData = HomerunBuffItemTBL.GetData(i);

            // Indices past the end of hrInfo.buffs get a hidden slot filled with table data and
            // false. A null entry inside the list is still shown but is passed false as the second
            // argument.
            if (i < hrInfo.buffs.Count)
            {
                item_Buffs[i].SetActive(true);
                item_Buffs[i].Set(hrInfo.buffs[i],(hrInfo.buffs[i] != null));
            }
            else
            {
                item_Buffs[i].SetActive(false);
                item_Buffs[i].Set(static_itemData, false);
            }
        }

        if(grid_Object != null)
        {
            grid_Object.Reposition();
        }
    }

    /// <summary>
    /// 보호막 이벤트 등록
    /// </summary>
    /// <param name="args"></param>
    private void OnShield(object[] args)
    {
        if(grid_Object == null)
        {
            return;
        }

        for(int i=0;i < grid_Object.transform.childCount;++i)
        {
            Transform child = grid_Object.transform.GetChild(i);
            if(child == null)
            {
                continue;
            }

            GameHRModeBuffItem item = child.GetComponent<GameHRModeBuffItem>();
            if(item == null)
            {
                continue;
            }

            // Only items whose buffID is 2 react to the event; children without a buff item
            // component are skipped.
            if(item.buffID == 2)
            {
                item.SetUsing();
            }
        }
    }
    #endregion

    #region 게임 상태

    public void OnEnter(Match.StateType state)
    {
        // SetActive(state) updates isActive before it is tested, so Apply runs only when the panel
        // is visible.
        SetActive(state);
        if (!isActive)
        {
            return;
        }

        switch (state)
        {
            case Match.StateType.MatchInfo:
                {
                    Apply();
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
        bool isActive = false;
        switch (state)
        {
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.TurnEnd:
            case Match.StateType.MatchInfo:
                isActive = true;
                break;
            case Match.StateType.Hit:
                // During Hit the panel hides only when the hit result is a home run; any state not
                // listed here hides it.
                isActive = ( gameMgr.gameInfo.hitResult == Match.HitResult.Homerun ) ? false : true;
                break;
        }

        base.SetActive(isActive);
    }
    #endregion
}
