/*
 * Lists the season levels to pick from in a pooled, scrollable grid. Init creates the item pool
 * once. Apply returns all items to the pool, adds one list item per create-info entry and resets
 * the scroll view. Clicking an item raises onSelectLevel with its level and then marks only the
 * matching item as selected.
 */
using UnityEngine;
using System.Collections.Generic;


public class SeasonLevelSelectUI : UIBase
{
    // ----------------------------------------------
    // [EventHandler]
    // ----------------------------------------------
    public dgOnUIEventArg1 onSelectLevel;


    // ----------------------------------------------
    // [UI]
    // ----------------------------------------------
    [SerializeField]
    private UILabel label_LevelTitle;
    [SerializeField]
    private UIScrollView uiScrollView;
    [SerializeField]
    private UIGrid uiGrid;
    [SerializeField]
    private UIBase prefab_ListItem;

    // ----------------------------------------------
    // [Field]
    // ----------------------------------------------
    private GameObjectPool pool_ListItem;


    // =============================================
    // 내부 데이터
    // =============================================

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_LevelTitle, Manage.Utility.GetString(911001));

        if (pool_ListItem == null)
        {
            // The pool is created only once, with 6 passed to MakeComponent, so repeated Init
            // calls reuse it.
            pool_ListItem = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 6);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void ClearListItem()
    {
        // The grid is repositioned only when Remove reports that it took children back.
        if (pool_ListItem.Remove(uiGrid.gameObject))
        {
            uiGrid.Reposition();
        }
    }

    private void RefreshUI()
    {
        if (uiScrollView != null)
            uiScrollView.ResetPosition();

        if (uiGrid != null)
            uiGrid.repositionNow = true;

        // Scrolling is enabled only with more than five items: five items leave the view fixed,
        // and six make it scroll.
        uiScrollView.enabled = uiGrid.transform.childCount > 5 ? true : false;
    }


    // ----------------------------------------------
    // 외부 요청 처리
    // ----------------------------------------------
    public void Apply(Season.CreateInfo info)
    {
        if (info == null)
            return;

        ClearListItem();

        // Items are added in the enumeration order of lstCreateInfo.Values.
        foreach (Season.CreateBaseInfo data in info.lstCreateInfo.Values)
        {
            if (info != null)
                AddItem(data);
        }

        RefreshUI();
    }

    private void AddItem(Season.CreateBaseInfo info)
    {
        GameObject go = pool_ListItem.AddChild(uiGrid.gameObject);
        if (go != null)
        {
            SeasonLevelSelectListItem uiListItem = go.GetComponent<SeasonLevelSelectListItem>();
            if (uiListItem != null)
            {
                uiListItem.Apply(info);
                uiListItem.onSelectLevel = new dgOnUIEventArg1(OnSelectLevel);
                // Naming each item by its difficult value keeps the items distinct in the
                // hierarchy.
                uiListItem.name = string.Format("SeasonLevelSelectListItem_{0}", info.difficult);
            }
        }
    }

    private void RefreshListItem(int selectedLevel)
    {
        bool bSelect = false;
        int cnt = uiGrid.transform.childCount;
        for (int i = 0; i < cnt; i++)
        {
            // Every grid child must carry SeasonLevelSelectListItem. The item whose SEASON_LEVEL
            // equals the chosen level is selected, and all others are cleared.
            SeasonLevelSelectListItem uiListItem = uiGrid.GetChild(i).GetComponent<SeasonLevelSelectListItem>();
            if (uiListItem.SEASON_LEVEL == selectedLevel)
                bSelect = true;
            else
                bSelect = false;

            uiListItem.RefreshSelectStateUI(bSelect);
        }
    }

    public void OnSelectLevel(int level)
    {
        if (onSelectLevel != null)
            onSelectLevel(level);

        // The outside handler runs before the highlight updates.
        RefreshListItem(level);
    }
}
