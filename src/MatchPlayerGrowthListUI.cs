/*
 * Builds the scrolling list of post-match player growth rows. Init makes sure a GameObject pool
 * exists. Apply sorts the EXP records and fills the grid with one pooled row per record. Each
 * row's grow click is routed back through this list to the caller's callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MatchPlayerGrowthListUI : UIBase
{
    //===================================================================
    // Inspector variables
    //===================================================================
    [SerializeField] UIScrollView sv;
    [SerializeField] UIGrid grid;
    [SerializeField] GameObjectPool goPool;
    [SerializeField] MatchPlayerGrowthListItemUI goPrefab;
    //===================================================================
    // Variables
    //===================================================================
    private dgOnUIEventArg1 onClickGrow;

    //===================================================================
    // Interface functions
    //===================================================================
    public override void Init()
    {
        base.Init();

        if (null == this.goPool)
        {
            // The pool is built here only when none was assigned in the inspector.
            this.goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc("Match/MatchPlayerGrowthListItem", goPrefab)), 12, 4);
        }
    }

    public void Apply(List<Match.GameReward.EXP> lst, dgOnUIEventArg1 onClick)
    {
        // A null or empty list changes nothing, so the old rows and the old callback stay.
        if (null != lst && 0 < lst.Count)
        {
            SetList(lst);
            onClickGrow = onClick;
        }
    }

    private void SetList(List<Match.GameReward.EXP> lst)
    {
        ClearList();

        // Sorts the caller's list in place by index before any row is created, so rows appear in
        // that order.
        lst.Sort(Match.GameReward.EXP.CompareByIndex);

        for (int i = 0; i < lst.Count; ++i)
        {
            GameObject slot = goPool.AddChild(grid.gameObject);
            if (null != slot)
            {
                MatchPlayerGrowthListItemUI itemUI = slot.GetComponent<MatchPlayerGrowthListItemUI>();
                if (null != itemUI)
                {
                    // Rows get this list's forwarding handler rather than the caller's delegate.
                    // They therefore reach whatever onClickGrow holds at click time, including the
                    // value assigned after SetList returns.
                    itemUI.Apply(lst[i], OnClickGrow);
                }

                grid.Reposition();
            }
        }
        sv.ResetPosition();
    }

    private void ClearList()
    {
        // Returns every pooled row under the grid, and lays the grid out again only when the pool
        // reports that something was removed.
        if (goPool.Remove(grid.gameObject))
        {
            grid.Reposition();
        }
    }

    //===================================================================
    // Event handlers
    //===================================================================
    private void OnClickGrow(int uID)
    {
        if (null != onClickGrow)
        {
            onClickGrow(uID);
        }
    }
}
