/*
 * Runs a two-column collection browser. The group grid holds one CollectionGroupItem per group
 * list, and the theme grid holds CollectionThemaItem tiles for the selected group. Apply rebuilds
 * the group column from pooled objects and selects the first group, which fills the theme column.
 * Clicking a theme marks it and forwards its data through SelectThemaAction. The AL and NL buttons
 * forward a league choice through filterAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollectionUI : UIBase
{
    /// <summary>
    /// The values index the parallel Scroll, Grid and pool arrays: 0 for the group column and 1 for
    /// the theme column.
    /// </summary>
    public enum type
    {
        Group,
        Thema
    }

    [SerializeField]
    private UILabel[] label;

    [SerializeField]
    private UIScrollView[] Scroll;

    [SerializeField]
    private UIGrid[] Grid;

    [SerializeField]
    private GameObjectPool[] pool;


    /// <summary>
    /// Both callbacks are invoked directly, so the owner must set them before any league button or
    /// theme tile is clicked.
    /// </summary>
    public Action<Collection.LeagueOption> filterAction;
    public Action<CollectionData> SelectThemaAction;

    public GameObject toggle_league;

	public override void Init()
	{
	    UIUtil.SetLabel(label[0], 900402);
	    UIUtil.SetLabel(label[1], 900403);
	    UIUtil.SetLabel(label[2], 953001);

	    base.Init();
	    // The league toggle is shown only in the MLB project.
	    toggle_league.SetActive(Config.project == Config.ProjectType.MLB);
	}

    public override bool Shuts()
    {
       return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(List<List<CollectionData>> collectionGrouplist)
    {
        List<CollectionData> defaultGroup = null;

        // Returns the previous group tiles to the pool before new ones are added.
        pool[(int)type.Group].Remove(Grid[(int)type.Group].gameObject);

        for (int i = 0; i < collectionGrouplist.Count; i++)
        {
            GameObject group = pool[(int)type.Group].AddChild(Grid[(int)type.Group].gameObject);
            group.GetComponent<CollectionGroupItem>().Apply(collectionGrouplist[i], OnSelectGroup);

            // The first list becomes the default; with empty input it stays null, and
            // OnSelectGroup then just empties the theme column.
            if (defaultGroup == null)
            {
                defaultGroup = collectionGrouplist[i];
            }
        }
        // The scroll position is reset before the grid lays out the new children.
        Scroll[(int)type.Group].ResetPosition();
        Grid[(int)type.Group].Reposition();
        OnSelectGroup(defaultGroup);
    }

    /// <summary>
    /// Redraws the existing theme tiles in place without rebuilding them.
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < Grid[(int)type.Thema].transform.childCount; i++)
        {
            Grid[(int)type.Thema].transform.GetChild(i).GetComponent<CollectionThemaItem>().Refresh();
        }
    }

    private void OnSelectGroup(List<CollectionData> collectionlist)
    {
        // The theme column is emptied before the null check, so a null selection leaves it blank.
        pool[(int)type.Thema].Remove(Grid[(int)type.Thema].gameObject);
        if (collectionlist == null)
        {
            return;
        }

        // Highlights the matching group tile by list reference before the theme column is rebuilt.
        for (int i = 0; i < Grid[(int)type.Group].transform.childCount; i++)
        {
            Grid[(int)type.Group].transform.GetChild(i).GetComponent<CollectionGroupItem>().Select(collectionlist);
        }

        for (int i = 0; i < collectionlist.Count; i++)
        {
            GameObject thema = pool[(int)type.Thema].AddChild(Grid[(int)type.Thema].gameObject);
            thema.GetComponent<CollectionThemaItem>().Apply(collectionlist[i], OnSelectThema);
        }
        Scroll[(int)type.Thema].ResetPosition();
        Grid[(int)type.Thema].Reposition();
    }

    private void OnSelectThema(CollectionData collectiondata)
    {
        for (int i = 0; i < Grid[(int)type.Thema].transform.childCount; i++)
        {
            Grid[(int)type.Thema].transform.GetChild(i).GetComponent<CollectionThemaItem>().Select(collectiondata);
        }

        // Marks the chosen theme tile, then passes the choice to the owner.
        SelectThemaAction.Invoke(collectiondata);
    }

    public void OnAL()
    {
        filterAction.Invoke(Collection.LeagueOption.AL);
    }

    public void OnNL()
    {
        filterAction.Invoke(Collection.LeagueOption.NL);
    }
}
