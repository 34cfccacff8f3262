using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps a scrollable, pooled list of stadium entries. Apply clears the pool, adds one entry per
/// non-null occupy with the first one highlighted, and then reports the first occupy's stadium
/// through onClickStadium as a default choice. Clicks on entries are forwarded to that same
/// callback.
/// </summary>
public class ClubOccupyStadiumListUI : UIBase
{
    [SerializeField] private UIScrollView sv = null;
    [SerializeField] private UIGrid grid = null;
    [SerializeField] private GameObjectPool goPool = null;
    [SerializeField] private GameObject goPrefab = null;

    public Action<int> onClickStadium { get; set; }

    public override void Init()
    {
        base.Init();

        if (null == goPool)
        {
            goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 10, 2);
        }
    }

    public override void Clear()
    {
        base.Clear();

        goPool = null;
    }

    void ClearPool()
    {
        if (goPool.Remove(grid.gameObject))
        {
            // Marks the grid for layout instead of repositioning it at once, and only when Remove
            // reports that it removed something.
            grid.repositionNow = true;
        }
    }

    public void Apply(List<Club.Occupy> occupies, Club.OccupyClub info)
    {
        if (null == occupies)
            return;

        ClearPool();

        SetList(occupies, info);
    }

    void SetList(List<Club.Occupy> occupies, Club.OccupyClub info)
    {
        Club.Occupy occupy = null;

        if (occupies.Count < 1)
        {
            return;
        }

        for (int i = 0; i < occupies.Count; i++)
        {
            if (null == occupies[i])
                continue;

            // The default is taken only from index 0. If that entry is null, no entry is
            // highlighted and no default stadium is reported.
            if (i == 0)
            {
                occupy = occupies[i];
            }

            AddItem(occupies[i], i);

            if (null != grid)
            {
                grid.Reposition();
            }
        }

        if (null != sv)
        {
            sv.ResetPosition();
        }

        OnDefaultSelect(occupy);
    }

    void AddItem(Club.Occupy occupy, int idx)
    {
        GameObject go = goPool.AddChild(grid.gameObject);

        if (null != go)
        {
            ClubOccupyStadiumListItemUI ui = go.GetComponent<ClubOccupyStadiumListItemUI>();

            if (null != ui) 
            {
                ui.onClickStadium = OnClickStadium;
                // The entry at index 0 is highlighted.
                ui.Apply(occupy, 0 == idx);
            }
        }
    }

    /// <summary>
    /// Reports the default stadium as if it had been clicked, so the listener gets a stadium on
    /// every rebuild whose first entry is valid.
    /// </summary>
    void OnDefaultSelect(Club.Occupy occupy)
    {
        if (null != occupy)
        {
            if (null != onClickStadium)
            {
                onClickStadium(occupy.stadiumID);
            }
        }
    }

    void OnClickStadium(int stadiumID)
    {
        if (null != onClickStadium)
        {
            onClickStadium(stadiumID);
        }
    }
}
