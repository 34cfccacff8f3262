/*
 * Builds a list of buff rows from HomerunBuffItemTBL inside a pooled, scrollable grid and passes
 * each row's selection on to whoever set onClickSelectBuff. Init creates the row pool once and
 * sets the title. Apply then empties the grid, adds one HomerunBuffListItem per table entry for
 * indices 0 to 3, and repositions the grid. Init must run before Apply, because ClearListItem and
 * AddItem both use the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using Homerun;

public class HomerunBuffItemInfoUI : UIBase
{
    #region property
    [SerializeField]
    private UILabel label_Title;

    [SerializeField]
    private UIScrollView uiScrollView;
    [SerializeField]
    private UIGrid uiGrid;
    [SerializeField]
    private UIBase prefab_ListItem;
    private GameObjectPool pool_ListItem;

    public dgOnClickBuffItem onClickSelectBuff;
    #endregion

    #region initialize
    public override void Init()
    {
        base.Init();
        if (pool_ListItem == null)
        {
            // The pool is created only on the first Init, so later Init calls reuse the rows
            // already pooled.
            pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 4, 1);
        }
        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    #region methods
    private void ClearListItem()
    {
        if (pool_ListItem.Remove(uiGrid.gameObject) == true)
            uiGrid.Reposition();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_Title, 914017);
    }

    public void Apply()
    {
        ClearListItem();

        // Filling stops at the first index that has no table row, and that return also skips
        // RefreshUI.
        for (int index = 0; index < 4; ++index)
        {
            var data = HomerunBuffItemTBL.GetData(index);
            if (data == null)
                return;

            AddItem(data);
        }
        RefreshUI();
    }

    private void AddItem(HomerunBuffItemData data)
    {
        var obj = pool_ListItem.AddChild(uiGrid.gameObject);
        if (obj != null)
        {
            var listItem = obj.GetComponent<HomerunBuffListItem>();
            if (listItem != null)
            {
                listItem.Apply(data);
                // Each row reports to OnClickSelectBuff here, which passes the call on only if an
                // outer handler is set.
                listItem.onClickSelectBuff = OnClickSelectBuff;
            }
        }
    }

    private void RefreshUI()
    {
        if (uiScrollView != null)
            uiScrollView.ResetPosition();

        if (uiGrid != null)
            uiGrid.repositionNow = true;

        // Scrolling turns on only when the grid has more than four children; with four or fewer
        // the list stays fixed.
        uiScrollView.enabled = (uiGrid.transform.childCount > 4) ? true : false;
    }

    private void OnClickSelectBuff(int buffID, bool bActive)
    {
        if (onClickSelectBuff != null)
            onClickSelectBuff(buffID, bActive);
    }
    #endregion
}
