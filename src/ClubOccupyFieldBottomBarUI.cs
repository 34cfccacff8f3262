/*
 * A bottom bar for an occupy field. It lists buff items taken from the buff table in a pooled
 * grid, counts down until a new match may be started, and carries an enter-game button. Apply
 * stores the field index, rebuilds the buff list, starts the timer and sets both buttons. Update
 * then refreshes the countdown label each frame until the timer expires, which enables the
 * new-match button. Clicks on buffs, new match and enter game go out through the public Action
 * fields, and OnClickNewMatch passes along the stored field index.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ClubOccupyFieldBottomBarUI : UIBase
{
    #region Member Variable
    [SerializeField] private UIScrollView sv;
    [SerializeField] private UIGrid grid;
    [SerializeField] private GameObjectPool goPool;
    [SerializeField] private GameObject goPrefab;

    [SerializeField] private UILabel label_NewMatch;
    [SerializeField] private UIButtonEx button_NewMatch;
    [SerializeField] private UIButtonEx button_EnterGame;
    #endregion

    #region Public Variable
    /// <summary>
    /// Set by the owner of this bar; each click handler checks for null before invoking.
    /// </summary>
    public Action<int> onClickNewMatch;
    public Action onClickEnterGame;
    public Action<ClubOccupyBuffData, bool> onClickBuff;
    #endregion

    #region Private Variable
    /// <summary>
    /// Stored by Apply so that OnClickNewMatch can report the field the bar was last applied for.
    /// </summary>
    private int fieldIdx;
    /// <summary>
    /// False while the new-match timer runs; it becomes true once the timer has expired, and Update
    /// then stops refreshing the label.
    /// </summary>
    private bool isEnableNewMatch;
    private ExpireTimer newMatchTimer;
    #endregion

    #region Public Method
    public override void Init()
    {
        base.Init();

        // A pool assigned in the inspector is kept; one is created only when the field is empty.
        if (null == goPool)
        {
            goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 4, 2);
        }
    }
    /// <summary>
    /// Only drops the pool reference; the pooled items are not removed here.
    /// </summary>
    public override void Clear()
    {
        goPool = null;
        base.Clear();
    }

    /// <summary>
    /// SetNewMatchTimer has to run before SetNewMatchBtn, because it sets the isEnableNewMatch flag
    /// the button reads.
    /// </summary>
    public void Apply(int _fieldIdx, int remainSec)
    {
        fieldIdx = _fieldIdx;
        SetBuff();
        SetNewMatchTimer(remainSec);

        SetNewMatchBtn();
        SetEnterGameBtn();
    }
    #endregion

    #region Private Method
    void Update()
    {
        if(isEnableNewMatch == false)
        {
            SetNewMatchLabel();
        }
    }
    
    /// <summary>
    /// The grid is marked for repositioning only when Remove reports that it removed something.
    /// </summary>
    private void ClearPool()
    {
        if (goPool.Remove(grid.gameObject))
        {
            grid.repositionNow = true;
        }
    }
    private void SetBuff()
    {
        ClearPool();
        SetList();
    }
    /// <summary>
    /// The grid is repositioned after each added item, and the scroll view is reset once after the
    /// loop. A null table list leaves the grid empty, since ClearPool has already run.
    /// </summary>
    private void SetList()
    {
        List<ClubOccupyBuffData> listData = ClubOccupyBuffTBL.GetList();
        if (null == listData)
        {
            return;
        }
        for (int i = 0; i < listData.Count; i++)
        {
            if (null == listData[i])
            {
                continue;
            }
            AddItem(listData[i]);
            if (null != grid)
            {
                grid.Reposition();
            }
        }
        if (null != sv)
        {
            sv.ResetPosition();
        }
    }
    private void AddItem(ClubOccupyBuffData data)
    {
        GameObject goItem = goPool.AddChild(grid.gameObject);
        if (null != goItem)
        {
            ClubOccupyMatchBuffItemUI ui = goItem.GetComponent<ClubOccupyMatchBuffItemUI>();
            if (null != ui)
            {
                ui.Apply(data);
                ui.onClickBuff = OnClickBuff;
            }
        }
    }
    private void SetEnterGameBtn()
    {
        UIUtil.SetButton(button_EnterGame, true, Manage.Utility.GetString(970603)); // 경기장으로
    }
    /// <summary>
    /// The enabled flag is taken from isExpire right after the timer starts, and the label is drawn
    /// at once, without waiting for the next Update.
    /// </summary>
    private void SetNewMatchTimer(int remainSec)
    {
        newMatchTimer.Active(0, 0, remainSec);
        isEnableNewMatch = newMatchTimer.isExpire;
        SetNewMatchLabel();
    }
    private void SetNewMatchBtn()
    {
        UIUtil.SetButton(button_NewMatch, isEnableNewMatch);
    }
    /// <summary>
    /// While the timer runs, the label shows the minutes and seconds. When it has expired, the flag
    /// is set, the button is enabled and a fixed label is shown, which stops Update from calling
    /// this again.
    /// </summary>
    private void SetNewMatchLabel()
    {
        if (false == newMatchTimer.isExpire)
        {
            UIUtil.SetLabel(label_NewMatch, Manage.Utility.GetStringFormat(970649, newMatchTimer.minutes, newMatchTimer.seconds));
        }
        else
        {
            isEnableNewMatch = true;
            SetNewMatchBtn();
            UIUtil.SetLabel(label_NewMatch, 970686);
        }
    }
    private void OnClickBuff(ClubOccupyBuffData data, bool isActive)
    {
        if (null != onClickBuff)
        {
            onClickBuff(data, isActive);
        }
    }
    public void OnClickNewMatch()
    {
        if (null != onClickNewMatch)
        {
            onClickNewMatch(fieldIdx);
        }
    }
    public void OnClickEnterGame()
    {
        if (null != onClickEnterGame)
        {
            onClickEnterGame();
        }
    }
    #endregion
}
