/*
 * Builds a pooled list of synergy filter entries under a grid: a show-all entry with ID 0, then
 * one entry per year from PlayerSynergyTBL. Each Apply empties the pool before rebuilding. Picking
 * an entry reports its filter through onClickFilter and then closes the box, which also fires
 * onCloseEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class SynergyFilterBoxUI : UIBase
{
    public dgOnUIEventArg1 onClickFilter = null;
    public dgOnUIEvent onCloseEvent = null;

    #region inspector variable
    [SerializeField] private UIScrollView uiScrollView;
    [SerializeField] private UIGrid uiGrid;
    [SerializeField] private UIBase prefabItem;
    [SerializeField] private UISprite sprite_BoxBG;
    #endregion

    #region property
    public GameObjectPool goPool { get; private set; }
    #endregion

    #region cached variable    
    private List<SynergyFilterItemUI> listFilterItems;
    #endregion

    #region base override function
    public override void Init()
    {
        base.Init();
        // Init must run before Apply or ClearPool, which use the pool and the list created here.
        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefabItem)), 10, 10);

        listFilterItems = new List<SynergyFilterItemUI>();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    public void ClearPool()
    {
        // pool에서 widget 모두 삭제
        if (goPool.Remove(uiGrid.gameObject))
        {//widget 삭제시 reposition 요청.
            uiGrid.repositionNow = true;
        }

        listFilterItems.Clear();
    }

    public void Apply(int curfilter)
    {
        OpenUI();

        ClearPool();

        GameObject goChild = null;

        // 전체 보기
        goChild = goPool.AddChild(uiGrid.gameObject);
        if (null != goChild)
        {
            SynergyFilterItemUI uiItem = goChild.GetComponent<SynergyFilterItemUI>();
            if(null != uiItem)
            {
                uiItem.Init();
                // Passing curfilter lets each entry compare its own filter with the current one.
                uiItem.Apply(0, curfilter);
                uiItem.onFilter = OnFilter;
            }
        }
        // 년도 보기
        System.Collections.Generic.List<int> yearList = Singleton<PlayerSynergyTBL>.Inst.yearList;
        if (null != yearList && 0 < yearList.Count)
        {
            foreach(int year in yearList)
            {
                goChild = goPool.AddChild(uiGrid.gameObject);
                if (null != goChild)
                {
                    SynergyFilterItemUI uiItem = goChild.GetComponent<SynergyFilterItemUI>();
                    if (null != uiItem)
                    {
                        uiItem.Init();
                        uiItem.Apply(year, curfilter);
                        uiItem.onFilter = OnFilter;
                    }
                }
                // The grid is repositioned after each year entry is added.
                uiGrid.Reposition();
            }
        }
               
        uiScrollView.ResetPosition();
    }

    private void OpenUI()
    {
        this.SetActive(true);
    }

    public void CloseUI()
    {
        // onCloseEvent fires on every call, even when the box is already hidden.
        if (null != onCloseEvent)
            onCloseEvent();

        if (isActive == true)
        {
            SetActive(false);
        }
    }

    public void OnFilter(int filterType)
    {
        if (null != onClickFilter)
            onClickFilter(filterType);
        
        CloseUI();
    }
}
