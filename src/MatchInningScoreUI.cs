/*
 * Renders one scoreboard column per inning of a Match.GameScore, updating item components already
 * created and drawing new ones from a GameObjectPool only when the list is too short. Apply walks
 * at least 12 innings, or more once the game goes past 12. For each one it tries RefreshChild and
 * falls back to AddChild. Afterwards it enables scrolling only past 12 innings and can reset the
 * scroll view. lstItems holds the items in inning order, so index i shows inning i + 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchInningScoreUI : UIBase
{
    [SerializeField] private UIScrollView sv;
    [SerializeField] private UIGrid grid;
    [SerializeField] private GameObjectPool goPool;
    [SerializeField] private GameObject goPrefab;

    /// <summary>
    /// Items are only ever appended, in Apply's ascending loop, and never removed here, so the list
    /// keeps growing to the largest inning count seen.
    /// </summary>
    private List<MatchScoreBoardItemUI> lstItems = new List<MatchScoreBoardItemUI>();

    public bool isGridRepos = true;
    public bool isViewRepos = true;

    public void Apply(Match.GameScore score)
    {
        // The pool is built lazily on the first Apply from goPrefab when none was assigned in the
        // inspector.
        if (null == goPool)
        {
            goPool = GameObjectPool.MakeComponent(
                gameObject, goPrefab, 10, 10);
        }

        // For example, score.inning 9 still gives 12 columns, while score.inning 14 gives 14.
        int max = Mathf.Max(12, score.inning);
        for (int inning = 0; inning < max; ++inning)
        {
            // RefreshChild takes the zero-based index, but AddChild takes the one-based inning
            // number.
            if (!RefreshChild(score, inning))
            {
                if (!AddChild(score, inning + 1))
                {
                    Debug.LogErrorFormat("[ MATCH INNING SCORE UI ] Failed Add Child !! inning = {0}", (inning + 1));
                    // Stops at the first failure, so later innings keep whatever they showed
                    // before.
                    return;
                }
            }
        }

        if (null != sv)
        {
            // At inning 12 scrolling stays disabled; at inning 13 it turns on.
            UIUtil.SetEnable(sv, (12 < score.inning));
        }

        if (isViewRepos)
        {
            ResetPosition();
        }
    }

    public void Reposition()
    {
        if (null != grid) { grid.Reposition(); }
    }
    public void ResetPosition()
    {
        if (null != sv) { sv.ResetPosition(); }
    }
    public void SetDrag(float x = 0f, float y = 0f)
    {
        if (sv != null)
        {
            sv.SetDragAmount(x, y, false);
        }
    }

    private bool AddChild(Match.GameScore score, int inning)
    {
        var obj = goPool.AddChild(grid.gameObject);
        if (null != obj)
        {
            var item = obj.GetComponent<MatchScoreBoardItemUI>();
            if (null != item)
            {
                item.Apply(score, inning);
                lstItems.Add(item);

                // With isGridRepos set, the grid is laid out again after every single added item,
                // not once at the end.
                if (isGridRepos) { Reposition(); }
                return true;
            }
        }
        return false;
    }
    private bool RefreshChild(Match.GameScore score, int idx)
    {
        // Returning false makes Apply append a new item. A null slot also returns false, so its
        // replacement goes to the end of the list instead of into that slot.
        if (null == lstItems || lstItems.Count <= idx) { return false; }

        if (null != lstItems[idx])
        {
            lstItems[idx].Apply(score, idx + 1);
            return true;
        }
        return false;
    }
}
